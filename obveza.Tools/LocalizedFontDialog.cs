/*
 * Wraps a WinForms FontDialog. Under a Russian UI culture, the constructor relabels the dialog's
 * internal controls through reflection-based extension methods. ShowDialog then refuses fonts that
 * IsCyrillic rejects by reporting Cancel. Dispose releases the wrapped dialog.
 */
using System.Windows.Forms;
using obveza.Tools.Extensions;

namespace obveza.Tools
{
    
    public class LocalizedFontDialog : System.IDisposable
    {
        FontDialog _dialog;

        public bool FixedPitchOnly
        {
            get
            {
                return _dialog.FixedPitchOnly;
            }
            set
            {
                _dialog.FixedPitchOnly = value;
            }
        }
        public System.Drawing.Font Font
        {
            get
            {
                return _dialog.Font;
            }
            set
            {
                _dialog.Font = value;
            }
        }

        public DialogResult ShowDialog()
        {
            DialogResult dialogResult = _dialog.ShowDialog();
            // Returning Cancel keeps callers from applying a font without Cyrillic support. The
            // wrapped dialog's Font still holds the selection.
            if (dialogResult == DialogResult.OK
                && (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.ToLower() == "ru")
                && (!Font.IsCyrillic()))
                return DialogResult.Cancel;
            else
                return dialogResult;
        }

        public LocalizedFontDialog()
        {
            _dialog = new FontDialog();
            // Labels are set once, at construction. A culture change afterwards does not affect
            // this instance.
            if (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.ToLower() == "ru")
                localize();
        }

        void localize()
        {
            System.Type type = _dialog.GetType();
            // The "form" field is looked up without a type argument, unlike the other controls.
            _dialog.getFieldControl("form")?.setText("Шрифт");
            // The null-conditional skips any control field that the lookup does not find, so
            // missing fields are ignored without error.
            _dialog.getFieldControl(type, "fontstyleLabel")?.setText("Начертание:");
            _dialog.getFieldControl(type, "exampleGroupBox")?.setText("Образец");
            _dialog.getFieldControl(type, "fontLabel")?.setText("Шрифт:");
            _dialog.getFieldControl(type, "effectsGroupBox")?.setText("Видоизменение");
            _dialog.getFieldControl(type, "strikethroughCheckBox")?.setText("Зачёркнутый");
            _dialog.getFieldControl(type, "sizeLabel")?.setText("Размер:");
            _dialog.getFieldControl(type, "applyButton")?.setText("Применить");
            _dialog.getFieldControl(type, "helpButton")?.setText("Помощь");
            _dialog.getFieldControl(type, "underlinedCheckBox")?.setText("Подчёркнутый");
            _dialog.getFieldControl(type, "scriptLabel")?.setText("Набор символов:");
            // OK and Cancel are both moved 8 pixels left. On Cancel, setText is chained onto the
            // value that setProperty returns.
            _dialog.getFieldControl(type, "okButton")?.setProperty((control) => control.Left -= 8);
            _dialog.getFieldControl(type, "cancelButton")?.setProperty((control) => control.Left -= 8)?.setText("Отмена");
        }

        public void Dispose()
        {
            _dialog.Dispose();
        }
    }
}
