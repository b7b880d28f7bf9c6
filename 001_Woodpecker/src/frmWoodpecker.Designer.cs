using PosBar;
namespace Woodpecker
{
    partial class frmWoodpecker
    {

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private PanelX mainPanelX;
        private PanelX shwoPanel;
        private PanelX footPanel;
        private PanelX pwdInfoPanel;
        private WatermakTextBox pwdTextBox;
        private Container cbody;
        private PanelX bClose;
        private LabelX labelX1;
        private PushButton pbtnCopy;
        private PanelX outDatePanel;
        private LabelX labelX2;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mainPanelX = new PosBar.PanelX();
            this.shwoPanel = new PosBar.PanelX();
            this.footPanel = new PosBar.PanelX();
            this.labelX2 = new PosBar.LabelX(this.components);
            this.pbtnCopy = new PosBar.PushButton();
            this.pwdInfoPanel = new PosBar.PanelX();
            this.pwdTextBox = new PosBar.WatermakTextBox();
            this.cbody = new PosBar.Container();
            this.outDatePanel = new PosBar.PanelX();
            this.bClose = new PosBar.PanelX();
            this.labelX1 = new PosBar.LabelX(this.components);
            this.mainPanelX.SuspendLayout();
            this.footPanel.SuspendLayout();
            this.pwdInfoPanel.SuspendLayout();
            this.cbody.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainPanelX
            // 
            this.mainPanelX.BaseColor = System.Drawing.SystemColors.Control;
            this.mainPanelX.BorderBottom = 0F;
            this.mainPanelX.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(122)))), ((int)(((byte)(189)))));
            this.mainPanelX.BorderColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(39)))), ((int)(((byte)(167)))), ((int)(((byte)(212)))));
            this.mainPanelX.BorderLeft = 0F;
            this.mainPanelX.BorderRight = 0F;
            this.mainPanelX.BorderTop = 0F;
            this.mainPanelX.Controls.Add(this.shwoPanel);
            this.mainPanelX.Image = null;
            this.mainPanelX.IsInnerBorder = false;
            this.mainPanelX.Location = new System.Drawing.Point(330, 63);
            this.mainPanelX.MaxImageSize = new System.Drawing.Point(0, 0);
            this.mainPanelX.Name = "mainPanelX";
            this.mainPanelX.Padding = new System.Windows.Forms.Padding(15, 0, 0, 0);
            this.mainPanelX.ShowTextWith = 0;
            this.mainPanelX.Size = new System.Drawing.Size(345, 238);
            this.mainPanelX.TabIndex = 0;
            this.mainPanelX.TabStop = false;
            this.mainPanelX.Text = "main";
            // 
            // shwoPanel
            // 
            this.shwoPanel.BaseColor = System.Drawing.SystemColors.Control;
            this.shwoPanel.BorderBottom = 0F;
            this.shwoPanel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(122)))), ((int)(((byte)(189)))));
            this.shwoPanel.BorderColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(39)))), ((int)(((byte)(167)))), ((int)(((byte)(212)))));
            this.shwoPanel.BorderLeft = 0F;
            this.shwoPanel.BorderRight = 0F;
            this.shwoPanel.BorderTop = 0F;
            this.shwoPanel.Image = null;
            this.shwoPanel.IsInnerBorder = false;
            this.shwoPanel.Location = new System.Drawing.Point(0, 58);
            this.shwoPanel.MaxImageSize = new System.Drawing.Point(0, 0);
            this.shwoPanel.Name = "shwoPanel";
            this.shwoPanel.ShowTextWith = 0;
            this.shwoPanel.Size = new System.Drawing.Size(345, 120);
            this.shwoPanel.TabIndex = 0;
            this.shwoPanel.TabStop = false;
            // 
            // footPanel
            // 
            this.footPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.footPanel.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(242)))), ((int)(((byte)(242)))));
            this.footPanel.BorderBottom = 0F;
            this.footPanel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(208)))), ((int)(((byte)(208)))));
            this.footPanel.BorderColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(39)))), ((int)(((byte)(167)))), ((int)(((byte)(212)))));
            this.footPanel.BorderLeft = 0F;
            this.footPanel.BorderRight = 0F;
            this.footPanel.BorderTop = 0F;
            this.footPanel.Controls.Add(this.labelX2);
            this.footPanel.Controls.Add(this.pbtnCopy);
            this.footPanel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(70)))), ((int)(((byte)(70)))));
            this.footPanel.Image = null;
            this.footPanel.IsInnerBorder = false;
            this.footPanel.Location = new System.Drawing.Point(0, 107);
            this.footPanel.MaxImageSize = new System.Drawing.Point(0, 0);
            this.footPanel.Name = "footPanel";
            this.footPanel.ShowTextWith = 0;
            this.footPanel.Size = new System.Drawing.Size(343, 103);
            this.footPanel.TabIndex = 0;
            this.footPanel.TabStop = false;
            // 
            // labelX2
            // 
            this.labelX2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelX2.ForeColor = System.Drawing.Color.Red;
            this.labelX2.LineDistance = 5;
            this.labelX2.Location = new System.Drawing.Point(12, 25);
            this.labelX2.Name = "labelX2";
            this.labelX2.Size = new System.Drawing.Size(329, 20);
            this.labelX2.TabIndex = 2;
            this.labelX2.Text = "提示";
            this.labelX2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // pbtnCopy
            // 
            this.pbtnCopy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.pbtnCopy.BackColor = System.Drawing.Color.White;
            this.pbtnCopy.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(153)))), ((int)(((byte)(203)))));
            this.pbtnCopy.CheckText = null;
            this.pbtnCopy.FirstGradualColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(153)))), ((int)(((byte)(203)))));
            this.pbtnCopy.Flag = ((long)(0));
            this.pbtnCopy.ForeColor = System.Drawing.Color.White;
            this.pbtnCopy.GradualAlign = PosBar.GradualMethod.ToDowm;
            this.pbtnCopy.HalfFaceWidth = 0;
            this.pbtnCopy.HeadLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(144)))), ((int)(((byte)(148)))));
            this.pbtnCopy.HeadLined = false;
            this.pbtnCopy.Image = null;
            this.pbtnCopy.IsEnableColor = true;
            this.pbtnCopy.KeepMessage = null;
            this.pbtnCopy.Location = new System.Drawing.Point(44, 48);
            this.pbtnCopy.MaxImageSize = new System.Drawing.Point(0, 0);
            this.pbtnCopy.Name = "pbtnCopy";
            this.pbtnCopy.OverColor = null;
            this.pbtnCopy.Radius = 2;
            this.pbtnCopy.SecondGradualColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(153)))), ((int)(((byte)(203)))));
            this.pbtnCopy.Size = new System.Drawing.Size(248, 46);
            this.pbtnCopy.TabIndex = 1;
            this.pbtnCopy.TabStop = false;
            this.pbtnCopy.Text = "复制ID及动态码";
            this.pbtnCopy.Click += new System.EventHandler(this.pbtnSure_Click);
            // 
            // pwdInfoPanel
            // 
            this.pwdInfoPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.pwdInfoPanel.BackColor = System.Drawing.Color.White;
            this.pwdInfoPanel.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(254)))));
            this.pwdInfoPanel.BorderBottom = 1F;
            this.pwdInfoPanel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(208)))), ((int)(((byte)(208)))));
            this.pwdInfoPanel.BorderColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(39)))), ((int)(((byte)(167)))), ((int)(((byte)(212)))));
            this.pwdInfoPanel.BorderLeft = 0F;
            this.pwdInfoPanel.BorderRight = 0F;
            this.pwdInfoPanel.BorderTop = 0F;
            this.pwdInfoPanel.Controls.Add(this.pwdTextBox);
            this.pwdInfoPanel.Image = null;
            this.pwdInfoPanel.IsInnerBorder = false;
            this.pwdInfoPanel.Location = new System.Drawing.Point(14, 27);
            this.pwdInfoPanel.Margin = new System.Windows.Forms.Padding(0);
            this.pwdInfoPanel.MaxImageSize = new System.Drawing.Point(0, 0);
            this.pwdInfoPanel.Name = "pwdInfoPanel";
            this.pwdInfoPanel.ShowTextWith = 0;
            this.pwdInfoPanel.Size = new System.Drawing.Size(318, 59);
            this.pwdInfoPanel.TabIndex = 2;
            this.pwdInfoPanel.TabStop = false;
            this.pwdInfoPanel.Text = "动态码";
            this.pwdInfoPanel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pwdTextBox
            // 
            this.pwdTextBox.DisablePaste = false;
            this.pwdTextBox.Flag = ((long)(0));
            this.pwdTextBox.Location = new System.Drawing.Point(64, 18);
            this.pwdTextBox.Name = "pwdTextBox";
            this.pwdTextBox.ReadOnly = true;
            this.pwdTextBox.Size = new System.Drawing.Size(225, 21);
            this.pwdTextBox.TabIndex = 1;
            this.pwdTextBox.WaterText = "";
            // 
            // cbody
            // 
            this.cbody.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(153)))), ((int)(((byte)(203)))));
            this.cbody.BorderBottom = 0F;
            this.cbody.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(102)))), ((int)(((byte)(102)))), ((int)(((byte)(102)))));
            this.cbody.BorderColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(39)))), ((int)(((byte)(167)))), ((int)(((byte)(212)))));
            this.cbody.BorderLeft = 0F;
            this.cbody.BorderRight = 0F;
            this.cbody.BorderTop = 0F;
            this.cbody.Controls.Add(this.outDatePanel);
            this.cbody.Controls.Add(this.footPanel);
            this.cbody.Controls.Add(this.pwdInfoPanel);
            this.cbody.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.cbody.Flag = ((long)(0));
            this.cbody.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(70)))), ((int)(((byte)(70)))), ((int)(((byte)(70)))));
            this.cbody.HalfFaceColor = null;
            this.cbody.HalfFaceWidth = 0;
            this.cbody.Image = null;
            this.cbody.IsInnerBorder = false;
            this.cbody.Location = new System.Drawing.Point(0, 46);
            this.cbody.MaxImageSize = new System.Drawing.Point(0, 0);
            this.cbody.Name = "cbody";
            this.cbody.Radius = 2;
            this.cbody.ShowTextWith = 0;
            this.cbody.Size = new System.Drawing.Size(346, 213);
            this.cbody.TabIndex = 0;
            this.cbody.TabStop = false;
            // 
            // outDatePanel
            // 
            this.outDatePanel.AutoBorderColor = true;
            this.outDatePanel.BackColor = System.Drawing.Color.White;
            this.outDatePanel.BaseColor = System.Drawing.SystemColors.Control;
            this.outDatePanel.BorderBottom = 0F;
            this.outDatePanel.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.outDatePanel.BorderColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.outDatePanel.BorderLeft = 0F;
            this.outDatePanel.BorderRight = 0F;
            this.outDatePanel.BorderTop = 0F;
            this.outDatePanel.FirstBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
            this.outDatePanel.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.outDatePanel.ForeColor = System.Drawing.Color.Red;
            this.outDatePanel.Image = null;
            this.outDatePanel.IsInnerBorder = true;
            this.outDatePanel.Location = new System.Drawing.Point(0, 3);
            this.outDatePanel.MaxImageSize = new System.Drawing.Point(0, 0);
            this.outDatePanel.Name = "outDatePanel";
            this.outDatePanel.ShowTextWith = 0;
            this.outDatePanel.Size = new System.Drawing.Size(350, 104);
            this.outDatePanel.TabIndex = 0;
            this.outDatePanel.TabStop = false;
            this.outDatePanel.Text = "动态码过期点击刷新";
            // 
            // bClose
            // 
            this.bClose.AutoBorderColor = true;
            this.bClose.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(153)))), ((int)(((byte)(203)))));
            this.bClose.BaseColor = System.Drawing.SystemColors.Control;
            this.bClose.BorderBottom = 0F;
            this.bClose.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(39)))), ((int)(((byte)(167)))), ((int)(((byte)(212)))));
            this.bClose.BorderColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(122)))), ((int)(((byte)(189)))));
            this.bClose.BorderLeft = 1F;
            this.bClose.BorderRight = 0F;
            this.bClose.BorderTop = 0F;
            this.bClose.Image = global::Woodpecker.Properties.Resources.close1;
            this.bClose.IsInnerBorder = false;
            this.bClose.Location = new System.Drawing.Point(292, 2);
            this.bClose.MaxImageSize = new System.Drawing.Point(12, 12);
            this.bClose.Name = "bClose";
            this.bClose.ShowTextWith = 0;
            this.bClose.Size = new System.Drawing.Size(61, 54);
            this.bClose.TabIndex = 0;
            this.bClose.TabStop = false;
            this.bClose.Click += new System.EventHandler(this.bClose_Click);
            // 
            // labelX1
            // 
            this.labelX1.Font = new System.Drawing.Font("宋体", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.labelX1.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.labelX1.LineDistance = 5;
            this.labelX1.Location = new System.Drawing.Point(12, 20);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new System.Drawing.Size(117, 23);
            this.labelX1.TabIndex = 1;
            this.labelX1.Text = "● 诊断设备";
            // 
            // frmWoodpecker
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(153)))), ((int)(((byte)(203)))));
            this.ClientSize = new System.Drawing.Size(346, 259);
            this.Controls.Add(this.labelX1);
            this.Controls.Add(this.cbody);
            this.Controls.Add(this.mainPanelX);
            this.Controls.Add(this.bClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmWoodpecker";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmWoodpecker";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.frmWoodpecker_Load);
            this.mainPanelX.ResumeLayout(false);
            this.footPanel.ResumeLayout(false);
            this.pwdInfoPanel.ResumeLayout(false);
            this.pwdInfoPanel.PerformLayout();
            this.cbody.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
