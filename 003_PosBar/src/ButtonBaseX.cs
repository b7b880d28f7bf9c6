using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PosBar
{
    /// <summary>
    /// 按键基类: radius, flag, image and the helpers that the buttons draw their face with. With
    /// an image and a text, the two are centred together, the image on the left.
    /// </summary>
    public class ButtonBaseX : Control
    {
        /// <summary>
        /// 图像与文字的间距
        /// </summary>
        private const int ImageTextSpace = 4;

        private int _radius = 0;
        private Image _image = null;
        private Point _maxImageSize = new Point(0, 0);

        public ButtonBaseX()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
        }

        /// <summary>
        /// 圆角弧度 (0: square corners)
        /// </summary>
        [Category("外观"), Description("圆角弧度"), DefaultValue(0)]
        public int Radius
        {
            get { return _radius; }
            set { _radius = value < 0 ? 0 : value; Invalidate(); }
        }

        /// <summary>
        /// 标志位: a value the caller keeps with the button.
        /// </summary>
        [Browsable(false), DefaultValue(0L)]
        public long Flag { get; set; }

        [Category("外观"), Description("图像"), DefaultValue(null)]
        public Image Image
        {
            get { return _image; }
            set { _image = value; Invalidate(); }
        }

        /// <summary>
        /// 图像最大尺寸 (X width, Y height). 0 leaves that side at the image's own size.
        /// </summary>
        [Category("外观"), Description("图像最大尺寸")]
        public Point MaxImageSize
        {
            get { return _maxImageSize; }
            set { _maxImageSize = value; Invalidate(); }
        }

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; Invalidate(); }
        }

        /// <summary>
        /// 颜色增量: the colour with r, g and b added to its channels, kept within 0..255.
        /// </summary>
        protected Color GetColorIncreased(Color color, int r, int g, int b)
        {
            return BaseControl.ColorIncreased(color, r, g, b);
        }

        /// <summary>
        /// 画图像, vertically centred; left of the text when there is one.
        /// </summary>
        protected void DrawImage(Graphics g)
        {
            if (Image == null) return;
            Size size = BaseControl.ImageSizeFor(Image, MaxImageSize);
            int y = (ClientSize.Height - size.Height) / 2;
            int x = (ClientSize.Width - ContentWidth(g)) / 2;
            g.DrawImage(Image, new Rectangle(x, y, size.Width, size.Height));
        }

        /// <summary>
        /// 画字符串 in the given colour, centred (right of the image when there is one).
        /// </summary>
        protected void DrawString(Graphics g, Color foreColor)
        {
            if (string.IsNullOrEmpty(Text)) return;
            int left = 0;
            if (Image != null)
            {
                left = (ClientSize.Width - ContentWidth(g)) / 2 + BaseControl.ImageSizeFor(Image, MaxImageSize).Width + ImageTextSpace;
            }
            Rectangle rect = Image == null
                ? new Rectangle(0, 0, ClientSize.Width, ClientSize.Height)
                : new Rectangle(left, 0, Math.Max(0, ClientSize.Width - left), ClientSize.Height);
            using (Brush brush = new SolidBrush(foreColor))
            using (StringFormat format = BaseControl.FormatFor(Image == null ? ContentAlignment.MiddleCenter : ContentAlignment.MiddleLeft))
            {
                g.DrawString(Text, Font, brush, rect, format);
            }
        }

        /// <summary>
        /// Width of image, space and text together.
        /// </summary>
        private int ContentWidth(Graphics g)
        {
            int width = Image == null ? 0 : BaseControl.ImageSizeFor(Image, MaxImageSize).Width;
            if (!string.IsNullOrEmpty(Text))
            {
                width += (Image == null ? 0 : ImageTextSpace) + (int)g.MeasureString(Text, Font).Width;
            }
            return width;
        }
    }
}
