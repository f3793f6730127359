namespace beltatra.Oper
{
    using System.ComponentModel;
    using System.Windows.Forms;
    using beltatra.Oper.Properties;

    partial class ProcDateDialog
    {
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Конструктор

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof (ProcDateDialog));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.dtpProcDate = new System.Windows.Forms.DateTimePicker();
            this.CurrDate = new System.Windows.Forms.TextBox();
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
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnOk, "btnOk");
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
            this.groupBox1.Controls.Add(this.dtpProcDate);
            this.groupBox1.Controls.Add(this.CurrDate);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // dtpProcDate
            // 
            this.dtpProcDate.Checked = false;
            this.dtpProcDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            resources.ApplyResources(this.dtpProcDate, "dtpProcDate");
            this.dtpProcDate.Name = "dtpProcDate";
            this.dtpProcDate.Tag = Resources.procDateNeeded;
            // 
            // CurrDate
            // 
            this.CurrDate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.CurrDate, "CurrDate");
            this.CurrDate.Name = "CurrDate";
            this.CurrDate.ReadOnly = true;
            this.CurrDate.TabStop = false;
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
            // ProcDateDialog
            // 
            this.AcceptButton = this.btnOk;
            this.AcceptButtonVisible = true;
            this.AssignAcceptButton = true;
            resources.ApplyResources(this, "$this");
            this.Caption = Resources.procDateChanging;
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "ProcDateDialog";
            this.AcceptButtonClick += ProcDateDialog_AcceptButtonClick;
            this.Controls.SetChildIndex(this.panelBottom, 0);
            this.Controls.SetChildIndex(this.panelTop, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.panelTop.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        #region Описание переменных

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox CurrDate;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private DateTimePicker dtpProcDate;

        #endregion
    }
}
