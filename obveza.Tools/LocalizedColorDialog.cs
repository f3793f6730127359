/*
 * A ColorDialog that, when created under a UI culture whose language is Russian, replaces the
 * captions of the controls inside the standard dialog with Russian text and adjusts their sizes
 * and positions. The constructor checks the culture once, so the dialog keeps the language chosen
 * at creation. localize requests each inner control by its field name through getFieldControl and
 * changes it with setText and setProperty. Captions are set one control at a time wherever the
 * control was found, while the layout changes are applied only as a complete group.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace obveza.Tools
{
    /// <summary>
    /// Класс локализованного диалога
    /// </summary>
    public class LocalizedColorDialog : ColorDialog
    {
        /// <summary>
        /// Конструктор локализованного класса
        /// </summary>
        public LocalizedColorDialog() : base()
        {
            // Compares the lower-cased two-letter ISO name, so any culture whose language is
            // Russian qualifies. Other cultures leave the dialog untouched.
            if (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.ToLower() == "ru")
            {
                localize();
            }
        }

        /// <summary>
        /// Процедура локализации диалога
        /// </summary>
        private void localize()
        {
            // Takes the base of the runtime type. For an instance of exactly LocalizedColorDialog
            // this is ColorDialog, which is passed as the type to search for most of the named
            // fields; the form lookup below passes no type.
            var colorDialogType = this.GetType().BaseType;
            Control color_dialog = this.getFieldControl("form");
            if (color_dialog != null)
                color_dialog.setText("Цвет");
            Control define_colours_button = this.getFieldControl(colorDialogType, "defineColoursButton");
            if (define_colours_button != null)
                define_colours_button.setText("Определить цвет >>");
            Control ok_button = this.getFieldControl(colorDialogType, "okButton");
            if (ok_button != null)
                ok_button.setText("OK");
            Control cancel_button = this.getFieldControl(colorDialogType, "cancelButton");
            if (cancel_button != null)
                cancel_button.setText("Отмена");
            Control help_button = this.getFieldControl(colorDialogType, "helpButton");
            if (help_button != null)
                help_button.setText("Помощь");
            Control add_colours_button = this.getFieldControl(colorDialogType, "addColoursButton");
            if (add_colours_button != null)
                add_colours_button.setText("Добавить в набор");
            // The base and user color labels are looked up on the inner baseColorControl, not on
            // the dialog itself.
            Control colorControl = this.getFieldControl(colorDialogType, "baseColorControl");
            Control base_label = colorControl.getFieldControl("baseColorLabel");
            if (base_label != null)
                base_label.setText("Основные цвета:");
            Control user_label = colorControl.getFieldControl("userColorLabel");
            if (user_label != null)
                user_label.setText("Дополнительные цвета:");
            Control selected_color_panel = this.getFieldControl(colorDialogType, "selectedColorPanel");
            Control color_base_label = this.getFieldControl(colorDialogType, "colorBaseLabel");
            Control red_text_box = this.getFieldControl(colorDialogType, "redTextBox");
            Control green_text_box = this.getFieldControl(colorDialogType, "greenTextBox");
            Control blue_text_box = this.getFieldControl(colorDialogType, "blueTextBox");
            Control red_label = this.getFieldControl(colorDialogType, "redLabel");
            Control green_label = this.getFieldControl(colorDialogType, "greenLabel");
            Control blue_label = this.getFieldControl(colorDialogType, "blueLabel");
            Control hue_text_box = this.getFieldControl(colorDialogType, "hueTextBox");
            Control sat_text_box = this.getFieldControl(colorDialogType, "satTextBox");
            Control bri_text_box = this.getFieldControl(colorDialogType, "briTextBox");
            Control hue_label = this.getFieldControl(colorDialogType, "hueLabel");
            Control sat_label = this.getFieldControl(colorDialogType, "satLabel");
            Control bri_label = this.getFieldControl(colorDialogType, "briLabel");
            // The layout changes run only when all fourteen controls were found, so the dialog is
            // either fully adjusted or keeps its default geometry.
            if (selected_color_panel != null
                && color_base_label != null
                && red_text_box != null
                 && green_text_box != null
                 && blue_text_box != null
                  && red_label != null
                 && green_label != null
                 && blue_label != null
                  && hue_text_box != null
                 && sat_text_box != null
                 && bri_text_box != null
                 && hue_label != null
                 && sat_label != null
                 && bri_label != null)
            {
                // Offsets are in pixels relative to the default layout. The selected-color panel
                // narrows by 22, the labels widen by 9 to 21 and mostly shift left, and each text
                // box shifts right by 9 or 4.
                selected_color_panel.setProperty((control) => { control.Width -= 22; });
                // setProperty returns the control, which lets several adjustments and the final
                // setText be chained on one expression.
                color_base_label
                    .setProperty((control) => { control.Top -= 3; })
                    .setProperty((control) => { control.Left -= 2; })
                    .setProperty((control) => { control.Width -= 22; })
                    .setText("Цвет");
                red_text_box.setProperty((control) => { control.Left += 9; });
                red_label
                    .setProperty((control) => { control.Left -= 3; })
                    .setProperty((control) => { control.Width += 13; })
                    .setText("Красный:");
                green_text_box.setProperty((control) => { control.Left += 9; });
                green_label
                    .setProperty((control) => { control.Left -= 3; })
                    .setProperty((control) => { control.Width += 13; })
                    .setText("Зелёный:");
                blue_text_box.setProperty((control) => { control.Left += 9; });
                // Unlike the other labels, the blue label moves right by 1 and widens by only 9.
                blue_label
                    .setProperty((control) => { control.Left += 1; })
                    .setProperty((control) => { control.Width += 9; })
                    .setText("Синий:");
                hue_text_box.setProperty((control) => { control.Left += 4; });
                hue_label
                    .setProperty((control) => { control.Left -= 12; })
                    .setProperty((control) => { control.Width += 15; })
                    .setText("Оттенок:");
                sat_text_box.setProperty((control) => { control.Left += 4; });
                // The saturation label gets the largest change: 18 to the left and 21 wider.
                sat_label
                    .setProperty((control) => { control.Left -= 18; })
                    .setProperty((control) => { control.Width += 21; })
                    .setText("Контраст:");
                bri_text_box.setProperty((control) => { control.Left += 4; });
                bri_label
                    .setProperty((control) => { control.Left -= 12; })
                    .setProperty((control) => { control.Width += 15; })
                    .setText("Яркость:");
            }
        }
    }
}
