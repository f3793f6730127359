using beltatra.Common.UI;

namespace beltatra.MELNEMEX
{
    partial class OwnCfgPage
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OwnCfgPage));
            this.gbOwnProcessing = new System.Windows.Forms.GroupBox();
            this.nbOwnSubfolders = new beltatra.Common.UI.NumBox();
            this.dbOwnOut = new beltatra.Common.UI.DirectoryBox();
            this.dbOwnIn = new beltatra.Common.UI.DirectoryBox();
            this.gbOwnProcessing.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbOwnProcessing
            // 
            this.gbOwnProcessing.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gbOwnProcessing.Controls.Add(this.nbOwnSubfolders);
            this.gbOwnProcessing.Controls.Add(this.dbOwnOut);
            this.gbOwnProcessing.Controls.Add(this.dbOwnIn);
            resources.ApplyResources(this.gbOwnProcessing, "gbOwnProcessing");
            this.gbOwnProcessing.Name = "gbOwnProcessing";
            this.gbOwnProcessing.TabStop = false;
            // 
            // nbOwnSubfolders
            // 
            this.nbOwnSubfolders.Label = "Создавать подкаталоги -";
            resources.ApplyResources(this.nbOwnSubfolders, "nbOwnSubfolders");
            this.nbOwnSubfolders.MarkChecked = false;
            this.nbOwnSubfolders.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.nbOwnSubfolders.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.nbOwnSubfolders.Name = "nbOwnSubfolders";
            this.nbOwnSubfolders.NumericValue = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // dbOwnOut
            // 
            this.dbOwnOut.AmqpQueue = "";
            this.dbOwnOut.Directory = "";
            resources.ApplyResources(this.dbOwnOut, "dbOwnOut");
            this.dbOwnOut.Image = global::beltatra.Admin.Properties.Resources.krug_81;
            this.dbOwnOut.ImageIndex = -1;
            this.dbOwnOut.ImageList = null;
            this.dbOwnOut.InterfaceType = beltatra.Cfg.Constants.InterfaceType.File;
            this.dbOwnOut.Label = "Выход";
            this.dbOwnOut.MarkChecked = true;
            this.dbOwnOut.MarkEnabled = true;
            this.dbOwnOut.MarkVisible = true;
            this.dbOwnOut.Name = "dbOwnOut";
            this.dbOwnOut.TextBoxOffset = 104;
            this.dbOwnOut.Type = beltatra.Common.UI.DirectoryBox.DirectoryBoxType.Out;
            this.dbOwnOut.MarkChanged += new System.EventHandler<bool>(this.dbOwnOut_MarkChanged);
            // 
            // dbOwnIn
            // 
            this.dbOwnIn.AmqpQueue = "";
            this.dbOwnIn.Directory = "";
            resources.ApplyResources(this.dbOwnIn, "dbOwnIn");
            this.dbOwnIn.Image = global::beltatra.Admin.Properties.Resources.krug_31;
            this.dbOwnIn.ImageIndex = -1;
            this.dbOwnIn.ImageList = null;
            this.dbOwnIn.InterfaceType = beltatra.Cfg.Constants.InterfaceType.File;
            this.dbOwnIn.Label = "Вход";
            this.dbOwnIn.MarkChecked = true;
            this.dbOwnIn.MarkEnabled = true;
            this.dbOwnIn.MarkVisible = true;
            this.dbOwnIn.Name = "dbOwnIn";
            this.dbOwnIn.TextBoxOffset = 104;
            this.dbOwnIn.Type = beltatra.Common.UI.DirectoryBox.DirectoryBoxType.In;
            // 
            // OwnCfgPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.gbOwnProcessing);
            resources.ApplyResources(this, "$this");
            this.Name = "OwnCfgPage";
            this.gbOwnProcessing.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gbOwnProcessing;
        private DirectoryBox dbOwnOut;
        private DirectoryBox dbOwnIn;
        private NumBox nbOwnSubfolders;
    }
}
