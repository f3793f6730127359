namespace beltatra.MELNEMEX
{
    partial class StorageView
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ImageList imageListTab;
        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private System.Windows.Forms.ToolStripMenuItem menuItemClear;
        private System.Windows.Forms.ToolStripMenuItem menuItemBackup;
        private System.Windows.Forms.Label labelTop;
        private System.Windows.Forms.Label labelBottom;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPageInp;
        private System.Windows.Forms.TabPage tabPageAcp;
        private System.Windows.Forms.TabPage tabPageSnd;
        private System.Windows.Forms.TabPage tabPageRcv;
        private System.Windows.Forms.TabPage tabPageTck;
        private System.Windows.Forms.TabPage tabPageErr;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemUnload;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem menuItemRestore;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StorageView));
            this.imageListTab = new System.Windows.Forms.ImageList(this.components);
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemClear = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemBackup = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemRestore = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuItemUnload = new System.Windows.Forms.ToolStripMenuItem();
            this.labelTop = new System.Windows.Forms.Label();
            this.labelBottom = new System.Windows.Forms.Label();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageInp = new System.Windows.Forms.TabPage();
            this.tabPageAcp = new System.Windows.Forms.TabPage();
            this.tabPageSnd = new System.Windows.Forms.TabPage();
            this.tabPageRcv = new System.Windows.Forms.TabPage();
            this.tabPageTck = new System.Windows.Forms.TabPage();
            this.tabPageErr = new System.Windows.Forms.TabPage();
            this.contextMenu.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageListTab
            // 
            this.imageListTab.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListTab.ImageStream")));
            this.imageListTab.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListTab.Images.SetKeyName(0, "");
            this.imageListTab.Images.SetKeyName(1, "");
            this.imageListTab.Images.SetKeyName(2, "");
            this.imageListTab.Images.SetKeyName(3, "");
            this.imageListTab.Images.SetKeyName(4, "");
            this.imageListTab.Images.SetKeyName(5, "");
            this.imageListTab.Images.SetKeyName(6, "");
            this.imageListTab.Images.SetKeyName(7, "");
            // 
            // contextMenu
            // 
            this.contextMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemClear,
            this.menuItemBackup,
            this.menuItemRestore,
            this.toolStripSeparator1,
            this.ToolStripMenuItemUnload});
            this.contextMenu.Name = "contextMenu";
            resources.ApplyResources(this.contextMenu, "contextMenu");
            // 
            // menuItemClear
            // 
            this.menuItemClear.Name = "menuItemClear";
            resources.ApplyResources(this.menuItemClear, "menuItemClear");
            this.menuItemClear.Click += new System.EventHandler(this.menuItemClear_Click);
            // 
            // menuItemBackup
            // 
            this.menuItemBackup.Name = "menuItemBackup";
            resources.ApplyResources(this.menuItemBackup, "menuItemBackup");
            this.menuItemBackup.Click += new System.EventHandler(this.menuItemBackup_Click);
            // 
            // menuItemRestore
            // 
            this.menuItemRestore.Name = "menuItemRestore";
            resources.ApplyResources(this.menuItemRestore, "menuItemRestore");
            this.menuItemRestore.Click += new System.EventHandler(this.menuItemRestore_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // ToolStripMenuItemUnload
            // 
            this.ToolStripMenuItemUnload.Name = "ToolStripMenuItemUnload";
            resources.ApplyResources(this.ToolStripMenuItemUnload, "ToolStripMenuItemUnload");
            this.ToolStripMenuItemUnload.Click += new System.EventHandler(this.ToolStripMenuItemUnload_Click);
            // 
            // labelTop
            // 
            this.labelTop.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.labelTop, "labelTop");
            this.labelTop.ForeColor = System.Drawing.SystemColors.ControlText;
            this.labelTop.Name = "labelTop";
            this.labelTop.Paint += new System.Windows.Forms.PaintEventHandler(this.labelTop_Paint);
            // 
            // labelBottom
            // 
            resources.ApplyResources(this.labelBottom, "labelBottom");
            this.labelBottom.Name = "labelBottom";
            this.labelBottom.Paint += new System.Windows.Forms.PaintEventHandler(this.labelBottom_Paint);
            // 
            // tabControl
            // 
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Controls.Add(this.tabPageInp);
            this.tabControl.Controls.Add(this.tabPageAcp);
            this.tabControl.Controls.Add(this.tabPageSnd);
            this.tabControl.Controls.Add(this.tabPageRcv);
            this.tabControl.Controls.Add(this.tabPageTck);
            this.tabControl.Controls.Add(this.tabPageErr);
            this.tabControl.HotTrack = true;
            this.tabControl.ImageList = this.imageListTab;
            this.tabControl.Multiline = true;
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            // 
            // tabPageInp
            // 
            resources.ApplyResources(this.tabPageInp, "tabPageInp");
            this.tabPageInp.Name = "tabPageInp";
            // 
            // tabPageAcp
            // 
            resources.ApplyResources(this.tabPageAcp, "tabPageAcp");
            this.tabPageAcp.Name = "tabPageAcp";
            // 
            // tabPageSnd
            // 
            resources.ApplyResources(this.tabPageSnd, "tabPageSnd");
            this.tabPageSnd.Name = "tabPageSnd";
            // 
            // tabPageRcv
            // 
            resources.ApplyResources(this.tabPageRcv, "tabPageRcv");
            this.tabPageRcv.Name = "tabPageRcv";
            // 
            // tabPageTck
            // 
            resources.ApplyResources(this.tabPageTck, "tabPageTck");
            this.tabPageTck.Name = "tabPageTck";
            // 
            // tabPageErr
            // 
            resources.ApplyResources(this.tabPageErr, "tabPageErr");
            this.tabPageErr.Name = "tabPageErr";
            // 
            // StorageView
            // 
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.labelBottom);
            this.Controls.Add(this.labelTop);
            this.Name = "StorageView";
            resources.ApplyResources(this, "$this");
            this.contextMenu.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
