/*
 * Keeps one level's display option in its own controls. The check box holds the shown flag and the
 * font, and _color holds the colour, which is also painted as the check box's text colour so the
 * user sees the choice. The colour and font dialogs write straight into that state, and Option
 * builds a new LogMsgOption from it on every read.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using beltatra.Log.UI.Properties;

namespace beltatra.Log.UI
{
    /// <summary>
    /// Edits the LogMsgOption of one level: a check box to show the level, and buttons that choose
    /// its colour and font. The level's name and the chosen colour and font show on the check box.
    /// </summary>
    public class LogMsgOptionControl : UserControl
    {
        private readonly CheckBox chbEnabled = new CheckBox { Location = new Point(0, 4), Size = new Size(170, 22) };
        private readonly Button btnColor = new Button { Location = new Point(175, 2), Size = new Size(80, 25), Text = Resources.logOptionsColor };
        private readonly Button btnFont = new Button { Location = new Point(260, 2), Size = new Size(80, 25), Text = Resources.logOptionsFont };
        private Color _color;

        public LogMsgOptionControl(string levelName)
        {
            chbEnabled.Text = levelName;
            Size = new Size(345, 30);
            Controls.AddRange(new Control[] { chbEnabled, btnColor, btnFont });
            btnColor.Click += (s, e) => ChooseColor();
            btnFont.Click += (s, e) => ChooseFont();
            // Starts from the default option: shown, in the window text colour and the default
            // font.
            Option = new LogMsgOption();
        }

        public LogMsgOption Option
        {
            // Each read builds a new object, so changing the returned option leaves the control as
            // it was; assign Option back to apply a change.
            get { return new LogMsgOption { Enabled = chbEnabled.Checked, Color = _color, Font = chbEnabled.Font }; }
            set
            {
                chbEnabled.Checked = value.Enabled;
                _color = chbEnabled.ForeColor = value.Color;
                chbEnabled.Font = value.Font;
            }
        }

        private void ChooseColor()
        {
            using (var dialog = new ColorDialog { Color = _color })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    _color = chbEnabled.ForeColor = dialog.Color;
            }
        }

        private void ChooseFont()
        {
            using (var dialog = new FontDialog { Font = chbEnabled.Font })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    chbEnabled.Font = dialog.Font;
            }
        }
    }
}
