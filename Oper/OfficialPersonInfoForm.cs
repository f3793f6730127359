/*
 * Collects an official person's position and name in two text boxes, trims each box when focus
 * leaves it, and rejects the input until both are filled.
 */
using System;
using System.Windows.Forms;
using beltatra.Oper.Properties;

namespace beltatra.Oper
{
    public class OfficialPersonInfoForm : BaseEsidForm
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Position is checked before name; the first empty box gets the error mark and focus. Text
        /// of only spaces passes unless the Leave handler has trimmed it first.
        /// </summary>
        protected override bool CheckInput()
        {
            if (string.IsNullOrEmpty(tbHoldPosition.Text))
            {
                error.SetError(tbHoldPosition, Resources.personFieldDatarequired);
                tbHoldPosition.Select();
                return false;
            }

            if (string.IsNullOrEmpty(tbName.Text))
            {
                error.SetError(tbName, Resources.personFieldDatarequired);
                tbName.Select();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Shared Leave handler, wired to both tbName and tbHoldPosition in InitializeComponent.
        /// </summary>
        private void tbHoldPosition_Leave(object sender, EventArgs e)
        {
            (sender as TextBox).Text = (sender as TextBox).Text.Trim();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OfficialPersonInfoForm));
            this.tbName = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.tbHoldPosition = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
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
            //
            // btnClose
            //
            resources.ApplyResources(this.btnClose, "btnClose");
            //
            // btnCancel
            //
            resources.ApplyResources(this.btnCancel, "btnCancel");

            // 
            // tbName
            // 
            resources.ApplyResources(this.tbName, "tbName");
            this.tbName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbName.Name = "tbName";
            this.tbName.Tag = "7";
            this.tbName.Leave += new System.EventHandler(this.tbHoldPosition_Leave);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // tbHoldPosition
            // 
            resources.ApplyResources(this.tbHoldPosition, "tbHoldPosition");
            this.tbHoldPosition.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbHoldPosition.Name = "tbHoldPosition";
            this.tbHoldPosition.Tag = "7";
            this.tbHoldPosition.Leave += new System.EventHandler(this.tbHoldPosition_Leave);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // error
            // 
            this.error.ContainerControl = this;
            // 
            // OfficialPersonInfoForm
            // 
            this.AcceptButtonVisible = true;
            this.Caption = Resources.officialPersonInfoFormCaption;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.tbHoldPosition);
            this.Controls.Add(this.tbName);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label8);
            this.Name = "OfficialPersonInfoForm";
            this.Controls.SetChildIndex(this.panelBottom, 0);
            this.Controls.SetChildIndex(this.panelTop, 0);
            this.Controls.SetChildIndex(this.label8, 0);
            this.Controls.SetChildIndex(this.label5, 0);
            this.Controls.SetChildIndex(this.tbName, 0);
            this.Controls.SetChildIndex(this.tbHoldPosition, 0);
            this.panelTop.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        public System.Windows.Forms.TextBox tbName;
        public System.Windows.Forms.Label label8;
        public System.Windows.Forms.TextBox tbHoldPosition;
        public System.Windows.Forms.Label label5;
        private System.Windows.Forms.ErrorProvider error;
    }
}
