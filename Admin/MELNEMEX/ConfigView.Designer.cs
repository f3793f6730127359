namespace beltatra.MELNEMEX
{
	partial class ConfigView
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

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigView));
			this.labelTop = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panelConfig = new System.Windows.Forms.Panel();
			this.treeView = new System.Windows.Forms.TreeView();
			this.imageListTree = new System.Windows.Forms.ImageList(this.components);
			this.splitContainer = new System.Windows.Forms.SplitContainer();
			this.panel2 = new System.Windows.Forms.Panel();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.gBtnSaveCfg = new beltatra.Common.UI.ExtendedControls.GradientButton();
			this.gBtnCancelCfg = new beltatra.Common.UI.ExtendedControls.GradientButton();
			this.gradientPanel1 = new beltatra.Common.UI.ExtendedControls.GradientPanel();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.panelTop.SuspendLayout();
			this.panelBottom.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
			this.splitContainer.Panel1.SuspendLayout();
			this.splitContainer.Panel2.SuspendLayout();
			this.splitContainer.SuspendLayout();
			this.panel2.SuspendLayout();
			this.gradientPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelTop
			// 
			this.panelTop.Icon = ((System.Drawing.Icon)(resources.GetObject("panelTop.Icon")));
			resources.ApplyResources(this.panelTop, "panelTop");
			// 
			// panelBottom
			// 
			resources.ApplyResources(this.panelBottom, "panelBottom");
			// 
			// btnOk
			// 
			resources.ApplyResources(this.btnOk, "btnOk");
			// 
			// btnClose
			// 
			resources.ApplyResources(this.btnClose, "btnClose");
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.btnCancel, "btnCancel");
			// 
			// labelTop
			// 
			this.labelTop.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.labelTop, "labelTop");
			this.labelTop.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.labelTop.ForeColor = System.Drawing.SystemColors.ControlDark;
			this.labelTop.Name = "labelTop";
			this.labelTop.Paint += new System.Windows.Forms.PaintEventHandler(this.labelTop_Paint);
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.SystemColors.Control;
			this.panel1.Controls.Add(this.panelConfig);
			this.panel1.Controls.Add(this.labelTop);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// panelConfig
			// 
			this.panelConfig.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.panelConfig, "panelConfig");
			this.panelConfig.Name = "panelConfig";
			this.panelConfig.Paint += new System.Windows.Forms.PaintEventHandler(this.panelConfig_Paint);
			this.panelConfig.Resize += new System.EventHandler(this.panelConfig_Resize);
			// 
			// treeView
			// 
			this.treeView.BorderStyle = System.Windows.Forms.BorderStyle.None;
			resources.ApplyResources(this.treeView, "treeView");
			this.treeView.HideSelection = false;
			this.treeView.ImageList = this.imageListTree;
			this.treeView.Name = "treeView";
			this.treeView.ShowNodeToolTips = true;
			this.treeView.ShowRootLines = false;
			this.treeView.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView_BeforeCollapse);
			this.treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterSelect);
			// 
			// imageListTree
			// 
			this.imageListTree.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListTree.ImageStream")));
			this.imageListTree.TransparentColor = System.Drawing.Color.Transparent;
			this.imageListTree.Images.SetKeyName(0, "Root");
			this.imageListTree.Images.SetKeyName(1, "Common");
			this.imageListTree.Images.SetKeyName(2, "Client");
			this.imageListTree.Images.SetKeyName(3, "Input");
			this.imageListTree.Images.SetKeyName(4, "Envelope");
			this.imageListTree.Images.SetKeyName(5, "Sign");
			this.imageListTree.Images.SetKeyName(6, "Isolated");
			this.imageListTree.Images.SetKeyName(7, "Svk");
			this.imageListTree.Images.SetKeyName(8, "Transport");
			this.imageListTree.Images.SetKeyName(9, "Log");
			this.imageListTree.Images.SetKeyName(10, "Mode");
			this.imageListTree.Images.SetKeyName(11, "coins.ico");
			this.imageListTree.Images.SetKeyName(12, "foldr15x.ico");
			this.imageListTree.Images.SetKeyName(13, "Storage");
			this.imageListTree.Images.SetKeyName(14, "shlus_3.ico");
			this.imageListTree.Images.SetKeyName(15, "info.ico");
			this.imageListTree.Images.SetKeyName(16, "states.ico");
			this.imageListTree.Images.SetKeyName(17, "bck.ico");
			this.imageListTree.Images.SetKeyName(18, "ServiceOffice");
			this.imageListTree.Images.SetKeyName(19, "Ufebs");
			this.imageListTree.Images.SetKeyName(20, "SwiftMt");
			this.imageListTree.Images.SetKeyName(21, "Own");
			this.imageListTree.Images.SetKeyName(22, "SwiftMx");
			// 
			// splitContainer
			// 
			resources.ApplyResources(this.splitContainer, "splitContainer");
			this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.splitContainer.Name = "splitContainer";
			// 
			// splitContainer.Panel1
			// 
			this.splitContainer.Panel1.Controls.Add(this.panel2);
			resources.ApplyResources(this.splitContainer.Panel1, "splitContainer.Panel1");
			// 
			// splitContainer.Panel2
			// 
			this.splitContainer.Panel2.Controls.Add(this.panel1);
			resources.ApplyResources(this.splitContainer.Panel2, "splitContainer.Panel2");
			// 
			// panel2
			// 
			this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel2.Controls.Add(this.treeView);
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.Name = "panel2";
			// 
			// gBtnSaveCfg
			// 
			resources.ApplyResources(this.gBtnSaveCfg, "gBtnSaveCfg");
			this.gBtnSaveCfg.Name = "gBtnSaveCfg";
			this.toolTip1.SetToolTip(this.gBtnSaveCfg, resources.GetString("gBtnSaveCfg.ToolTip"));
			this.gBtnSaveCfg.UseVisualStyleBackColor = true;
			this.gBtnSaveCfg.Click += new System.EventHandler(this.gradientButton1_Click);
			// 
			// gBtnCancelCfg
			// 
			resources.ApplyResources(this.gBtnCancelCfg, "gBtnCancelCfg");
			this.gBtnCancelCfg.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.gBtnCancelCfg.Name = "gBtnCancelCfg";
			this.toolTip1.SetToolTip(this.gBtnCancelCfg, resources.GetString("gBtnCancelCfg.ToolTip"));
			this.gBtnCancelCfg.UseCompatibleTextRendering = true;
			this.gBtnCancelCfg.UseVisualStyleBackColor = true;
			// 
			// gradientPanel1
			// 
			this.gradientPanel1.Controls.Add(this.gBtnSaveCfg);
			this.gradientPanel1.Controls.Add(this.gBtnCancelCfg);
			this.gradientPanel1.Cursor = System.Windows.Forms.Cursors.Default;
			resources.ApplyResources(this.gradientPanel1, "gradientPanel1");
			this.gradientPanel1.Icon = null;
			this.gradientPanel1.LikeCaptionBar = false;
			this.gradientPanel1.Name = "gradientPanel1";
			this.gradientPanel1.ShowLogo = false;
			this.gradientPanel1.WrapText = false;
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList.Images.SetKeyName(0, "");
			this.imageList.Images.SetKeyName(1, "Common");
			this.imageList.Images.SetKeyName(2, "Client");
			this.imageList.Images.SetKeyName(3, "Input");
			this.imageList.Images.SetKeyName(4, "Envelope");
			this.imageList.Images.SetKeyName(5, "Sign");
			this.imageList.Images.SetKeyName(6, "Isolated");
			this.imageList.Images.SetKeyName(7, "Svk");
			this.imageList.Images.SetKeyName(8, "Transport");
			this.imageList.Images.SetKeyName(9, "Log");
			this.imageList.Images.SetKeyName(10, "Mode");
			this.imageList.Images.SetKeyName(11, "coins.ico");
			this.imageList.Images.SetKeyName(12, "foldr15x.ico");
			this.imageList.Images.SetKeyName(13, "Storage");
			this.imageList.Images.SetKeyName(14, "shlus_3.ico");
			this.imageList.Images.SetKeyName(15, "info.ico");
			this.imageList.Images.SetKeyName(16, "envelope.ico");
			this.imageList.Images.SetKeyName(17, "bck_1.ico");
			this.imageList.Images.SetKeyName(18, "ServiceOffice");
			this.imageList.Images.SetKeyName(19, "Ufebs");
			this.imageList.Images.SetKeyName(20, "mt32a.png");
			this.imageList.Images.SetKeyName(21, "SwiftMt");
			this.imageList.Images.SetKeyName(22, "Own");
			this.imageList.Images.SetKeyName(23, "SwiftMx");
			// 
			// ConfigView
			// 
			this.AcceptButtonVisible = true;
			this.AssignCancelButton = true;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.splitContainer);
			this.Controls.Add(this.gradientPanel1);
			this.KeyPreview = false;
			this.Name = "ConfigView";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ConfigView_FormClosing);
			this.Load += new System.EventHandler(this.ConfigView_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ConfigView_KeyDown);
			this.Controls.SetChildIndex(this.gradientPanel1, 0);
			this.Controls.SetChildIndex(this.panelBottom, 0);
			this.Controls.SetChildIndex(this.panelTop, 0);
			this.Controls.SetChildIndex(this.splitContainer, 0);
			this.panelTop.ResumeLayout(false);
			this.panelBottom.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.splitContainer.Panel1.ResumeLayout(false);
			this.splitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
			this.splitContainer.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.gradientPanel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.Label labelTop;
		private System.Windows.Forms.Panel panel1;
		private beltatra.Common.UI.ExtendedControls.GradientButton gBtnSaveCfg;
		private beltatra.Common.UI.ExtendedControls.GradientButton gBtnCancelCfg;
		private System.Windows.Forms.TreeView treeView;
		private System.Windows.Forms.Panel panelConfig;
		private System.Windows.Forms.Panel panel2;
		private beltatra.Common.UI.ExtendedControls.GradientPanel gradientPanel1;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.SplitContainer splitContainer;
		private System.Windows.Forms.ImageList imageListTree;
		private System.Windows.Forms.ImageList imageList;
	}
}
