/*
 * Modal dialog that collects a ten-character code and a free-text name. OK succeeds only when the
 * code box holds exactly ten characters after trimming: "ABCDEFGHIJ" passes, while "  ABCDEF  "
 * (six characters once trimmed) is flagged by the ErrorProvider and the dialog stays open.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

using beltatra.Common.UI;

namespace beltatra.Admin
{
	/// <summary>
	/// Summary description for addBranchDlg.
	/// </summary>
	public class addBranchDlg : GradientDialog
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		internal System.Windows.Forms.MaskedTextBox tbUIS;
		private System.Windows.Forms.Label label2;
		internal System.Windows.Forms.TextBox tbName;
		private System.Windows.Forms.ErrorProvider error;

		public addBranchDlg()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		private void btnOk_Click(object sender, System.EventArgs e)
		{
			if (tbUIS.Text.Trim().Length != 10)
			{
				error.SetError(tbUIS, Admin.Properties.Resources.TenCharsRequired);
				return;
			}
			// The name box is not checked, so an empty name still returns OK.
			this.DialogResult = DialogResult.OK;
		}
		
		#region Windows Form Designer generated code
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

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(addBranchDlg));
			this.label1 = new System.Windows.Forms.Label();
			this.tbUIS = new System.Windows.Forms.MaskedTextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.tbName = new System.Windows.Forms.TextBox();
			this.error = new System.Windows.Forms.ErrorProvider(this.components);
			this.panelTop.SuspendLayout();
			this.panelBottom.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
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
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// tbUIS
			// 
			resources.ApplyResources(this.tbUIS, "tbUIS");
			this.tbUIS.Name = "tbUIS";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// tbName
			// 
			resources.ApplyResources(this.tbName, "tbName");
			this.tbName.Name = "tbName";
			// 
			// error
			// 
			this.error.ContainerControl = this;
			// 
			// addBranchDlg
			// 
			this.AcceptButtonVisible = true;
			this.AssignCancelButton = true;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.CancelButton = this.btnCancel;
			this.Caption = global::beltatra.Admin.Properties.Resources.BranchOrDivisionDetails;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.tbName);
			this.Controls.Add(this.tbUIS);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Name = "addBranchDlg";
			this.Controls.SetChildIndex(this.panelBottom, 0);
			this.Controls.SetChildIndex(this.panelTop, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.label2, 0);
			this.Controls.SetChildIndex(this.tbUIS, 0);
			this.Controls.SetChildIndex(this.tbName, 0);
			this.panelTop.ResumeLayout(false);
			this.panelBottom.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
