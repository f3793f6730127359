/*
 * Shows a modal dialog with a caption, wrapped message text, an optional system icon and a row of
 * buttons, using the same MessageBoxButtons and MessageBoxIcon values as MessageBox.Show. The
 * static Show overloads build the form, set its start position, run ShowDialog and dispose the
 * form afterwards. The constructor stacks a message table, holding the icon and a label measured
 * to fit the text, above a right-to-left button flow, and the form then auto-sizes around both.
 * AddButtons creates the buttons through CreateButton with captions from Resource, then picks the
 * accept and cancel buttons among them.
 */
using obveza.Common.Ui.Properties;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace obveza.Common.Ui.Forms
{
    public class MsgBox : Form
    {
        /// <summary>
        /// Minimum and maximum width both equal FORM_WIDTH, so only the height adapts to the
        /// message, between 100 and 1200 pixels.
        /// </summary>
        private const int FORM_WIDTH = 350;
        private const int ICON_SIZE = 32;
        private const int BASE_PADDING = 5;

        /// <summary>
        /// A non-null owner centers the dialog on it. The form is disposed after ShowDialog returns
        /// the chosen DialogResult.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text, string caption = "",
            MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.None)
        {
            using (var dialog = new MsgBox(text, caption, buttons, icon))
            {
                dialog.StartPosition = owner != null
                    ? FormStartPosition.CenterParent
                    : FormStartPosition.CenterScreen;
                return dialog.ShowDialog(owner);
            }
        }
        
        /// <summary>
        /// Passes no owner and always centers the dialog on the screen.
        /// </summary>
        public static DialogResult Show(string text, string caption = "",
            MessageBoxButtons buttons = MessageBoxButtons.OK, MessageBoxIcon icon = MessageBoxIcon.None)
        {
            using (var dialog = new MsgBox(text, caption, buttons, icon))
            {
                dialog.StartPosition = FormStartPosition.CenterScreen;
                return dialog.ShowDialog(null);
            }
        }
        

        public MsgBox(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            var hasIcon = icon != MessageBoxIcon.None;
            
            // Captions over 100 characters become their first 97 characters plus "...", 100 in
            // total, so a 150-character caption loses its last 53. A null caption throws here
            // because Length is read directly.
            Text = caption.Length > 100 ? caption.Substring(0, 97) + "..." : caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;

            MinimumSize = new Size(FORM_WIDTH, 100);
            MaximumSize = new Size(FORM_WIDTH, 1200);
            Width = FORM_WIDTH;
            Font = Fonts.MicrosoftSansSerif1000Font;

            // 340 pixels wide, 10 less than the form. The message table inside is 325 wide, and
            // the label width is derived from that: 325 without an icon, 325 - 42 = 283 with one.
            var mainLayoutPanel = new TableLayoutPanel
            {
                Width = FORM_WIDTH - 10,
                Dock = DockStyle.Fill,
                Padding = new Padding(BASE_PADDING),
                ColumnCount = 1,
                RowCount = 2, // Message and buttons
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowOnly
            };
            mainLayoutPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));

            // Message panel (icon + text)
            var messageLayout = new TableLayoutPanel
            {
                Width = mainLayoutPanel.Width - 15,
                Padding = new Padding(0),
                Margin =  new Padding(0),
                ColumnCount = hasIcon ? 2 : 1,
            };

            mainLayoutPanel.Controls.Add(messageLayout, 0, 0);
            
            // Icon
            if (hasIcon)
            {
                // The 32-by-32 box stretches the system icon bitmap to that size. A null from
                // GetSystemIcon leaves the box empty.
                var iconBox = new PictureBox
                {
                    Size = new Size(ICON_SIZE, ICON_SIZE),
                    Margin =  new Padding(BASE_PADDING),
                    SizeMode = PictureBoxSizeMode.StretchImage,
                    Anchor = AnchorStyles.Top | AnchorStyles.Left,
                    Image = GetSystemIcon(icon)?.ToBitmap()
                };
                messageLayout.Controls.Add(iconBox);
            }

            // 42 pixels: the 32-pixel icon plus its 5-pixel left and right margins. It also serves
            // below as the minimum message row height.
            var iconWidth = hasIcon ? 32 + 5 + 5 : 0; // icon.Size.Width + Margin(Left + Right)
            
            var messageText = new Label
            {
                BorderStyle = BorderStyle.None,
                Text = text,
                Font = Font,
                Width = hasIcon ? messageLayout.Width - iconWidth : messageLayout.Width
            };

            using (var graphics = messageText.CreateGraphics())
            {
                // Passing the label width makes MeasureString wrap the text, so the height grows
                // with the line count; for example, 47.3 plus 5 of padding is 52.3, rounded up to
                // 53.
                var size = graphics.MeasureString(text, messageText.Font, messageText.Width);
                messageText.Height = (int)Math.Ceiling(size.Height + BASE_PADDING);  // Add padding height
            }
            
            
            if (!hasIcon)
            {
                messageLayout.Height = messageText.Height;
            }
            else
            {
                // With an icon the row is at least 42 pixels, so a one-line message does not clip
                // the icon; a 22-pixel label still gives a 42-pixel row.
                messageLayout.Height = messageText.Height < iconWidth
                    ? iconWidth
                    : messageText.Height;
            }
                
            messageLayout.Controls.Add(messageText);

            // Buttons panel
            var buttonPanel = new FlowLayoutPanel
            {
                FlowDirection = FlowDirection.RightToLeft,
                WrapContents = false,
                Dock = DockStyle.Fill,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowOnly,
                Padding = new Padding(0),
                Margin = new Padding(0, BASE_PADDING, 0, 0),
            };

            // The right-to-left flow puts the first created button at the right edge, which is why
            // AddButtons creates buttons right to left; OKCancel shows OK, then Cancel.
            AddButtons(buttons, buttonPanel);
            mainLayoutPanel.SetColumnSpan(buttonPanel, 2);
            mainLayoutPanel.Controls.Add(buttonPanel, 0, 1);

            Controls.Add(mainLayoutPanel);
            // Set after all controls are added, so the form fits its content within the minimum
            // and maximum sizes set above.
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
        }

        /// <summary>
        /// Any MessageBoxButtons value not in the switch creates no buttons and leaves AcceptButton
        /// and CancelButton null.
        /// </summary>
        private void AddButtons(MessageBoxButtons buttons, FlowLayoutPanel panel)
        {
            switch (buttons)
            {
                case MessageBoxButtons.OK:
                    CreateButton(Resource.MsgBox_Btn_OK, panel, DialogResult.OK);
                    break;
                case MessageBoxButtons.OKCancel:
                    CreateButton(Resource.MsgBox_Btn_Cancel, panel, DialogResult.Cancel);
                    CreateButton(Resource.MsgBox_Btn_OK, panel, DialogResult.OK);
                    break;
                case MessageBoxButtons.YesNo:
                    CreateButton(Resource.MsgBox_Btn_No, panel, DialogResult.No);
                    CreateButton(Resource.MsgBox_Btn_Yes, panel, DialogResult.Yes);
                    break;
                case MessageBoxButtons.YesNoCancel:
                    CreateButton(Resource.MsgBox_Btn_Cancel, panel, DialogResult.Cancel);
                    CreateButton(Resource.MsgBox_Btn_No, panel, DialogResult.No);
                    CreateButton(Resource.MsgBox_Btn_Yes, panel, DialogResult.Yes);
                    break;
                case MessageBoxButtons.RetryCancel:
                    CreateButton(Resource.MsgBox_Btn_Cancel, panel, DialogResult.Cancel);
                    CreateButton(Resource.MsgBox_Btn_Retry, panel, DialogResult.Retry);
                    break;
                case MessageBoxButtons.AbortRetryIgnore:
                    CreateButton(Resource.MsgBox_Btn_Ignore, panel, DialogResult.Ignore);
                    CreateButton(Resource.MsgBox_Btn_Retry, panel, DialogResult.Retry);
                    CreateButton(Resource.MsgBox_Btn_Abort, panel, DialogResult.Abort);
                    break;
            }

            // Enter picks the first confirming button found in creation order, so for OKCancel it is OK,
            // not Cancel; for AbortRetryIgnore it is Retry and for YesNo it is Yes.
            AcceptButton = (IButtonControl)panel.Controls.OfType<Button>().FirstOrDefault(b =>
                b.DialogResult == DialogResult.OK || b.DialogResult == DialogResult.Yes ||
                b.DialogResult == DialogResult.Retry);
            // Enter presses the focused button, so the accept button takes the focus when shown.
            Shown += (s, e) => (AcceptButton as Control)?.Focus();

            // Escape picks the first Cancel, No or Ignore button in creation order: Cancel for
            // OKCancel, YesNoCancel and RetryCancel, No for YesNo, and Ignore for
            // AbortRetryIgnore. OK alone has none.
            CancelButton = (IButtonControl)panel.Controls.OfType<Button>().FirstOrDefault(b =>
                b.DialogResult == DialogResult.Cancel || b.DialogResult == DialogResult.No ||
                b.DialogResult == DialogResult.Ignore);
        }

        /// <summary>
        /// Each button is 90 by 30 with 5-pixel margins, so the widest set, three buttons, takes
        /// 300 pixels and fits the 340-pixel main table.
        /// </summary>
        private void CreateButton(string text, FlowLayoutPanel parent, DialogResult result)
        {
            var button = new Button
            {
                Text = text,
                DialogResult = result,
                Width = 90,
                Height = 30,
                Margin = new Padding(5),
                FlatStyle = FlatStyle.System,
                Font = Fonts.MicrosoftSansSerif1080Font
            };

            // Setting DialogResult on the modal form closes it, and this value becomes what
            // ShowDialog returns.
            button.Click += (s, e) => this.DialogResult = result;
            parent.Controls.Add(button);
        }

        /// <summary>
        /// Maps the message icon to a shared SystemIcons instance. Enum aliases such as Hand, Stop,
        /// Exclamation and Asterisk share values with the listed names, so they land in the same
        /// cases.
        /// </summary>
        private Icon GetSystemIcon(MessageBoxIcon icon)
        {
            switch (icon)
            {
                case MessageBoxIcon.Information:
                    return SystemIcons.Information;
                case MessageBoxIcon.Warning:
                    return SystemIcons.Warning;
                case MessageBoxIcon.Error:
                    return SystemIcons.Error;
                case MessageBoxIcon.Question:
                    return SystemIcons.Question;

                default:
                    return null;
            }
        }
    }
}
