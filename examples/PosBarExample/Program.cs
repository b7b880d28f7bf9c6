// Example for 003 PosBar: one window with each control of the library.
using System;
using System.Drawing;
using System.Windows.Forms;
using PosBar;

namespace PosBarExample
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new ExampleForm());
        }
    }

    class ExampleForm : Form
    {
        public ExampleForm()
        {
            Text = "PosBar";
            ClientSize = new Size(620, 440);
            BackColor = Color.White;
            Font = new Font("Noto Sans CJK SC", 9F);

            // PushButton: gradient (ToDowm), flat with a half face, rounded, check badge, width following its text.
            Controls.Add(new PushButton { Text = "渐变按键", Location = new Point(10, 10), Size = new Size(110, 40), Radius = 8,
                GradualAlign = GradualMethod.ToDowm, FirstGradualColor = Color.FromArgb(0, 153, 203),
                SecondGradualColor = Color.FromArgb(0, 90, 140), ForeColor = Color.White });
            Controls.Add(new PushButton { Text = "平面半边面", Location = new Point(130, 10), Size = new Size(110, 40), Radius = 8,
                Gradualed = false, GeneralColor = Color.FromArgb(85, 204, 221), HalfFace = true, HalfFaceWidth = 14,
                HalfFaceColor = Color.FromArgb(203, 99, 110), ForeColor = Color.White, HeadLined = false });
            Controls.Add(new PushButton { Text = "已选", CheckText = "✓", Location = new Point(250, 10), Size = new Size(110, 40),
                Radius = 4, GradualAlign = GradualMethod.LeftToRight, ForeColor = Color.White });
            Controls.Add(new PushButton { Text = "宽度随文字伸缩的按键", AutoTelescopic = true, Location = new Point(370, 10),
                Size = new Size(40, 40), Radius = 0, GradualAlign = GradualMethod.LeftUpToRightDown, ForeColor = Color.White });

            // PanelX: striped top and bottom edges, its Text shown.
            Controls.Add(new PanelX { Text = "PanelX: 连接服务器中 ..\n获得登录证书", Location = new Point(10, 65), Size = new Size(290, 80),
                IsTopAlternate = true, IsBottomAlternate = true, BackColor = Color.FromArgb(242, 242, 242), ForeColor = Color.Red,
                BorderLeft = 1, BorderRight = 1, BorderColor = Color.FromArgb(208, 208, 208) });

            // WatermakTextBox: one empty (watermark shows), one with text.
            Controls.Add(new WatermakTextBox { WaterText = "请输入动态码", Location = new Point(320, 70), Size = new Size(200, 21) });
            Controls.Add(new WatermakTextBox { WaterText = "请输入动态码", Text = "827364", Location = new Point(320, 100), Size = new Size(200, 21), DisablePaste = true });

            // LabelX in a Container with a half face.
            var container = new Container { Location = new Point(10, 160), Size = new Size(290, 120), Radius = 10,
                BackColor = Color.FromArgb(0, 153, 203), HalfFaceColor = Color.FromArgb(0, 90, 140), HalfFaceWidth = 20 };
            container.Controls.Add(new LabelX { Text = "LabelX 多行文字，行距 5 像素，超出宽度时自动换行。\n第二段", LineDistance = 5,
                Location = new Point(30, 10), Size = new Size(250, 100), ForeColor = Color.White });
            Controls.Add(container);

            // ListViewX: owner-drawn tiles that can be dragged into another order.
            var list = new ListViewX { Location = new Point(320, 160), Size = new Size(290, 270), View = View.LargeIcon, BackColor = Color.White };
            foreach (var name in new[] { "收银", "会员", "商品", "报表", "设置", "诊断" })
            {
                list.Items.Add(new ListViewItem(name));
            }
            list.Items[1].Selected = true;
            Controls.Add(list);
        }
    }
}
