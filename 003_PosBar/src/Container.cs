using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace PosBar
{
    /// <summary>
    /// 圆角容器: a panel with rounded corners (Radius) and an optional half face, a strip of
    /// HalfFaceColor along its left side. The corners outside the rounding show the parent's colour.
    /// </summary>
    [Designer("System.Windows.Forms.Design.ParentControlDesigner, System.Design")]
    public class Container : BaseControl
    {
        private int _radius = 0;
        private Color? _halfFaceColor = null;
        private int _halfFaceWidth = 0;

        public Container()
        {
            DoubleBuffered = true;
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
        /// 标志位: a value the caller keeps with the container.
        /// </summary>
        [Browsable(false), DefaultValue(0L)]
        public long Flag { get; set; }

        /// <summary>
        /// 半边面的颜色; null draws no half face.
        /// </summary>
        [Category("外观"), Description("半边面的颜色")]
        public Color? HalfFaceColor
        {
            get { return _halfFaceColor; }
            set { _halfFaceColor = value; Invalidate(); }
        }

        /// <summary>
        /// 半边面的宽度, scaled by BarConfig.Scale when one is set.
        /// </summary>
        [Category("外观"), Description("半边面的宽度"), DefaultValue(0)]
        public int HalfFaceWidth
        {
            get
            {
                if (!BarConfig.Scale.IsEmpty)
                {
                    return Convert.ToInt32(_halfFaceWidth * BarConfig.Scale.Width);
                }
                return _halfFaceWidth;
            }
            set { _halfFaceWidth = value; Invalidate(); }
        }

        /// <summary>
        /// The rounded outline of the client area.
        /// </summary>
        protected GraphicsPath GetShape()
        {
            GraphicsPath path = new GraphicsPath();
            int d = Math.Min(Radius * 2, Math.Min(Width, Height));
            if (d <= 0)
            {
                path.AddRectangle(new Rectangle(0, 0, Width, Height));
                return path;
            }
            path.AddArc(0, 0, d, d, 180, 90);
            path.AddArc(Width - d, 0, d, d, 270, 90);
            path.AddArc(Width - d, Height - d, d, d, 0, 90);
            path.AddArc(0, Height - d, d, d, 90, 90);
            path.CloseFigure();
            return path;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            using (GraphicsPath shape = GetShape())
            {
                if (Radius > 0)
                {
                    // The corners outside the rounding take the parent's colour.
                    g.SmoothingMode = SmoothingMode.HighQuality;
                    using (Region outside = new Region(new Rectangle(0, 0, Width, Height)))
                    using (Brush parentBrush = new SolidBrush(Parent != null ? Parent.BackColor : SystemColors.Control))
                    {
                        outside.Exclude(shape);
                        g.FillRegion(parentBrush, outside);
                    }
                }
                if (HalfFaceColor.HasValue && HalfFaceWidth > 0)
                {
                    using (Region face = new Region(shape))
                    using (Brush halfBrush = new SolidBrush(HalfFaceColor.Value))
                    {
                        face.Intersect(new Rectangle(0, 0, HalfFaceWidth, Height));
                        g.FillRegion(halfBrush, face);
                    }
                }
            }
            base.OnPaint(e);
        }
    }
}
