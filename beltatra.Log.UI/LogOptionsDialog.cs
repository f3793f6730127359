/*
 * Lays out the four level editors and the window settings by hand. Each setting is exposed as a
 * property that reads or writes its control directly, so the dialog stores nothing of its own. A
 * caller sets the properties before showing the dialog and reads them back after it closes. The
 * level editors are public fields, and their Option properties carry each level's shown flag,
 * colour and font.
 */
using System.Drawing;
using System.Windows.Forms;
using beltatra.Common.UI;
using beltatra.Log.UI.Properties;

namespace beltatra.Log.UI
{
    /// <summary>
    /// Options of the log window: how each level is shown, how many rows the window keeps, whether
    /// it stays on top and shows the grid, and whether the log records trace messages.
    /// </summary>
    public class LogOptionsDialog : GradientDialog
    {
        public readonly LogMsgOptionControl lmocError = new LogMsgOptionControl(Resources.logOptionsError);
        public readonly LogMsgOptionControl lmocWarn = new LogMsgOptionControl(Resources.logOptionsWarning);
        public readonly LogMsgOptionControl lmocInfo = new LogMsgOptionControl(Resources.logOptionsInfo);
        public readonly LogMsgOptionControl lmocTrace = new LogMsgOptionControl(Resources.logOptionsTrace);
        /// <summary>
        /// NumericUpDown's minimum stays at its default of 0, so the range is 0 to 1000000, with
        /// the arrows stepping by 100.
        /// </summary>
        private readonly NumericUpDown nudCapacity = new NumericUpDown { Maximum = 1000000, Increment = 100, Size = new Size(90, 20) };
        private readonly CheckBox chbTopMost = new CheckBox { Text = Resources.logOptionsTopMost, AutoSize = true };
        private readonly CheckBox chbGrid = new CheckBox { Text = Resources.logOptionsGrid, AutoSize = true };
        private readonly CheckBox chbTracing = new CheckBox { Text = Resources.logOptionsTracing, AutoSize = true };

        public LogOptionsDialog()
        {
            Caption = Resources.logOptionsCaption;
            AcceptButtonVisible = true;
            AssignAcceptButton = true;
            AssignCancelButton = true;
            ClientSize = new Size(370, 330);
            // Rows start at y = 48, and each 30-pixel level editor gets a 32-pixel step. After the
            // four editors (48, 80, 112, 144), y is 176: the capacity label sits at 179 and the
            // check boxes at 204, 228 and 252.
            int y = 48;
            foreach (Control control in new Control[] { lmocError, lmocWarn, lmocInfo, lmocTrace })
            {
                control.Location = new Point(12, y);
                y += 32;
            }
            var lblCapacity = new Label { Text = Resources.logOptionsCapacity, Location = new Point(12, y + 3), AutoSize = true };
            nudCapacity.Location = new Point(220, y);
            chbTopMost.Location = new Point(12, y + 28);
            chbGrid.Location = new Point(12, y + 52);
            chbTracing.Location = new Point(12, y + 76);
            Controls.AddRange(new Control[] { lmocError, lmocWarn, lmocInfo, lmocTrace, lblCapacity, nudCapacity, chbTopMost, chbGrid, chbTracing });
        }

        /// <summary>
        /// Rows the window keeps, the newest ones; 0 keeps them all.
        /// </summary>
        public int Capacity
        {
            get { return (int)nudCapacity.Value; }
            // NumericUpDown throws ArgumentOutOfRangeException for a value outside 0 to 1000000,
            // so a stored capacity must be in that range before it is assigned.
            set { nudCapacity.Value = value; }
        }

        public bool LogTopMost
        {
            get { return chbTopMost.Checked; }
            set { chbTopMost.Checked = value; }
        }

        public bool GridVisible
        {
            get { return chbGrid.Checked; }
            set { chbGrid.Checked = value; }
        }

        public bool Tracing
        {
            get { return chbTracing.Checked; }
            set { chbTracing.Checked = value; }
        }
    }
}
