/*
 * Provides a captioned input for either a folder path or an AMQP queue name, chosen by
 * InterfaceType, with an optional checkbox that enables or disables the inputs. Every text edit,
 * channel switch or checkbox change raises the private _inputChanged event. After Load, that event
 * restarts a 1.5-second timer, and when the timer fires the visible input is validated and
 * problems are shown through the ErrorProvider. Type only sets the caption and the input offset.
 * The last folder picked is kept in a static holder and seeds the browse dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using obveza.Tools;
using beltatra.Cfg;
using Constants = beltatra.Cfg.Constants;
using beltatra.Common.UI;
using beltatra.Common.UI.ExtendedControls;
using beltatra.Common.UI.Properties;

namespace beltatra.Common.UI
{
#pragma warning disable 0109
	public class DirectoryBox : UserControl, IAuditable
	{
		private static class DirectoryBoxState
		{
			/// <summary>
			/// Static, so the last folder chosen is shared by every DirectoryBox in the process.
			/// </summary>
			public static string LastDir { get; set; }
		}

		/// <summary>
		/// Тип элемента выбора директории
		/// </summary>
		public enum DirectoryBoxType
		{
			Text,   // Подпись
			Input,  // Вход
			Output, // Выход
			/// <summary>
			/// The aliases share the values of the three base members. UpdateControl therefore
			/// treats In and IN as Input, Out and OUT as Output, and Directory, Folder and Any as
			/// Text.
			/// </summary>
			In = Input, IN = Input, Out = Output, OUT = Output,
			Directory = Text, Folder = Text, Any = Text
		}

		#region Events

		//строка ввода изменилась, нужен длинный обработчик
		private event EventHandler _inputChanged;

		#endregion

		#region Private fields

		private Label label;
		private TextBox pathTextBox;
		private Label pbIcon;
		private CheckBox chbMark;
		public GradientButton browseButton;
		private ErrorProvider errorProvider;
		private Timer typingTimer;
		private IContainer components;
		private TextBox amqpQueueTextBox;

		private DirectoryBoxType _dbType;
		private ToolTip _toolTip;
		private volatile Constants.InterfaceType _interfaceType;

		#endregion

		#region Constructors

		public DirectoryBox()
		{
			InitializeComponent();

			// Type Input sets the caption and moves the inputs to offset 104, and InterfaceType
			// Text shows the path box and hides the queue box. Both run before Load, when
			// _inputChanged has no subscriber yet, so no check is scheduled.
			Type = DirectoryBoxType.Input;
			InterfaceType = Constants.InterfaceType.Text;
		}

		#endregion

		#region Component

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DirectoryBox));
			this.label = new System.Windows.Forms.Label();
			this.pathTextBox = new System.Windows.Forms.TextBox();
			this.pbIcon = new System.Windows.Forms.Label();
			this.chbMark = new System.Windows.Forms.CheckBox();
			this.browseButton = new beltatra.Common.UI.ExtendedControls.GradientButton();
			this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.typingTimer = new System.Windows.Forms.Timer(this.components);
			this.amqpQueueTextBox = new System.Windows.Forms.TextBox();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// label
			// 
			this.label.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.label, "label");
			this.label.Name = "label";
			this.label.UseMnemonic = false;
			this.label.Enter += new System.EventHandler(this.OnCtrlEnter);
			this.label.MouseHover += new System.EventHandler(this.OnCtrlHover);
			// 
			// pathTextBox
			// 
			resources.ApplyResources(this.pathTextBox, "pathTextBox");
			this.pathTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pathTextBox.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.pathTextBox.Name = "pathTextBox";
			this.pathTextBox.TextChanged += new System.EventHandler(this.OnTextChanged);
			this.pathTextBox.Enter += new System.EventHandler(this.OnCtrlEnter);
			this.pathTextBox.MouseEnter += new System.EventHandler(this.tbDir_MouseEnter);
			this.pathTextBox.MouseLeave += new System.EventHandler(this.tbDir_MouseLeave);
			this.pathTextBox.MouseHover += new System.EventHandler(this.OnCtrlHover);
			// 
			// pbIcon
			// 
			this.pbIcon.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.pbIcon, "pbIcon");
			this.pbIcon.Name = "pbIcon";
			// 
			// chbMark
			// 
			this.chbMark.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.chbMark, "chbMark");
			this.chbMark.Checked = true;
			this.chbMark.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chbMark.Name = "chbMark";
			this.chbMark.UseVisualStyleBackColor = false;
			this.chbMark.CheckedChanged += new System.EventHandler(this.chbMark_CheckedChanged);
			// 
			// browseButton
			// 
			resources.ApplyResources(this.browseButton, "browseButton");
			this.browseButton.Name = "browseButton";
			this.browseButton.Click += new System.EventHandler(this.btnBrowse_Click);
			this.browseButton.Enter += new System.EventHandler(this.OnCtrlEnter);
			this.browseButton.MouseHover += new System.EventHandler(this.OnCtrlHover);
			// 
			// errorProvider
			// 
			this.errorProvider.ContainerControl = this;
			// 
			// typingTimer
			// 
			this.typingTimer.Interval = 1500;
			this.typingTimer.Tick += new System.EventHandler(this.OnTypingTimer_Tick);
			// 
			// amqpQueueTextBox
			// 
			resources.ApplyResources(this.amqpQueueTextBox, "amqpQueueTextBox");
			this.amqpQueueTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.amqpQueueTextBox.Name = "amqpQueueTextBox";
			this.amqpQueueTextBox.TextChanged += new System.EventHandler(this.OnTextChanged);
			// 
			// DirectoryBox
			// 
			this.Controls.Add(this.amqpQueueTextBox);
			this.Controls.Add(this.chbMark);
			this.Controls.Add(this.pbIcon);
			this.Controls.Add(this.label);
			this.Controls.Add(this.pathTextBox);
			this.Controls.Add(this.browseButton);
			resources.ApplyResources(this, "$this");
			this.Name = "DirectoryBox";
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Событие, срабатывает после загрузки элемента в форму.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// The timer handler is attached only here, so changes before Load never start a check.
			// The immediate raise schedules the first check of the initial value.
			_inputChanged += (sender, args) => RestartTypingTimer();
			_inputChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Процедура выбора папки.
		/// </summary>
		private void SelectFolder()
		{
			var fbDialog = LocalizedFolderBrowserDialog.Create();

			fbDialog.RootFolder = Environment.SpecialFolder.Desktop;
			fbDialog.Description = Resources.dirBoxSelectFolder;
			// An empty path box falls back to the last folder picked in any instance.
			fbDialog.SelectedPath = pathTextBox.Text == "" ? DirectoryBoxState.LastDir : pathTextBox.Text;

			if (fbDialog.ShowDialog(this) == DialogResult.OK)
			{
				// Only a confirmed choice updates the box and the shared last folder. If the text
				// changes, TextChanged also restarts the check.
				pathTextBox.Text = DirectoryBoxState.LastDir = fbDialog.SelectedPath;
			}
		}

		/// <summary>
		/// Нажатие кнопки выбора папки.
		/// </summary>
		private void btnBrowse_Click(object sender, EventArgs e)
		{
			SelectFolder();
		}

		/// <summary>
		/// Обработчик события в дочерних элементах (захват фокуса).
		/// </summary>
		private void OnCtrlEnter(object sender, EventArgs e)
		{
			// Forwards child focus and hover to this control's own Enter and MouseHover, so
			// handlers on the DirectoryBox see them.
			OnEnter(e);
		}

		/// <summary>
		/// Обработчик события в дочерних элементах (наведение мыши).
		/// </summary>
		private void OnCtrlHover(object sender, EventArgs e)
		{
			OnMouseHover(e);
		}

		#endregion

		#region Public properties

		/// <summary>
		/// Тип элемента выбора директории (Текст, Вход, Выход).
		/// </summary>
		[Description("Тип источника данных")]
		[Category("Appearance")]
		[Browsable(true)]
		public DirectoryBoxType Type
		{
			get { return _dbType; }
			set
			{
				_dbType = value;
				UpdateControl(_dbType);
			}
		}

		[Description("Тип канала")]
		[Category("Appearance")]
		[Browsable(true)]
		public Constants.InterfaceType InterfaceType
		{
			get => _interfaceType;
			set
			{
				_interfaceType = value;
				UpdateControl(value);
			}
		}

		/// <summary>
		/// Обновление внутреннего содержимого элемента по типу директории.
		/// </summary>
		private void UpdateControl(DirectoryBoxType directoryBoxType)
		{
			switch (directoryBoxType)
			{
				case DirectoryBoxType.Input: //Вход
					Label = Resources.dirBoxInput;
					break;

				case DirectoryBoxType.Output: //Выход
					Label = Resources.dirBoxOutput;
					break;
			}

			// Text keeps the current caption and offset; Input and Output both move the inputs to
			// 104 px.
			if (directoryBoxType != DirectoryBoxType.Text)
			{
				TextBoxOffset = 104;
			}
		}

		private void UpdateControl(Constants.InterfaceType interfaceType)
		{
			switch (interfaceType)
			{
				case Constants.InterfaceType.Text:
					SetPathUiVisibility(true);
					amqpQueueTextBox.Visible = false;
					break;
				case Constants.InterfaceType.AMQP:
					SetPathUiVisibility(false);
					amqpQueueTextBox.Visible = true;
					break;
			}

			// Raised for any channel value, including ones the switch ignores, so the current
			// input is checked again.
			_inputChanged?.Invoke(this, EventArgs.Empty);
		}

		private void RestartTypingTimer()
		{
			// Stop then Start resets the countdown, so the check runs 1500 ms after the last
			// change. Edits at 0, 0.5 and 1 s give one check at 2.5 s.
			typingTimer.Stop();
			typingTimer.Start();
		}

		private void SetPathUiVisibility(bool isVisible)
		{
			browseButton.Visible = isVisible;
			pathTextBox.Visible = isVisible;
		}

		/// <summary>
		/// Имя выбранного каталога.
		/// </summary>
		[Description("Имя выбранного каталога")]
		[Category("Appearance")]
		[Browsable(true)]
		public string Directory
		{
			get { return pathTextBox.Text; }
			set { pathTextBox.Text = value; }
		}

		[Description("Имя очереди AMQP")]
		[Category("Appearance")]
		[Browsable(true)]
		public string AmqpQueue
		{
			get { return amqpQueueTextBox.Text; }
			set { amqpQueueTextBox.Text = value; }
		}

		/// <summary>
		/// Наименование типа директории.
		/// </summary>
		[Description("Наименование типа источника данных")]
		[Category("Appearance")]
		[Browsable(true)]
		public string Label
		{
			get { return label.Text; }
			set { label.Text = value; }
		}

		/// <summary>
		/// Смещение поля ввода относительно левого края элемента.
		/// </summary>
		[Description("Отступ поля ввода от края элемента")]
		[Category("Appearance")]
		[Browsable(true)]
		public int TextBoxOffset
		{
			// Reads only the path box; the setter moves the queue box as well, so both stay
			// aligned.
			get { return pathTextBox.Left; }
			set
			{
				UpdateTextBoxAppearance(value, pathTextBox);
				UpdateTextBoxAppearance(value, amqpQueueTextBox);
				// The caption stretches to end 2 px before the path box.
				label.Width = pathTextBox.Left - label.Left - 2;
			}
		}

		/// <summary>
		/// Moves the box's left edge to offset while keeping its right edge fixed, because the
		/// width is computed from the old Right first. Example: Left 50 and Width 200 (Right 250)
		/// with offset 104 give Width 146 and Left 104, with Right still 250.
		/// </summary>
		private void UpdateTextBoxAppearance(int offset, TextBox textBox)
		{
			//Расчет и установка ширины текстового поля
			textBox.Width = textBox.Right - offset;
			textBox.Left = offset;
		}

		/// <summary>
		/// Индекс иконки, отображаемой перед наименованием имени директории.
		/// </summary>
		[Description("Индекс иконки слева от текста")]
		[Category("Appearance")]
		[Browsable(true)]
		public int ImageIndex
		{
			get { return pbIcon.ImageIndex; }
			set { pbIcon.ImageIndex = value; }
		}

		/// <summary>
		/// Массив иконок.
		/// </summary>
		[Description("Массив иконок")]
		[Category("Appearance")]
		[Browsable(true)]
		public ImageList ImageList
		{
			get { return pbIcon.ImageList; }
			set { pbIcon.ImageList = value; }
		}

		/// <summary>
		/// Элемент, отображающий иконки.
		/// </summary>
		[Description("Картинка")]
		[Category("Appearance")]
		[Browsable(true)]
		public Image Image
		{
			get { return pbIcon.Image; }
			set { pbIcon.Image = value; }
		}

		/// <summary>
		/// Признак отображения чекера, сопровоодседающего наименование типа директории.
		/// </summary>
		[Description("Признак отображения галочки")]
		[Category("Appearance")]
		[Browsable(true)]
		public bool MarkVisible
		{
			get { return chbMark.Visible; }
			set
			{
				chbMark.Visible = value;
				// Showing the checkbox shifts the icon and caption 24 px right; the caption width
				// is then recomputed.
				pbIcon.Left = value ? 24 : 0;
				label.Left = value ? 48 : 24;
				label.Width = pathTextBox.Left - label.Left - 2;
			}
		}

		/// <summary>
		/// Признак активности галочки.
		/// </summary>
		[Description("Признак разрешения галочки")]
		[Category("Appearance")]
		[Browsable(true)]
		public bool MarkEnabled
		{
			get { return chbMark.Enabled; }
			set
			{
				chbMark.Enabled = value;
			}
		}

		/// <summary>
		/// Состояние галочки.
		/// </summary>
		[Description("Состояние галочки")]
		[Category("Appearance")]
		[Browsable(true)]
		public bool MarkChecked
		{
			get { return chbMark.Checked; }
			set
			{
				chbMark.Checked = value;
			}
		}

		/// <summary>
		/// Событие, возникающее при изменении состояния галочки.
		/// </summary>
		[Description("Обработчик галочки")]
		[Category("Misc")]
		[Browsable(true)]
		public event EventHandler<bool> MarkChanged;

		/// <summary>
		/// Обработчик события изменения состояния галочки.
		/// В обработчике галочка для наименования типа директории
		/// воздействует на доступность текстового поля и кнопки
		/// активации диалога выбора папки.
		/// </summary>
		private void chbMark_CheckedChanged(object sender, EventArgs e)
		{
			// Unchecking disables all three inputs. The raise below restarts the timer, and its
			// tick then clears errors and skips the checks.
			pathTextBox.Enabled = chbMark.Checked;
			browseButton.Enabled = chbMark.Checked;
			amqpQueueTextBox.Enabled = chbMark.Checked;

			_inputChanged?.Invoke(this, EventArgs.Empty);
			MarkChanged?.Invoke(this, chbMark.Checked);
		}

		#endregion

		/// <summary>
		/// Событие, срабатывает, когда мышь покидает границы текста.
		/// </summary>
		private void tbDir_MouseLeave(object sender, EventArgs e) => _toolTip?.Hide(pathTextBox);

		/// <summary>
		/// Событие, срабатывает, когда мышь входит в область текста.
		/// </summary>
		private void tbDir_MouseEnter(object sender, EventArgs e)
		{
			if (_toolTip == null)
			{
				_toolTip = new ToolTip();
			}

			// The tooltip appears only when the measured text is wider than the box, that is, when
			// it is clipped.
			if (pathTextBox.CreateGraphics().MeasureString(pathTextBox.Text, pathTextBox.Font).Width >
				pathTextBox.Width)
			{
				_toolTip.Show(pathTextBox.Text, pathTextBox);
			}
		}
		private void OnTypingTimer_Tick(object sender, EventArgs e)
		{
			// Stopped so each burst of changes gives a single check. Errors are cleared before the
			// checkbox test, so an unchecked box shows none.
			typingTimer.Stop();
			errorProvider.Clear();
			if(!chbMark.Checked)
			{
				return;
			}
			switch (InterfaceType)
			{
				case Constants.InterfaceType.Text:
					CheckDirectory();
					break;
				case Constants.InterfaceType.AMQP:
					CheckAmqpQueue();
					break;
			}

		}

		private void CheckAmqpQueue()
		{
			// A name of only whitespace counts as empty.
			if (!string.IsNullOrEmpty(amqpQueueTextBox.Text?.Trim()))
			{
				return;
			}
			errorProvider.SetError(amqpQueueTextBox, Resources.EmptyQueueName);
		}

		private void CheckDirectory()
		{
			// Directory.Exists returns false for an empty path, so an empty box is flagged. The
			// error icon goes on the browse button, not on the text box.
			if (System.IO.Directory.Exists(pathTextBox.Text))
			{
				return;
			}

			errorProvider.SetError(browseButton, string.Format(Resources.pathNotExistError, pathTextBox.Text));
		}

		private void OnTextChanged(object sender, EventArgs e)
		{
			_inputChanged?.Invoke(this, EventArgs.Empty);
		}

		public void SetFocus()
		{
			// Focuses whichever input InterfaceType makes visible.
			switch (InterfaceType)
			{
				case Constants.InterfaceType.Text:
					pathTextBox.Focus();
					break;
				case Constants.InterfaceType.AMQP:
					amqpQueueTextBox.Focus();
					break;
			}
		}

		/// <summary>
		/// Reflects only the last queue-name check. It is false in Text mode whatever the directory
		/// check found, and it can lag an edit by up to the 1.5-second timer.
		/// </summary>
		public bool IsValueInvalid =>
			InterfaceType == Constants.InterfaceType.AMQP &&
			!string.IsNullOrEmpty(errorProvider.GetError(amqpQueueTextBox));
	}
#pragma warning restore 0109
}
