using System.Windows.Forms;

namespace obveza.Print
{
    /// <summary>
    /// Shows the engine's modal dialogs: the fragment selection and the printer dialog.
    /// </summary>
    public interface IFormDialogWrapper
    {
        DialogResult ShowDialog(Form form);

        DialogResult ShowDialog(CommonDialog dialog);
    }

    /// <summary>
    /// Shows each dialog to the user.
    /// </summary>
    public class DialogWrapper : IFormDialogWrapper
    {
        public DialogResult ShowDialog(Form form)
        {
            return form.ShowDialog();
        }

        public DialogResult ShowDialog(CommonDialog dialog)
        {
            return dialog.ShowDialog();
        }
    }
}
