/*
 * Dialog that opens a processing day. It collects the date, a starting document number and a
 * starting sequence number, then optionally archives storage, clears storage and deletes files.
 * The modes and dates for those three steps live in the shared static OpenDayProcess.dlgPrm. It is
 * loaded from the "OpenDay"/"prms" user option in the constructor, changed by the date picker and
 * by the parameter sub-dialog, and written back by btnOk_Click together with the three check-box
 * choices. setText must run after any change to dlgPrm so that the three description labels match
 * it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using AMS.TextBox;

using beltatra.Cfg.Helpers;
using beltatra.Cfg.ConfigMappers;
using beltatra.Cfg.EnumTypes;

using beltatra.Common.UI;
using beltatra.Common.UI.ExtendedControls;

using obveza.Common.Ui.Forms;

using beltatra.Admin.Properties;
using beltatra.Usr;

namespace beltatra.MELNEMEX
{
	/// <summary>
	/// Summary description for OpenDayProcessDlg.
	/// </summary>
	public class OpenDayProcessDlg : GradientDialog
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.DateTimePicker dtpProcDate;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lbSeqInfo;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private IntegerTextBox tbDocNumber;
	    private NumericTextBox tbSeqNumber;
		private System.Windows.Forms.CheckBox cbArchStg;
		private System.Windows.Forms.CheckBox cbClearStg;
		private System.Windows.Forms.CheckBox cbClearDir;
		private System.Windows.Forms.Label lArchStgPrm;
		private System.Windows.Forms.Label lClearStgPrm;
		private System.Windows.Forms.Label lClearDirPrm;
		private System.Windows.Forms.GroupBox gbArchPrm;
		private GradientButton bSetPrm;

		public OpenDayProcessDlg()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The Tag of each control holds its hint text.
			groupBox1.Tag = Resources.odayEnterParams;
			// The document number is bounded by the configured DocNumber range; the sequence box
			// takes its 1 to 1000000000 range from InitializeComponent.
			tbDocNumber.RangeMax = EdNoRange.GetMax(SequenceType.DocNumber);
			tbDocNumber.RangeMin = EdNoRange.GetMin(SequenceType.DocNumber);
			tbDocNumber.Tag = Resources.odayInitialMessNumHint;
		    tbSeqNumber.Tag = Resources.odayInitialTransNumHint;

			dtpProcDate.Tag = Resources.odaySetDate;
			AcceptButtonText = Resources.Open;
			Caption = Resources.OpenDay;
			// Moving the value can raise dtpProcDate_ValueChanged, which writes the date into
			// dlgPrm before setPrm loads the saved parameters below.
			dtpProcDate.Value = DateTime.Today;

			tbDocNumber.ModifyFlags(amsNotEmpty | amsValid, true);
			tbSeqNumber.ModifyFlags(amsNotEmpty | amsValid, true);

			tbDocNumber.Text = beltatraCfg.Input.DocNumberSeed.ToString();
            tbSeqNumber.Text = beltatraCfg.Envelope.SequenceNumberSeed.ToString();
			// The sequence box and its label are usable only when the envelope configuration turns
			// sequences on.
			tbSeqNumber.Enabled = lbSeqInfo.Enabled = beltatraCfg.Envelope.UseSequence;

			string sPrm = BeltatraUsr.Options.Get("OpenDay", "prms", "");
			// Must come before setText, which reads the modes and dates this loads.
			OpenDayProcess.dlgPrm.setPrm(sPrm);
			setText();

			// A missing option defaults to "1", so all three steps start checked. Checking a box
			// raises its CheckedChanged handler, which enables the matching label.
			cbArchStg.Checked = BeltatraUsr.Options.Get("OpenDay", "UseBackupStorage", "1") == "1";
			cbClearStg.Checked = BeltatraUsr.Options.Get("OpenDay", "UseClearStorage", "1") == "1";
			cbClearDir.Checked = BeltatraUsr.Options.Get("OpenDay", "UseDeleteDirs", "1") == "1";
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		public DateTime ProcDate  
		{
			get { return dtpProcDate.Value; }
		}

		public long DocNumber 
		{
			// Parsed as base 10 on each read; text that is not a base-10 number throws.
			get { return Convert.ToInt64(tbDocNumber.Text, 10); }
		}

		public long SeqNumber
		{
			get { return Convert.ToInt64(tbSeqNumber.Text, 10); }
		}

		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OpenDayProcessDlg));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.tbDocNumber = new IntegerTextBox();
			this.tbSeqNumber = new NumericTextBox();
			this.lbSeqInfo = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.dtpProcDate = new System.Windows.Forms.DateTimePicker();
			this.label1 = new System.Windows.Forms.Label();
			this.cbArchStg = new System.Windows.Forms.CheckBox();
			this.cbClearStg = new System.Windows.Forms.CheckBox();
			this.cbClearDir = new System.Windows.Forms.CheckBox();
			this.lArchStgPrm = new System.Windows.Forms.Label();
			this.lClearStgPrm = new System.Windows.Forms.Label();
			this.lClearDirPrm = new System.Windows.Forms.Label();
			this.gbArchPrm = new System.Windows.Forms.GroupBox();
			this.bSetPrm = new GradientButton();
			this.panelTop.SuspendLayout();
			this.panelBottom.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.gbArchPrm.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelTop
			// 
			resources.ApplyResources(this.panelTop, "panelTop");
			// 
			// panelBottom
			// 
			resources.ApplyResources(this.panelBottom, "panelBottom");
			// 
			// btnOk
			// 
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.btnOk, "btnOk");
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnClose
			// 
			resources.ApplyResources(this.btnClose, "btnClose");
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.btnCancel, "btnCancel");
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.tbDocNumber);
			this.groupBox1.Controls.Add(this.tbSeqNumber);
			this.groupBox1.Controls.Add(this.lbSeqInfo);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.dtpProcDate);
			this.groupBox1.Controls.Add(this.label1);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// tbDocNumber
			// 
			this.tbDocNumber.AllowNegative = false;
			this.tbDocNumber.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tbDocNumber.DigitsInGroup = 0;
			this.tbDocNumber.Flags = 65536;
			resources.ApplyResources(this.tbDocNumber, "tbDocNumber");
			this.tbDocNumber.MaxDecimalPlaces = 0;
			this.tbDocNumber.MaxWholeDigits = 9;
			this.tbDocNumber.Name = "tbDocNumber";
			this.tbDocNumber.Prefix = "";
			// 
			// tbSeqNumber
			// 
			this.tbSeqNumber.AllowNegative = false;
			this.tbSeqNumber.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tbSeqNumber.DigitsInGroup = 0;
			this.tbSeqNumber.Flags = 65536;
			resources.ApplyResources(this.tbSeqNumber, "tbSeqNumber");
			this.tbSeqNumber.MaxDecimalPlaces = 0;
			this.tbSeqNumber.MaxWholeDigits = 10;
			this.tbSeqNumber.Name = "tbSeqNumber";
			this.tbSeqNumber.Prefix = "";
			this.tbSeqNumber.RangeMax = new decimal(new int[] {
			1000000000, 0, 0, 0});
			this.tbSeqNumber.RangeMin = new decimal(new int[] {
			1, 0, 0, 0});
			// 
			// lbSeqInfo
			// 
			this.lbSeqInfo.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			resources.ApplyResources(this.lbSeqInfo, "lbSeqInfo");
			this.lbSeqInfo.Name = "lbSeqInfo";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.label2.Name = "label2";
			// 
			// dtpProcDate
			// 
			this.dtpProcDate.Checked = false;
			resources.ApplyResources(this.dtpProcDate, "dtpProcDate");
			this.dtpProcDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dtpProcDate.MaxDate = new System.DateTime(2100, 12, 31, 0, 0, 0, 0);
			this.dtpProcDate.MinDate = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
			this.dtpProcDate.Name = "dtpProcDate";
			this.dtpProcDate.ValueChanged += new System.EventHandler(this.dtpProcDate_ValueChanged);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.label1.Name = "label1";
			// 
			// cbArchStg
			// 
			resources.ApplyResources(this.cbArchStg, "cbArchStg");
			this.cbArchStg.Name = "cbArchStg";
			this.cbArchStg.UseVisualStyleBackColor = true;
			this.cbArchStg.CheckedChanged += new System.EventHandler(this.cbArchStg_CheckedChanged);
			// 
			// cbClearStg
			// 
			resources.ApplyResources(this.cbClearStg, "cbClearStg");
			this.cbClearStg.Name = "cbClearStg";
			this.cbClearStg.UseVisualStyleBackColor = true;
			this.cbClearStg.CheckedChanged += new System.EventHandler(this.cbClearStg_CheckedChanged);
			// 
			// cbClearDir
			// 
			resources.ApplyResources(this.cbClearDir, "cbClearDir");
			this.cbClearDir.Name = "cbClearDir";
			this.cbClearDir.UseVisualStyleBackColor = true;
			this.cbClearDir.CheckedChanged += new System.EventHandler(this.cbClearDir_CheckedChanged);
			// 
			// lArchStgPrm
			// 
			resources.ApplyResources(this.lArchStgPrm, "lArchStgPrm");
			this.lArchStgPrm.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lArchStgPrm.Name = "lArchStgPrm";
			// 
			// lClearStgPrm
			// 
			resources.ApplyResources(this.lClearStgPrm, "lClearStgPrm");
			this.lClearStgPrm.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lClearStgPrm.Name = "lClearStgPrm";
			// 
			// lClearDirPrm
			// 
			resources.ApplyResources(this.lClearDirPrm, "lClearDirPrm");
			this.lClearDirPrm.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lClearDirPrm.Name = "lClearDirPrm";
			// 
			// gbArchPrm
			// 
			this.gbArchPrm.Controls.Add(this.bSetPrm);
			this.gbArchPrm.Controls.Add(this.lArchStgPrm);
			this.gbArchPrm.Controls.Add(this.lClearDirPrm);
			this.gbArchPrm.Controls.Add(this.cbArchStg);
			this.gbArchPrm.Controls.Add(this.lClearStgPrm);
			this.gbArchPrm.Controls.Add(this.cbClearStg);
			this.gbArchPrm.Controls.Add(this.cbClearDir);
			resources.ApplyResources(this.gbArchPrm, "gbArchPrm");
			this.gbArchPrm.Name = "gbArchPrm";
			this.gbArchPrm.TabStop = false;
			// 
			// bSetPrm
			// 
			resources.ApplyResources(this.bSetPrm, "bSetPrm");
			this.bSetPrm.Name = "bSetPrm";
			this.bSetPrm.UseVisualStyleBackColor = true;
			this.bSetPrm.Click += new System.EventHandler(this.bSetPrm_Click);
			// 
			// OpenDayProcessDlg
			// 
			this.AcceptButton = this.btnOk;
			this.AcceptButtonVisible = true;
			this.AssignAcceptButton = true;
			this.AssignCancelButton = true;
			resources.ApplyResources(this, "$this");
			this.BackColor = System.Drawing.SystemColors.Control;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.gbArchPrm);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "OpenDayProcessDlg";
			this.Controls.SetChildIndex(this.panelBottom, 0);
			this.Controls.SetChildIndex(this.panelTop, 0);
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.Controls.SetChildIndex(this.gbArchPrm, 0);
			this.panelTop.ResumeLayout(false);
			this.panelBottom.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.gbArchPrm.ResumeLayout(false);
			this.gbArchPrm.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		protected const int amsValid = 513;
		protected const int amsNotEmpty = 1026;

		private void setText()
		{
			// A mode other than the three listed leaves that label's text as it was. For example,
			// DATEBEFORE with a date of 5 March formats the older-than message with that date in
			// the culture's short "d" pattern.
			switch (OpenDayProcess.dlgPrm.archStgMode)
			{
				case BackupMode.DATEBEFORE:
					lArchStgPrm.Text = string.Format(Resources.odayArchMessOlderThanDate, OpenDayProcess.dlgPrm.archStgDate.Date.ToString("d"));
					break;
				case BackupMode.DATE:
					lArchStgPrm.Text = string.Format(Resources.odayArchMessOfDate, OpenDayProcess.dlgPrm.archStgDate.Date.ToString("d"));
					break;
				case BackupMode.ALL:
					lArchStgPrm.Text = Resources.odayArchAllMess;
					break;
			}
			switch (OpenDayProcess.dlgPrm.clearStgMode)
			{
				case BackupMode.DATEBEFORE:
					lClearStgPrm.Text = string.Format(Resources.odayClearMessOlderThanDate, OpenDayProcess.dlgPrm.clearStgDate.Date.ToString("d"));
					break;
				case BackupMode.DATE:
					lClearStgPrm.Text = string.Format(Resources.odayClearMessOfDate, OpenDayProcess.dlgPrm.clearStgDate.Date.ToString("d"));
					break;
				case BackupMode.ALL:
					lClearStgPrm.Text = Resources.odayClearAllMess;
					break;
			}
			switch (OpenDayProcess.dlgPrm.clearDirMode)
			{
				case BackupMode.DATEBEFORE:
					lClearDirPrm.Text = string.Format(Resources.odayClearFilesOlderThanDate, OpenDayProcess.dlgPrm.clearDirDate.Date.ToString("d"));
					break;
				case BackupMode.DATE:
					lClearDirPrm.Text = string.Format(Resources.odayClearFilesOfDate, OpenDayProcess.dlgPrm.clearDirDate.Date.ToString("d"));
					break;
				case BackupMode.ALL:
					lClearDirPrm.Text = Resources.odayClearAllFiles;
					break;
			}
		}

		private void cbArchStg_CheckedChanged(object sender, System.EventArgs e)
		{
			lArchStgPrm.Enabled = cbArchStg.Checked;
		}

		private void cbClearStg_CheckedChanged(object sender, System.EventArgs e)
		{
			lClearStgPrm.Enabled = cbClearStg.Checked;
		}

		private void cbClearDir_CheckedChanged(object sender, System.EventArgs e)
		{
			lClearDirPrm.Enabled = cbClearDir.Checked;
		}

		private void dtpProcDate_ValueChanged(object sender, System.EventArgs e)
		{
			// Any picked date overwrites all three step dates, including dates set earlier through
			// the parameter dialog.
			OpenDayProcess.dlgPrm.archStgDate = OpenDayProcess.dlgPrm.clearStgDate = OpenDayProcess.dlgPrm.clearDirDate = dtpProcDate.Value;
			setText();
		}

		private void bSetPrm_Click(object sender, System.EventArgs e)
		{
			// The mode is set before the sub-dialog runs. The labels are refreshed only when it
			// returns OK.
			OpenDayProcess.dlgPrm.dlgMode = DlgMode.SETPRM;
			if (OpenDayPrm.process() == DialogResult.OK)
			{
				setText();
			}
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			try
            {
                // Blocks repeat clicks while the steps run. The finally block turns the button
                // back on even when a step throws.
                btnOk.Enabled = false;

				OpenDayProcess.SetDay(dtpProcDate.Value, Convert.ToInt64(tbDocNumber.Text), Convert.ToInt64(tbSeqNumber.Text));

				bool fBckCompleted = true;
				if (cbArchStg.Checked)
				{
					// When archiving is unchecked, fBckCompleted stays true, so clearing storage
					// still runs.
					fBckCompleted = OpenDayProcess.BackupStg(OpenDayProcess.dlgPrm.archStgMode, OpenDayProcess.dlgPrm.archStgDate);
				}
				
				if (cbClearStg.Checked)
				{
					// Storage is cleared only when the archive step succeeded or was skipped;
					// otherwise a message is shown and the records are kept.
					if (fBckCompleted)
						OpenDayProcess.ClearStg(OpenDayProcess.dlgPrm.clearStgMode, OpenDayProcess.dlgPrm.clearStgDate);
					else
						MsgBox.Show(Resources.odayArchFailed, Resources.odayOpeningCaption, MessageBoxButtons.OK, MessageBoxIcon.None);
				}
				
				if (cbClearDir.Checked)
				{
					// Deleting files does not depend on the archive result.
					OpenDayProcess.ClearDir(OpenDayProcess.dlgPrm.clearDirMode, OpenDayProcess.dlgPrm.clearDirDate);
				}

				// Reached only if no step threw, so a failure leaves the previously saved
				// parameters and choices in place.
				BeltatraUsr.Options.Set("OpenDay", "prms", OpenDayProcess.dlgPrm.ToString());
				BeltatraUsr.Options.Set("OpenDay", "UseBackupStorage", cbArchStg.Checked ? "1" : "0");
				BeltatraUsr.Options.Set("OpenDay", "UseClearStorage", cbClearStg.Checked ? "1" : "0");
				BeltatraUsr.Options.Set("OpenDay", "UseDeleteDirs", cbClearDir.Checked ? "1" : "0");
				
				MsgBox.Show(Resources.odayOpeningFinished, "", MessageBoxButtons.OK, MessageBoxIcon.None);
			}
			finally
			{
				btnOk.Enabled = true;
			}

		}
	}
}
