namespace beltatra.MELNEMEX
{
    partial class LogCfgPage
    {
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogCfgPage));
            this.gbEnvelope = new System.Windows.Forms.GroupBox();
            this.mtbPort = new System.Windows.Forms.MaskedTextBox();
            this.cbProtocol = new System.Windows.Forms.ComboBox();
            this.cbEventLog = new System.Windows.Forms.CheckBox();
            this.tbHost = new System.Windows.Forms.TextBox();
            this.cbSysLog = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.gbSVKLost = new System.Windows.Forms.GroupBox();
            this.cbLostTo = new System.Windows.Forms.CheckBox();
            this.cbLostScreen = new System.Windows.Forms.CheckBox();
            this.tbLostTo = new System.Windows.Forms.TextBox();
            this.gbError = new System.Windows.Forms.GroupBox();
            this.tbErrorTo = new System.Windows.Forms.TextBox();
            this.cbError = new System.Windows.Forms.CheckBox();
            this.gbMailPrm = new System.Windows.Forms.GroupBox();
            this.startTlsCheckBox = new System.Windows.Forms.CheckBox();
            this.emailPasswordTextBox = new obveza.Common.Ui.ExtendedControls.PasswordTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbEmailFrom = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.labelServerSMTP = new System.Windows.Forms.Label();
            this.labelInfoSender = new System.Windows.Forms.Label();
            this.tbEmailUser = new System.Windows.Forms.TextBox();
            this.tbServerSMTP = new System.Windows.Forms.TextBox();
            this.gbCleanStorage = new System.Windows.Forms.GroupBox();
            this.nudDaysAdmin = new System.Windows.Forms.NumericUpDown();
            this.nudDaysMelnemex = new System.Windows.Forms.NumericUpDown();
            this.lDays2 = new System.Windows.Forms.Label();
            this.lAdmin = new System.Windows.Forms.Label();
            this.lDays = new System.Windows.Forms.Label();
            this.lMelnemex = new System.Windows.Forms.Label();
            this.gbEnvelope.SuspendLayout();
            this.gbSVKLost.SuspendLayout();
            this.gbError.SuspendLayout();
            this.gbMailPrm.SuspendLayout();
            this.gbCleanStorage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudDaysAdmin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDaysMelnemex)).BeginInit();
            this.SuspendLayout();
            // 
            // gbEnvelope
            // 
            this.gbEnvelope.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gbEnvelope.Controls.Add(this.mtbPort);
            this.gbEnvelope.Controls.Add(this.cbProtocol);
            this.gbEnvelope.Controls.Add(this.cbEventLog);
            this.gbEnvelope.Controls.Add(this.tbHost);
            this.gbEnvelope.Controls.Add(this.cbSysLog);
            this.gbEnvelope.Controls.Add(this.label6);
            this.gbEnvelope.Controls.Add(this.label7);
            this.gbEnvelope.Controls.Add(this.label1);
            resources.ApplyResources(this.gbEnvelope, "gbEnvelope");
            this.gbEnvelope.Name = "gbEnvelope";
            this.gbEnvelope.TabStop = false;
            this.gbEnvelope.Tag = "Transport_attrs";
            // 
            // mtbPort
            // 
            this.mtbPort.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.mtbPort, "mtbPort");
            this.mtbPort.Name = "mtbPort";
            this.mtbPort.ValidatingType = typeof(int);
            // 
            // cbProtocol
            // 
            this.cbProtocol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cbProtocol, "cbProtocol");
            this.cbProtocol.FormattingEnabled = true;
            this.cbProtocol.Items.AddRange(new object[] {
            resources.GetString("cbProtocol.Items"),
            resources.GetString("cbProtocol.Items1")});
            this.cbProtocol.Name = "cbProtocol";
            // 
            // cbEventLog
            // 
            resources.ApplyResources(this.cbEventLog, "cbEventLog");
            this.cbEventLog.Name = "cbEventLog";
            this.cbEventLog.Tag = "";
            // 
            // tbHost
            // 
            this.tbHost.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.tbHost, "tbHost");
            this.tbHost.Name = "tbHost";
            this.tbHost.Tag = "Transport_to";
            // 
            // cbSysLog
            // 
            resources.ApplyResources(this.cbSysLog, "cbSysLog");
            this.cbSysLog.Name = "cbSysLog";
            this.cbSysLog.Tag = "";
            this.cbSysLog.CheckedChanged += new System.EventHandler(this.cbSysLog_CheckedChanged);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // gbSVKLost
            // 
            this.gbSVKLost.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gbSVKLost.Controls.Add(this.cbLostTo);
            this.gbSVKLost.Controls.Add(this.cbLostScreen);
            this.gbSVKLost.Controls.Add(this.tbLostTo);
            resources.ApplyResources(this.gbSVKLost, "gbSVKLost");
            this.gbSVKLost.Name = "gbSVKLost";
            this.gbSVKLost.TabStop = false;
            // 
            // cbLostTo
            // 
            resources.ApplyResources(this.cbLostTo, "cbLostTo");
            this.cbLostTo.Name = "cbLostTo";
            this.cbLostTo.Tag = "";
            this.cbLostTo.CheckedChanged += new System.EventHandler(this.cbLostTo_CheckedChanged);
            // 
            // cbLostScreen
            // 
            resources.ApplyResources(this.cbLostScreen, "cbLostScreen");
            this.cbLostScreen.Name = "cbLostScreen";
            this.cbLostScreen.Tag = "";
            // 
            // tbLostTo
            // 
            resources.ApplyResources(this.tbLostTo, "tbLostTo");
            this.tbLostTo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbLostTo.Name = "tbLostTo";
            this.tbLostTo.Tag = "";
            // 
            // gbError
            // 
            this.gbError.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gbError.Controls.Add(this.tbErrorTo);
            this.gbError.Controls.Add(this.cbError);
            resources.ApplyResources(this.gbError, "gbError");
            this.gbError.Name = "gbError";
            this.gbError.TabStop = false;
            // 
            // tbErrorTo
            // 
            resources.ApplyResources(this.tbErrorTo, "tbErrorTo");
            this.tbErrorTo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbErrorTo.Name = "tbErrorTo";
            this.tbErrorTo.Tag = "";
            // 
            // cbError
            // 
            resources.ApplyResources(this.cbError, "cbError");
            this.cbError.Name = "cbError";
            this.cbError.Tag = "";
            this.cbError.CheckedChanged += new System.EventHandler(this.cbLostTo_CheckedChanged);
            // 
            // gbMailPrm
            // 
            this.gbMailPrm.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gbMailPrm.Controls.Add(this.startTlsCheckBox);
            this.gbMailPrm.Controls.Add(this.emailPasswordTextBox);
            this.gbMailPrm.Controls.Add(this.label2);
            this.gbMailPrm.Controls.Add(this.tbEmailFrom);
            this.gbMailPrm.Controls.Add(this.label5);
            this.gbMailPrm.Controls.Add(this.labelServerSMTP);
            this.gbMailPrm.Controls.Add(this.labelInfoSender);
            this.gbMailPrm.Controls.Add(this.tbEmailUser);
            this.gbMailPrm.Controls.Add(this.tbServerSMTP);
            resources.ApplyResources(this.gbMailPrm, "gbMailPrm");
            this.gbMailPrm.Name = "gbMailPrm";
            this.gbMailPrm.TabStop = false;
            // 
            // startTlsCheckBox
            // 
            resources.ApplyResources(this.startTlsCheckBox, "startTlsCheckBox");
            this.startTlsCheckBox.Name = "startTlsCheckBox";
            this.startTlsCheckBox.UseVisualStyleBackColor = true;
            // 
            // emailPasswordTextBox
            // 
            this.emailPasswordTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.emailPasswordTextBox, "emailPasswordTextBox");
            this.emailPasswordTextBox.Name = "emailPasswordTextBox";
            this.emailPasswordTextBox.UseSystemPasswordChar = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // tbEmailFrom
            // 
            this.tbEmailFrom.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.tbEmailFrom, "tbEmailFrom");
            this.tbEmailFrom.Name = "tbEmailFrom";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // labelServerSMTP
            // 
            resources.ApplyResources(this.labelServerSMTP, "labelServerSMTP");
            this.labelServerSMTP.Name = "labelServerSMTP";
            // 
            // labelInfoSender
            // 
            resources.ApplyResources(this.labelInfoSender, "labelInfoSender");
            this.labelInfoSender.Name = "labelInfoSender";
            // 
            // tbEmailUser
            // 
            this.tbEmailUser.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.tbEmailUser, "tbEmailUser");
            this.tbEmailUser.Name = "tbEmailUser";
            // 
            // tbServerSMTP
            // 
            this.tbServerSMTP.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.tbServerSMTP, "tbServerSMTP");
            this.tbServerSMTP.Name = "tbServerSMTP";
            // 
            // gbCleanStorage
            // 
            this.gbCleanStorage.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gbCleanStorage.Controls.Add(this.nudDaysAdmin);
            this.gbCleanStorage.Controls.Add(this.nudDaysMelnemex);
            this.gbCleanStorage.Controls.Add(this.lDays2);
            this.gbCleanStorage.Controls.Add(this.lAdmin);
            this.gbCleanStorage.Controls.Add(this.lDays);
            this.gbCleanStorage.Controls.Add(this.lMelnemex);
            resources.ApplyResources(this.gbCleanStorage, "gbCleanStorage");
            this.gbCleanStorage.Name = "gbCleanStorage";
            this.gbCleanStorage.TabStop = false;
            // 
            // nudDaysAdmin
            // 
            resources.ApplyResources(this.nudDaysAdmin, "nudDaysAdmin");
            this.nudDaysAdmin.Maximum = new decimal(new int[] {
            45,
            0,
            0,
            0});
            this.nudDaysAdmin.Name = "nudDaysAdmin";
            this.nudDaysAdmin.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            // 
            // nudDaysMelnemex
            // 
            resources.ApplyResources(this.nudDaysMelnemex, "nudDaysMelnemex");
            this.nudDaysMelnemex.Maximum = new decimal(new int[] {
            45,
            0,
            0,
            0});
            this.nudDaysMelnemex.Name = "nudDaysMelnemex";
            this.nudDaysMelnemex.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            // 
            // lDays2
            // 
            resources.ApplyResources(this.lDays2, "lDays2");
            this.lDays2.Name = "lDays2";
            // 
            // lAdmin
            // 
            resources.ApplyResources(this.lAdmin, "lAdmin");
            this.lAdmin.Name = "lAdmin";
            // 
            // lDays
            // 
            resources.ApplyResources(this.lDays, "lDays");
            this.lDays.Name = "lDays";
            // 
            // lMelnemex
            // 
            resources.ApplyResources(this.lMelnemex, "lMelnemex");
            this.lMelnemex.Name = "lMelnemex";
            // 
            // LogCfgPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.gbCleanStorage);
            this.Controls.Add(this.gbMailPrm);
            this.Controls.Add(this.gbError);
            this.Controls.Add(this.gbSVKLost);
            this.Controls.Add(this.gbEnvelope);
            this.Name = "LogCfgPage";
            this.Tag = "Transport_default";
            this.gbEnvelope.ResumeLayout(false);
            this.gbEnvelope.PerformLayout();
            this.gbSVKLost.ResumeLayout(false);
            this.gbSVKLost.PerformLayout();
            this.gbError.ResumeLayout(false);
            this.gbError.PerformLayout();
            this.gbMailPrm.ResumeLayout(false);
            this.gbMailPrm.PerformLayout();
            this.gbCleanStorage.ResumeLayout(false);
            this.gbCleanStorage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudDaysAdmin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDaysMelnemex)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox gbEnvelope;
        private System.Windows.Forms.TextBox tbHost;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.CheckBox cbEventLog;
        private System.Windows.Forms.CheckBox cbSysLog;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbProtocol;
        private System.Windows.Forms.MaskedTextBox mtbPort;
        private System.Windows.Forms.GroupBox gbSVKLost;
        private System.Windows.Forms.CheckBox cbLostTo;
        private System.Windows.Forms.CheckBox cbLostScreen;
        private System.Windows.Forms.TextBox tbLostTo;
        private System.Windows.Forms.GroupBox gbError;
        private System.Windows.Forms.TextBox tbErrorTo;
        private System.Windows.Forms.CheckBox cbError;
        private System.Windows.Forms.GroupBox gbMailPrm;
        private obveza.Common.Ui.ExtendedControls.PasswordTextBox emailPasswordTextBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbEmailFrom;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label labelServerSMTP;
        private System.Windows.Forms.Label labelInfoSender;
        private System.Windows.Forms.TextBox tbEmailUser;
        private System.Windows.Forms.TextBox tbServerSMTP;
        private System.Windows.Forms.GroupBox gbCleanStorage;
        private System.Windows.Forms.Label lDays2;
        private System.Windows.Forms.Label lAdmin;
        private System.Windows.Forms.Label lDays;
        private System.Windows.Forms.Label lMelnemex;
        private System.Windows.Forms.NumericUpDown nudDaysMelnemex;
        private System.Windows.Forms.NumericUpDown nudDaysAdmin;
        private System.Windows.Forms.CheckBox startTlsCheckBox;
    }
}
