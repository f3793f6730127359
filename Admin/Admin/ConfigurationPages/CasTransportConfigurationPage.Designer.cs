namespace beltatra.Admin.ConfigurationPages
{
    partial class CasTransportConfigurationPage
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CasTransportConfigurationPage));
            this.channelTypeComboBox = new System.Windows.Forms.ComboBox();
            this.channelTypeLabel = new System.Windows.Forms.Label();
            this.amqpGroupBox = new System.Windows.Forms.GroupBox();
            this.durableCheckBox = new System.Windows.Forms.CheckBox();
            this.testConnectionButton = new System.Windows.Forms.Button();
            this.noteLabel = new System.Windows.Forms.Label();
            this.passwordTextBox = new obveza.Common.Ui.ExtendedControls.PasswordTextBox();
            this.usernameTextBox = new System.Windows.Forms.TextBox();
            this.hostNameTextBox = new System.Windows.Forms.TextBox();
            this.sslCheckBox = new System.Windows.Forms.CheckBox();
            this.passwordLabel = new System.Windows.Forms.Label();
            this.usernameLabel = new System.Windows.Forms.Label();
            this.uriLabel = new System.Windows.Forms.Label();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.receiveTimeoutNumericUpDown = new System.Windows.Forms.NumericUpDown();
            System.Windows.Forms.Label receiveTimeoutLabel = new System.Windows.Forms.Label();
            this.amqpGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.receiveTimeoutNumericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // channelTypeComboBox
            // 
            resources.ApplyResources(this.channelTypeComboBox, "channelTypeComboBox");
            this.channelTypeComboBox.DisplayMember = "Value";
            this.channelTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.channelTypeComboBox.FormattingEnabled = true;
            this.channelTypeComboBox.Name = "channelTypeComboBox";
            this.channelTypeComboBox.ValueMember = "Key";
            this.channelTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.ChannelTypeComboBox_SelectedIndexChanged);
            // 
            // channelTypeLabel
            // 
            resources.ApplyResources(this.channelTypeLabel, "channelTypeLabel");
            this.channelTypeLabel.Name = "channelTypeLabel";
            // 
            // amqpGroupBox
            // 
            resources.ApplyResources(this.amqpGroupBox, "amqpGroupBox");
            this.amqpGroupBox.BackColor = System.Drawing.SystemColors.ControlLight;
            this.amqpGroupBox.Controls.Add(this.receiveTimeoutNumericUpDown);
            this.amqpGroupBox.Controls.Add(receiveTimeoutLabel);
            this.amqpGroupBox.Controls.Add(this.durableCheckBox);
            this.amqpGroupBox.Controls.Add(this.testConnectionButton);
            this.amqpGroupBox.Controls.Add(this.noteLabel);
            this.amqpGroupBox.Controls.Add(this.passwordTextBox);
            this.amqpGroupBox.Controls.Add(this.usernameTextBox);
            this.amqpGroupBox.Controls.Add(this.hostNameTextBox);
            this.amqpGroupBox.Controls.Add(this.sslCheckBox);
            this.amqpGroupBox.Controls.Add(this.passwordLabel);
            this.amqpGroupBox.Controls.Add(this.usernameLabel);
            this.amqpGroupBox.Controls.Add(this.uriLabel);
            this.amqpGroupBox.Name = "amqpGroupBox";
            this.amqpGroupBox.TabStop = false;
            // 
            // durableCheckBox
            // 
            resources.ApplyResources(this.durableCheckBox, "durableCheckBox");
            this.durableCheckBox.Name = "durableCheckBox";
            this.durableCheckBox.UseVisualStyleBackColor = true;
            // 
            // testConnectionButton
            // 
            resources.ApplyResources(this.testConnectionButton, "testConnectionButton");
            this.testConnectionButton.Name = "testConnectionButton";
            this.testConnectionButton.UseVisualStyleBackColor = true;
            this.testConnectionButton.Click += new System.EventHandler(this.TestConnectionButton_Click);
            // 
            // noteLabel
            // 
            resources.ApplyResources(this.noteLabel, "noteLabel");
            this.noteLabel.Name = "noteLabel";
            // 
            // passwordTextBox
            // 
            resources.ApplyResources(this.passwordTextBox, "passwordTextBox");
            this.passwordTextBox.Name = "passwordTextBox";
            this.passwordTextBox.UseSystemPasswordChar = true;
            this.passwordTextBox.EnabledChanged += new System.EventHandler(this.TextBox_EnabledChanged);
            this.passwordTextBox.TextChanged += new System.EventHandler(this.CheckEmptyText);
            // 
            // usernameTextBox
            // 
            resources.ApplyResources(this.usernameTextBox, "usernameTextBox");
            this.usernameTextBox.Name = "usernameTextBox";
            this.usernameTextBox.EnabledChanged += new System.EventHandler(this.TextBox_EnabledChanged);
            this.usernameTextBox.TextChanged += new System.EventHandler(this.CheckEmptyText);
            // 
            // hostNameTextBox
            // 
            resources.ApplyResources(this.hostNameTextBox, "hostNameTextBox");
            this.hostNameTextBox.Name = "hostNameTextBox";
            this.hostNameTextBox.TextChanged += new System.EventHandler(this.CheckEmptyText);
            this.hostNameTextBox.VisibleChanged += new System.EventHandler(this.HostNameTextBox_VisibleChanged);
            // 
            // sslCheckBox
            // 
            resources.ApplyResources(this.sslCheckBox, "sslCheckBox");
            this.sslCheckBox.Name = "sslCheckBox";
            this.sslCheckBox.UseVisualStyleBackColor = true;
            this.sslCheckBox.CheckedChanged += new System.EventHandler(this.SslCheckBox_CheckedChanged);
            // 
            // passwordLabel
            // 
            resources.ApplyResources(this.passwordLabel, "passwordLabel");
            this.passwordLabel.Name = "passwordLabel";
            // 
            // usernameLabel
            // 
            resources.ApplyResources(this.usernameLabel, "usernameLabel");
            this.usernameLabel.Name = "usernameLabel";
            // 
            // uriLabel
            // 
            resources.ApplyResources(this.uriLabel, "uriLabel");
            this.uriLabel.Name = "uriLabel";
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // receiveTimeoutNumericUpDown
            // 
            resources.ApplyResources(this.receiveTimeoutNumericUpDown, "receiveTimeoutNumericUpDown");
            this.receiveTimeoutNumericUpDown.Maximum = new decimal(new int[] {
            int.MaxValue,
            0,
            0,
            0});
            this.receiveTimeoutNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.receiveTimeoutNumericUpDown.Name = "receiveTimeoutNumericUpDown";
            this.receiveTimeoutNumericUpDown.Value = new decimal(new int[] {
            15,
            0,
            0,
            0});
            // 
            // receiveTimeoutLabel
            // 
            resources.ApplyResources(receiveTimeoutLabel, "receiveTimeoutLabel");
            receiveTimeoutLabel.Name = "receiveTimeoutLabel";
            // 
            // CasTransportConfigurationPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.channelTypeLabel);
            this.Controls.Add(this.amqpGroupBox);
            this.Controls.Add(this.channelTypeComboBox);
            this.Name = "CasTransportConfigurationPage";
            this.amqpGroupBox.ResumeLayout(false);
            this.amqpGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.receiveTimeoutNumericUpDown)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.NumericUpDown receiveTimeoutNumericUpDown;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private System.Windows.Forms.Button testConnectionButton;
        private System.Windows.Forms.Label noteLabel;
        private System.Windows.Forms.CheckBox sslCheckBox;
        private System.Windows.Forms.TextBox hostNameTextBox;
        private System.Windows.Forms.TextBox usernameTextBox;
        private obveza.Common.Ui.ExtendedControls.PasswordTextBox passwordTextBox;
        private System.Windows.Forms.Label uriLabel;
        private System.Windows.Forms.Label usernameLabel;
        private System.Windows.Forms.Label passwordLabel;
        private System.Windows.Forms.GroupBox amqpGroupBox;
        private System.Windows.Forms.ComboBox channelTypeComboBox;
        private System.Windows.Forms.Label channelTypeLabel;
        private System.Windows.Forms.CheckBox durableCheckBox;
    }
}
