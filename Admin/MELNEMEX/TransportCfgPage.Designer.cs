namespace beltatra.MELNEMEX
{
    partial class TransportCfgPage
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
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TransportCfgPage));
            this.gbSnd = new System.Windows.Forms.GroupBox();
            this.nudPause = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.nudTimeoutSend = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.nudIntervalSend = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.cbProtocolSnd = new System.Windows.Forms.ComboBox();
            this.cbSendToSVK = new System.Windows.Forms.CheckBox();
            this.dbSnd = new beltatra.Common.UI.DirectoryBox();
            this.gbRcv = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.dbInfo = new beltatra.Common.UI.DirectoryBox();
            this.nudInterval = new System.Windows.Forms.NumericUpDown();
            this.lRefreshInterval = new System.Windows.Forms.Label();
            this.cbProtocolRcv = new System.Windows.Forms.ComboBox();
            this.cbRcvFromSVK = new System.Windows.Forms.CheckBox();
            this.dbRcv = new beltatra.Common.UI.DirectoryBox();
            this.gbSnd.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudPause)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTimeoutSend)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudIntervalSend)).BeginInit();
            this.gbRcv.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudInterval)).BeginInit();
            this.SuspendLayout();
            // 
            // gbSnd
            // 
            this.gbSnd.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gbSnd.Controls.Add(this.nudPause);
            this.gbSnd.Controls.Add(this.label4);
            this.gbSnd.Controls.Add(this.nudTimeoutSend);
            this.gbSnd.Controls.Add(this.label3);
            this.gbSnd.Controls.Add(this.nudIntervalSend);
            this.gbSnd.Controls.Add(this.label1);
            this.gbSnd.Controls.Add(this.cbProtocolSnd);
            this.gbSnd.Controls.Add(this.cbSendToSVK);
            this.gbSnd.Controls.Add(this.dbSnd);
            this.gbSnd.Name = "gbSnd";
            this.gbSnd.TabStop = false;
            // 
            // nudPause
            // 
            this.nudPause.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            resources.ApplyResources(this.nudPause, "nudPause");
            this.nudPause.Maximum = new decimal(new int[] {
            86400,
            0,
            0,
            0});
            this.nudPause.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudPause.Name = "nudPause";
            this.nudPause.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // nudTimeoutSend
            // 
            this.nudTimeoutSend.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            resources.ApplyResources(this.nudTimeoutSend, "nudTimeoutSend");
            this.nudTimeoutSend.Maximum = new decimal(new int[] {
            86400,
            0,
            0,
            0});
            this.nudTimeoutSend.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudTimeoutSend.Name = "nudTimeoutSend";
            this.nudTimeoutSend.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // nudIntervalSend
            // 
            this.nudIntervalSend.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            resources.ApplyResources(this.nudIntervalSend, "nudIntervalSend");
            this.nudIntervalSend.Maximum = new decimal(new int[] {
            180,
            0,
            0,
            0});
            this.nudIntervalSend.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudIntervalSend.Name = "nudIntervalSend";
            this.nudIntervalSend.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // cbProtocolSnd
            // 
            resources.ApplyResources(this.cbProtocolSnd, "cbProtocolSnd");
            this.cbProtocolSnd.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbProtocolSnd.Items.AddRange(new object[] {
            resources.GetString("cbProtocolSnd.Items"),
            resources.GetString("cbProtocolSnd.Items1")});
            this.cbProtocolSnd.Name = "cbProtocolSnd";
            this.cbProtocolSnd.Tag = "";
            this.cbProtocolSnd.SelectedIndexChanged += new System.EventHandler(this.cbProtocolSnd_SelectedIndexChanged);
            // 
            // cbSendToSVK
            // 
            resources.ApplyResources(this.cbSendToSVK, "cbSendToSVK");
            this.cbSendToSVK.Name = "cbSendToSVK";
            this.cbSendToSVK.Text = global::beltatra.Admin.Properties.Resources.transSendingToSVKProt;
            this.cbSendToSVK.UseVisualStyleBackColor = true;
            this.cbSendToSVK.CheckedChanged += new System.EventHandler(this.cbSendToSVK_CheckedChanged);
            // 
            // dbSnd
            // 
            this.dbSnd.Directory = "";
            resources.ApplyResources(this.dbSnd, "dbSnd");
            this.dbSnd.Image = global::beltatra.Admin.Properties.Resources.krug_41;
            this.dbSnd.ImageIndex = -1;
            this.dbSnd.ImageList = null;
            this.dbSnd.MarkChecked = true;
            this.dbSnd.MarkEnabled = true;
            this.dbSnd.MarkVisible = true;
            this.dbSnd.Name = "dbSnd";
            this.dbSnd.TextBoxOffset = 104;
            this.dbSnd.Type = beltatra.Common.UI.DirectoryBox.DirectoryBoxType.Out;
            this.dbSnd.MarkChanged += new System.EventHandler<bool>(this.dbSnd_MarkChanged);
            resources.ApplyResources(this.gbSnd, "gbSnd");
            // 
            // gbRcv
            // 
            this.gbRcv.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gbRcv.Controls.Add(this.label2);
            this.gbRcv.Controls.Add(this.dbInfo);
            this.gbRcv.Controls.Add(this.nudInterval);
            this.gbRcv.Controls.Add(this.lRefreshInterval);
            this.gbRcv.Controls.Add(this.cbProtocolRcv);
            this.gbRcv.Controls.Add(this.cbRcvFromSVK);
            this.gbRcv.Controls.Add(this.dbRcv);
            resources.ApplyResources(this.gbRcv, "gbRcv");
            this.gbRcv.Name = "gbRcv";
            this.gbRcv.TabStop = false;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // dbInfo
            // 
            this.dbInfo.Directory = "";
            this.dbInfo.Image = null;
            this.dbInfo.ImageIndex = -1;
            this.dbInfo.ImageList = null;
            this.dbInfo.MarkChecked = true;
            this.dbInfo.MarkEnabled = true;
            this.dbInfo.MarkVisible = true;
            this.dbInfo.Name = "dbInfo";
            this.dbInfo.TextBoxOffset = 104;
            this.dbInfo.Type = beltatra.Common.UI.DirectoryBox.DirectoryBoxType.Any;
            resources.ApplyResources(this.dbInfo, "dbInfo");
            // 
            // nudInterval
            // 
            this.nudInterval.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            resources.ApplyResources(this.nudInterval, "nudInterval");
            this.nudInterval.Maximum = new decimal(new int[] {
            180,
            0,
            0,
            0});
            this.nudInterval.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudInterval.Name = "nudInterval";
            this.nudInterval.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // lRefreshInterval
            // 
            resources.ApplyResources(this.lRefreshInterval, "lRefreshInterval");
            this.lRefreshInterval.Name = "lRefreshInterval";
            // 
            // cbProtocolRcv
            // 
            resources.ApplyResources(this.cbProtocolRcv, "cbProtocolRcv");
            this.cbProtocolRcv.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbProtocolRcv.Items.AddRange(new object[] {
            resources.GetString("cbProtocolRcv.Items"),
            resources.GetString("cbProtocolRcv.Items1")});
            this.cbProtocolRcv.Name = "cbProtocolRcv";
            this.cbProtocolRcv.Tag = "";
            this.cbProtocolRcv.SelectedIndexChanged += new System.EventHandler(this.cbProtocolRcv_SelectedIndexChanged);
            // 
            // cbRcvFromSVK
            // 
            resources.ApplyResources(this.cbRcvFromSVK, "cbRcvFromSVK");
            this.cbRcvFromSVK.Name = "cbRcvFromSVK";
            this.cbRcvFromSVK.Text = global::beltatra.Admin.Properties.Resources.transReceivingFromSVKProt;
            this.cbRcvFromSVK.UseVisualStyleBackColor = true;
            this.cbRcvFromSVK.CheckedChanged += new System.EventHandler(this.cbRcvFromSVK_CheckedChanged);
            // 
            // dbRcv
            // 
            this.dbRcv.Directory = "";
            resources.ApplyResources(this.dbRcv, "dbRcv");
            this.dbRcv.Image = global::beltatra.Admin.Properties.Resources.krug_51;
            this.dbRcv.ImageIndex = -1;
            this.dbRcv.ImageList = null;
            this.dbRcv.Label = "Вход";
            this.dbRcv.MarkChecked = true;
            this.dbRcv.MarkEnabled = true;
            this.dbRcv.MarkVisible = true;
            this.dbRcv.Name = "dbRcv";
            this.dbRcv.TextBoxOffset = 104;
            this.dbRcv.Type = beltatra.Common.UI.DirectoryBox.DirectoryBoxType.In;
            // 
            // TransportCfgPage
            // 
            this.Controls.Add(this.gbRcv);
            this.Controls.Add(this.gbSnd);
            resources.ApplyResources(this, "$this");
            this.Name = "TransportCfgPage";
            this.gbSnd.ResumeLayout(false);
            this.gbSnd.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudPause)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTimeoutSend)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudIntervalSend)).EndInit();
            this.gbRcv.ResumeLayout(false);
            this.gbRcv.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudInterval)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gbSnd;

        private System.Windows.Forms.ComboBox cbProtocolSnd;
        private System.Windows.Forms.CheckBox cbSendToSVK;
        private beltatra.Common.UI.DirectoryBox dbSnd;

        private System.Windows.Forms.GroupBox gbRcv;
        private System.Windows.Forms.ComboBox cbProtocolRcv;
        private System.Windows.Forms.CheckBox cbRcvFromSVK;
        private beltatra.Common.UI.DirectoryBox dbRcv;
        private System.Windows.Forms.NumericUpDown nudInterval;
        private System.Windows.Forms.Label lRefreshInterval;
        private System.Windows.Forms.NumericUpDown nudIntervalSend;
        private System.Windows.Forms.Label label1;
        private beltatra.Common.UI.DirectoryBox dbInfo;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown nudPause;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown nudTimeoutSend;
        private System.Windows.Forms.Label label3;
    }
}
