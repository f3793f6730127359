/*
 * Combines a checkbox, a label and a numeric up-down into one control, in which the checkbox
 * switches the number field on and off. The public properties forward directly to the inner
 * controls. On Load, the label and number field are placed in a row to the right of the checkbox,
 * and a key filter drops minus and comma keystrokes from the number field.
 */
using System;
using System.Windows.Forms;

namespace beltatra.Common.UI
{
	/// <summary>
	/// Контрол NumTextBox с функцией checkbox
	/// обработка ошибок при введении символов
	/// </summary>
	public class NumBox : System.Windows.Forms.UserControl
	{
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.CheckBox chBox;
    private System.Windows.Forms.NumericUpDown numericUpDown;
    private System.Windows.Forms.Label label1;
    #region свойства

    public NumBox()
    {
      // Creates the child controls; every property reads or writes them, so this has to run first.
      InitializeComponent();
    }

    /// <summary>
    /// Наименование
    /// </summary>
    [System.ComponentModel.Description("Наименование")]
    [System.ComponentModel.Category("Appearance")]
    [System.ComponentModel.Browsable(true)]
    public string Label { get { return label1.Text; } set { label1.Text = value; } }
    /// <summary>
    /// минимум числового даипазона
    /// </summary>
    [System.ComponentModel.Description("Минимум числового даипазона")]
    [System.ComponentModel.Category("Appearance")]
    [System.ComponentModel.Browsable(true)]
    public decimal Minimum { get { return numericUpDown.Minimum; } set { numericUpDown.Minimum = value; } }
    /// <summary>
    /// максимум числового даипазона
    /// </summary>
    [System.ComponentModel.Description("Максимум числового даипазона")]
    [System.ComponentModel.Category("Appearance")]
    [System.ComponentModel.Browsable(true)]
    public decimal Maximum { get { return numericUpDown.Maximum; } set { numericUpDown.Maximum = value; } }
    /// <summary>
    /// Состояние галочки
    /// </summary>
    [System.ComponentModel.Description("Состояние галочки")]
    [System.ComponentModel.Category("Appearance")]
    [System.ComponentModel.Browsable(true)]
    public bool MarkChecked { get { return chBox.Checked; } set { chBox.Checked = value; } }
    /// <summary>
    /// Число
    /// </summary>
    [System.ComponentModel.Description("Число")]
    [System.ComponentModel.Category("Appearance")]
    [System.ComponentModel.Browsable(true)]
    public decimal NumericValue { get { return numericUpDown.Value; } set { numericUpDown.Value = value; } }

      #endregion
    #region event handlers

    private void checkBox_CheckedChanged(object sender, System.EventArgs e)
		{
      // Keeps the number field's enabled state in step with the checkbox each time the checkbox
      // changes; until the first change, the state comes from resources.
      numericUpDown.Enabled = chBox.Checked;
    }
		// установка относительного положения контролов
		private void NumBox_Load(object sender, System.EventArgs e)
		{
      // Leaves 2 px gaps between the parts; for example, a checkbox ending at 20 and a label 80
      // wide give label Left 22 and number field Left 104.
      label1.Left = chBox.Right + 2;
      numericUpDown.Left = label1.Left + label1.Width + 2;
    }
		// фильтрование входа только для цифр
		private void numericUpDown_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Marking these keys handled discards them, so the minus sign and the comma never
			// reach the editor, whatever separators the current culture uses.
			if (e.KeyChar == '-' || e.KeyChar == ',')
				e.Handled = true;
    }
    #endregion

    #region Component Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is disposed here; the child controls are released by the
			// base class through its Controls collection.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
          System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NumBox));
          this.chBox = new System.Windows.Forms.CheckBox();
          this.numericUpDown = new System.Windows.Forms.NumericUpDown();
          this.label1 = new System.Windows.Forms.Label();
          ((System.ComponentModel.ISupportInitialize)(this.numericUpDown)).BeginInit();
          this.SuspendLayout();
          // 
          // chBox
          // 
          resources.ApplyResources(this.chBox, "chBox");
          this.chBox.Name = "chBox";
          this.chBox.UseVisualStyleBackColor = true;
          this.chBox.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
          // 
          // numericUpDown
          // 
          resources.ApplyResources(this.numericUpDown, "numericUpDown");
          this.numericUpDown.Name = "numericUpDown";
          this.numericUpDown.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericUpDown_KeyPress);
          // 
          // label1
          // 
          resources.ApplyResources(this.label1, "label1");
          this.label1.Name = "label1";
          // 
          // NumBox
          // 
          resources.ApplyResources(this, "$this");
          this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
          this.Controls.Add(this.label1);
          this.Controls.Add(this.numericUpDown);
          this.Controls.Add(this.chBox);
          this.Name = "NumBox";
          this.Load += new System.EventHandler(this.NumBox_Load);
          ((System.ComponentModel.ISupportInitialize)(this.numericUpDown)).EndInit();
          this.ResumeLayout(false);
          this.PerformLayout();

		}
		#endregion

		#endregion
	}
}
