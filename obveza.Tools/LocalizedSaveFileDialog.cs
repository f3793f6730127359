/*
 * Creates a SaveFileDialog and, under a Russian UI culture, sets a Russian title and relabels
 * internal controls via reflection.
 */
using System.Windows.Forms;
using obveza.Tools.Extensions;

namespace obveza.Tools
{
    public static class LocalizedSaveFileDialog
    {
        public static SaveFileDialog Create()
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            if(System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.ToLower() == "ru")
                localize(saveFileDialog);
            // Set for every culture. The dialog never asks before an existing file is chosen, so
            // callers handle overwriting.
            saveFileDialog.OverwritePrompt = false;
            return saveFileDialog;
        }

        static void localize(SaveFileDialog sfd)
        {
            sfd.Title = "Сохранение";
            System.Type type = sfd.GetType().BaseType;
            sfd.getFieldControl(type, "searchSaveLabel")?.setText("Сохранить в:");
            sfd.getFieldControl(type, "fileNameLabel")?.setText("Имя файла:");
            sfd.getFieldControl(type, "fileTypeLabel")?.setText("Тип файла:");
            LocalizedFileDialog.localize(sfd, type);
        }
    }
}
