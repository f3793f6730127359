/*
 * A numeric setting for the maximum number of attachments, limited to 1 through 10000 in steps of
 * 5. Its check-box caption is formatted at load time from a resource string and the control's Tag.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace beltatra.Admin.UserControls
{
    /// <summary>
    ///     Настройка количество максимального кол-ва приложений для новых ЭС.
    /// </summary>
    public class EdDocsCountSettings : NumericUpDownSetting
    {
        public EdDocsCountSettings()
        {
            InitializeComponent();
            numericUpDown.Minimum = decimal.One;
            numericUpDown.Maximum = 10000m;
            // Stepping up from the minimum gives 6, 11, 16 and so on; the value is kept within the
            // maximum.
            numericUpDown.Increment = 5;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Formatting here rather than in the constructor means a Tag assigned after
            // construction but before load is included in the caption.
            checkBox.Text = string.Format(Properties.Resources.EdMaxAttachmentCount, Tag);
        }

        #region Windows Form Designer generated code

        private IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            ((ISupportInitialize) numericUpDown).BeginInit();
            SuspendLayout();

            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "EdDocsCountSettings";
            ((ISupportInitialize) numericUpDown).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion Windows Form Designer generated code
    }
}
