namespace beltatra.Admin.ConfigurationPages
{
    partial class EdConfigurationPage
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ed514MaxSizeSettings = new beltatra.Admin.UserControls.EdMaxSizeSettings();
            this.ed514DocsCountSettings = new beltatra.Admin.UserControls.EdDocsCountSettings();
            this.ed513MaxSizeSettings = new beltatra.Admin.UserControls.EdMaxSizeSettings();
            this.ed509MaxSizeSettings = new beltatra.Admin.UserControls.EdMaxSizeSettings();
            this.ed506MaxSizeSettings = new beltatra.Admin.UserControls.EdMaxSizeSettings();
            this.ed504MaxSizeSettings = new beltatra.Admin.UserControls.EdMaxSizeSettings();
            this.ed503DocsCountSettings = new beltatra.Admin.UserControls.EdDocsCountSettings();
            this.ed501MaxSizeSettings = new beltatra.Admin.UserControls.EdMaxSizeSettings();
            this.ed503MaxSizeSettings = new beltatra.Admin.UserControls.EdMaxSizeSettings();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.groupBox1.Controls.Add(this.ed503MaxSizeSettings);
            this.groupBox1.Controls.Add(this.ed514MaxSizeSettings);
            this.groupBox1.Controls.Add(this.ed514DocsCountSettings);
            this.groupBox1.Controls.Add(this.ed513MaxSizeSettings);
            this.groupBox1.Controls.Add(this.ed509MaxSizeSettings);
            this.groupBox1.Controls.Add(this.ed506MaxSizeSettings);
            this.groupBox1.Controls.Add(this.ed504MaxSizeSettings);
            this.groupBox1.Controls.Add(this.ed503DocsCountSettings);
            this.groupBox1.Controls.Add(this.ed501MaxSizeSettings);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(667, 387);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // ed514MaxSizeSettings
            // 
            this.ed514MaxSizeSettings.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ed514MaxSizeSettings.IsChecked = false;
            this.ed514MaxSizeSettings.Location = new System.Drawing.Point(6, 271);
            this.ed514MaxSizeSettings.Name = "ed514MaxSizeSettings";
            this.ed514MaxSizeSettings.Size = new System.Drawing.Size(462, 26);
            this.ed514MaxSizeSettings.TabIndex = 36;
            this.ed514MaxSizeSettings.Tag = "ED514";
            // 
            // ed514DocsCountSettings
            // 
            this.ed514DocsCountSettings.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ed514DocsCountSettings.IsChecked = false;
            this.ed514DocsCountSettings.Location = new System.Drawing.Point(6, 239);
            this.ed514DocsCountSettings.Name = "ed514DocsCountSettings";
            this.ed514DocsCountSettings.Size = new System.Drawing.Size(462, 26);
            this.ed514DocsCountSettings.TabIndex = 35;
            this.ed514DocsCountSettings.Tag = "ED514";
            // 
            // ed513MaxSizeSettings
            // 
            this.ed513MaxSizeSettings.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ed513MaxSizeSettings.IsChecked = false;
            this.ed513MaxSizeSettings.Location = new System.Drawing.Point(6, 207);
            this.ed513MaxSizeSettings.Name = "ed513MaxSizeSettings";
            this.ed513MaxSizeSettings.Size = new System.Drawing.Size(462, 26);
            this.ed513MaxSizeSettings.TabIndex = 34;
            this.ed513MaxSizeSettings.Tag = "ED513";
            // 
            // ed509MaxSizeSettings
            // 
            this.ed509MaxSizeSettings.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ed509MaxSizeSettings.IsChecked = false;
            this.ed509MaxSizeSettings.Location = new System.Drawing.Point(6, 175);
            this.ed509MaxSizeSettings.Name = "ed509MaxSizeSettings";
            this.ed509MaxSizeSettings.Size = new System.Drawing.Size(462, 26);
            this.ed509MaxSizeSettings.TabIndex = 33;
            this.ed509MaxSizeSettings.Tag = "ED509";
            // 
            // ed506MaxSizeSettings
            // 
            this.ed506MaxSizeSettings.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ed506MaxSizeSettings.IsChecked = false;
            this.ed506MaxSizeSettings.Location = new System.Drawing.Point(6, 143);
            this.ed506MaxSizeSettings.Name = "ed506MaxSizeSettings";
            this.ed506MaxSizeSettings.Size = new System.Drawing.Size(462, 26);
            this.ed506MaxSizeSettings.TabIndex = 32;
            this.ed506MaxSizeSettings.Tag = "ED506";
            // 
            // ed504MaxSizeSettings
            // 
            this.ed504MaxSizeSettings.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ed504MaxSizeSettings.IsChecked = false;
            this.ed504MaxSizeSettings.Location = new System.Drawing.Point(6, 111);
            this.ed504MaxSizeSettings.Name = "ed504MaxSizeSettings";
            this.ed504MaxSizeSettings.Size = new System.Drawing.Size(462, 26);
            this.ed504MaxSizeSettings.TabIndex = 31;
            this.ed504MaxSizeSettings.Tag = "ED504";
            // 
            // ed503DocsCountSettings
            // 
            this.ed503DocsCountSettings.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ed503DocsCountSettings.IsChecked = false;
            this.ed503DocsCountSettings.Location = new System.Drawing.Point(6, 47);
            this.ed503DocsCountSettings.Name = "ed503DocsCountSettings";
            this.ed503DocsCountSettings.Size = new System.Drawing.Size(462, 26);
            this.ed503DocsCountSettings.TabIndex = 29;
            this.ed503DocsCountSettings.Tag = "ED503";
            // 
            // ed501MaxSizeSettings
            // 
            this.ed501MaxSizeSettings.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ed501MaxSizeSettings.IsChecked = false;
            this.ed501MaxSizeSettings.Location = new System.Drawing.Point(6, 15);
            this.ed501MaxSizeSettings.Name = "ed501MaxSizeSettings";
            this.ed501MaxSizeSettings.Size = new System.Drawing.Size(462, 26);
            this.ed501MaxSizeSettings.TabIndex = 28;
            this.ed501MaxSizeSettings.Tag = "ED501";
            // 
            // ed503MaxSizeSettings
            // 
            this.ed503MaxSizeSettings.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ed503MaxSizeSettings.IsChecked = false;
            this.ed503MaxSizeSettings.Location = new System.Drawing.Point(6, 79);
            this.ed503MaxSizeSettings.Name = "ed503MaxSizeSettings";
            this.ed503MaxSizeSettings.Size = new System.Drawing.Size(462, 26);
            this.ed503MaxSizeSettings.TabIndex = 37;
            this.ed503MaxSizeSettings.Tag = "ED503";
            // 
            // EdConfigurationPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSize = true;
            this.Controls.Add(this.groupBox1);
            this.Name = "EdConfigurationPage";
            this.Size = new System.Drawing.Size(673, 393);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private beltatra.Admin.UserControls.EdMaxSizeSettings ed501MaxSizeSettings;
        private beltatra.Admin.UserControls.EdMaxSizeSettings ed503MaxSizeSettings;
        private beltatra.Admin.UserControls.EdDocsCountSettings ed503DocsCountSettings;
        private beltatra.Admin.UserControls.EdMaxSizeSettings ed514MaxSizeSettings;
        private beltatra.Admin.UserControls.EdDocsCountSettings ed514DocsCountSettings;
        private beltatra.Admin.UserControls.EdMaxSizeSettings ed513MaxSizeSettings;
        private beltatra.Admin.UserControls.EdMaxSizeSettings ed509MaxSizeSettings;
        private beltatra.Admin.UserControls.EdMaxSizeSettings ed506MaxSizeSettings;
        private beltatra.Admin.UserControls.EdMaxSizeSettings ed504MaxSizeSettings;
    }
}
