/*
 * Base row for one filter: a check box that turns the filter on, a label with the attribute's
 * localized name, and up to two value controls that subclasses create starting at the x offset
 * _topX. The checked state starts on when a saved record is given, and its changes are passed to
 * the OnToggle callback. Saved values are written into the value controls only when the handle is
 * created, after subclass constructors have built them. Each Resize calls the virtual
 * OnFilterControlResized so subclasses can lay out their controls inside SingleControlWidth.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using beltatra.Stg;

namespace beltatra.Common.UI.FilterTools.Filters
{
    internal abstract class StgFilter : UserControl
    {
        protected StgFilter(in AFilterRecord savedFilterRecord, in StorageAttributeDescriptor filterAttributeDescription)
        {
            _savedFilterRecord = savedFilterRecord;
            FilterAttribute = filterAttributeDescription.Attribute;
            IsChecked = _savedFilterRecord != null;

            InitializeComponent();

            _descriptionLabel.Text = filterAttributeDescription.LocalizedName;
            int labelWidthScale = GetWidthScaleForDescriptionLabel(_descriptionLabel.Width, _descriptionLabel.Text);

            // Example: a name measuring 450 wide in the 207-wide label gives scale 2, so the label
            // grows from 16 to 64 high and the row from 28 to 84.
            if (labelWidthScale > 0)
            {
                _descriptionLabel.Height = _descriptionLabel.Height * (labelWidthScale + 2);
                // This resize fires OnFilterControlResized while no value control exists yet,
                // which is why the overrides check for null.
                Height *= (labelWidthScale + 1);
            }

            _enableFilterCheckBox.Checked = IsChecked;

            // With the designer sizes this is 104 + 207 + 15 = 326; subclasses read it in their
            // own constructors, which run after this one.
            _topX = _enableFilterCheckBox.Width + _descriptionLabel.Width + 15;
        }

        public OnToggleHandler OnToggle { get; set; }

        public StorageAttribute FilterAttribute { get; }

        public bool IsChecked { get; private set; }

        /// <summary>
        /// Returns an empty string when the control is missing, so callers never get null.
        /// </summary>
        public virtual string MinValue
        {
            get
            {
                return _firstFilterControl?.Text ?? string.Empty;
            }
            protected set
            {
                if (_firstFilterControl != null)
                {
                    _firstFilterControl.Text = value;
                }
            }
        }

        public string MaxValue
        {
            get
            {
                return _secondFilterControl?.Text ?? string.Empty;
            }
            protected set
            {
                if (_secondFilterControl != null)
                {
                    _secondFilterControl.Text = value;
                }
            }
        }

        /// <summary>
        /// The control the dialog focuses when this filter fails validation.
        /// </summary>
        public virtual Control CheckedControl
        {
            get { return _firstFilterControl; }
        }

        protected int SingleControlWidth
        {
            get
            {
                // Space left for value controls after the label area, the right margin and room
                // for the error icon.
                return Width - _topX - MARGIN_X - errorProvider.Icon.Width;
            }
        }

        protected T CreateTextBox<T>(int x) where T : TextBox
        {
            // Needs T to have a public parameterless constructor.
            T textBox = Activator.CreateInstance<T>();
            textBox.Location = new Point(x, TOP_Y);
            textBox.BorderStyle = BorderStyle.FixedSingle;
            return textBox;
        }

        private int GetWidthScaleForDescriptionLabel(int labelWidth, string text)
        {
            using (Graphics g = _descriptionLabel.CreateGraphics())
            {
                SizeF textSize = g.MeasureString(text, _descriptionLabel.Font);
                // The cast truncates the measured width before integer division, so any text
                // narrower than the label gives 0 and leaves the sizes alone.
                return (int)textSize.Width / labelWidth;
            }
        }

        private void OnCheckBoxStateChanged(object sender, EventArgs e)
        {
            IsChecked = _enableFilterCheckBox.Checked;
            OnToggle?.Invoke();
        }

        protected virtual void OnFilterControlResized(object sender, EventArgs e)
        {
            if (_firstFilterControl == null)
            {
                return;
            }

            ExpandSingleControl();
        }

        protected void ExpandSingleControl()
        {
            _firstFilterControl.Width = SingleControlWidth;
        }

        /// <summary>
        /// Обработка события "дескриптор (handle) этого контроллера создан".
        /// Запускается прежде, чем контроллер отобразится на экране.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            if (_firstFilterControl != null)
            {
                if (_savedFilterRecord?.MinValue != null)
                {
                    _firstFilterControl.Text = _savedFilterRecord.MinValue;
                }
            }
        }

        public virtual bool IsFilterValid()
        {
            return true;
        }

        protected bool TryParse<TRange>(object value, out TRange parsedValue)
        {
            try
            {
                var converter = TypeDescriptor.GetConverter(typeof(TRange));
                // Fails without throwing for null or empty input or for a type with no string
                // converter; any exception from conversion is caught and reported as false with a
                // default value.
                var success = converter?.CanConvertFrom(typeof(string)) == true &&
                               !string.IsNullOrEmpty(value?.ToString());

                parsedValue = success ? (TRange)converter.ConvertFromString(value.ToString()) : default;
                return success;
            }
            catch
            {
                parsedValue = default;
                return false;
            }
        }

        /// <summary>
        /// Освобождает ресурсы фильтра.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // Detaches the handlers wired in InitializeComponent.
            _enableFilterCheckBox.CheckStateChanged -= OnCheckBoxStateChanged;
            Resize -= OnFilterControlResized;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Создать компоненты фильтра
        /// </summary>
        private void InitializeComponent()
        {
            _enableFilterCheckBox = new CheckBox();
            _descriptionLabel = new Label();
            errorProvider = new ErrorProvider(this);
            ((ISupportInitialize)(errorProvider)).BeginInit();
            SuspendLayout();

            _enableFilterCheckBox.FlatStyle = FlatStyle.System;
            _enableFilterCheckBox.Location = new Point(5, 3);
            _enableFilterCheckBox.Name = @"_enableFilterCheckBox";
            _enableFilterCheckBox.Size = new Size(104, 24);
            _enableFilterCheckBox.TabIndex = 0;
            _enableFilterCheckBox.CheckStateChanged += OnCheckBoxStateChanged;

            _descriptionLabel.Location = new Point(25, TOP_Y);
            _descriptionLabel.Name = @"_descriptionLabel";
            _descriptionLabel.Size = new Size(207, 16);
            _descriptionLabel.TabIndex = 1;

            errorProvider.ContainerControl = this;

            Controls.Add(_descriptionLabel);
            Controls.Add(_enableFilterCheckBox);
            Name = @"StgFilter";
            Size = new Size(480, 28);
            Resize += OnFilterControlResized;
            ((ISupportInitialize)(errorProvider)).EndInit();
            ResumeLayout(false);
        }

        /// <summary>
        /// Created by subclasses after this constructor runs, so null until then.
        /// </summary>
        protected Control _firstFilterControl;
        protected Control _secondFilterControl;
        /// <summary>
        /// May be null; then the filter starts unchecked and nothing is restored.
        /// </summary>
        protected readonly AFilterRecord _savedFilterRecord;

        protected int _topX;
        protected const int TOP_Y = 6;
        private protected const int SPACING = 5;

        protected const int MARGIN_X = 102;
        private protected const int AMS_FULL_INPUT = 2052;

        private CheckBox _enableFilterCheckBox;
        private Label _descriptionLabel;
        private System.ComponentModel.Container components;
        protected ErrorProvider errorProvider;
    }
}
