namespace beltatra.MELNEMEX 
{
    partial class UfebsCfgPage 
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
            System.Windows.Forms.GroupBox gbUfebsProcessing;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UfebsCfgPage));
            gbUfebsProcessing = new System.Windows.Forms.GroupBox();
            this.nbUfebsSubfolders = new beltatra.Common.UI.NumBox();
            this.dbOut = new beltatra.Common.UI.DirectoryBox();
            this.cbValidate = new System.Windows.Forms.CheckBox();
            this.dbIn = new beltatra.Common.UI.DirectoryBox();
            gbUfebsProcessing.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbUfebsProcessing
            // 
            gbUfebsProcessing.BackColor = System.Drawing.SystemColors.ControlLight;
            gbUfebsProcessing.Controls.Add(this.nbUfebsSubfolders);
            gbUfebsProcessing.Controls.Add(this.dbOut);
            gbUfebsProcessing.Controls.Add(this.cbValidate);
            gbUfebsProcessing.Controls.Add(this.dbIn);
            resources.ApplyResources(gbUfebsProcessing, "gbUfebsProcessing");
            gbUfebsProcessing.Name = "gbUfebsProcessing";
            gbUfebsProcessing.TabStop = false;
            // 
            // nbUfebsSubfolders
            // 
            this.nbUfebsSubfolders.Label = "Создавать подкаталоги -";
            resources.ApplyResources(this.nbUfebsSubfolders, "nbUfebsSubfolders");
            this.nbUfebsSubfolders.MarkChecked = false;
            this.nbUfebsSubfolders.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.nbUfebsSubfolders.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.nbUfebsSubfolders.Name = "nbUfebsSubfolders";
            this.nbUfebsSubfolders.NumericValue = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // dbOut
            // 
            this.dbOut.AmqpQueue = "";
            resources.ApplyResources(this.dbOut, "dbOut");
            this.dbOut.Directory = "";
            this.dbOut.Image = global::beltatra.Admin.Properties.Resources.krug_61;
            this.dbOut.ImageIndex = -1;
            this.dbOut.ImageList = null;
            this.dbOut.InterfaceType = beltatra.Cfg.Constants.InterfaceType.Default;
            this.dbOut.Label = "Выход";
            this.dbOut.MarkChecked = true;
            this.dbOut.MarkEnabled = true;
            this.dbOut.MarkVisible = true;
            this.dbOut.Name = "dbOut";
            this.dbOut.TextBoxOffset = 104;
            this.dbOut.Type = beltatra.Common.UI.DirectoryBox.DirectoryBoxType.Out;
            // 
            // cbValidate
            // 
            resources.ApplyResources(this.cbValidate, "cbValidate");
            this.cbValidate.Name = "cbValidate";
            this.cbValidate.UseVisualStyleBackColor = true;
            // 
            // dbIn
            // 
            this.dbIn.AmqpQueue = "";
            resources.ApplyResources(this.dbIn, "dbIn");
            this.dbIn.Directory = "";
            this.dbIn.Image = global::beltatra.Admin.Properties.Resources.krug_1;
            this.dbIn.ImageIndex = -1;
            this.dbIn.ImageList = null;
            this.dbIn.InterfaceType = beltatra.Cfg.Constants.InterfaceType.Default;
            this.dbIn.Label = "Вход";
            this.dbIn.MarkChecked = true;
            this.dbIn.MarkEnabled = true;
            this.dbIn.MarkVisible = true;
            this.dbIn.Name = "dbIn";
            this.dbIn.TextBoxOffset = 104;
            this.dbIn.Type = beltatra.Common.UI.DirectoryBox.DirectoryBoxType.In;
            this.dbIn.MarkChanged += new System.EventHandler<bool>(this.dbIn_MarkChanged);
            // 
            // UfebsCfgPage
            // 
            this.Controls.Add(gbUfebsProcessing);
            resources.ApplyResources(this, "$this");
            this.Name = "UfebsCfgPage";
            gbUfebsProcessing.ResumeLayout(false);
            gbUfebsProcessing.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private beltatra.Common.UI.DirectoryBox dbOut;
        private beltatra.Common.UI.DirectoryBox dbIn;
        private beltatra.Common.UI.NumBox nbUfebsSubfolders;
        private System.Windows.Forms.CheckBox cbValidate;

    }
}
