using System.Windows.Forms;

namespace obveza.Common.Ui.ExtendedControls
{
    /// <summary>
    /// A text box for passwords: the typed characters are masked.
    /// </summary>
    public class PasswordTextBox : TextBox
    {
        public PasswordTextBox()
        {
            UseSystemPasswordChar = true;
        }
    }
}
