/*
 * A borderless notice dialog with one message, a title label and an OK button that closes it. The
 * whole form can be dragged by any point not covered by a child control. When it loads, it
 * replaces the designer texts and fonts with the language strings and font held by
 * FrmMain.MainInstance.
 */
using System;
using System.Windows.Forms;

namespace GenericHid
{
    public class OKForm : Form
    {
        public const int WM_NCLBUTTONDBLCLK = 163;
        private System.Drawing.Point mouseOffset;
        /// <summary>
        /// Win32 hit-test message and result codes. WndProc rewrites a client result as a caption
        /// result.
        /// </summary>
        internal static int WM_NCHITTEST = 132;
        internal static System.IntPtr HTCLIENT = (System.IntPtr)1;
        internal static System.IntPtr HTCAPTION = (System.IntPtr)2;
        private bool isMouseDown = false;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label labelattention;
        private System.Windows.Forms.Label labelOK;
        private System.ComponentModel.IContainer components = null;

        public OKForm()
        {
            // This is set before InitializeComponent, so child controls without their own font
            // inherit it. OKForm_Load later replaces the font of all three controls.
            this.Font = System.Drawing.SystemFonts.IconTitleFont;
            this.InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // btnOK also carries DialogResult.OK, which ends a ShowDialog call by itself. Close
            // also covers a form opened with Show.
            this.Close();
        }

        /// <summary>
        /// Lets the borderless form be dragged by any point not covered by a child control.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // The client area reports itself as caption, so a double-click would maximize or
            // restore the window. The message is turned into a null message instead.
            if (m.Msg == OKForm.WM_NCLBUTTONDBLCLK)
                m.Msg = 0;
            if (m.Msg == OKForm.WM_NCHITTEST)
            {
                // The default hit test runs first, so only points it reports as client become
                // caption. The button is its own window and still takes clicks.
                base.WndProc(ref m);
                if (m.Result == OKForm.HTCLIENT)
                    m.Result = OKForm.HTCAPTION;
            }
            else
                base.WndProc(ref m);
        }

        private void OKForm_Load(object sender, EventArgs e)
        {
            // FrmMain.MainInstance must be set before this form loads.
            this.labelattention.Text = FrmMain.MainInstance.currentlan.LanNotic;
            // These replace the Chinese placeholder texts set in InitializeComponent.
            this.labelOK.Text = FrmMain.MainInstance.currentlan.LanComplete;
            this.labelattention.Font = FrmMain.MainInstance.myFont;
            this.labelOK.Font = FrmMain.MainInstance.myFont;
            this.btnOK.Font = FrmMain.MainInstance.myFont;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnOK = new System.Windows.Forms.Button();
            this.labelattention = new System.Windows.Forms.Label();
            this.labelOK = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.BackColor = System.Drawing.Color.Transparent;
            this.btnOK.BackgroundImage = global::GenericHid.Properties.Resources.WarringB;
            this.btnOK.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.FlatAppearance.BorderSize = 0;
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnOK.ForeColor = System.Drawing.Color.White;
            this.btnOK.Location = new System.Drawing.Point(209, -1);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(45, 18);
            this.btnOK.TabIndex = 1;
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // labelattention
            // 
            this.labelattention.AutoSize = true;
            this.labelattention.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(131)))), ((int)(((byte)(135)))), ((int)(((byte)(138)))));
            this.labelattention.ForeColor = System.Drawing.Color.White;
            this.labelattention.Location = new System.Drawing.Point(5, 1);
            this.labelattention.Name = "labelattention";
            this.labelattention.Size = new System.Drawing.Size(29, 12);
            this.labelattention.TabIndex = 2;
            this.labelattention.Text = "提示";
            this.labelattention.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelOK
            // 
            this.labelOK.AutoSize = true;
            this.labelOK.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(11)))), ((int)(((byte)(11)))), ((int)(((byte)(11)))));
            this.labelOK.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelOK.ForeColor = System.Drawing.Color.White;
            this.labelOK.Location = new System.Drawing.Point(83, 72);
            this.labelOK.Name = "labelOK";
            this.labelOK.Size = new System.Drawing.Size(96, 22);
            this.labelOK.TabIndex = 3;
            this.labelOK.Text = "设定完成!";
            // 
            // OKForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BackgroundImage = global::GenericHid.Properties.Resources.Warring;
            this.ClientSize = new System.Drawing.Size(255, 159);
            this.ControlBox = false;
            this.Controls.Add(this.labelOK);
            this.Controls.Add(this.labelattention);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OKForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.OKForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
