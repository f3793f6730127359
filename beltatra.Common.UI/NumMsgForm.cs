/*
 * Dialog that shows the current message sequence number read-only and lets the user enter a new
 * one. The constructor builds the controls, then fills CurrNum from the sequence store. Accepting
 * writes the entered value back, logs the old and new numbers, and reports them in a message box.
 */
using System;
using System.Windows.Forms;

namespace beltatra.Common.UI {
	public class NumMsgForm : GradientDialog{ 
		private System.ComponentModel.IContainer components;
		private GroupBox groupBox1; 
		private AMS.TextBox.NumericTextBox Number; 
		private TextBox CurrNum; 
		private Label label2; 
		private Label label1;
		//text box constants
		protected const int amsValid = 513;
		protected const int amsNotEmpty = 1026;
		public NumMsgForm() {
			InitializeComponent();
			CreateControls();
			Number.ModifyFlags(amsValid | amsNotEmpty, true);
			// Read only here: CurrNum is not refreshed after saving, so it still holds the
			// previous number for the log and the message.
			CurrNum.Text = Cfg.BeltatraSeq.GetCurrentNo(Cfg.EnumTypes.SequenceType.Msg).ToString();
		}
		private void CreateControls(){
			AssignCancelButton = true;
			AcceptButtonText  = Common.UI.Properties.Resources.uiUpdate;
			
		}
		void btnOk_Click(object sender, System.EventArgs e) {
			DialogResult = DialogResult.OK;
			// Number is set up with no decimal places and a range of 1 to 1000000000, which fits
			// an Int64.
			Cfg.BeltatraSeq.SetCurrentNo(Cfg.EnumTypes.SequenceType.Msg, Convert.ToInt64(Number.Text));
			obveza.Logs.ObvezaLog.Print(obveza.Logs.LogMsgTypes.Info,
			                      Common.UI.Properties.Resources.msgNumLogCaption,
			                      string.Format(Common.UI.Properties.Resources.msgNumLogText1, CurrNum.Text, Number.Text)
			                     );
			obveza.Common.Ui.Forms.MsgBox.Show(string.Format(Common.UI.Properties.Resources.msgNumLogText2, CurrNum.Text, Number.Text));
		}
		void Number_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Enter) {
                // Enter moves focus to the next control in tab order.
                SelectNextControl(ActiveControl, true, true, true, true);
                e.Handled = false;
            }
		}
		//dispose
		protected override void Dispose(bool disposing) {
			if (disposing)	{
				if(components != null)	{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NumMsgForm));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.Number = ((AMS.TextBox.NumericTextBox)(new AMS.TextBox.NumericTextBox()));
			this.CurrNum = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.panelTop.SuspendLayout();
			this.panelBottom.SuspendLayout();
			this.groupBox1.SuspendLayout();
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
			resources.ApplyResources(this.btnOk, "btnOk");
			// 
			// btnClose
			// 
			resources.ApplyResources(this.btnClose, "btnClose");
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			// 
			// groupBox1
			// 
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Controls.Add(this.Number);
			this.groupBox1.Controls.Add(this.CurrNum);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// Number
			// 
			this.Number.AllowNegative = true;
			resources.ApplyResources(this.Number, "Number");
			this.Number.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Number.DigitsInGroup = 0;
			this.Number.Flags = 0;
			this.Number.MaxDecimalPlaces = 0;
			this.Number.MaxWholeDigits = 10;
			this.Number.Name = "Number";
			this.Number.Prefix = "";
			this.Number.RangeMax = new decimal(new int[] {
									1000000000,
									0,
									0,
									0});
			this.Number.RangeMin = new decimal(new int[] {
									1,
									0,
									0,
									0});
			this.Number.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Number_KeyDown);
			// 
			// CurrNum
			// 
			resources.ApplyResources(this.CurrNum, "CurrNum");
			this.CurrNum.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.CurrNum.Name = "CurrNum";
			this.CurrNum.ReadOnly = true;
			this.CurrNum.TabStop = false;
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// NumMsgForm
			// 
			this.AcceptButtonVisible = true;
			this.Caption = Common.UI.Properties.Resources.numMessFormCaption;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.groupBox1);
			this.Name = "NumMsgForm";
			this.AcceptButtonClick += new System.EventHandler(this.btnOk_Click);
			this.Controls.SetChildIndex(this.panelBottom, 0);
			this.Controls.SetChildIndex(this.panelTop, 0);
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.panelTop.ResumeLayout(false);
			this.panelBottom.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
