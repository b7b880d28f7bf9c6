/*
 * Text box that shows a gray hint label over itself while its text is empty, and can filter window
 * messages. The label is a child control at (1,1); OnSizeChanged keeps it sized to the box, and
 * the text, enter and leave handlers show it only when Text is empty. WndProc drops WM_PASTE when
 * DisablePaste is set, then offers each other message to MessageWndProc subscribers, who can set
 * Handled to skip default processing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PosBar {
    public class WatermakTextBox : TextBox {
        private readonly Label lblWaterText = new Label();
        private Color _waterColor = Color.FromArgb(203, 203, 203);

        public WatermakTextBox() {
            lblWaterText.AutoSize = false;
            lblWaterText.BorderStyle = BorderStyle.None;
            lblWaterText.ForeColor = WaterColor;
            lblWaterText.Left = 1;
            lblWaterText.Top = 1;
            lblWaterText.Click += lblWaterText_Click;
            // As a child the label covers the edit area; clicks on it are passed to the box by
            // lblWaterText_Click.
            Controls.Add(lblWaterText);
        }

        protected override CreateParams CreateParams {
            get {
                CreateParams param = base.CreateParams;
                param.Style &= ~0x2000000;
                return param;
            }
        }

        public long Flag { get; set; }

        [Category("扩展属性"), Description("显示的水印提示信息")]
        public string WaterText {
            get { return lblWaterText.Text; }
            set {
                lblWaterText.Text = value;
            }
        }

        public override Color BackColor {
            get { return base.BackColor; }
            set {
                base.BackColor = value;
                // The label's background follows the box so the hint blends in.
                lblWaterText.BackColor = value;
            }
        }

        [Category("外观"), Description("水印颜色")]
        [DefaultValue(typeof(Color), "#CBCBCB")]
        public Color WaterColor {
            get { return _waterColor; }
            set {
                _waterColor = value;
                lblWaterText.ForeColor = value;
            }
        }

        public bool DisablePaste { get; set; }

        protected override void OnSizeChanged(EventArgs e) {
            // With a vertical scroll bar the label is 20 pixels narrower than the box to stay
            // clear of it, otherwise 2, leaving a 1-pixel margin each side: a 200-pixel box gives
            // 180 or 198.
            if (Multiline && (ScrollBars == ScrollBars.Vertical || ScrollBars == ScrollBars.Both))
                lblWaterText.Width = Width - 20;
            else
                lblWaterText.Width = Width - 2;
            lblWaterText.Height = Height - 2;
            base.OnSizeChanged(e);
        }

        protected override void OnTextChanged(EventArgs e) {
            base.OnTextChanged(e);
            lblWaterText.Visible = Text.Length == 0;
        }

        protected override void OnEnter(EventArgs e) {
            base.OnEnter(e);
            lblWaterText.Visible = Text.Length == 0;
        }

        protected override void OnLeave(EventArgs e) {
            base.OnLeave(e);
            lblWaterText.Visible = Text.Length == 0;
        }

        protected override void OnKeyPress(KeyPressEventArgs e) {
            base.OnKeyPress(e);
            // In single-line mode Enter is marked handled so it inserts no character.
            if (!Multiline && (e.KeyChar == '\r')) {
                e.Handled = true;
            }
        }

        private void lblWaterText_Click(object sender, EventArgs e) {
            // Focusing the box and raising its Click makes a click on the hint act like a click on
            // the box.
            Focus();
            OnClick(e);
        }

        public event EventHandler<MessageEventArgs> MessageWndProc;
        protected override void WndProc(ref Message m) {
            const int WM_PASTE = 0x0302;
            if (DisablePaste && m.Msg == WM_PASTE)//捕获粘贴事件
            {
                return;
            }

            if (MessageWndProc != null) {
                // Message is a struct, so handlers get a copy; changes they make to it do not
                // reach m or base.WndProc.
                MessageEventArgs ee = new MessageEventArgs {Message = m};
                MessageWndProc(this, ee);
                if (ee.Handled) return;
            }
            base.WndProc(ref m);
        }
    }

    public class MessageEventArgs : EventArgs {
        public Message Message { get; set; }
        public bool Handled { get; set; }
    }
}
