/*
 * Shows a confirmation dialog on GradientDialog with a question icon and a message set by the
 * two-argument constructor; OK returns DialogResult.Yes and Cancel returns DialogResult.Cancel.
 */
using System.ComponentModel;
using System.Windows.Forms;
using beltatra.Common.UI.Properties;


namespace beltatra.Common.UI
{
    public class ExitForm : GradientDialog
    {
        private IContainer components;
        private Label label1;
        private Label label2;
        private CheckBox cbNoShow;

        /// <summary>
        /// LookFlag inverts the check box, so it is true while the box is unchecked; once
        /// HideComboBox hides the box it reports that box's unchanged state.
        /// </summary>
        public bool LookFlag
        {
            get { return !cbNoShow.Checked; }
        }

        public ExitForm()
        {
            InitializeComponent();

            label2.Image = System.Drawing.SystemIcons.Question.ToBitmap();
            btnOk.Text = Resources.exitFormAcceptButtonText;
            btnCancel.Text = Resources.cancelButtonText;
        }

        public ExitForm(string caption, string message) : this()
        {
            Caption = caption;
            label1.Text = message;
        }

        public void HideComboBox()
        {
            cbNoShow.Visible = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(ExitForm));
            this.label1 = new Label();
            this.label2 = new Label();
            this.cbNoShow = new CheckBox();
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
            this.btnOk.DialogResult = DialogResult.Yes;
            resources.ApplyResources(this.btnOk, "btnOk");
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // cbNoShow
            // 
            resources.ApplyResources(this.cbNoShow, "cbNoShow");
            this.cbNoShow.Name = "cbNoShow";
            this.cbNoShow.UseVisualStyleBackColor = true;
            // 
            // ExitForm
            // 
            this.AcceptButtonText = Resources.exitFormAcceptButtonText;
            this.AcceptButtonVisible = true;
            this.AssignCancelButton = true;
            this.CancelButton = this.btnCancel;
            this.CancelButtonText = Resources.cancelButtonText;
            this.Caption = Resources.exitFormCaption;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.cbNoShow);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "ExitForm";
            this.TopMost = true;
            this.Controls.SetChildIndex(this.panelBottom, 0);
            this.Controls.SetChildIndex(this.panelTop, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.cbNoShow, 0);
            this.panelTop.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
