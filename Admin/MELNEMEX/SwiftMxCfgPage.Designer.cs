using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using beltatra.Admin.ConfigurationPages;
using beltatra.Cfg.ConfigMappers;
using beltatra.Cfg.Constants;
using beltatra.Common.UI;

namespace beltatra.MELNEMEX
{
	public class SwiftMxCfgPage : UserControl, IConfigPage, IConfigPageValidator, IChannelTypesObserver
	{
		#region ComponentDesigner
		private NumericUpDown nudInterval;
		private DirectoryBox dbSwiftMxOut;
		private CheckBox cbIsNotice;
		private NumBox nbSwiftMxSubfolders;
		private DirectoryBox dbSwiftMxIn;
		#endregion

		private readonly IReadOnlyCollection<IAuditable> _auditabilitedUserControlCollection;

		#region IConfigPage Members
		public string PageName => Admin.Properties.Resources.swiftMxPageName;

		public string ShortName => Admin.Properties.Resources.swiftMxShortName;

		public string TreeImageKey => "SwiftMx";
		#endregion

		public SwiftMxCfgPage()
		{
			this.InitializeComponent();

			_auditabilitedUserControlCollection =
				new ReadOnlyCollection<IAuditable>(new List<IAuditable>
				{
					dbSwiftMxIn,
					dbSwiftMxOut
				});
		}

		private void InitializeComponent()
		{
			System.Windows.Forms.Label lRefreshInterval;
            System.Windows.Forms.GroupBox gbSwiftMxProcessing;
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SwiftMxCfgPage));
			lRefreshInterval = new System.Windows.Forms.Label();
            gbSwiftMxProcessing = new System.Windows.Forms.GroupBox();
			this.nbSwiftMxSubfolders = new beltatra.Common.UI.NumBox();
			this.cbIsNotice = new System.Windows.Forms.CheckBox();
			this.nudInterval = new System.Windows.Forms.NumericUpDown();
			this.dbSwiftMxOut = new beltatra.Common.UI.DirectoryBox();
			this.dbSwiftMxIn = new beltatra.Common.UI.DirectoryBox();
			gbSwiftMxProcessing.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudInterval)).BeginInit();
			this.SuspendLayout();
			// 
			// lRefreshInterval
			// 
			resources.ApplyResources(lRefreshInterval, "lRefreshInterval");
			lRefreshInterval.Name = "lRefreshInterval";
			// 
			// gbSwiftMxProcessing
			// 
			gbSwiftMxProcessing.BackColor = System.Drawing.SystemColors.ControlLight;
			gbSwiftMxProcessing.Controls.Add(this.nbSwiftMxSubfolders);
			gbSwiftMxProcessing.Controls.Add(this.cbIsNotice);
			gbSwiftMxProcessing.Controls.Add(this.nudInterval);
			gbSwiftMxProcessing.Controls.Add(this.dbSwiftMxOut);
			gbSwiftMxProcessing.Controls.Add(lRefreshInterval);
			gbSwiftMxProcessing.Controls.Add(this.dbSwiftMxIn);
			resources.ApplyResources(gbSwiftMxProcessing, "gbSwiftMxProcessing");
			gbSwiftMxProcessing.Name = "gbSwiftMxProcessing";
			gbSwiftMxProcessing.TabStop = false;
			// 
			// nbSwiftMxSubfolders
			// 
			this.nbSwiftMxSubfolders.Label = "Создавать подкаталоги -";
			resources.ApplyResources(this.nbSwiftMxSubfolders, "nbSwiftMxSubfolders");
			this.nbSwiftMxSubfolders.MarkChecked = false;
			this.nbSwiftMxSubfolders.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
			this.nbSwiftMxSubfolders.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
			this.nbSwiftMxSubfolders.Name = "nbSwiftMxSubfolders";
			this.nbSwiftMxSubfolders.NumericValue = new decimal(new int[] {
            2,
            0,
            0,
            0});
			// 
			// cbIsNotice
			// 
			resources.ApplyResources(this.cbIsNotice, "cbIsNotice");
			this.cbIsNotice.Name = "cbIsNotice";
			this.cbIsNotice.Tag = "Input_params_UseShortNames";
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
			// dbSwiftMxOut
			// 
			this.dbSwiftMxOut.AmqpQueue = "";
			this.dbSwiftMxOut.Directory = "";
			resources.ApplyResources(this.dbSwiftMxOut, "dbSwiftMxOut");
			this.dbSwiftMxOut.Image = global::beltatra.Admin.Properties.Resources.krug_71;
			this.dbSwiftMxOut.ImageIndex = -1;
			this.dbSwiftMxOut.ImageList = null;
			this.dbSwiftMxOut.InterfaceType = beltatra.Cfg.Constants.InterfaceType.File;
			this.dbSwiftMxOut.Label = "Выход";
			this.dbSwiftMxOut.MarkChecked = true;
			this.dbSwiftMxOut.MarkEnabled = true;
			this.dbSwiftMxOut.MarkVisible = true;
			this.dbSwiftMxOut.Name = "dbSwiftMxOut";
			this.dbSwiftMxOut.TextBoxOffset = 104;
			this.dbSwiftMxOut.Type = beltatra.Common.UI.DirectoryBox.DirectoryBoxType.OUT;
			this.dbSwiftMxOut.MarkChanged += new System.EventHandler<bool>(this.dbSwiftMxOut_MarkChanged);
			// 
			// dbSwiftMxIn
			// 
			this.dbSwiftMxIn.AmqpQueue = "";
			this.dbSwiftMxIn.Directory = "";
			resources.ApplyResources(this.dbSwiftMxIn, "dbSwiftMxIn");
			this.dbSwiftMxIn.Image = global::beltatra.Admin.Properties.Resources.krug_21;
			this.dbSwiftMxIn.ImageIndex = -1;
			this.dbSwiftMxIn.ImageList = null;
			this.dbSwiftMxIn.InterfaceType = beltatra.Cfg.Constants.InterfaceType.File;
			this.dbSwiftMxIn.Label = "Вход";
			this.dbSwiftMxIn.MarkChecked = true;
			this.dbSwiftMxIn.MarkEnabled = true;
			this.dbSwiftMxIn.MarkVisible = true;
			this.dbSwiftMxIn.Name = "dbSwiftMxIn";
			this.dbSwiftMxIn.TextBoxOffset = 104;
			this.dbSwiftMxIn.Type = beltatra.Common.UI.DirectoryBox.DirectoryBoxType.IN;
			this.dbSwiftMxIn.MarkChanged += new System.EventHandler<bool>(this.dbSwiftMxIn_MarkChanged);
			// 
			// SwiftMxCfgPage
			// 
			this.Controls.Add(gbSwiftMxProcessing);
			resources.ApplyResources(this, "$this");
			this.Name = "SwiftMxCfgPage";
			gbSwiftMxProcessing.ResumeLayout(false);
			gbSwiftMxProcessing.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudInterval)).EndInit();
			this.ResumeLayout(false);
		}

		#region IConfigPage Members
		public void LoadConfig()
		{
			dbSwiftMxIn.MarkChecked = beltatraCfg.SwiftMx.InEnabled;
			dbSwiftMxIn.Directory = beltatraCfg.SwiftMx.In;
			dbSwiftMxIn.AmqpQueue = beltatraCfg.SwiftMx.InAmqp;
			if (string.IsNullOrEmpty(beltatraCfg.SwiftMx.In))
			{
				dbSwiftMxIn.Directory = System.IO.Path.Combine(beltatra.Cfg.Helpers.Directories.Common.Exg, "swiftmx",  "cli");	
			}            
			this.nudInterval.Value = Math.Min(Math.Max(Convert.ToInt32(beltatraCfg.SwiftMx.RefreshInterval), nudInterval.Minimum), nudInterval.Maximum);
			this.cbIsNotice.Checked = beltatraCfg.SwiftMx.SendNotification;
			dbSwiftMxOut.MarkChecked = beltatraCfg.SwiftMx.OutEnabled;
			dbSwiftMxOut.Directory = beltatraCfg.SwiftMx.Out;
			dbSwiftMxOut.AmqpQueue = beltatraCfg.SwiftMx.OutAmqp;
			if (string.IsNullOrEmpty(beltatraCfg.SwiftMx.Out))
			{
				dbSwiftMxOut.Directory = System.IO.Path.Combine(beltatra.Cfg.Helpers.Directories.Common.Exg, "swiftmx",  "chk");	
			}
            this.nbSwiftMxSubfolders.MarkChecked = beltatraCfg.SwiftMx.SubfoldersEnabled;
            this.nbSwiftMxSubfolders.NumericValue = beltatraCfg.SwiftMx.SubfoldersAmount;
		}

		public void SaveConfig()
		{
			beltatraCfg.SwiftMx.InEnabled = dbSwiftMxIn.MarkChecked;
			beltatraCfg.SwiftMx.In = dbSwiftMxIn.Directory;
			beltatraCfg.SwiftMx.InAmqp = dbSwiftMxIn.AmqpQueue;
			beltatraCfg.SwiftMx.RefreshInterval = this.nudInterval.Value.ToString();
			beltatraCfg.SwiftMx.SendNotification = this.cbIsNotice.Checked;
			beltatraCfg.SwiftMx.OutEnabled = dbSwiftMxOut.MarkChecked;
			beltatraCfg.SwiftMx.Out = dbSwiftMxOut.Directory;
			beltatraCfg.SwiftMx.OutAmqp = dbSwiftMxOut.AmqpQueue;
            beltatraCfg.SwiftMx.SubfoldersEnabled = this.nbSwiftMxSubfolders.MarkChecked;
            beltatraCfg.SwiftMx.SubfoldersAmount = Convert.ToInt32(this.nbSwiftMxSubfolders.NumericValue);
		}

		private void dbSwiftMxOut_MarkChanged(object sender, bool cbChecked)
		{
			nbSwiftMxSubfolders.Enabled = dbSwiftMxOut.MarkChecked;
		}
		private void dbSwiftMxIn_MarkChanged(object sender, bool cbChecked)
		{
			nudInterval.Enabled = dbSwiftMxIn.MarkChecked;
		}
	#endregion

		public void OnChannelTypeChanged(object sender, InterfaceType interfaceType)
		{
			dbSwiftMxIn.InterfaceType = interfaceType;
			dbSwiftMxOut.InterfaceType = interfaceType;
            nbSwiftMxSubfolders.Visible = interfaceType == InterfaceType.File;
		}

		public bool IsSwitchedToInvalidField(IConfigPageSwitcher pageSwitcher)
		{
			return _auditabilitedUserControlCollection.SwitchToInvalid(pageSwitcher, this);
		}
	}
}
