using System;
using System.Drawing;
using System.Windows.Forms;
using AMS.TextBox;
using obveza.Common.Ui.Forms;
using beltatra.Admin.ConfigurationPages;
using beltatra.Admin.Properties;
using beltatra.Cfg.ConfigMappers;

namespace beltatra.MELNEMEX
{
	public class SKCfgPage : UserControl, IConfigPage
	{
		#region ComponentDesigner
		private GroupBox gbEnvelope;
		private CheckBox chbLegacy;
		private TextBox tbAddressTo;
		private Label label6;
		private Label label7;

		private TextBox tbAddressFrom;
		private Label label14;
		private Label label18;
		private CheckBox chbAppMsgID;
		private CheckBox chbCrypt;
		private CheckBox chbPack;
		private CheckBox chbAckRequest;
		private IntegerTextBox tbMsgType;
		private IntegerTextBox tbPriority;
		private CheckBox chbSeqInfo;
		private ToolTip toolTip;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

	#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SKCfgPage));
			this.chbCrypt = new System.Windows.Forms.CheckBox();
			this.chbPack = new System.Windows.Forms.CheckBox();
			this.gbEnvelope = new System.Windows.Forms.GroupBox();
			this.chbSeqInfo = new System.Windows.Forms.CheckBox();
			this.tbMsgType = new AMS.TextBox.IntegerTextBox();
			this.tbPriority = new AMS.TextBox.IntegerTextBox();
			this.tbAddressTo = new System.Windows.Forms.TextBox();
			this.chbLegacy = new System.Windows.Forms.CheckBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.chbAckRequest = new System.Windows.Forms.CheckBox();
			this.tbAddressFrom = new System.Windows.Forms.TextBox();
			this.chbAppMsgID = new System.Windows.Forms.CheckBox();
			this.label14 = new System.Windows.Forms.Label();
			this.label18 = new System.Windows.Forms.Label();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.gbEnvelope.SuspendLayout();
			this.SuspendLayout();
			// 
			// chbCrypt
			// 
			resources.ApplyResources(this.chbCrypt, "chbCrypt");
			this.chbCrypt.Name = "chbCrypt";
			this.chbCrypt.Tag = "Transport_proc_crypt";
			this.toolTip.SetToolTip(this.chbCrypt, resources.GetString("chbCrypt.ToolTip"));
			// 
			// chbPack
			// 
			resources.ApplyResources(this.chbPack, "chbPack");
			this.chbPack.Name = "chbPack";
			this.chbPack.Tag = "Transport_proc_pack";
			this.toolTip.SetToolTip(this.chbPack, resources.GetString("chbPack.ToolTip"));
			// 
			// gbEnvelope
			// 
			resources.ApplyResources(this.gbEnvelope, "gbEnvelope");
			this.gbEnvelope.BackColor = System.Drawing.SystemColors.ControlLight;
			this.gbEnvelope.Controls.Add(this.chbSeqInfo);
			this.gbEnvelope.Controls.Add(this.tbMsgType);
			this.gbEnvelope.Controls.Add(this.tbPriority);
			this.gbEnvelope.Controls.Add(this.tbAddressTo);
			this.gbEnvelope.Controls.Add(this.chbLegacy);
			this.gbEnvelope.Controls.Add(this.label6);
			this.gbEnvelope.Controls.Add(this.label7);
			this.gbEnvelope.Controls.Add(this.chbAckRequest);
			this.gbEnvelope.Controls.Add(this.tbAddressFrom);
			this.gbEnvelope.Controls.Add(this.chbAppMsgID);
			this.gbEnvelope.Controls.Add(this.label14);
			this.gbEnvelope.Controls.Add(this.label18);
			this.gbEnvelope.Name = "gbEnvelope";
			this.gbEnvelope.TabStop = false;
			this.gbEnvelope.Tag = "Transport_attrs";
			this.toolTip.SetToolTip(this.gbEnvelope, resources.GetString("gbEnvelope.ToolTip"));
			// 
			// chbSeqInfo
			// 
			resources.ApplyResources(this.chbSeqInfo, "chbSeqInfo");
			this.chbSeqInfo.Name = "chbSeqInfo";
			this.chbSeqInfo.Tag = "Transport_proc_crypt";
			this.toolTip.SetToolTip(this.chbSeqInfo, resources.GetString("chbSeqInfo.ToolTip"));
			// 
			// tbMsgType
			// 
			resources.ApplyResources(this.tbMsgType, "tbMsgType");
			this.tbMsgType.AllowNegative = false;
			this.tbMsgType.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tbMsgType.DigitsInGroup = 0;
			this.tbMsgType.Flags = 65536;
			this.tbMsgType.MaxDecimalPlaces = 0;
			this.tbMsgType.MaxWholeDigits = 1;
			this.tbMsgType.Name = "tbMsgType";
			this.tbMsgType.Prefix = "";
			this.tbMsgType.RangeMax = new decimal(new int[] {
            9,
            0,
            0,
            0});
			this.tbMsgType.RangeMin = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbMsgType.Tag = "Transport_type";
			this.toolTip.SetToolTip(this.tbMsgType, resources.GetString("tbMsgType.ToolTip"));
			// 
			// tbPriority
			// 
			resources.ApplyResources(this.tbPriority, "tbPriority");
			this.tbPriority.AllowNegative = false;
			this.tbPriority.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tbPriority.DigitsInGroup = 0;
			this.tbPriority.Flags = 65536;
			this.tbPriority.MaxDecimalPlaces = 0;
			this.tbPriority.MaxWholeDigits = 1;
			this.tbPriority.Name = "tbPriority";
			this.tbPriority.Prefix = "";
			this.tbPriority.RangeMax = new decimal(new int[] {
            9,
            0,
            0,
            0});
			this.tbPriority.RangeMin = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this.tbPriority.Tag = "Transport_type";
			this.toolTip.SetToolTip(this.tbPriority, resources.GetString("tbPriority.ToolTip"));
			// 
			// tbAddressTo
			// 
			resources.ApplyResources(this.tbAddressTo, "tbAddressTo");
			this.tbAddressTo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tbAddressTo.Name = "tbAddressTo";
			this.tbAddressTo.Tag = "Transport_to";
			this.toolTip.SetToolTip(this.tbAddressTo, resources.GetString("tbAddressTo.ToolTip"));
			// 
			// chbLegacy
			// 
			resources.ApplyResources(this.chbLegacy, "chbLegacy");
			this.chbLegacy.Name = "chbLegacy";
			this.chbLegacy.Tag = "Transport_fname";
			this.toolTip.SetToolTip(this.chbLegacy, resources.GetString("chbLegacy.ToolTip"));
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			this.toolTip.SetToolTip(this.label6, resources.GetString("label6.ToolTip"));
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			this.toolTip.SetToolTip(this.label7, resources.GetString("label7.ToolTip"));
			// 
			// chbAckRequest
			// 
			resources.ApplyResources(this.chbAckRequest, "chbAckRequest");
			this.chbAckRequest.Name = "chbAckRequest";
			this.chbAckRequest.Tag = "Transport_ack";
			this.toolTip.SetToolTip(this.chbAckRequest, resources.GetString("chbAckRequest.ToolTip"));
			// 
			// tbAddressFrom
			// 
			resources.ApplyResources(this.tbAddressFrom, "tbAddressFrom");
			this.tbAddressFrom.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tbAddressFrom.Name = "tbAddressFrom";
			this.tbAddressFrom.Tag = "Transport_from";
			this.toolTip.SetToolTip(this.tbAddressFrom, resources.GetString("tbAddressFrom.ToolTip"));
			// 
			// chbAppMsgID
			// 
			resources.ApplyResources(this.chbAppMsgID, "chbAppMsgID");
			this.chbAppMsgID.Name = "chbAppMsgID";
			this.chbAppMsgID.Tag = "Transport_appid";
			this.toolTip.SetToolTip(this.chbAppMsgID, resources.GetString("chbAppMsgID.ToolTip"));
			// 
			// label14
			// 
			resources.ApplyResources(this.label14, "label14");
			this.label14.Name = "label14";
			this.toolTip.SetToolTip(this.label14, resources.GetString("label14.ToolTip"));
			// 
			// label18
			// 
			resources.ApplyResources(this.label18, "label18");
			this.label18.Name = "label18";
			this.toolTip.SetToolTip(this.label18, resources.GetString("label18.ToolTip"));
			// 
			// toolTip
			// 
			this.toolTip.AutoPopDelay = 15000;
			this.toolTip.InitialDelay = 500;
			this.toolTip.ReshowDelay = 100;
			// 
			// SKCfgPage
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.gbEnvelope);
			this.Controls.Add(this.chbPack);
			this.Controls.Add(this.chbCrypt);
			this.Name = "SKCfgPage";
			this.Tag = "Transport_default";
			this.toolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
			this.gbEnvelope.ResumeLayout(false);
			this.gbEnvelope.PerformLayout();
			this.ResumeLayout(false);
		}
	#endregion
	#endregion

        private const int amsNotEmpty = 0x00000402;

		public SKCfgPage()
		{
			this.InitializeComponent();

			this.tbMsgType.ModifyFlags(amsNotEmpty, true);
			this.tbPriority.ModifyFlags(amsNotEmpty, true);

            chbPack.Visible = chbCrypt.Visible = false;
		}

		#region IConfigPage Members
		/// <summary>
		/// Load configuration values into UI
		/// </summary>
		public void LoadConfig()
		{
			this.tbAddressTo.Text	= beltatraCfg.Envelope.To;
			this.tbAddressFrom.Text = beltatraCfg.Envelope.From;

			this.tbPriority.Text = beltatraCfg.Envelope.Priority;
			this.tbMsgType.Text  = beltatraCfg.Envelope.MessageType;

			this.chbAppMsgID.Checked   = beltatraCfg.Envelope.UseAppMessageId;
			this.chbLegacy.Checked     = beltatraCfg.Envelope.UseLegacyName;
			this.chbAckRequest.Checked = beltatraCfg.Envelope.UseAckRequest;

			string uicAddress = string.Empty;
			if (string.IsNullOrEmpty(this.tbAddressFrom.Text) && !string.IsNullOrEmpty(OperatorConfigMapper.ClientInfo.Uic))
			{
				uicAddress = "uic:" + OperatorConfigMapper.ClientInfo.Uic + "00";
			}

			if (!string.IsNullOrEmpty(uicAddress))
			{
				if (MsgBox.Show(string.Format(Resources.SigEnvMessTextSender, uicAddress),
								Resources.SigEnvMessCaption,
								MessageBoxButtons.YesNo,
								MessageBoxIcon.Question) == DialogResult.Yes)
				{
					this.tbAddressFrom.Text = uicAddress;
				}
			}

			// Transport passes
			this.chbCrypt.Checked   = beltatraCfg.Envelope.UseCrypt;
			this.chbPack.Checked    = beltatraCfg.Envelope.UsePack;
			this.chbSeqInfo.Checked = beltatraCfg.Envelope.UseSequence;
		}

		/// <summary>
		/// Save configuration settings into BELTATRA main configuration
		/// </summary>
		public void SaveConfig()
		{
			beltatraCfg.Envelope.To		= this.tbAddressTo.Text;
			beltatraCfg.Envelope.From	= this.tbAddressFrom.Text;

			// Save message settings
			beltatraCfg.Envelope.Priority    = this.tbPriority.Text;
			beltatraCfg.Envelope.MessageType = this.tbMsgType.Text;

			// Save domain settings
			beltatraCfg.Envelope.UseAppMessageId = this.chbAppMsgID.Checked;
			beltatraCfg.Envelope.UseLegacyName   = this.chbLegacy.Checked;
			beltatraCfg.Envelope.UseAckRequest   = this.chbAckRequest.Checked;

			// Transport passes
			beltatraCfg.Envelope.UseCrypt	 = this.chbCrypt.Checked;
			beltatraCfg.Envelope.UsePack	 = this.chbPack.Checked;
			beltatraCfg.Envelope.UseSequence = this.chbSeqInfo.Checked;
		}

		/// <summary>
		/// Page Name
		/// </summary>
		public string PageName	{ get { return Resources.SigEnvPageName; }	}
		/// <summary>
		/// Page Short Name
		/// </summary>
		public string ShortName { get { return Resources.SigEnvShortName;	} }
		/// <summary>
		/// Tree Image
		/// </summary>
		public string TreeImageKey { get { return "Envelope"; } }

		#endregion
	}
}
