/*
 * Checks a maximum attachment size entered in a spin box against a fixed range of 500 to 5120000
 * and shows an error icon when it falls outside that range. Validation runs on load, on each text
 * change and when the box validates. IsValueInvalid reads back the error that is currently shown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using beltatra.Admin.Properties;
using beltatra.Common.UI;

namespace beltatra.Admin.UserControls
{
    public class EdMaxSizeSettings : NumericUpDownSetting, IAuditable
    {
        private IContainer components;
        private ErrorProvider errorProvider;

        public override decimal Minimum => 500;
        public override decimal Maximum => 5120000;

        /// <summary>
        /// True only while the error provider holds a message for the spin box, so it reflects the
        /// most recent validation.
        /// </summary>
        public bool IsValueInvalid => !string.IsNullOrEmpty(errorProvider.GetError(numericUpDown));

        public EdMaxSizeSettings()
        {
            InitializeComponent();
        }

        private void OnTextChanged(object sender, EventArgs e)
        {
            ValidateEdSize(sender, new CancelEventArgs());
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            checkBox.Text = string.Format(Resources.EdMaxAttachmentSize, Tag);
            numericUpDown.Validating += ValidateEdSize;
            numericUpDown.TextChanged += OnTextChanged;
            numericUpDown.Increment = 500;
            // Runs once at load so that a stored out-of-range value is flagged before any edit.
            ValidateEdSize(numericUpDown, new CancelEventArgs());
        }

        private void ValidateEdSize(object sender, CancelEventArgs e)
        {
            errorProvider.Clear();
            // Unparsable or null text leaves size at 0, which is below Minimum, so both "abc" and
            // "400" set the error.
            Int64.TryParse((sender as UpDownBase)?.Text, out Int64 size);
            if (size < Minimum || size > Maximum)
                errorProvider.SetError(numericUpDown, string.Format(Resources.EdMaxAttachmentSizeIssue, Minimum, Maximum));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            errorProvider = new ErrorProvider(components);
            ((ISupportInitialize)numericUpDown).BeginInit();
            ((ISupportInitialize)errorProvider).BeginInit();
            SuspendLayout();
            errorProvider.ContainerControl = this;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "EdMaxSizeSettings";
            ((ISupportInitialize)numericUpDown).EndInit();
            ((ISupportInitialize)errorProvider).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
