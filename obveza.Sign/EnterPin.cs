/*
 * A modal dialog that asks for a PIN in a masked text box and exposes the typed text through Pin.
 * Enter and Escape map to the OK and Cancel results.
 */
using obveza.Common.Ui;
using obveza.Common.Ui.Forms;
using System.ComponentModel;
using System.Windows.Forms;

namespace obveza.Sign
{
    public class EnterPin : BaseForm
    {
        private IContainer components;
        private Button butOk;
        private Button butCancel;
        private Label label1;
        private TextBox textBoxPin;

        /// <summary>
        /// Returns the raw text, which is empty if nothing was typed.
        /// </summary>
        public string Pin => textBoxPin.Text;

        public EnterPin()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(EnterPin));
            butOk = new Button();
            butCancel = new Button();
            label1 = new Label();
            textBoxPin = new TextBox();
            SuspendLayout();
            // 
            // butOk
            // 
            butOk.DialogResult = DialogResult.OK;
            resources.ApplyResources(butOk, "butOk");
            butOk.Name = "butOk";
            butOk.UseVisualStyleBackColor = true;
            // 
            // butCancel
            // 
            butCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(butCancel, "butCancel");
            butCancel.Name = "butCancel";
            butCancel.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // textBoxPin
            // 
            resources.ApplyResources(textBoxPin, "textBoxPin");
            textBoxPin.Name = "textBoxPin";
            textBoxPin.UseSystemPasswordChar = true;
            // 
            // EnterPin
            // 
            AcceptButton = butOk;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = butCancel;
            Controls.Add(textBoxPin);
            Controls.Add(label1);
            Controls.Add(butCancel);
            Controls.Add(butOk);
            FormBorderStyle = FormBorderStyle.Fixed3D;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "EnterPin";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
