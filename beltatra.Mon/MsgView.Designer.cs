namespace beltatra.Mon
{
    partial class MsgView
    {
        private System.Windows.Forms.ToolStrip toolBar;
        private System.Windows.Forms.ImageList imageListToolbar;
        private System.Windows.Forms.ToolStripButton tbbClose;
        private System.Windows.Forms.ToolStripSeparator tbbSep1;
        private System.Windows.Forms.ToolStripButton tbbPin;
        private System.Windows.Forms.ToolStripSeparator tbbSep2;
        private System.Windows.Forms.ToolStripButton tbbRefresh;
        private System.Windows.Forms.ToolStripSeparator tbbSep3;
        private System.Windows.Forms.ToolStripButton tbbView;
        private System.Windows.Forms.StatusBar statusBar;
        private System.Windows.Forms.ListView listView;
        private System.Windows.Forms.ColumnHeader chState;
        private System.Windows.Forms.ColumnHeader chTimeStamp;
        private System.Windows.Forms.ColumnHeader chFileName;
        private System.Windows.Forms.ColumnHeader chEDType;
        private System.Windows.Forms.ColumnHeader chEDNo;
        private System.Windows.Forms.ColumnHeader chEDDate;
        private System.Windows.Forms.ColumnHeader chEDAuthor;
        private System.Windows.Forms.ColumnHeader chStateDesc;
        private System.Windows.Forms.ImageList imageListView;
        private System.Windows.Forms.NotifyIcon notifyIcon;

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MsgView));
            this.toolBar = new System.Windows.Forms.ToolStrip();
            this.imageListToolbar = new System.Windows.Forms.ImageList();
            this.tbbClose = new System.Windows.Forms.ToolStripButton();
            this.tbbSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.tbbPin = new System.Windows.Forms.ToolStripButton();
            this.tbbSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.tbbRefresh = new System.Windows.Forms.ToolStripButton();
            this.tbbSep3 = new System.Windows.Forms.ToolStripSeparator();
            this.tbbView = new System.Windows.Forms.ToolStripButton();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.listView = new System.Windows.Forms.ListView();
            this.chState = new System.Windows.Forms.ColumnHeader();
            this.chTimeStamp = new System.Windows.Forms.ColumnHeader();
            this.chFileName = new System.Windows.Forms.ColumnHeader();
            this.chEDType = new System.Windows.Forms.ColumnHeader();
            this.chEDNo = new System.Windows.Forms.ColumnHeader();
            this.chEDDate = new System.Windows.Forms.ColumnHeader();
            this.chEDAuthor = new System.Windows.Forms.ColumnHeader();
            this.chStateDesc = new System.Windows.Forms.ColumnHeader();
            this.imageListView = new System.Windows.Forms.ImageList();
            this.notifyIcon = new System.Windows.Forms.NotifyIcon();
            this.toolBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolBar
            // 
            this.toolBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolBar.ImageList = this.imageListToolbar;
            this.toolBar.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbbClose,
            this.tbbSep1,
            this.tbbPin,
            this.tbbSep2,
            this.tbbRefresh,
            this.tbbSep3,
            this.tbbView});
            resources.ApplyResources(this.toolBar, "toolBar");
            this.toolBar.Name = "toolBar";
            // 
            // imageListToolbar
            // 
            this.imageListToolbar.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListToolbar.ImageStream")));
            this.imageListToolbar.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListToolbar.Images.SetKeyName(0, "");
            this.imageListToolbar.Images.SetKeyName(1, "");
            this.imageListToolbar.Images.SetKeyName(2, "");
            this.imageListToolbar.Images.SetKeyName(3, "");
            this.imageListToolbar.Images.SetKeyName(4, "");
            this.imageListToolbar.Images.SetKeyName(5, "");
            // 
            // tbbClose
            // 
            resources.ApplyResources(this.tbbClose, "tbbClose");
            this.tbbClose.Name = "tbbClose";
            this.tbbClose.Click += new System.EventHandler(this.tbbClose_Click);
            // 
            // tbbSep1
            // 
            this.tbbSep1.Name = "tbbSep1";
            resources.ApplyResources(this.tbbSep1, "tbbSep1");
            // 
            // tbbPin
            // 
            resources.ApplyResources(this.tbbPin, "tbbPin");
            this.tbbPin.Name = "tbbPin";
            this.tbbPin.Click += new System.EventHandler(this.tbbPin_Click);
            // 
            // tbbSep2
            // 
            this.tbbSep2.Name = "tbbSep2";
            resources.ApplyResources(this.tbbSep2, "tbbSep2");
            // 
            // tbbRefresh
            // 
            resources.ApplyResources(this.tbbRefresh, "tbbRefresh");
            this.tbbRefresh.Name = "tbbRefresh";
            this.tbbRefresh.Click += new System.EventHandler(this.tbbRefresh_Click);
            // 
            // tbbSep3
            // 
            this.tbbSep3.Name = "tbbSep3";
            resources.ApplyResources(this.tbbSep3, "tbbSep3");
            // 
            // tbbView
            // 
            resources.ApplyResources(this.tbbView, "tbbView");
            this.tbbView.Name = "tbbView";
            this.tbbView.Click += new System.EventHandler(this.tbbView_Click);
            // 
            // statusBar
            // 
            resources.ApplyResources(this.statusBar, "statusBar");
            this.statusBar.Name = "statusBar";
            this.statusBar.SizingGrip = false;
            // 
            // listView
            // 
            this.listView.AllowColumnReorder = true;
            this.listView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chState,
            this.chTimeStamp,
            this.chFileName,
            this.chEDType,
            this.chEDNo,
            this.chEDDate,
            this.chEDAuthor,
            this.chStateDesc});
            resources.ApplyResources(this.listView, "listView");
            this.listView.FullRowSelect = true;
            this.listView.GridLines = true;
            this.listView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listView.MultiSelect = false;
            this.listView.Name = "listView";
            this.listView.SmallImageList = this.imageListView;
            this.listView.StateImageList = this.imageListView;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.Details;
            this.listView.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.listView_ColumnWidthChanged);
            this.listView.SelectedIndexChanged += new System.EventHandler(this.listView_SelectedIndexChanged);
            this.listView.DoubleClick += new System.EventHandler(this.listView_DoubleClick);
            // 
            // chState
            // 
            resources.ApplyResources(this.chState, "chState");
            // 
            // chTimeStamp
            // 
            resources.ApplyResources(this.chTimeStamp, "chTimeStamp");
            // 
            // chFileName
            // 
            resources.ApplyResources(this.chFileName, "chFileName");
            // 
            // chEDType
            // 
            resources.ApplyResources(this.chEDType, "chEDType");
            // 
            // chEDNo
            // 
            resources.ApplyResources(this.chEDNo, "chEDNo");
            // 
            // chEDDate
            // 
            resources.ApplyResources(this.chEDDate, "chEDDate");
            // 
            // chEDAuthor
            // 
            resources.ApplyResources(this.chEDAuthor, "chEDAuthor");
            // 
            // chStateDesc
            // 
            resources.ApplyResources(this.chStateDesc, "chStateDesc");
            // 
            // imageListView
            // 
            this.imageListView.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListView.ImageStream")));
            this.imageListView.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListView.Images.SetKeyName(0, "");
            this.imageListView.Images.SetKeyName(1, "");
            this.imageListView.Images.SetKeyName(2, "");
            this.imageListView.Images.SetKeyName(3, "");
            this.imageListView.Images.SetKeyName(4, "");
            this.imageListView.Images.SetKeyName(5, "");
            this.imageListView.Images.SetKeyName(6, "");
            // 
            // notifyIcon
            // 
            resources.ApplyResources(this.notifyIcon, "notifyIcon");
            this.notifyIcon.Click += new System.EventHandler(this.notifyIcon_Click);
            // 
            // MsgView
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.listView);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.toolBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "MsgView";
            this.ShowInTaskbar = false;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.MsgView_Closing);
            this.Load += new System.EventHandler(this.MsgView_Load);
            this.toolBar.ResumeLayout(false);
            this.toolBar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
