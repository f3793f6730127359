using System.Drawing;
using System.Windows.Forms;

namespace beltatra.Admin.UserControls
{
    /// <summary>
    /// A limit that is switched on by its check box and set in its numeric box (base of the ED limit settings).
    /// </summary>
    public class NumericUpDownSetting : UserControl
    {
        protected NumericUpDown numericUpDown;
        protected CheckBox checkBox;

        public NumericUpDownSetting()
        {
            checkBox = new CheckBox { Location = new Point(3, 4), Size = new Size(330, 20), Name = "checkBox" };
            numericUpDown = new NumericUpDown { Location = new Point(340, 3), Size = new Size(115, 20), Name = "numericUpDown" };
            // A derived class's limits reach the box before any value is set.
            numericUpDown.Maximum = Maximum;
            numericUpDown.Minimum = Minimum;
            Size = new Size(462, 26);
            Controls.Add(checkBox);
            Controls.Add(numericUpDown);
        }

        public virtual decimal Minimum => numericUpDown.Minimum;

        public virtual decimal Maximum => numericUpDown.Maximum;

        public decimal Value
        {
            get { return numericUpDown.Value; }
            set { numericUpDown.Value = value; }
        }

        public bool IsChecked
        {
            get { return checkBox.Checked; }
            set { checkBox.Checked = value; }
        }

        public void SetFocus()
        {
            numericUpDown.Focus();
        }
    }
}
