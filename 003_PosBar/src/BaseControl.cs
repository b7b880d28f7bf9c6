using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace PosBar
{
    /// <summary>
    /// 基础控件，使用GDI+。 The face is the BackColor; each of the four borders is drawn with its
    /// own width, then the image and the (multi-line) text. Child controls can be added to it.
    /// </summary>
    public class BaseControl : Control
    {
        private Color _baseColor = SystemColors.Control;
        private float _borderTop = 0F;
        private float _borderBottom = 0F;
        private float _borderLeft = 0F;
        private float _borderRight = 0F;
        private Color _borderColor = Color.FromArgb(0, 122, 189);
        private Color _borderColor2 = Color.FromArgb(39, 167, 212);
        private bool _autoBorderColor = false;
        private bool _isInnerBorder = false;
        private Image _image = null;
        private Point _maxImageSize = new Point(0, 0);
        private int _showTextWith = 0;
        private ContentAlignment _textAlign = ContentAlignment.MiddleCenter;

        public BaseControl()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        /// <summary>
        /// 基础颜色: the colour the automatic border colour is worked out from.
        /// </summary>
        [Category("外观"), Description("基础颜色"), DefaultValue(typeof(Color), "Control")]
        public virtual Color BaseColor
        {
            get { return _baseColor; }
            set { _baseColor = value; Invalidate(); }
        }

        [Category("外观"), Description("上边框宽度"), DefaultValue(0F)]
        public float BorderTop
        {
            get { return _borderTop; }
            set { _borderTop = value; Invalidate(); }
        }

        [Category("外观"), Description("下边框宽度"), DefaultValue(0F)]
        public float BorderBottom
        {
            get { return _borderBottom; }
            set { _borderBottom = value; Invalidate(); }
        }

        [Category("外观"), Description("左边框宽度"), DefaultValue(0F)]
        public float BorderLeft
        {
            get { return _borderLeft; }
            set { _borderLeft = value; Invalidate(); }
        }

        [Category("外观"), Description("右边框宽度"), DefaultValue(0F)]
        public float BorderRight
        {
            get { return _borderRight; }
            set { _borderRight = value; Invalidate(); }
        }

        /// <summary>
        /// 边框颜色 (outer line). With AutoBorderColor it is worked out from BaseColor instead.
        /// </summary>
        [Category("外观"), Description("边框颜色"), DefaultValue(typeof(Color), "#007ABD")]
        public Color BorderColor
        {
            get { return _autoBorderColor ? ColorIncreased(_baseColor, -40, -40, -40) : _borderColor; }
            set { _borderColor = value; Invalidate(); }
        }

        /// <summary>
        /// 内边框颜色: the 1 px line drawn inside each border when IsInnerBorder is set.
        /// </summary>
        [Category("外观"), Description("内边框颜色"), DefaultValue(typeof(Color), "#27A7D4")]
        public Color BorderColor2
        {
            get { return _autoBorderColor ? ColorIncreased(_baseColor, 10, 10, 10) : _borderColor2; }
            set { _borderColor2 = value; Invalidate(); }
        }

        [Category("外观"), Description("边框颜色是否由基础颜色自动生成"), DefaultValue(false)]
        public bool AutoBorderColor
        {
            get { return _autoBorderColor; }
            set { _autoBorderColor = value; Invalidate(); }
        }

        [Category("外观"), Description("是否显示内边框"), DefaultValue(false)]
        public bool IsInnerBorder
        {
            get { return _isInnerBorder; }
            set { _isInnerBorder = value; Invalidate(); }
        }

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

        /// <summary>
        /// 文字显示起点: the text starts this many pixels from the left (e.g. past a caption
        /// column); 0 gives the text the whole inner area.
        /// </summary>
        [Category("外观"), Description("文字显示起点"), DefaultValue(0)]
        public int ShowTextWith
        {
            get { return _showTextWith; }
            set { _showTextWith = value; Invalidate(); }
        }

        [Category("外观"), Description("文字对齐方式"), DefaultValue(ContentAlignment.MiddleCenter)]
        public virtual ContentAlignment TextAlign
        {
            get { return _textAlign; }
            set { _textAlign = value; Invalidate(); }
        }

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; Invalidate(); }
        }

        /// <summary>
        /// The area inside the four borders.
        /// </summary>
        protected Rectangle InnerRectangle
        {
            get
            {
                int l = (int)Math.Ceiling(BorderLeft), t = (int)Math.Ceiling(BorderTop);
                int r = (int)Math.Ceiling(BorderRight), b = (int)Math.Ceiling(BorderBottom);
                return new Rectangle(l, t, Math.Max(0, Width - l - r), Math.Max(0, Height - t - b));
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            DrawBorders(g);
            Rectangle inner = InnerRectangle;
            DrawImage(g, inner);
            DrawText(g, inner);
            base.OnPaint(e);
        }

        /// <summary>
        /// 画边框: each side as a band of its own width, the inner line 1 px inside it.
        /// </summary>
        protected virtual void DrawBorders(Graphics g)
        {
            using (Brush brush = new SolidBrush(BorderColor))
            {
                if (BorderTop > 0) g.FillRectangle(brush, 0, 0, Width, BorderTop);
                if (BorderBottom > 0) g.FillRectangle(brush, 0, Height - BorderBottom, Width, BorderBottom);
                if (BorderLeft > 0) g.FillRectangle(brush, 0, 0, BorderLeft, Height);
                if (BorderRight > 0) g.FillRectangle(brush, Width - BorderRight, 0, BorderRight, Height);
            }
            if (!IsInnerBorder) return;
            using (Pen pen = new Pen(BorderColor2, 1))
            {
                if (BorderTop > 0) g.DrawLine(pen, 0, BorderTop, Width - 1, BorderTop);
                if (BorderBottom > 0) g.DrawLine(pen, 0, Height - BorderBottom - 1, Width - 1, Height - BorderBottom - 1);
                if (BorderLeft > 0) g.DrawLine(pen, BorderLeft, 0, BorderLeft, Height - 1);
                if (BorderRight > 0) g.DrawLine(pen, Width - BorderRight - 1, 0, Width - BorderRight - 1, Height - 1);
            }
        }

        /// <summary>
        /// 画图像: centred in the area, shrunk to MaxImageSize when it is set.
        /// </summary>
        protected virtual void DrawImage(Graphics g, Rectangle area)
        {
            if (Image == null) return;
            Size size = ImageSizeFor(Image, MaxImageSize);
            int x = area.X + (area.Width - size.Width) / 2;
            int y = area.Y + (area.Height - size.Height) / 2;
            g.DrawImage(Image, new Rectangle(x, y, size.Width, size.Height));
        }

        /// <summary>
        /// 画文字: the lines of Text in ForeColor, placed by TextAlign inside the area.
        /// </summary>
        protected virtual void DrawText(Graphics g, Rectangle area)
        {
            if (string.IsNullOrEmpty(Text)) return;
            if (ShowTextWith > 0)
            {
                area = new Rectangle(area.X + ShowTextWith, area.Y, Math.Max(0, area.Width - ShowTextWith), area.Height);
            }
            using (Brush brush = new SolidBrush(Enabled ? ForeColor : ColorIncreased(ForeColor, 60, 60, 60)))
            using (StringFormat format = FormatFor(TextAlign))
            {
                g.DrawString(Text.Replace("\r\n", "\n"), Font, brush, area, format);
            }
        }

        /// <summary>
        /// An image's size after shrinking it (keeping its proportions) into max; 0 means no limit.
        /// </summary>
        internal static Size ImageSizeFor(Image image, Point max)
        {
            float w = image.Width, h = image.Height;
            float scale = 1F;
            if (max.X > 0 && w > max.X) scale = Math.Min(scale, max.X / w);
            if (max.Y > 0 && h > max.Y) scale = Math.Min(scale, max.Y / h);
            return new Size(Math.Max(1, (int)(w * scale)), Math.Max(1, (int)(h * scale)));
        }

        /// <summary>
        /// The StringFormat for a ContentAlignment.
        /// </summary>
        internal static StringFormat FormatFor(ContentAlignment align)
        {
            StringFormat format = new StringFormat();
            switch (align)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.BottomLeft:
                    format.Alignment = StringAlignment.Near;
                    break;
                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    format.Alignment = StringAlignment.Far;
                    break;
                default:
                    format.Alignment = StringAlignment.Center;
                    break;
            }
            switch (align)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.TopCenter:
                case ContentAlignment.TopRight:
                    format.LineAlignment = StringAlignment.Near;
                    break;
                case ContentAlignment.BottomLeft:
                case ContentAlignment.BottomCenter:
                case ContentAlignment.BottomRight:
                    format.LineAlignment = StringAlignment.Far;
                    break;
                default:
                    format.LineAlignment = StringAlignment.Center;
                    break;
            }
            return format;
        }

        /// <summary>
        /// The colour with r, g and b added to its channels, kept within 0..255.
        /// </summary>
        internal static Color ColorIncreased(Color color, int r, int g, int b)
        {
            return Color.FromArgb(color.A, Clamp(color.R + r), Clamp(color.G + g), Clamp(color.B + b));
        }

        private static int Clamp(int value)
        {
            return value < 0 ? 0 : (value > 255 ? 255 : value);
        }
    }
}
