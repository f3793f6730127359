/*
 * Shows a modal message dialog built on GradientDialog, with an API like MessageBox.Show. Each
 * public Show overload fills in defaults and passes everything to ShowCore, which builds a MsgBox
 * and returns the result of ShowDialog. The constructor sets the text and caption and stores the
 * button set in _buttons. SetupButtons then keeps only the buttons that set needs and marks the
 * default one. Last, SetIcon picks the picture, places the label and widens the window to fit it.
 * btnOk, btnCancel and panelBottom are inherited from the base dialog.
 */
using System.Drawing;
using System.Windows.Forms;
using beltatra.Common.UI.ExtendedControls;
using beltatra.Common.UI.Properties;

namespace beltatra.Common.UI
{
    public partial class MsgBox : GradientDialog
    {
        /// <summary>
        /// Read by SetupButtons, so it must be assigned before that call in the constructor.
        /// </summary>
        private readonly MessageBoxButtons _buttons;

        protected MsgBox(
            string text, 
            string caption,
            MessageBoxButtons buttons,
            MessageBoxIcon icon,
            MessageBoxDefaultButton defaultButton)
        {
            InitializeComponent();

            // Centres the dialog on the screen when it is not placed inside another control.
            if (Parent == null)
            {
                StartPosition = FormStartPosition.CenterScreen;
            }

            msgBoxText.Text = text;
            msgBoxText.AutoSize = true;
            // The designer turns AutoSize on for the form; it is switched off here so the width
            // comes from ResizeWindow rather than from automatic sizing.
            this.AutoSize = false;
            Caption = caption;
            _buttons = buttons;
            // Runs after the button set and texts are stored, because it switches on _buttons.
            SetupButtons(defaultButton);

            // Called last so that positioning measures the label with its final text.
            SetIcon(icon);
        }

        private void SetIcon(MessageBoxIcon icon)
        {
            // Passed on as the label's left edge: 61 is the icon's left margin 10, plus its width
            // 48, plus the label's left margin 3.
            int yPosition = 61;
            // Hand and Stop share Error's enum value, Asterisk shares Information's and
            // Exclamation shares Warning's, so these four cases cover every icon except None,
            // which goes to default.
            switch (icon)
            {
                case MessageBoxIcon.Question:
                    imageLabel.Image = SystemIcons.Question.ToBitmap();
                    break;
                case MessageBoxIcon.Error:
                    imageLabel.Image = SystemIcons.Error.ToBitmap();
                    break;
                case MessageBoxIcon.Information:
                    imageLabel.Image = icon == MessageBoxIcon.Asterisk ?
                        SystemIcons.Asterisk.ToBitmap() :
                        SystemIcons.Information.ToBitmap();
                    break;
                case MessageBoxIcon.Warning:
                    imageLabel.Image = icon == MessageBoxIcon.Exclamation ?
                        SystemIcons.Warning.ToBitmap() :
                        SystemIcons.Exclamation.ToBitmap();
                    break;
                default:
                    // With no icon the picture is hidden and the text starts 5 pixels from the
                    // left.
                    imageLabel.Visible = false;
                    yPosition = 5;
                    break;
            }

            // Position comes before resizing because ResizeWindow reads the label's Left.
            CalcLabelPosition(yPosition);
            ResizeWindow();
        }

        // текст вертикально привязан к месту по центру верхнего ряда (у окна с пикторгаммой)
        private void CalcLabelPosition(int xPosition)
        {
            // Centres the label on half the form's height with integer division: for Height 170
            // and label height 13, firstRowHeight is 85, correctingValue is 13 - 6 = 7, so the top
            // is 78.
            var firstRowHeight = (Height / 2);  
            int correctingValue = msgBoxText.Height - (msgBoxText.Height / 2);  
            msgBoxText.Location = new System.Drawing.Point(xPosition, 
                                                           firstRowHeight - correctingValue);
        }

        // MinimumSize RIGTH = label.Position RIGHT + (x = 10)
        private void ResizeWindow()
        {
            // Only widens, never narrows: a label at Left 61 that wraps at its 350-pixel maximum
            // width gives 61 + 350 + 10 = 421.
            int minimumWidth = msgBoxText.Left + msgBoxText.Width + 10;
            if (Width < minimumWidth)
            {
                Width = minimumWidth;
            }
        }

        private void SetupButtons(MessageBoxDefaultButton defaultButtonNumber)
        {
            // Both buttons are put into panelBottom first so each has a parent when RemoveButtons
            // takes out the unused ones.
            panelBottom.Controls.Add(noButton);
            panelBottom.Controls.Add(yesButton);

            // Resource strings replace the texts set in the designer.
            this.yesButton.Text = Resources.msgBoxYesButton;
            this.noButton.Text = Resources.msgBoxNoButton;
            this.AcceptButtonText = Resources.msgBoxOkButton;
            this.CancelButtonText = Resources.msgBoxCancelButton;

            GradientButton defaultButton = null;

            switch (_buttons)
            {
                case MessageBoxButtons.YesNo:
                    // YesNo keeps only yes and no; Button1 selects yes and any other value selects
                    // no.
                    RemoveButtons(new[] { (GradientButton)this.AcceptButton, (GradientButton)this.CancelButton});
                    defaultButton = defaultButtonNumber == MessageBoxDefaultButton.Button1 ? yesButton : noButton;
                    break;
                case MessageBoxButtons.OKCancel:
                    RemoveButtons(new[] { yesButton, noButton});
                    // Button1 selects OK; Button2 or Button3 selects Cancel.
                    defaultButton = defaultButtonNumber == MessageBoxDefaultButton.Button1 ? btnOk : btnCancel;
                    break;
                case MessageBoxButtons.YesNoCancel:
                    // YesNoCancel keeps yes, no and cancel and maps Button1 to Button3 onto them
                    // in that order.
                    RemoveButtons(new[] { (GradientButton)this.AcceptButton});
                    if(defaultButtonNumber == MessageBoxDefaultButton.Button1)
                    {
                        defaultButton = yesButton;
                    }
                    if(defaultButtonNumber == MessageBoxDefaultButton.Button2)
                    {
                        defaultButton = noButton;
                    }
                    if (defaultButtonNumber == MessageBoxDefaultButton.Button3)
                    {
                        defaultButton = btnCancel;
                    }
                    break;
                default:
                    // Any other value, such as OK, RetryCancel or AbortRetryIgnore, leaves only
                    // the OK button.
                    RemoveButtons(new[] {yesButton, noButton, (GradientButton)this.CancelButton});
                    defaultButton = btnOk;
                    break;
            }

            // Null is reached only in the YesNoCancel case when the default is none of Button1 to
            // Button3; then no button is marked.
            if (defaultButton != null)
            {
                ActiveControl = defaultButton;
                defaultButton.Focus();
                defaultButton.IsDefaultCustom = true;
            }
        }

        /// <summary>
        /// Detaches each button from the container that holds it, so every button passed in must
        /// have a parent; the buttons are not disposed here.
        /// </summary>
        private void RemoveButtons(GradientButton[] btns)
        {
            foreach (var btn in btns)
            {
                btn.Parent.Controls.Remove(btn);
            }
        }

        /// <summary>
        /// Overloads that omit arguments pass an empty caption, OK buttons, no icon and Button1 as
        /// the default.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string text)
        {
            return ShowCore(owner, text, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption)
        {
            return ShowCore(owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons)
        {
            return ShowCore(owner, text, caption, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return ShowCore(owner, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
        }

        // показать диалоговое окно с заданным текстом, заголовком, кнопками, значком и кнопкой по умолчанию.
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return ShowCore(owner, text, caption, buttons, icon, defaultButton);
        }

        // отображает окно сообщения с указанным текстом.
        public static DialogResult Show(string text)
        {
            // Overloads without an owner pass null as the owner to ShowDialog.
            return ShowCore(null, text, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(string text, string caption)
        {
            return ShowCore(null, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            return ShowCore(null, text, caption, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return ShowCore(null, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
        }

        // Отображает окно сообщения с указанным текстом, заголовком, кнопками, значком и кнопкой по умолчанию.
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return ShowCore(null, text, caption, buttons, icon, defaultButton);
        }

        /// <summary>
        /// Builds a new dialog for each call and blocks until it closes, returning the DialogResult
        /// it closed with.
        /// </summary>
        private static DialogResult ShowCore(IWin32Window owner, string text, string caption,
                                             MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            var msg = new MsgBox(text, caption, buttons, icon, defaultButton);
            return msg.ShowDialog(owner);
        }

    }
}
