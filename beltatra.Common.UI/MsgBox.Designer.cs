namespace beltatra.Common.UI
{
    partial class MsgBox
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.msgBoxText = new System.Windows.Forms.Label();
            this.imageLabel = new System.Windows.Forms.Label();
            this.yesButton = new beltatra.Common.UI.ExtendedControls.GradientButton();
            this.noButton = new beltatra.Common.UI.ExtendedControls.GradientButton();
            this.messageContentPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.panelTop.SuspendLayout();
            this.messageContentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Size = new System.Drawing.Size(366, 40);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(342, 4);
            // 
            // msgBoxText
            // 
            this.msgBoxText.AutoSize = true;
            this.msgBoxText.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.msgBoxText.Location = new System.Drawing.Point(61, 6);
            this.msgBoxText.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.msgBoxText.MaximumSize = new System.Drawing.Size(350, 0);
            this.msgBoxText.Name = "msgBoxText";
            this.msgBoxText.Size = new System.Drawing.Size(50, 13);
            this.msgBoxText.TabIndex = 102;
            this.msgBoxText.Text = "Message";
            this.msgBoxText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // imageLabel
            // 
            this.imageLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.imageLabel.Location = new System.Drawing.Point(10, 10);
            this.imageLabel.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
            this.imageLabel.MaximumSize = new System.Drawing.Size(48, 48);
            this.imageLabel.Name = "imageLabel";
            this.imageLabel.Size = new System.Drawing.Size(48, 48);
            this.imageLabel.TabIndex = 103;
            this.imageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // yesButton
            // 
            this.yesButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.yesButton.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.yesButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.yesButton.Location = new System.Drawing.Point(106, 3);
            this.yesButton.Name = "yesButton";
            this.yesButton.Size = new System.Drawing.Size(96, 32);
            this.yesButton.TabIndex = 105;
            this.yesButton.Text = "Да";
            this.yesButton.UseVisualStyleBackColor = true;
            // 
            // noButton
            // 
            this.noButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.noButton.DialogResult = System.Windows.Forms.DialogResult.No;
            this.noButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.noButton.Location = new System.Drawing.Point(4, 3);
            this.noButton.Name = "noButton";
            this.noButton.Size = new System.Drawing.Size(96, 32);
            this.noButton.TabIndex = 104;
            this.noButton.Text = "Нет";
            this.noButton.UseVisualStyleBackColor = true;
            // 
            // messageContentPanel
            // 
            this.messageContentPanel.Controls.Add(this.imageLabel);
            this.messageContentPanel.Controls.Add(this.msgBoxText);
            this.messageContentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.messageContentPanel.Location = new System.Drawing.Point(0, 40);
            this.messageContentPanel.Name = "messageContentPanel";
            this.messageContentPanel.Size = new System.Drawing.Size(366, 85);
            this.messageContentPanel.TabIndex = 104;
            this.messageContentPanel.WrapContents = false;
            // 
            // MsgBox
            // 
            this.AcceptButtonText = "ОК";
            this.AcceptButtonVisible = true;
            this.AssignAcceptButton = true;
            this.AssignCancelButton = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(366, 165);
            this.Controls.Add(this.messageContentPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MinimumSize = new System.Drawing.Size(265, 165);
            this.Name = "MsgBox";
            this.TopMost = true;
            this.Controls.SetChildIndex(this.panelTop, 0);
            this.Controls.SetChildIndex(this.messageContentPanel, 0);
            this.panelTop.ResumeLayout(false);
            this.messageContentPanel.ResumeLayout(false);
            this.messageContentPanel.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label msgBoxText;
        private System.Windows.Forms.Label imageLabel;
        private beltatra.Common.UI.ExtendedControls.GradientButton yesButton;
        private beltatra.Common.UI.ExtendedControls.GradientButton noButton;
        private System.Windows.Forms.FlowLayoutPanel messageContentPanel;
    }
}
