/*
 * Reveals a bitmap inside a PictureBox as a blinds transition. A blank bitmap of the same size is
 * assigned to the box and filled pixel by pixel from a clone of the source, one line per strip on
 * each pass. The vertical method uses 30 column strips and the horizontal one 20 row strips. Any
 * exception is shown in a message box instead of propagating.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PosBar
{
    class ImageEffect
    {
        /// <summary>
        /// 百叶窗效果(垂直方式)
        /// </summary>
        public static void BaiYeChuang1(Bitmap bmp, PictureBox picBox)
        {
            try
            {
                Bitmap newimg = (Bitmap)bmp.Clone();
                // Strip width: for a 300-pixel-wide image n is 10, so strips start at x = 0, 10,
                // ..., 290.
                int n = newimg.Width / 30;
                int n1 = newimg.Height;
                Graphics g = picBox.CreateGraphics();
                g.Clear(Color.White);
                Point[] Loc = new Point[30];
                for (int i = 0; i < 30; i++)
                {
                    Loc[i].Y = 0;
                    Loc[i].X = i * n;
                }
                Bitmap newbmp = new Bitmap(newimg.Width, newimg.Height);

                // Pass i copies column i of every strip at full height and then refreshes the box,
                // so all strips widen together by one column per pass over n passes.
                for (int i = 0; i < n; i++)
                {
                    for (int j = 0; j < 30; j++)
                    {
                        for (int k = 0; k < n1; k++)
                        {
                            newbmp.SetPixel(Loc[j].X + i, Loc[j].Y + k, newimg.GetPixel(Loc[j].X + i, Loc[j].Y + k));
                        }
                    }
                    picBox.Refresh();
                    picBox.Image = newbmp;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "信息提示");
            }
        }

        /// <summary>
        /// 百叶窗效果(水平方式)
        /// </summary>
        public static void BaiYeChuang2(Bitmap bmp, PictureBox picBox)
        {
            try
            {
                Bitmap newimg = (Bitmap)bmp.Clone();
                int n = newimg.Height / 20;
                int n1 = newimg.Width;
                Graphics g = picBox.CreateGraphics();
                g.Clear(Color.Gray);
                Point[] Loc = new Point[20];
                for (int i = 0; i < 20; i++)
                {
                    Loc[i].X = 0;
                    Loc[i].Y = i * n;
                }
                Bitmap newbmp = new Bitmap(newimg.Width, newimg.Height);
                // Same scheme turned sideways: pass i copies row i of all 20 strips across the
                // full width, and a 200-pixel-tall image gives n = 10 passes.
                for (int i = 0; i < n; i++)
                {
                    for (int j = 0; j < 20; j++)
                    {
                        for (int k = 0; k < n1; k++)
                        {
                            newbmp.SetPixel(Loc[j].X + k, Loc[j].Y + i, newimg.GetPixel(Loc[j].X + k, Loc[j].Y + i));
                        }
                    }
                    picBox.Refresh();
                    picBox.Image = newbmp;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "信息提示");
            }
        }
    }
}
