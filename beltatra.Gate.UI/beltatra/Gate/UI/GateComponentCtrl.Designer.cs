namespace beltatra.Gate.UI
{
    partial class GateComponentCtrl
    {
        private System.Windows.Forms.ImageList imageListLed;
        private System.Windows.Forms.ImageList imageListDigits;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.PictureBox pbGreen;
        private System.Windows.Forms.PictureBox pbRed;
        private System.Windows.Forms.PictureBox pbIcon;
        private System.Windows.Forms.PictureBox pbInc;
        private System.Windows.Forms.PictureBox pbOut;

        /// <summary>
        /// Designer variable used to keep track of non-visual components.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Disposes resources used by the control.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GateComponentCtrl));
            this.imageListLed = new System.Windows.Forms.ImageList(this.components);
            this.imageListDigits = new System.Windows.Forms.ImageList(this.components);
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.pbGreen = new System.Windows.Forms.PictureBox();
            this.pbRed = new System.Windows.Forms.PictureBox();
            this.pbInc = new System.Windows.Forms.PictureBox();
            this.pbOut = new System.Windows.Forms.PictureBox();
            this.pbIcon = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pbGreen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbRed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbInc)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbOut)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // imageListLed
            // 
            this.imageListLed.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListLed.ImageStream")));
            this.imageListLed.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListLed.Images.SetKeyName(0, "");
            this.imageListLed.Images.SetKeyName(1, "");
            this.imageListLed.Images.SetKeyName(2, "");
            // 
            // imageListDigits
            // 
            this.imageListDigits.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListDigits.ImageStream")));
            this.imageListDigits.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListDigits.Images.SetKeyName(0, "");
            this.imageListDigits.Images.SetKeyName(1, "");
            this.imageListDigits.Images.SetKeyName(2, "");
            this.imageListDigits.Images.SetKeyName(3, "");
            this.imageListDigits.Images.SetKeyName(4, "");
            this.imageListDigits.Images.SetKeyName(5, "");
            this.imageListDigits.Images.SetKeyName(6, "");
            this.imageListDigits.Images.SetKeyName(7, "");
            this.imageListDigits.Images.SetKeyName(8, "");
            this.imageListDigits.Images.SetKeyName(9, "");
            // 
            // toolTip
            // 
            this.toolTip.ShowAlways = true;
            // 
            // pbGreen
            // 
            resources.ApplyResources(this.pbGreen, "pbGreen");
            this.pbGreen.BackColor = System.Drawing.Color.Transparent;
            this.pbGreen.Name = "pbGreen";
            this.pbGreen.TabStop = false;
            this.toolTip.SetToolTip(this.pbGreen, resources.GetString("pbGreen.ToolTip"));
            // 
            // pbRed
            // 
            this.pbRed.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pbRed, "pbRed");
            this.pbRed.Name = "pbRed";
            this.pbRed.TabStop = false;
            this.toolTip.SetToolTip(this.pbRed, resources.GetString("pbRed.ToolTip"));
            this.pbRed.DoubleClick += new System.EventHandler(this.pbRed_DoubleClick);
            // 
            // pbInc
            // 
            resources.ApplyResources(this.pbInc, "pbInc");
            this.pbInc.BackColor = System.Drawing.Color.Transparent;
            this.pbInc.Name = "pbInc";
            this.pbInc.TabStop = false;
            this.toolTip.SetToolTip(this.pbInc, resources.GetString("pbInc.ToolTip"));
            this.pbInc.Paint += new System.Windows.Forms.PaintEventHandler(this.pbInc_Paint);
            // 
            // pbOut
            // 
            resources.ApplyResources(this.pbOut, "pbOut");
            this.pbOut.BackColor = System.Drawing.Color.Transparent;
            this.pbOut.Name = "pbOut";
            this.pbOut.TabStop = false;
            this.toolTip.SetToolTip(this.pbOut, resources.GetString("pbOut.ToolTip"));
            this.pbOut.Paint += new System.Windows.Forms.PaintEventHandler(this.pbOut_Paint);
            // 
            // pbIcon
            // 
            resources.ApplyResources(this.pbIcon, "pbIcon");
            this.pbIcon.BackColor = System.Drawing.Color.Transparent;
            this.pbIcon.Name = "pbIcon";
            this.pbIcon.TabStop = false;
            // 
            // GateComponentCtrl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.pbInc);
            this.Controls.Add(this.pbIcon);
            this.Controls.Add(this.pbGreen);
            this.Controls.Add(this.pbRed);
            this.Controls.Add(this.pbOut);
            this.Name = "GateComponentCtrl";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.pbGreen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbRed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbInc)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbOut)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbIcon)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
