/*
 * Panel that can paint a dashed two-color strip along its top edge, bottom edge or both, over the
 * normal background. OnPaint adds nothing unless IsTopAlternate or IsBottomAlternate is set; it
 * then tiles 2-pixel-high slanted segments every 20 pixels, alternating two brushes. The brushes
 * are built lazily on first paint and cached, and each color setter disposes and clears its brush
 * and invalidates, so the next paint rebuilds it.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace PosBar {
    [Designer("System.Windows.Forms.Design.ParentControlDesigner, System.Design")]
    public class PanelX : BaseControl {
        [Description("是否使用交替边框(上边框)"), Category("外观"), DefaultValue(false), ]
        public bool IsTopAlternate { get; set; } = false;

        [Description("是否使用交替边框(下边框)"), Category("外观"), DefaultValue(false), ]
        public bool IsBottomAlternate { get; set; } = false;
        /// <summary>
        /// Cached brushes for the two border colors; null means not yet built or dropped after a
        /// color change.
        /// </summary>
        Brush firstBrush = null;
        Brush secondBrush = null;
        Color _firstBorderColor = Color.FromArgb(0, 153, 203);
        Color _secondBorderColor = Color.FromArgb(255, 85, 85);
        public PanelX() {
            DoubleBuffered = true;
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.Opaque, false);
            BaseColor = BackColor;
        }
        protected override CreateParams CreateParams {
            get {
                const int WS_EX_COMPOSITED = 0x02000000;
                CreateParams param = base.CreateParams;
                // Clears bit 0x02000000 from the window style before the handle is created.
                param.Style &= ~WS_EX_COMPOSITED;
                return param;
            }
        }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            if (!IsTopAlternate && !IsBottomAlternate) return;
            if (firstBrush == null) firstBrush = new SolidBrush(FirstBorderColor);
            if (secondBrush == null) secondBrush = new SolidBrush(SecondBorderColor);
            Graphics g = e.Graphics;
            Point[] points = null;
            // Leftmost top piece: a trapezoid with a vertical left edge at x=0, always in the
            // first color.
            if (IsTopAlternate) {
                points = new Point[] {
                new Point(0, 0),
                new Point(10, 0),
                new Point(8, 2),
                new Point(0, 2)};
                g.FillPolygon(firstBrush, points);
            }
            int i = 0;
            int bottom = Height;
            // Bottom segments occupy the last two pixel rows, from Height-2 down to Height.
            int y = bottom - 2;
            if (IsBottomAlternate) {
                points = new Point[] {
                new Point(0, y),
                new Point(10, y),
                new Point(8, bottom),
                new Point(0, bottom)};
                g.FillPolygon(firstBrush, points);
            }
            // The test reads i before the increment and the body uses the incremented value, so
            // segments start at x=20, 40, ... while i*20 <= Width+10; with Width 50 they start at
            // 20, 40 and 60, the last lying outside the control and clipped. Each is 10 pixels
            // wide at its top edge and shifted 2 pixels left at its bottom edge.
            while (i++ * 20 <= (Width - 10)) {
                if (IsTopAlternate) {
                    points = new Point[]{
                    new Point(i * 20, 0),
                    new Point(i * 20 + 10, 0),
                    new Point(i * 20 + 8, 2),
                    new Point(i * 20 - 2, 2)};
                    // Odd i uses the second color and even i the first, so together with the x=0
                    // piece the colors run first, second, first along the edge.
                    g.FillPolygon(i % 2 == 0 ? firstBrush : secondBrush, points);
                }
                if (IsBottomAlternate) {
                    points = new Point[]{
                    new Point(i * 20, y),
                    new Point(i * 20 + 10, y),
                    new Point(i * 20 + 8, bottom),
                    new Point(i * 20 - 2, bottom)};
                    g.FillPolygon(i % 2 == 0 ? firstBrush : secondBrush, points);
                }
            }
        }

        [Description("边框第一个颜色"), Category("外观"), DefaultValue(typeof(Color), "#0099CB")]
        public virtual Color FirstBorderColor {
            get {
                return _firstBorderColor;
            }
            set {
                // Disposing and dropping the cached brush makes OnPaint rebuild it with the new
                // color.
                _firstBorderColor = value;
                firstBrush?.Dispose();
                firstBrush = null;
                Invalidate();
            }
        }

        [Description("边框第二个颜色"), Category("外观"), DefaultValue(typeof(Color), "#FF5555")]
        public virtual Color SecondBorderColor {
            get {
                return _secondBorderColor;
            }
            set {
                _secondBorderColor = value;
                secondBrush?.Dispose();
                secondBrush = null;
                Invalidate();
            }
        }
    }
}
