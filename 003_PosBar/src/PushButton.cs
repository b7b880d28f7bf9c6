/*
 * Draws a custom button with GDI+. OnPaint builds a rectangular, rounded or elliptical path and
 * fills it with a gradient or a solid colour, with an optional left strip. It then adds an
 * optional top line, a border and a small check-text badge, and hands the image and text to the
 * base class. The mouse overrides keep a hover/leave state in MAction, which OnPaint reads to pick
 * colours and an offset. Several colour getters overwrite their stored value from BackColor when
 * ConsistentBackColor or IsDarkerBackColor is set, so what is read back can differ from what was
 * assigned.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;

namespace PosBar
{
    /// <summary>
    /// 常见按键，使用GDI+。
    /// </summary>
    public class PushButton : ButtonBaseX
    {
        /// <summary>
        /// When true, a disabled button draws its text in WhiteSmoke instead of ForeColor.
        /// </summary>
        public bool IsEnableColor { get; set; } = true;
        private bool _bordered = true; // 是否存在边框
        private Color _borderColor = Color.White; // 边框颜色

        private bool _gradualed = true; // 是否支持渐变
        private Color _generalColor = Color.White; // 非渐变基本色
        private GradualMethod _gradualAlign; // 渐变方式
        private bool headLined = true; // 是否显示头部横线
        private Color _headLineColor = Color.FromArgb(163, 216, 210); // 头部横线颜色
        private Color _firstGradualColor = Color.FromArgb(0, 153, 203); // 第一渐变颜色
        private Color _secondGradualColor = Color.FromArgb(0, 153, 203); // 第二渐变颜色

        private string _checkText; // 选中标示文字
        /// <summary>
        /// Hover state set by the mouse overrides and read by OnPaint; it starts as Leave, so the
        /// first paint uses the plain gradient colours.
        /// </summary>
        private MouseAction MAction = MouseAction.Leave;//鼠标事件标志位

        /// <summary>
        /// 获取或设置阻止单击事件后控件前景色
        /// </summary>
        [Category("外观"), Description("获取或设置阻止单击事件后控件前景色"), DefaultValue(typeof(Color), "#F5F5F5")]
        public Color KeepForeColor { get; set; } = Color.WhiteSmoke;

        /// <summary>
        /// Turns on user painting, repaint on resize, transparent BackColor support and double
        /// buffering, so OnPaint draws the whole face without flicker.
        /// </summary>
        public PushButton()
        {
            //双缓冲，防闪烁
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.DoubleBuffer, true);
            // Clearing Opaque lets the background be painted before OnPaint, which the
            // SupportsTransparentBackColor style needs.
            SetStyle(ControlStyles.Opaque, false);
            this.DoubleBuffered = true;
        }

        /// <summary>
        /// Paints in a fixed order so later layers sit on top: shape and fill, strip, top line,
        /// border, badge, then the base class image and text.
        /// </summary>
        protected override void OnPaint(PaintEventArgs p)
        {
            Graphics g = p.Graphics;//绘图
            // Resizes the width to fit the text before drawing. For example, a text 60 px wide
            // plus a check text gives 60 + 20 + 15 = 95 px.
            if (AutoTelescopic)
            {
                int x = (int)g.MeasureString(Text, Font).Width;
                if(!string.IsNullOrEmpty(CheckText))
                {
                    x += 20;
                }
                Width = x + 15;
            }

            int flag = 0;//闪动偏移
            int rnd = Radius;//圆角弧度

            //如果圆角大于3设置图像质量
            if (rnd > 3)
            {
                // Clamps the corner size to the control width, so a Radius of 200 on an 80 px
                // button becomes 80.
                if (rnd > Width) rnd = Width;
                // High-quality smoothing is only turned on for corners larger than 3 px; smaller
                // radii and square corners draw without antialiasing.
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
            }

            //基础颜色
            Color overColorVal = OverColor != null ? (Color)OverColor : GetColorIncreased(FirstGradualColor, 15, -5, -8);
            Color overColorVal2 = OverColor != null ? (Color)OverColor : GetColorIncreased(SecondGradualColor, 15, -5, -8);
            Color clrFirst = FirstGradualColor, clrSecond = SecondGradualColor;
            //横竖条宽度
            int region = Width / 50;
            // Picks the offset and colours from the hover state: Click shifts the shape 2 px, Over
            // swaps in the hover colours, and Leave restores the normal gradient.
            switch (MAction)
            {
                case MouseAction.Click:
                    flag = 2;
                    break;
                case MouseAction.Leave://->
                    flag = 0;
                    clrFirst = FirstGradualColor;
                    clrSecond = SecondGradualColor;
                    break;
                case MouseAction.Over:
                    clrFirst = overColorVal;
                    clrSecond = overColorVal2;
                    break;
            }
            //创建区域
            GraphicsPath ButtonShape = new GraphicsPath();
            // The shape rectangle starts at the click offset, so in the Click state the whole face
            // moves 2 px right and down.
            Rectangle destRect = new Rectangle(flag, flag
                , ClientSize.Width, ClientSize.Height);

            if (rnd == 0)//无圆角
            {
                ButtonShape.AddRectangle(destRect);
            }
            else//有圆角
            {
                int x = destRect.X;
                int y = destRect.Y;
                int width = destRect.Width;
                int height = destRect.Height;

                int lineW = 1;//线宽

                //如果rndRect是个椭圆
                ButtonShape = new GraphicsPath();
                // When the clamped radius equals the client width, the shape becomes an ellipse.
                // With a border it shrinks by 2 px each way so the stroke stays inside.
                if (width == rnd)
                {
                    if (Bordered)
                    {
                        width -= 2;
                        height -= 2;
                    }
                    ButtonShape.AddEllipse(x, y, width, height);
                }
                else
                {
                    // Each corner arc is a rnd-by-rnd quarter circle, and GraphicsPath joins them
                    // with straight edges. At x = 0 and width 100 with rnd 10, the right arcs
                    // start at 100 - 1 - 10 = 89.
                    ButtonShape.AddArc(x, y, rnd, rnd, 180, 90);//左上角
                    ButtonShape.AddArc(x + width - lineW - rnd, y, rnd, rnd, 270, 90);//右上角
                    ButtonShape.AddArc(x + width - lineW - rnd, height - lineW - y - rnd, rnd, rnd, 0, 90);//右下角
                    ButtonShape.AddArc(x, height - y - lineW - rnd, rnd, rnd, 90, 90);//左下角
                }

            }
            // Closing the figure adds the final left edge from the bottom-left arc back to the
            // top-left arc.
            ButtonShape.CloseFigure();
            
            //按键渐变背景显示
            if (Gradualed)
            {
                LinearGradientBrush gBrush = null;

                // Maps GradualAlign to the matching LinearGradientMode across destRect, going from
                // clrFirst to clrSecond.
                switch (GradualAlign)
                {
                    case GradualMethod.UpToDown://上到下渐变
                        gBrush = new LinearGradientBrush(destRect, clrFirst, clrSecond, LinearGradientMode.Vertical);
                        break;
                    case GradualMethod.RightUpToLeftDown://右上角到左下角渐变
                        gBrush = new LinearGradientBrush(destRect, clrFirst, clrSecond, LinearGradientMode.BackwardDiagonal);
                        break;
                    case GradualMethod.LeftUpToRightDown://左上角到右下角渐变
                        gBrush = new LinearGradientBrush(destRect, clrFirst, clrSecond, LinearGradientMode.ForwardDiagonal);
                        break;
                    case GradualMethod.LeftToRight://左到右渐变
                        gBrush = new LinearGradientBrush(destRect, clrFirst, clrSecond, LinearGradientMode.Horizontal);
                        break;
                }
                g.FillPath(gBrush, ButtonShape);//渐变区域
            }
            else//非渐变
            {
                // In solid mode the fill comes from GeneralColor, whose getter may replace the
                // stored colour with one taken from BackColor.
                using (Brush brush = new SolidBrush(GeneralColor))
                {
                    g.FillPath(brush, ButtonShape);
                }
                // Draws an extra left strip only in solid mode and only when the scaled
                // HalfFaceWidth is positive.
                if(HalfFace && HalfFaceWidth > 0)
                {
                    int x = destRect.X;
                    int y = destRect.Y;
                    int width = destRect.Width;
                    int height = destRect.Height;
                    using (GraphicsPath buttonShape = new GraphicsPath())
                    {
                        buttonShape.AddArc(x, y, rnd, rnd, 180, 90);//左上角

                        // The strip runs from the top-left arc to HalfFaceWidth, then straight
                        // down to height - 1 and back through the bottom-left arc. These lines use
                        // client coordinates without the click offset.
                        buttonShape.AddLine(rnd, 0, HalfFaceWidth, 0);
                        buttonShape.AddLine(HalfFaceWidth, 0, HalfFaceWidth, height-1);

                        buttonShape.AddArc(x, height - y - 1 - rnd, rnd, rnd, 90, 90);//左下角
                        using (Brush borderBrush = new SolidBrush(BorderColor))
                        {
                            // The strip is filled with HalfFaceColor, not with the border colour.
                            g.FillPath(new SolidBrush(HalfFaceColor), buttonShape);
                        }

                    }
                }
            }

            //按键头部横线显示
            if (HeadLined)
            {
                using (Pen pen = new Pen(HeadLineColor, 1))
                {
                    // The top line is 1 px high at y = 1 and runs from x = 1 to two pixels short
                    // of the right edge, so it ignores rounded corners.
                    g.DrawLine(pen, new Point(1, 1), new Point(ClientSize.Width - 2, 1));
                }
            }
            if(Bordered)
            {
                var color = BorderColor;
                // In solid mode with KeepClick set, the border takes the fill colour, so it blends
                // into the face.
                if (KeepClick && !Gradualed) color = GeneralColor;
                using (Pen pen = new Pen(color, 0.9f))
                {
                    g.DrawPath(pen, ButtonShape);
                }
            }
            
            //选中标记的字符
            if(!string.IsNullOrEmpty(CheckText))
            {
                // The badge uses a fixed 12 px font, independent of the control's Font.
                using (Font f = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Pixel))
                {
                    int w = 16;
                    // Places a 16 px square 25 px from the right edge and centred vertically. On a
                    // 120×40 button it sits at (95, 12).
                    int x = ClientSize.Width - 25;
                    int y = (ClientSize.Height - w) / 2;
                    int s = (int)g.MeasureString(CheckText, f).Width;
                    destRect = new Rectangle(x, y, w, w);

                    using (GraphicsPath bShape = new GraphicsPath())
                    {
                        bShape.AddRectangle(destRect);

                        using (Brush borderBrush = new SolidBrush(BorderColor))
                        {
                            g.FillPath(borderBrush, bShape);
                        }
                    }
                    // The badge text is drawn in SecondGradualColor on a BorderColor square. It is
                    // centred horizontally by its measured width and placed 1 px below the top of
                    // the square.
                    using (Brush foreBrush = new SolidBrush(SecondGradualColor))
                    {
                        g.DrawString(CheckText, f, foreBrush, x + (w - s) / 2, y + 1);
                    }
                }
            }

            //显示图像
            DrawImage(g);
            //画字符串
            Color foreColor2 = ForeColor;
            // A disabled state with IsEnableColor wins over KeepClick. Only an enabled button with
            // KeepClick uses KeepForeColor.
            if (!this.Enabled && IsEnableColor)
            {
                foreColor2 = Color.WhiteSmoke;
            }
            else if(KeepClick)
            {
                foreColor2 = KeepForeColor;
            }
            DrawString(g, foreColor2);
        }
    
        /// <summary>
        /// 当鼠标进入控件时，重载OnMouseEnter()
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            // Sets the state before Invalidate so the next paint uses the hover colours.
            MAction = MouseAction.Over;
            this.Invalidate();
            base.OnMouseEnter(e);
        }
        
        /// <summary>
        /// 当鼠标离开控件时（后），重载OnMouseLeave()
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            // Leaving restores the normal colours and offset on the next paint.
            MAction = MouseAction.Leave;
            this.Invalidate();
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// Raises the base click first, then resets the state to Leave and repaints, so handlers
        /// run while the old state is still set.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            MAction = MouseAction.Leave;
            this.Invalidate();
        }

        /// <summary>
        /// 使控件发送Click事件 
        /// 比直接调用OnClick()方法好
        /// </summary>
        public void SendClick()
        {
            // Going through OnClick runs the same state reset and repaint as a real click.
            OnClick(EventArgs.Empty);
        }

        /// <summary>
        /// Setting Bordered repaints at once through Refresh. Changes to BorderColor are only seen
        /// at the next paint.
        /// </summary>
        [Category("外观"), Description("是否存在边框"), DefaultValue(true)]
        public bool Bordered
        {
            get
            {
                return this._bordered;
            }
            set
            {
                this._bordered = value;
                this.Refresh();
            }
        }

        [Category("外观"), Description("边框颜色"), DefaultValue(typeof(Color), "#FFFFFF")]
        public Color BorderColor
        {
            get
            {
                return this._borderColor;
            }
            set
            {
                this._borderColor = value;
            }
        }

        [Category("外观"), Description("是否支持渐变"), DefaultValue(true)]
        public bool Gradualed
        {
            get
            {
                return this._gradualed;
            }
            set
            {
                // Invalidates only on a real change, so assigning the same value does not repaint.
                if (this._gradualed != value)
                {
                    this._gradualed = value;
                    this.Invalidate();
                }
            }
        }

        [Category("外观"), Description("非渐变基本色"), DefaultValue(typeof(Color), "#FFFFFF")]
        public Color GeneralColor
        {
            get
            {
                // An empty colour is replaced once by BackColor and stored. Otherwise, with
                // IsDarkerBackColor set, every read recomputes from BackColor and overwrites the
                // assigned value.
                if (_generalColor == Color.Empty)
                    _generalColor = this.BackColor;
                else if (IsDarkerBackColor)
                {
                    _generalColor = GetColorIncreased(this.BackColor, 5, -1, -1);
                }
                return _generalColor;
            }
            set
            {
                this._generalColor = value;
            }
        }
        
        /// <summary>
        /// Like Bordered, this setter forces a synchronous repaint through Refresh.
        /// </summary>
        [Category("外观"), Description("是否显示头部横线"), DefaultValue(true)]
        public bool HeadLined
        {
            get
            {
                return headLined;
            }
            set
            {
                headLined = value;
                Refresh();
            }
        }

        /// <summary>
        /// Used only for the top line drawn when HeadLined is true.
        /// </summary>
        [Category("外观"), Description("第一渐变颜色"), DefaultValue(typeof(Color), "#A3D8D2")]
        public Color HeadLineColor
        {
            get
            {
                return this._headLineColor;
            }
            set
            {
                this._headLineColor = value;
            }
        }

        [Category("外观"), Description("第一渐变颜色"), DefaultValue(typeof(Color), "#82C9C5")]
        public Color FirstGradualColor
        {
            get
            {
                // ConsistentBackColor takes precedence over IsDarkerBackColor. Either one
                // overwrites the stored field, so clearing the flag later leaves the
                // BackColor-based value in place.
                if (this.ConsistentBackColor)
                {
                    this._firstGradualColor = this.BackColor;
                }
                else if (IsDarkerBackColor)
                {
                    _firstGradualColor = GetColorIncreased(this.BackColor, 5, -1, -1);
                }
                return this._firstGradualColor;
            }
            set
            {
                this._firstGradualColor = value;
            }
        }
        
        [Category("外观"), Description("第二渐变颜色"), DefaultValue(typeof(Color), "#62B1B5")]
        public Color SecondGradualColor
        {
            get
            {
                // Same rules as FirstGradualColor. This colour is also used for the badge text.
                if (this.ConsistentBackColor)
                {
                    this._secondGradualColor = this.BackColor;
                }
                else if(IsDarkerBackColor)
                {
                    _secondGradualColor = GetColorIncreased(this.BackColor, 5, -1, -1);
                }
                return this._secondGradualColor;
            }
            set
            {
                this._secondGradualColor = value;
            }
        }

        /// <summary>
        /// Only the four GradualMethod values in OnPaint's switch pick a gradient brush.
        /// </summary>
        public GradualMethod GradualAlign
        {
            get
            {
                return this._gradualAlign;
            }
            set
            {
                this._gradualAlign = value;
            }
        }

        /// <summary>
        /// A non-empty value draws the badge and, with AutoTelescopic, adds 20 px to the computed
        /// width.
        /// </summary>
        [Category("外观")]
        public string CheckText
        {
            get
            {
                return this._checkText;
            }
            set
            {
                this._checkText = value;
            }
        }

        /// <summary>
        /// When true, both gradient getters return BackColor.
        /// </summary>
        private bool _consistentBackColor = false;
        /// <summary>
        /// 是否和BackColor一致
        /// </summary>
        [Category("外观"), DefaultValue(false)]
        public bool ConsistentBackColor
        {
            get
            {
                return this._consistentBackColor;
            }
            set
            {
                this._consistentBackColor = value;
            }
        }

        /// <summary>
        /// When true, the gradient colours and GeneralColor are rebuilt from BackColor with offsets
        /// 5, -1 and -1 on every read.
        /// </summary>
        private bool _isDarkerBackColor = false;
        /// <summary>
        /// 是否比 BackColor 更深一项
        /// </summary>
        [Category("外观"), DefaultValue(false)]
        public bool IsDarkerBackColor
        {
            get
            {
                return this._isDarkerBackColor;
            }
            set
            {
                this._isDarkerBackColor = value;
            }
        }

        private bool _halfFace = false;
        /// <summary>
        /// 是否显示 半边面
        /// </summary>
        [Category("外观"), DefaultValue(false)]
        public bool HalfFace
        {
            get
            {
                return this._halfFace;
            }
            set
            {
                this._halfFace = value;
            }
        }

        /// <summary>
        /// Stored unscaled; the getter applies the scale.
        /// </summary>
        private int _halfFaceWidth = 0;
        /// <summary>
        /// 半边面的宽度
        /// </summary>
        [Category("外观"), DefaultValue(10)]
        public int HalfFaceWidth
        {
            get
            {
                // A non-empty BarConfig.Scale multiplies the stored width by its Width factor, so
                // 10 at a factor of 1.5 reads as 15.
                if (!BarConfig.Scale.IsEmpty)
                {
                    return Convert.ToInt32(_halfFaceWidth * BarConfig.Scale.Width);
                }
                else
                    return this._halfFaceWidth;
            }
            set
            {
                this._halfFaceWidth = value;
            }
        }


        /// <summary>
        /// Used only to fill the left strip in solid mode.
        /// </summary>
        private Color _halfFaceColor = Color.White;
        /// <summary>
        /// 获取或设置半边面的颜色
        /// </summary>
        [Category("外观"), DefaultValue(typeof(Color), "#FFFFFF")]
        public Color HalfFaceColor
        {
            get
            {
                return this._halfFaceColor;
            }
            set
            {
                this._halfFaceColor = value;
            }
        }

        /// <summary>
        /// Null means the hover colours are derived from the gradient colours in OnPaint.
        /// </summary>
        private Color? _overColor = null;
        /// <summary>
        /// 得到或设置，按键经过时的色彩样式
        /// </summary>
        [Category("外观")]
        public Color? OverColor
        {
            get
            {
                return this._overColor;
            }
            set
            {
                this._overColor = value;
            }
        }

        /// <summary>
        /// When true, OnPaint sets Width from the measured text on every paint, overriding any
        /// width set elsewhere.
        /// </summary>
        private bool _autoTelescopic = false;
        /// <summary>
        /// 是否自动伸缩
        /// </summary>
        [Category("外观"), DefaultValue(false)]
        public bool AutoTelescopic
        {
            get
            {
                return this._autoTelescopic;
            }
            set
            {
                this._autoTelescopic = value;
            }
        }

        /// <summary>
        /// 获取或设置是否阻止单击事件
        /// </summary>
        [Category("行为"), DefaultValue(false), Description("获取或设置是否阻止单击事件")]
        public bool KeepClick { get; set; }

        /// <summary>
        /// 阻止单击事件的提醒信息
        /// </summary>
        [Browsable(false)]
        public string KeepMessage { get; set; }

    }
}
