namespace beltatra.MELNEMEX
{
    partial class CommonCfgPage
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.Windows.Forms.GroupBox groupWorkMode;
        private System.Windows.Forms.GroupBox groupCheckMode;
        private System.Windows.Forms.CheckBox chbLogicalControlForGate;
        private System.Windows.Forms.CheckBox chbLogicalControlForInput;
        private System.Windows.Forms.CheckBox chbDuplicateCheck;
        private System.Windows.Forms.CheckBox chbEd574AutoLoad;
        private System.Windows.Forms.CheckBox chbUseTransTime;
        private System.Windows.Forms.Label labelUis;
        private System.Windows.Forms.MaskedTextBox mtbUis;
        private System.Windows.Forms.Label labelLanguage;
        private System.Windows.Forms.ComboBox cbLanguage;
        private System.Windows.Forms.CheckBox chbManualInput;
        private System.Windows.Forms.ComboBox cbMode;
        private System.ComponentModel.Container components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommonCfgPage));
            this.groupWorkMode = new System.Windows.Forms.GroupBox();
            this.chbManualInput = new System.Windows.Forms.CheckBox();
            this.cbMode = new System.Windows.Forms.ComboBox();
            this.groupCheckMode = new System.Windows.Forms.GroupBox();
            this.chbLogicalControlForGate = new System.Windows.Forms.CheckBox();
            this.chbLogicalControlForInput = new System.Windows.Forms.CheckBox();
            this.chbDuplicateCheck = new System.Windows.Forms.CheckBox();
            this.chbEd574AutoLoad = new System.Windows.Forms.CheckBox();
            this.chbUseTransTime = new System.Windows.Forms.CheckBox();
            this.labelUis = new System.Windows.Forms.Label();
            this.mtbUis = new System.Windows.Forms.MaskedTextBox();
            this.labelLanguage = new System.Windows.Forms.Label();
            this.cbLanguage = new System.Windows.Forms.ComboBox();
            this.labelDayOpeningMode = new System.Windows.Forms.Label();
            this.cbDayOpeningMode = new System.Windows.Forms.ComboBox();
            this.labelDaysShifting = new System.Windows.Forms.Label();
            this.nudDaysShifting = new System.Windows.Forms.NumericUpDown();
            this.cbTimeZone = new System.Windows.Forms.ComboBox();
            this.chbEd598AutoSend = new System.Windows.Forms.CheckBox();
            this.groupWorkMode.SuspendLayout();
            this.groupCheckMode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudDaysShifting)).BeginInit();
            this.SuspendLayout();
            // 
            // groupWorkMode
            // 
            this.groupWorkMode.BackColor = System.Drawing.SystemColors.ControlLight;
            this.groupWorkMode.Controls.Add(this.chbManualInput);
            this.groupWorkMode.Controls.Add(this.cbMode);
            resources.ApplyResources(this.groupWorkMode, "gbWorkMode");
            this.groupWorkMode.Name = "gbWorkMode";
            this.groupWorkMode.TabStop = false;
            this.groupWorkMode.Tag = "Common_mode";
            // 
            // chbManualInput
            // 
            resources.ApplyResources(this.chbManualInput, "cbManualInput");
            this.chbManualInput.Name = "cbManualInput";
            this.chbManualInput.UseVisualStyleBackColor = true;
            // 
            // cbMode
            // 
            this.cbMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cbMode, "cbMode");
            this.cbMode.FormattingEnabled = true;
            this.cbMode.Items.AddRange(new object[] {
            resources.GetString("cbMode.Items"),
            resources.GetString("cbMode.Items1")});
            this.cbMode.Name = "cbMode";
            // 
            // groupCheckMode
            // 
            this.groupCheckMode.BackColor = System.Drawing.SystemColors.ControlLight;
            this.groupCheckMode.Controls.Add(this.chbLogicalControlForGate);
            this.groupCheckMode.Controls.Add(this.chbEd574AutoLoad);
            this.groupCheckMode.Controls.Add(this.chbLogicalControlForInput);
            this.groupCheckMode.Controls.Add(this.chbDuplicateCheck);
            resources.ApplyResources(this.groupCheckMode, "gbCheckMode");
            this.groupCheckMode.Name = "gbCheckMode";
            this.groupCheckMode.TabStop = false;
            this.groupCheckMode.Tag = "Common_nsi";
            // 
            // chbLogicalControlForGate
            // 
            resources.ApplyResources(this.chbLogicalControlForGate, "cbUseLogChkGate");
            this.chbLogicalControlForGate.Name = "cbUseLogChkGate";
            this.chbLogicalControlForGate.Tag = "Common_nsi_process";
            // 
            // chbLogicalControlForInput
            // 
            resources.ApplyResources(this.chbLogicalControlForInput, "cbUseLogChkInp");
            this.chbLogicalControlForInput.Name = "cbUseLogChkInp";
            this.chbLogicalControlForInput.Tag = "Common_nsi_input";
            // 
            // chbDuplicateCheck
            // 
            resources.ApplyResources(this.chbDuplicateCheck, "chbUseDupCheck");
            this.chbDuplicateCheck.Name = "chbUseDupCheck";
            this.chbDuplicateCheck.Tag = "Common_nsi_dup";
            // 
            // chbEd574AutoLoad
            // 
            resources.ApplyResources(this.chbEd574AutoLoad, "cb574AutoLoad");
            this.chbEd574AutoLoad.Name = "cb574AutoLoad";
            this.chbEd574AutoLoad.Tag = "Common_nsi_auto";
            // 
            // chbUseTransTime
            // 
            resources.ApplyResources(this.chbUseTransTime, "cbUseTransTime");
            this.chbUseTransTime.Name = "cbUseTransTime";
            this.chbUseTransTime.Tag = "Input_params_UseShortNames";
            // 
            // labelUis
            // 
            resources.ApplyResources(this.labelUis, "label1");
            this.labelUis.Name = "label1";
            // 
            // mtbUis
            // 
            resources.ApplyResources(this.mtbUis, "mtbUIS");
            this.mtbUis.Name = "mtbUIS";
            // 
            // labelLanguage
            // 
            resources.ApplyResources(this.labelLanguage, "label2");
            this.labelLanguage.Name = "label2";
            // 
            // cbLanguage
            // 
            this.cbLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cbLanguage, "cbLanguage");
            this.cbLanguage.FormattingEnabled = true;
            this.cbLanguage.Items.AddRange(new object[] {
            resources.GetString("cbLanguage.Items"),
            resources.GetString("cbLanguage.Items1"),
            resources.GetString("cbLanguage.Items2")});
            this.cbLanguage.Name = "cbLanguage";
            // 
            // labelDayOpeningMode
            // 
            resources.ApplyResources(this.labelDayOpeningMode, "lbDayOpeningMode");
            this.labelDayOpeningMode.Name = "lbDayOpeningMode";
            // 
            // cbDayOpeningMode
            // 
            this.cbDayOpeningMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cbDayOpeningMode, "cmbDayOpeningMode");
            this.cbDayOpeningMode.FormattingEnabled = true;
            this.cbDayOpeningMode.Items.AddRange(new object[] {
            resources.GetString("cmbDayOpeningMode.Items"),
            resources.GetString("cmbDayOpeningMode.Items1"),
            resources.GetString("cmbDayOpeningMode.Items2")});
            this.cbDayOpeningMode.Name = "cmbDayOpeningMode";
            this.cbDayOpeningMode.SelectedIndexChanged += new System.EventHandler(this.cmbOpenDayMode_SelectedIndexChanged);
            // 
            // labelDaysShifting
            // 
            resources.ApplyResources(this.labelDaysShifting, "lbDaysShifting");
            this.labelDaysShifting.Name = "lbDaysShifting";
            // 
            // nudDaysShifting
            // 
            this.nudDaysShifting.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.nudDaysShifting, "nudDaysShifting");
            this.nudDaysShifting.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudDaysShifting.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            -2147483648});
            this.nudDaysShifting.Name = "nudDaysShifting";
            this.nudDaysShifting.ReadOnly = true;
            this.nudDaysShifting.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // cbTimeZone
            // 
            this.cbTimeZone.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTimeZone.DropDownWidth = 250;
            resources.ApplyResources(this.cbTimeZone, "cmbTimeZone");
            this.cbTimeZone.FormattingEnabled = true;
            this.cbTimeZone.Name = "cmbTimeZone";            
            // 
            // chbEd598AutoSend
            // 
            resources.ApplyResources(this.chbEd598AutoSend, "cbEd598AutoSending");
            this.chbEd598AutoSend.Name = "cbEd598AutoSending";
            this.chbEd598AutoSend.Tag = "Common_nsi_auto";
            // 
            // CommonCfgPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.chbEd598AutoSend);
            this.Controls.Add(this.cbTimeZone);
            this.Controls.Add(this.nudDaysShifting);
            this.Controls.Add(this.labelDaysShifting);
            this.Controls.Add(this.cbDayOpeningMode);
            this.Controls.Add(this.labelDayOpeningMode);
            this.Controls.Add(this.cbLanguage);
            this.Controls.Add(this.labelLanguage);
            this.Controls.Add(this.mtbUis);
            this.Controls.Add(this.labelUis);
            this.Controls.Add(this.chbUseTransTime);
            this.Controls.Add(this.groupCheckMode);
            this.Controls.Add(this.groupWorkMode);
            this.Name = "CommonCfgPage";
            this.Tag = "Common_default";
            this.groupWorkMode.ResumeLayout(false);
            this.groupWorkMode.PerformLayout();
            this.groupCheckMode.ResumeLayout(false);
            this.groupCheckMode.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudDaysShifting)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.Label labelDayOpeningMode;
        private System.Windows.Forms.ComboBox cbDayOpeningMode;
        private System.Windows.Forms.Label labelDaysShifting;
        private System.Windows.Forms.NumericUpDown nudDaysShifting;
        private System.Windows.Forms.ComboBox cbTimeZone;
        private System.Windows.Forms.CheckBox chbEd598AutoSend;
    }
}
