using System.Windows.Forms;

namespace obveza.Common.Ui.Forms
{
    /// <summary>
    /// The common base of the suite's forms.
    /// </summary>
    public class BaseForm : Form
    {
    }
}
