using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PosBar
{
    /// <summary>
    /// 多行标签: the text is broken at '\n' and wherever a line would pass the width, and the lines
    /// are LineDistance pixels apart.
    /// </summary>
    public class LabelX : Control
    {
        private int _lineDistance = 0;
        private ContentAlignment _textAlign = ContentAlignment.TopLeft;

        public LabelX()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
            TabStop = false;
        }

        /// <summary>
        /// Created by a designer: the container disposes the label with the form.
        /// </summary>
        public LabelX(IContainer container) : this()
        {
            container?.Add(this);
        }

        /// <summary>
        /// 行间距 (pixels between two lines)
        /// </summary>
        [Category("外观"), Description("行间距"), DefaultValue(0)]
        public int LineDistance
        {
            get { return _lineDistance; }
            set { _lineDistance = value; Invalidate(); }
        }

        [Category("外观"), Description("文字对齐方式"), DefaultValue(ContentAlignment.TopLeft)]
        public ContentAlignment TextAlign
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
        /// The lines the text is drawn in at the given width.
        /// </summary>
        public List<string> GetLines(Graphics g, int width)
        {
            List<string> lines = new List<string>();
            foreach (string part in (Text ?? "").Replace("\r\n", "\n").Split('\n'))
            {
                string line = "";
                foreach (char c in part)
                {
                    // A line takes characters while it fits; one character always fits.
                    if (line.Length > 0 && g.MeasureString(line + c, Font).Width > width)
                    {
                        lines.Add(line);
                        line = "";
                    }
                    line += c;
                }
                lines.Add(line);
            }
            return lines;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (string.IsNullOrEmpty(Text)) return;
            Graphics g = e.Graphics;
            List<string> lines = GetLines(g, ClientSize.Width);
            int lineHeight = (int)Math.Ceiling(g.MeasureString("国", Font).Height);
            int total = lines.Count * lineHeight + (lines.Count - 1) * LineDistance;
            int y;
            switch (TextAlign)
            {
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.MiddleRight:
                    y = (ClientSize.Height - total) / 2;
                    break;
                case ContentAlignment.BottomLeft:
                case ContentAlignment.BottomCenter:
                case ContentAlignment.BottomRight:
                    y = ClientSize.Height - total;
                    break;
                default:
                    y = 0;
                    break;
            }
            using (Brush brush = new SolidBrush(ForeColor))
            using (StringFormat format = BaseControl.FormatFor(TextAlign))
            {
                format.LineAlignment = StringAlignment.Near;
                foreach (string line in lines)
                {
                    g.DrawString(line, Font, brush, new RectangleF(0, y, ClientSize.Width, lineHeight), format);
                    y += lineHeight + LineDistance;
                }
            }
        }
    }
}
