/*
 * Collects a service-bureau client's ten-character code, two-character workplace number and SWIFT
 * BIC, plus either a folder path or a queue name depending on the interface type given to the
 * constructor. UpdateAppearance records that type in _interfaceType, and GetSourcePath,
 * GetSourceInputControl, CheckPath and the timer handler all switch on it. btnOk_Click runs its
 * checks in a fixed order, stops at the first failure, marks that control through the
 * ErrorProvider, and sets DialogResult to OK only when every check passes. Typing in the folder
 * box starts a 1500 ms timer whose tick clears all error marks and re-checks the field for the
 * current type.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using beltatra.Cfg;
using beltatra.Cfg.ConfigMappers;
using beltatra.Cfg.Constants;

namespace beltatra.Admin
{
    /// <summary>
    ///   Форма добавления информации о клиенте Сервисного бюро.
    /// </summary>
    public class AddServiceOfficeUIS : Common.UI.GradientDialog
    {
        /// <summary>
        /// Matches digits and uppercase Latin letters of any length, including the empty string;
        /// tbSwiftbic_TextChanged tests the upper-cased text, so "ab1" becomes "AB1" and is
        /// accepted.
        /// </summary>
        private const string INPUT_PATTERN_SWIFT_BIC = @"^[0-9A-Z]*$";

        /// <summary>Номер рабочего места по умолчанию</summary>
        private const string DEFAULT_SO_WP_NUMBER = "55";

        /// <summary>Тип интерфейса за которым закреплен клиент Сервисного бюро</summary>
        private InterfaceType _interfaceType;

        /// <summary>
        /// Last accepted SWIFT BIC text, which is restored when new input is rejected; it starts
        /// empty, so rejecting the very first keystroke clears the box.
        /// </summary>
        private string _lastSwiftBic = "";

        /// <summary>Источник данных для которого выводится исключение</summary>
        private TextBox _sourceInputControl;

        #region Controllers

        internal System.Windows.Forms.TextBox amqpQueueTextBox;
        private System.Windows.Forms.Label amqpQueueLabel;

        #endregion Controllers

        #region ctor

        /// <summary>
        /// Only ES_AirPlus shows the folder controls and only beltatra shows the queue controls; any
        /// other interface type hides both and needs no path.
        /// </summary>
        public AddServiceOfficeUIS(InterfaceType interfaceType)
        {
            InitializeComponent();
            // The prefilled value is two characters long, so it already passes the
            // workplace-number length check in btnOk_Click.
            tbNumber.Text = DEFAULT_SO_WP_NUMBER;

            UpdateAppearance(interfaceType);
        }

        private void UpdateAppearance(InterfaceType interfaceType)
        {
            var needShowEsControllers = interfaceType == InterfaceType.ES_AirPlus;
            var needShowAmqpControllers = interfaceType == InterfaceType.beltatra;
            _interfaceType = interfaceType;

            // Must come after the _interfaceType assignment, because GetSourceInputControl
            // switches on that field.
            _sourceInputControl = GetSourceInputControl();
            btnSetCatalogES.Visible = needShowEsControllers;
            tbPathEs.Visible = needShowEsControllers;
            amqpQueueLabel.Visible = needShowAmqpControllers;
            amqpQueueTextBox.Visible = needShowAmqpControllers;
        }

        #endregion ctor

        #region Validation

        /// <summary>
        /// Each check that fails sets an error mark and returns, leaving DialogResult unchanged so
        /// the dialog stays open.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if (tbUIS.Text.Trim().Length != 10)
            {
                error.SetError(tbUIS, Properties.Resources.TenCharsRequired);
                return;
            }

            if (tbNumber.Text.Trim().Length != 2)
            {
                error.SetError(tbNumber, Properties.Resources.TwoCharsRequired);
                return;
            }

            // The trimmed length must be between 8 and 11 inclusive: 8, 9, 10 and 11 pass, while 7
            // or 12 fail.
            if (tbSwiftbic.Text.Trim().Length < 8 || tbSwiftbic.Text.Trim().Length > 11)
            {
                error.SetError(tbSwiftbic, Properties.Resources.LimitSWIFTCharsRequired);
                return;
            }

            // For interface types other than ES_AirPlus and beltatra, the path is empty and
            // CheckPath returns empty, so this step passes.
            var sourcePath = GetSourcePath();
            var checkPathResult = CheckPath(sourcePath);
            _sourceInputControl = GetSourceInputControl();
            if (!string.IsNullOrEmpty(checkPathResult))
            {
                // For those other types GetSourceInputControl returns null, so there is no control
                // to mark; the method still returns because the message is non-empty.
                if (_sourceInputControl != null)
                {
                    error.SetError(_sourceInputControl, checkPathResult);
                }

                return;
            }

            DialogResult = DialogResult.OK;
        }

        private string GetSourcePath()
        {
            switch (_interfaceType)
            {
                case InterfaceType.ES_AirPlus:
                    return tbPathEs.Text;
                case InterfaceType.beltatra:
                    return amqpQueueTextBox.Text;
                default:
                    return string.Empty;
            }
        }

        private TextBox GetSourceInputControl()
        {
            switch (_interfaceType)
            {
                case InterfaceType.ES_AirPlus:
                    return tbPathEs;
                case InterfaceType.beltatra:
                    return amqpQueueTextBox;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns an error message text, or an empty string when the value is acceptable. For
        /// ES_AirPlus it checks only that the path is non-empty and contains no forbidden
        /// characters; whether the folder exists is checked only by CheckDirectory. For beltatra it
        /// checks only non-emptiness, without trimming.
        /// </summary>
        private string CheckPath(string path)
        {
            switch (_interfaceType)
            {
                case InterfaceType.ES_AirPlus:
                {
                    if (string.IsNullOrEmpty(path))
                    {
                        return Properties.Resources.PathNotExists;
                    }

                    // Requires at least one character and none of <, >, |, NUL or a double quote,
                    // so "C:\in" passes and "C:\a|b" fails.
                    if (!Regex.IsMatch(path, @"^[^<>|\0""]+$"))
                    {
                        return Properties.Resources.beltatraBadDirectoryName;
                    }

                    break;
                }
                case InterfaceType.beltatra:
                {
                    if (string.IsNullOrEmpty(path))
                    {
                        return Properties.Resources.EmptyAmqpQueue;
                    }

                    break;
                }
            }

            return string.Empty;
        }

        #endregion Validation

        #region Event handler

        private void btnSetCatalogES_Click(object sender, EventArgs e)
        {
            if (fbdSetCatalog.ShowDialog() == DialogResult.OK)
            {
                tbPathEs.Text = fbdSetCatalog.SelectedPath;
            }
        }

        /// <summary>
        /// Setting Text inside this handler raises TextChanged again. For example, typing "a" into
        /// an empty box makes enteredSwift "A", which is stored and written back. The re-raised
        /// event then finds "A" equal to _lastSwiftBic and takes the else branch, which keeps "A"
        /// and moves the caret to the end. Input such as "A-" fails the pattern and is reverted to
        /// "A".
        /// </summary>
        private void tbSwiftbic_TextChanged(object sender, EventArgs e)
        {
            var enteredSwift = tbSwiftbic.Text.ToUpper();
            if (Regex.IsMatch(enteredSwift, INPUT_PATTERN_SWIFT_BIC) && enteredSwift != _lastSwiftBic)
            {
                _lastSwiftBic = enteredSwift;
                tbSwiftbic.Text = enteredSwift;
            }
            else
            {
                tbSwiftbic.Text = _lastSwiftBic;
                tbSwiftbic.SelectionStart = tbSwiftbic.Text.Length;
            }
        }

        /// <summary>
        /// Only tbPathEs is wired to this handler, so edits to the queue box do not start the
        /// timer.
        /// </summary>
        private void tbPathEs_TextChanged(object sender, EventArgs e)
        {
            inputTimer.Start();
        }

        /// <summary>
        /// Stopping first makes each Start produce a single tick. Clearing removes every error
        /// mark, including marks set by btnOk_Click, before the current field is re-checked.
        /// </summary>
        private void OnInputTimer_Tick(object sender, EventArgs e)
        {
            inputTimer.Stop();
            error.Clear();
            switch (_interfaceType)
            {
                case InterfaceType.ES_AirPlus:
                {
                    CheckDirectory();
                    break;
                }
                case InterfaceType.beltatra:
                {
                    CheckAmqpQueue();
                    break;
                }
            }
        }

        private void CheckAmqpQueue()
        {
            // The value is trimmed here, so a queue name made only of spaces is marked as empty.
            if (!string.IsNullOrEmpty(amqpQueueTextBox.Text?.Trim()))
            {
                return;
            }
            
            error.SetError(amqpQueueTextBox, Properties.Resources.EmptyAmqpQueue);
        }

        /// <summary>
        /// Checks that the folder actually exists on disk; the message is formatted with the
        /// entered path.
        /// </summary>
        private void CheckDirectory()
        {
            if (Directory.Exists(tbPathEs.Text))
            {
                return;
            }

            error.SetError(tbPathEs, String.Format(Properties.Resources.PathNotExistError, tbPathEs.Text));
        }

        #endregion Event handler

        #region Windows Form Designer generated code

        private IContainer components;
        private Label label1;
        private Label label2;
        private ErrorProvider error;
        internal MaskedTextBox tbNumber;
        private Label label3;
        private Button btnSetCatalogES;
        private FolderBrowserDialog fbdSetCatalog;
        internal TextBox tbPathEs;
        internal TextBox tbSwiftbic;
        internal MaskedTextBox tbUIS;
        private Timer inputTimer;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Besides layout, this method wires the click handlers for btnOk and btnSetCatalogES, the
        /// TextChanged handlers for tbPathEs and tbSwiftbic, and sets the timer interval to 1500
        /// ms.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(AddServiceOfficeUIS));
            label1 = new Label();
            label2 = new Label();
            error = new ErrorProvider(components);
            tbNumber = new MaskedTextBox();
            label3 = new Label();
            fbdSetCatalog = new FolderBrowserDialog();
            tbPathEs = new TextBox();
            btnSetCatalogES = new Button();
            tbSwiftbic = new TextBox();
            tbUIS = new MaskedTextBox();
            inputTimer = new Timer(components);
            amqpQueueTextBox = new TextBox();
            amqpQueueLabel = new Label();
            panelTop.SuspendLayout();
            panelBottom.SuspendLayout();
            ((ISupportInitialize)error).BeginInit();
            SuspendLayout();
            // 
            // panelTop
            // 
            resources.ApplyResources(panelTop, "panelTop");
            // 
            // panelBottom
            // 
            resources.ApplyResources(panelBottom, "panelBottom");
            // 
            // btnOk
            // 
            resources.ApplyResources(btnOk, "btnOk");
            btnOk.Click += btnOk_Click;
            // 
            // btnClose
            // 
            resources.ApplyResources(btnClose, "btnClose");
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(btnCancel, "btnCancel");
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // error
            // 
            error.ContainerControl = this;
            // 
            // tbNumber
            // 
            resources.ApplyResources(tbNumber, "tbNumber");
            tbNumber.Name = "tbNumber";
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.Name = "label3";
            // 
            // fbdSetCatalog
            // 
            resources.ApplyResources(fbdSetCatalog, "fbdSetCatalog");
            // 
            // tbPathEs
            // 
            resources.ApplyResources(tbPathEs, "tbPathEs");
            tbPathEs.Name = "tbPathEs";
            tbPathEs.TextChanged += tbPathEs_TextChanged;
            // 
            // btnSetCatalogES
            // 
            resources.ApplyResources(btnSetCatalogES, "btnSetCatalogES");
            btnSetCatalogES.Name = "btnSetCatalogES";
            btnSetCatalogES.UseVisualStyleBackColor = true;
            btnSetCatalogES.Click += btnSetCatalogES_Click;
            // 
            // tbSwiftbic
            // 
            resources.ApplyResources(tbSwiftbic, "tbSwiftbic");
            tbSwiftbic.Name = "tbSwiftbic";
            tbSwiftbic.TextChanged += tbSwiftbic_TextChanged;
            // 
            // tbUIS
            // 
            resources.ApplyResources(tbUIS, "tbUIS");
            tbUIS.Name = "tbUIS";
            // 
            // inputTimer
            // 
            inputTimer.Interval = 1500;
            inputTimer.Tick += OnInputTimer_Tick;
            // 
            // amqpQueueTextBox
            // 
            resources.ApplyResources(amqpQueueTextBox, "amqpQueueTextBox");
            amqpQueueTextBox.Name = "amqpQueueTextBox";
            // 
            // amqpQueueLabel
            // 
            resources.ApplyResources(amqpQueueLabel, "amqpQueueLabel");
            amqpQueueLabel.Name = "amqpQueueLabel";
            // 
            // AddServiceOfficeUIS
            // 
            AcceptButtonVisible = true;
            AssignCancelButton = true;
            AutoScaleMode = AutoScaleMode.None;
            CancelButton = btnCancel;
            Caption = panelTop.Text;
            resources.ApplyResources(this, "$this");
            Controls.Add(amqpQueueLabel);
            Controls.Add(amqpQueueTextBox);
            Controls.Add(tbUIS);
            Controls.Add(tbSwiftbic);
            Controls.Add(btnSetCatalogES);
            Controls.Add(tbPathEs);
            Controls.Add(label3);
            Controls.Add(tbNumber);
            Controls.Add(label2);
            Controls.Add(label1);
            Name = "AddServiceOfficeUIS";
            Controls.SetChildIndex(panelBottom, 0);
            Controls.SetChildIndex(panelTop, 0);
            Controls.SetChildIndex(label1, 0);
            Controls.SetChildIndex(label2, 0);
            Controls.SetChildIndex(tbNumber, 0);
            Controls.SetChildIndex(label3, 0);
            Controls.SetChildIndex(tbPathEs, 0);
            Controls.SetChildIndex(btnSetCatalogES, 0);
            Controls.SetChildIndex(tbSwiftbic, 0);
            Controls.SetChildIndex(tbUIS, 0);
            Controls.SetChildIndex(amqpQueueTextBox, 0);
            Controls.SetChildIndex(amqpQueueLabel, 0);
            panelTop.ResumeLayout(false);
            panelBottom.ResumeLayout(false);
            ((ISupportInitialize)error).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion Windows Form Designer generated code
    }
}
