using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using PosBar;
using Xunit;

namespace PeltaLin.Tests.PosBar
{
    /// <summary>The controls drawn to bitmaps and driven through their own events (under Xvfb). They run apart from
    /// the other WinForms tests (the plug-in window on its UI thread), in the collection that runs one at a time.</summary>
    [Collection("pos client services")]
    public class PosBarControlTests
    {
        private static Bitmap Draw(Control control)
        {
            var bitmap = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(bitmap, new Rectangle(0, 0, control.Width, control.Height));
            return bitmap;
        }

        private static int CountPixels(Bitmap bitmap, Func<Color, bool> match, Rectangle? area = null)
        {
            var r = area ?? new Rectangle(0, 0, bitmap.Width, bitmap.Height);
            int count = 0;
            for (int x = r.Left; x < r.Right; x++)
                for (int y = r.Top; y < r.Bottom; y++)
                    if (match(bitmap.GetPixel(x, y))) count++;
            return count;
        }

        private static bool IsRed(Color c) => c.R > 180 && c.G < 90 && c.B < 90;

        [Fact]
        public void PushButtonWithToDowmPaintsItsGradientAndWidthFollowsText()
        {
            var button = new PushButton { Size = new Size(120, 40), GradualAlign = GradualMethod.ToDowm, HeadLined = false,
                FirstGradualColor = Color.FromArgb(0, 153, 203), SecondGradualColor = Color.FromArgb(0, 153, 203) };
            using (var bitmap = Draw(button))
            {
                Assert.Equal(Color.FromArgb(0, 153, 203).ToArgb(), bitmap.GetPixel(60, 30).ToArgb());
            }

            button.AutoTelescopic = true;
            button.Text = "短";
            Draw(button).Dispose();
            int shortWidth = button.Width;
            button.Text = "复制ID及动态码复制ID及动态码";
            Draw(button).Dispose();
            Assert.True(button.Width > shortWidth + 50, shortWidth + " -> " + button.Width);
        }

        [Fact]
        public void PanelXShowsItsTextAndStripes()
        {
            var panel = new PanelX { Size = new Size(200, 60), BackColor = Color.White, ForeColor = Color.Red,
                Font = new Font("Noto Sans CJK SC", 10F), IsTopAlternate = true };
            using (var blank = Draw(panel))
            {
                Assert.Equal(0, CountPixels(blank, IsRed, new Rectangle(0, 5, 200, 55)));
                Assert.Equal(Color.FromArgb(0, 153, 203).ToArgb(), blank.GetPixel(3, 0).ToArgb());
                Assert.Equal(Color.FromArgb(255, 85, 85).ToArgb(), blank.GetPixel(23, 0).ToArgb());
            }
            panel.Text = "动态码获取失败:";
            using (var shown = Draw(panel))
            {
                Assert.True(CountPixels(shown, IsRed, new Rectangle(0, 5, 200, 55)) > 20);
            }
        }

        [Fact]
        public void WatermarkShowsWhileEmptyAndPasteIsBlocked()
        {
            var box = new WatermakTextBox { WaterText = "请输入", Size = new Size(120, 21) };
            var label = (Label)box.Controls[0];
            using (var form = new Form())
            {
                form.Controls.Add(box);
                form.Show();
                Assert.True(label.Visible);
                box.Text = "123";
                Assert.False(label.Visible);
                box.Text = "";
                Assert.True(label.Visible);

                int seen = 0;
                box.MessageWndProc += (s, e) => { if (e.Message.Msg == 0x0302) seen++; };
                var wndProc = typeof(WatermakTextBox).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
                var paste = Message.Create(box.Handle, 0x0302, IntPtr.Zero, IntPtr.Zero);
                box.DisablePaste = true;
                wndProc.Invoke(box, new object[] { paste });
                Assert.Equal(0, seen);
                box.DisablePaste = false;
                wndProc.Invoke(box, new object[] { paste });
                Assert.Equal(1, seen);
            }
        }

        [Fact]
        public void DraggingItemsMovesThemToTheDropPlace()
        {
            using (var form = new Form())
            {
                var list = new ListViewX { View = View.LargeIcon, Size = new Size(300, 200) };
                foreach (var name in new[] { "A", "B", "C", "D" }) list.Items.Add(name);
                form.Controls.Add(list);
                form.Show();

                list.Items[0].Selected = true;
                list.InsertionMark.Index = 2;
                list.InsertionMark.AppearsAfterItem = true;
                var data = new DataObject(list.SelectedItems);
                var drop = typeof(ListViewX).GetMethod("OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic);
                drop.Invoke(list, new object[] { new DragEventArgs(data, 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move) });

                Assert.Equal(new[] { "B", "C", "A", "D" }, Texts(list));
            }
        }

        private static string[] Texts(ListView list)
        {
            var texts = new string[list.Items.Count];
            for (int i = 0; i < texts.Length; i++) texts[i] = list.Items[i].Text;
            return texts;
        }

        [Fact]
        public void ContainerRoundsItsCornersWithHalfFaceAndLabelXWrapsItsLines()
        {
            using (var form = new Form { BackColor = Color.White })
            {
                var container = new global::PosBar.Container { Size = new Size(200, 100), Radius = 10,
                    BackColor = Color.FromArgb(0, 153, 203), HalfFaceColor = Color.Black, HalfFaceWidth = 20 };
                form.Controls.Add(container);
                using (var bitmap = Draw(container))
                {
                    Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(0, 0).ToArgb());
                    Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(10, 50).ToArgb());
                    Assert.Equal(Color.FromArgb(0, 153, 203).ToArgb(), bitmap.GetPixel(100, 50).ToArgb());
                }
            }

            var label = new LabelX(new System.ComponentModel.Container()) { Size = new Size(100, 120), ForeColor = Color.Red,
                BackColor = Color.White, Font = new Font("Noto Sans CJK SC", 9F), LineDistance = 5 };
            label.Text = "一";
            int oneLine = LowestRedRow(label);
            label.Text = "一二三四五六七八九十一二三四五六七八九十";
            int wrapped = LowestRedRow(label);
            Assert.True(wrapped > oneLine + 10, oneLine + " -> " + wrapped);
        }

        private static int LowestRedRow(Control control)
        {
            using (var bitmap = Draw(control))
            {
                for (int y = bitmap.Height - 1; y >= 0; y--)
                    if (CountPixels(bitmap, IsRed, new Rectangle(0, y, bitmap.Width, 1)) > 0) return y;
            }
            return -1;
        }
    }
}
