/*
 * Creates an OpenFileDialog and, under a Russian UI culture, sets a Russian title and relabels
 * internal controls via reflection.
 */
using System.Windows.Forms;
using obveza.Tools.Extensions;

namespace obveza.Tools
{
    public static class LocalizedOpenFileDialog
    {
        public static OpenFileDialog Create()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            if (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.ToLower() == "ru")
                localize(openFileDialog);
            return openFileDialog;
        }

        static void localize(OpenFileDialog ofd)
        {
            ofd.Title = "Открытие";
            // Control fields are looked up on the base type of OpenFileDialog, not on its own
            // type.
            System.Type type = ofd.GetType().BaseType;
            ofd.getFieldControl(type, "searchSaveLabel")?.setText("Открыть в:");
            ofd.getFieldControl(type, "fileNameLabel")?.setText("Имя файла:");
            ofd.getFieldControl(type, "fileTypeLabel")?.setText("Тип файла:");
            // Labels common to both file dialogs are applied by LocalizedFileDialog with the same
            // base type.
            LocalizedFileDialog.localize(ofd, type);
        }
    }
}
