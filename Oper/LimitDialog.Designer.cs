namespace beltatra.Oper
{
    using System.ComponentModel;
    using System.Windows.Forms;
    using beltatra.Oper.Properties;

    partial class LimitDialog
    {
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Конструктор

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LimitDialog));
            this.BIC = new AMS.TextBox.IntegerTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.Summa = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.panelTop.SuspendLayout();
            this.panelBottom.SuspendLayout();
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
            // BIC
            //
            this.BIC.AllowNegative = false;
            resources.ApplyResources(this.BIC, "BIC");
            this.BIC.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.BIC.DigitsInGroup = 0;
            this.BIC.Flags = 65536;
            this.BIC.MaxDecimalPlaces = 0;
            this.BIC.MaxWholeDigits = 9;
            this.BIC.Name = "BIC";
            this.BIC.Prefix = "";
            this.BIC.RangeMax = new decimal(new int[]
            {
                999999999,
                0,
                0,
                0
            });
            this.BIC.RangeMin = new decimal(new int[]
            {
                0,
                0,
                0,
                0
            });
            //
            // label1
            //
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            //
            // Summa
            //
            resources.ApplyResources(this.Summa, "Summa");
            this.Summa.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Summa.Name = "Summa";
            //
            // label7
            //
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            //
            // label2
            //
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            //
            // LimitDialog
            //
            this.AcceptButtonVisible = true;
            this.Caption = Oper.Properties.Resources.limitDialogFormCaption;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.label2);
            this.Controls.Add(this.Summa);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.BIC);
            this.Controls.Add(this.label1);
            this.Name = "LimitDialog";
            this.AcceptButtonClick += LimitDialog_AcceptButtonClick;
            this.CancelButtonClick += LimitDialog_CancelButtonClick;
            this.KeyDown += LimitDialog_KeyDown;
            this.Controls.SetChildIndex(this.panelBottom, 0);
            this.Controls.SetChildIndex(this.panelTop, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.BIC, 0);
            this.Controls.SetChildIndex(this.label7, 0);
            this.Controls.SetChildIndex(this.Summa, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.panelTop.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Описание переменных

        private AMS.TextBox.IntegerTextBox BIC;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.TextBox Summa;
        public System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label2;

        #endregion
    }
}
