using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using HIDClass;

namespace GenericHid
{
    /// <summary>
    /// The main window: finds the mouse, shows what it reports, and sets what its keys do.
    /// </summary>
    public class FrmMain : Form
    {
        public const int WM_DEVICECHANGE = 0x0219;
        public const string SettingFile = "setting.dat";
        public const string VidPidFile = "intvp.dat";

        public static FrmMain MainInstance;
        internal LanguageStrings currentlan;
        public System.Drawing.Font myFont;

        public HID hid = new HID();
        /// <summary>
        /// Shared with hid by reference: entry 17 bit 1 is debounce, 20 to 27 the functions of the
        /// keys A, B, C, D, E, Scroll, F and Draw.
        /// </summary>
        public List<int> settings;
        private TextDataProvider settingProvider;
        private KeyBordHook keyHook = new KeyBordHook();

        private System.Windows.Forms.ComboBox cboKey;
        private System.Windows.Forms.Panel pnlFunction;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.CheckBox chkByTime;
        private System.Windows.Forms.Label lblKeys;
        private System.Windows.Forms.Label lblStatus;

        public FrmMain()
        {
            MainInstance = this;
            // For example "1033" reads language\1033.dat.
            currentlan = new LanguageStrings();
            currentlan.selectlan(CultureInfo.CurrentUICulture.LCID.ToString());
            this.InitializeComponent();
            myFont = this.Font;

            settingProvider = new TextDataProvider(Application.StartupPath + "\\" + SettingFile);
            settings = settingProvider.ReadFromFile();
            while (settings.Count < 28)
            {
                settings.Add(0);
            }
            keyHook.HaveReceiveDateEvent += new KeyBordHook.HaveReceiveStrShow(keyHook_HaveReceiveDateEvent);
        }

        private void FrmMain_Load(object sender, EventArgs e)
        {
            object vidPid = FileToData.LoadFileVP(VidPidFile);
            if (vidPid != null)
            {
                hid.IntVidPid = (ArrayList)vidPid;
            }
            hid.InitVariable(this.Handle, settings);
            hid.ExitfindMyDevice();
            cboKey.SelectedIndex = 0;
            if (!hid.myDeviceDetected)
            {
                MessageBox.Show(currentlan.LanCanFindM2, currentlan.LanCanFindM);
            }
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_DEVICECHANGE)
            {
                hid.OnDeviceChange(m);
            }
            else if (m.Msg == FileIO.WM_MYCOSTOM)
            {
                int value = m.WParam.ToInt32();
                if (m.LParam.ToInt32() == 1)
                    lblStatus.Text = "X: " + (value >> 8) + "  Y: " + (value & 0xFF);
                else
                    lblStatus.Text = value.ToString();
            }
            base.WndProc(ref m);
        }

        private void cboKey_SelectedIndexChanged(object sender, EventArgs e)
        {
            FileToData.SetRadioButtonChecked(settings[20 + cboKey.SelectedIndex], pnlFunction);
            FileToData.SelectRadioButtonChecked(pnlFunction);
        }

        private void rbFunction_CheckedChanged(object sender, EventArgs e)
        {
            if (((RadioButton)sender).Checked && cboKey.SelectedIndex >= 0)
            {
                settings[20 + cboKey.SelectedIndex] = FileToData.ShowRadioButtonChecked(pnlFunction);
                FileToData.SelectRadioButtonChecked(pnlFunction);
            }
        }

        private void btnApply_Click(object sender, EventArgs e)
        {
            settingProvider.SaveToFile(settings);
            // The report the read thread sends at its start: debounce from bit 1 of entry 17.
            byte[] outputBuffer = new byte[8];
            outputBuffer[0] = 0x06;
            outputBuffer[1] = 0x04;
            outputBuffer[2] = 1;
            outputBuffer[3] = (byte)((settings[17] & 2) == 2 ? 1 : 0);
            hid.SetDataOut(outputBuffer);
            using (OKForm okForm = new OKForm())
            {
                okForm.ShowDialog(this);
            }
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            lblKeys.Text = "";
            keyHook.Start();
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            keyHook.Stop();
            FileToData.SaveFile(keyHook.hkKeyRecordList, HID.KeyRecordFile);
        }

        private void chkByTime_CheckedChanged(object sender, EventArgs e)
        {
            keyHook.chkSleep = chkByTime.Checked;
        }

        // The hook may call from another thread.
        private void keyHook_HaveReceiveDateEvent(string strshow)
        {
            this.BeginInvoke(new MethodInvoker(delegate { lblKeys.Text += strshow; }));
        }

        private void FrmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            keyHook.Stop();
        }

        private void InitializeComponent()
        {
            string[] functionTexts = { currentlan.LanButtOff, currentlan.LanMLeft, currentlan.LanMRight, currentlan.LanMMiddle, currentlan.LanMDClick,
                                       currentlan.Lan4Key, currentlan.Lan5Key, currentlan.LanTLeft, currentlan.LanTRight, currentlan.LanADFeature };
            this.cboKey = new System.Windows.Forms.ComboBox();
            this.pnlFunction = new System.Windows.Forms.Panel();
            this.btnApply = new System.Windows.Forms.Button();
            this.btnStart = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.chkByTime = new System.Windows.Forms.CheckBox();
            this.lblKeys = new System.Windows.Forms.Label();
            this.lblStatus = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cboKey
            // 
            this.cboKey.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboKey.Items.AddRange(new object[] { "A", "B", "C", "D", "E", "Scroll", "F", "Draw" });
            this.cboKey.Location = new System.Drawing.Point(12, 12);
            this.cboKey.Name = "cboKey";
            this.cboKey.Size = new System.Drawing.Size(150, 21);
            this.cboKey.TabIndex = 0;
            this.cboKey.SelectedIndexChanged += new System.EventHandler(this.cboKey_SelectedIndexChanged);
            // 
            // pnlFunction: radio buttons tagged with the function codes 0-9
            // 
            this.pnlFunction.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.pnlFunction.Location = new System.Drawing.Point(12, 40);
            this.pnlFunction.Name = "pnlFunction";
            this.pnlFunction.Size = new System.Drawing.Size(336, 140);
            this.pnlFunction.TabIndex = 1;
            for (int i = 0; i < functionTexts.Length; i++)
            {
                RadioButton rbFunction = new RadioButton();
                rbFunction.ForeColor = System.Drawing.Color.White;
                rbFunction.Location = new System.Drawing.Point(8 + (i / 5) * 164, 6 + (i % 5) * 26);
                rbFunction.Name = "rbFunction" + i;
                rbFunction.Size = new System.Drawing.Size(160, 24);
                rbFunction.Tag = i;
                rbFunction.Text = functionTexts[i];
                rbFunction.CheckedChanged += new System.EventHandler(this.rbFunction_CheckedChanged);
                this.pnlFunction.Controls.Add(rbFunction);
            }
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(258, 186);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(90, 25);
            this.btnApply.TabIndex = 2;
            this.btnApply.Text = currentlan.LanApply;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnStart
            // 
            this.btnStart.Location = new System.Drawing.Point(12, 222);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(75, 25);
            this.btnStart.TabIndex = 3;
            this.btnStart.Text = currentlan.LanStart;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // btnStop
            // 
            this.btnStop.Location = new System.Drawing.Point(93, 222);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(75, 25);
            this.btnStop.TabIndex = 4;
            this.btnStop.Text = currentlan.LanEnd;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // chkByTime
            // 
            this.chkByTime.Location = new System.Drawing.Point(180, 222);
            this.chkByTime.Name = "chkByTime";
            this.chkByTime.Size = new System.Drawing.Size(168, 25);
            this.chkByTime.TabIndex = 5;
            this.chkByTime.Text = currentlan.LanByTime;
            this.chkByTime.CheckedChanged += new System.EventHandler(this.chkByTime_CheckedChanged);
            // 
            // lblKeys: the recorded key combination
            // 
            this.lblKeys.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblKeys.Location = new System.Drawing.Point(12, 253);
            this.lblKeys.Name = "lblKeys";
            this.lblKeys.Size = new System.Drawing.Size(336, 23);
            // 
            // lblStatus: what the mouse reports
            // 
            this.lblStatus.Location = new System.Drawing.Point(12, 286);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(336, 23);
            // 
            // FrmMain
            // 
            this.ClientSize = new System.Drawing.Size(360, 318);
            this.Controls.Add(this.cboKey);
            this.Controls.Add(this.pnlFunction);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.btnStop);
            this.Controls.Add(this.chkByTime);
            this.Controls.Add(this.lblKeys);
            this.Controls.Add(this.lblStatus);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FrmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = currentlan.LanAppName;
            this.Load += new System.EventHandler(this.FrmMain_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmMain_FormClosed);
            this.ResumeLayout(false);
        }
    }
}
