/*
 * Combo box filter with a read-only text box laid over the same position, so the row shows the
 * chosen text while the combo box's drop-down arrow stays clickable beside it. Picking an item
 * copies its text into the text box, and MinValue is read from and written to that text box rather
 * than the combo box. The saved value is restored into both controls when the handle is created.
 * Resizing keeps the text box one scroll-bar width narrower than the combo box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using beltatra.Stg;

namespace beltatra.Common.UI.FilterTools.Filters
{
    internal class OverlappedComboboxFilter: ComboBoxFilter
    {
        public OverlappedComboboxFilter(in AFilterRecord savedFilterRecord, in StorageAttributeDescriptor filterAttributeDescription, in object[] comboBoxItemList) : base(in savedFilterRecord, in filterAttributeDescription, in comboBoxItemList)
        {
            _secondFilterControl = CreateTextBox<TextBox>(_topX);
            ConfigureTextBox(_secondFilterControl);

            Controls.Add(_secondFilterControl);
            // The text box is added after the combo box and brought to front so it covers the
            // combo box's edit area.
            _secondFilterControl.BringToFront();
        }

        public override string MinValue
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

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            if (_secondFilterControl != null)
            {
                if (_savedFilterRecord?.MinValue != null)
                {
                    _secondFilterControl.Text = _savedFilterRecord.MinValue;
                }
            }
            // The selection handler is attached only after the saved values are written, so
            // restoring them does not go through OnItemSelected.
            ConfigureComboBox(_firstFilterControl);
        }

        private void ConfigureComboBox(Control comboBoxControl)
        {
            if (comboBoxControl is ComboBox combobox)
            {
                combobox.SelectedValueChanged += OnItemSelected;
                combobox.Sorted = true;
                combobox.MaxDropDownItems = 15;
            }
        }

        private void ConfigureTextBox(Control textBoxControl)
        {
            if (textBoxControl is TextBox textbox)
            {
                // At construction the width matches the combo box; OnFilterControlResized later
                // narrows it.
                textbox.Width = _firstFilterControl.Width;
                textbox.ReadOnly = true;
                textbox.BackColor = SystemColors.Window;
                textbox.Multiline = false;
                textbox.AutoSize = false;
            }
        }

        protected virtual void OnItemSelected(object sender, EventArgs e)
        {
            if (!(sender is ComboBox cb) || cb.SelectedItem == null)
            {
                return;
            }

            _secondFilterControl.Text = cb.Text;
        }

        protected override void OnFilterControlResized(object sender, EventArgs e)
        {
            if (_firstFilterControl == null || _secondFilterControl == null)
            {
                return;
            }

            // Example: SingleControlWidth 200 and a scroll-bar width of 17 give a text box 183
            // wide and a combo box 200 wide, leaving the arrow uncovered.
            _secondFilterControl.Width = SingleControlWidth - SystemInformation.VerticalScrollBarWidth;
            _firstFilterControl.Width = _secondFilterControl.Width + SystemInformation.VerticalScrollBarWidth;
        }
    }
}
