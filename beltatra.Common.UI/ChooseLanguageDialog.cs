/*
 * A modal language picker that returns OK for English and No for Russian.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using obveza.Common.Ui.Forms;

namespace beltatra.Common.UI
{
	public class ChooseLanguageDialog : BaseForm
	{
		private IContainer components;
		private Button englishLanguageButton;
		private Button russianLanguageButton;

		public ChooseLanguageDialog()
		{
			InitializeComponent();

			// Parent is still unset right after construction, so the designer's CenterParent is
			// replaced by CenterScreen.
			if (Parent == null)
				StartPosition = FormStartPosition.CenterScreen;
		}

		private void button1_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
		}

		private void button2_Click(object sender, EventArgs e)
		{
			// This handler runs after the button's own Cancel result has been applied, so the
			// dialog ends with No, also when Esc is pressed.
			DialogResult = DialogResult.No;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.englishLanguageButton = new System.Windows.Forms.Button();
			this.russianLanguageButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// englishLanguageButton
			// 
			this.englishLanguageButton.Location = new System.Drawing.Point(25, 37);
			this.englishLanguageButton.Name = "englishLanguageButton";
			this.englishLanguageButton.Size = new System.Drawing.Size(81, 35);
			this.englishLanguageButton.TabIndex = 0;
			this.englishLanguageButton.Text = "English";
			this.englishLanguageButton.UseVisualStyleBackColor = true;
			this.englishLanguageButton.Click += new System.EventHandler(this.button1_Click);
			// 
			// russianLanguageButton
			// 
			this.russianLanguageButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.russianLanguageButton.Location = new System.Drawing.Point(147, 37);
			this.russianLanguageButton.Name = "russianLanguageButton";
			this.russianLanguageButton.Size = new System.Drawing.Size(81, 35);
			this.russianLanguageButton.TabIndex = 1;
			this.russianLanguageButton.Text = "Russian";
			this.russianLanguageButton.UseVisualStyleBackColor = true;
			this.russianLanguageButton.Click += new System.EventHandler(this.button2_Click);
			// 
			// ChooseLanguageDialog
			// 
			this.AcceptButton = this.englishLanguageButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.russianLanguageButton;
			this.ClientSize = new System.Drawing.Size(259, 116);
			this.ControlBox = false;
			this.Controls.Add(this.russianLanguageButton);
			this.Controls.Add(this.englishLanguageButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(265, 145);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(265, 145);
			this.Name = "ChooseLanguageDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select language";
			this.TopMost = true;
			this.ResumeLayout(false);
		}
	}
}
