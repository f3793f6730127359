/*
 * Gives the application's main windows a common base on top of the shared form class. The
 * constructor runs InitializeComponent, which sets font-based autoscaling, a 284 by 261 client
 * area and an icon taken from resources. The activation and resize overrides only pass the event
 * on to the base class.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace beltatra.Common.UI
{
    public class BaseMainForm : obveza.Common.Ui.Forms.BaseForm
    {
        private IContainer components;

        public BaseMainForm()
        {
            InitializeComponent();
        }

        protected override void OnActivated(System.EventArgs e)
        {
            base.OnActivated(e);
        }

        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(BaseMainForm));
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(284, 261);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Name = "BaseMainForm";
            this.Text = "BaseMainForm";
            this.ResumeLayout(false);
        }
    }
}
