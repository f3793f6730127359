/*
 * Range filter base with two text boxes of type TB side by side, the first giving MinValue and the
 * second MaxValue. Leaving either box runs the subclass's IsFilterValid and shows or clears an
 * error icon beside the second box. Validity parses the filled ends with TryParse into TRange and
 * compares them. Resizing splits the free width evenly between the boxes, and the saved maximum is
 * restored after the base restores the minimum.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using beltatra.Stg;

namespace beltatra.Common.UI.FilterTools.Filters
{
    internal abstract class TextBoxRangeFilter<TB> : StgFilter where TB : TextBox
    {
        public override Control CheckedControl
        {
            // The second box is where a bad range is flagged, so the dialog focuses it.
            get { return _secondFilterControl; }
        }

        protected TextBoxRangeFilter(in AFilterRecord savedFilterRecord, in StorageAttributeDescriptor filterAttributeDescription) : base(in savedFilterRecord, in filterAttributeDescription)
        {
            _firstFilterControl = CreateTextBox<TB>(_topX);
            // Placed to the right of the first box, SPACING pixels apart.
            _secondFilterControl = CreateTextBox<TB>(_topX + SPACING + _firstFilterControl.Width);

            // Both boxes run the same check, so editing either end refreshes the error on the
            // second box.
            _firstFilterControl.Validating += ValidateSecondFilterControl;
            _secondFilterControl.Validating += ValidateSecondFilterControl;

            Controls.Add(_firstFilterControl);
            Controls.Add(_secondFilterControl);
        }

        /// <summary>
        /// Дополнительно обрабатываем событие "текстовое поле - диапазон максимального значения - проверяется",
        /// т.к. это текстовое поле находится внутри активной области текстового поля диапазона минимального значения.
        /// </summary>
        /// <param name="sender">Компонент, генерирующий событие.</param>
        /// <param name="e">Параметры события.</param>
        private void ValidateSecondFilterControl(object sender, CancelEventArgs e)
        {
            if (IsFilterValid())
            {
                errorProvider.Clear();
            }
            else
            {
                errorProvider.SetError(_secondFilterControl, Properties.Resources.Filter_InvalidRangeValue);
            }
        }

        protected override void OnFilterControlResized(object sender, EventArgs e)
        {
            if (_firstFilterControl == null || _secondFilterControl == null)
            {
                return;
            }

            // Example: SingleControlWidth 205 gives (205 - 5) / 2 = 100 for each box, with the
            // second starting at _topX + 105.
            int controlWidth = (SingleControlWidth - SPACING) / 2;

            _firstFilterControl.Width = controlWidth;
            _secondFilterControl.Location = new System.Drawing.Point(_topX + _firstFilterControl.Width + SPACING, TOP_Y);
            _secondFilterControl.Width = controlWidth;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            if (_secondFilterControl != null)
            {
                if (_savedFilterRecord?.MaxValue != null)
                {
                    _secondFilterControl.Text = _savedFilterRecord.MaxValue;
                }
            }
        }

        protected bool IsFilterRangeValid<TRange>(object minValue, object maxValue)
        {
            bool minimalValueNotPresent = string.IsNullOrEmpty(minValue?.ToString());
            bool maximalValueNotPresent = string.IsNullOrEmpty(maxValue?.ToString());

            // An empty range is allowed; with one end filled, only that end has to parse.
            if (maximalValueNotPresent && minimalValueNotPresent)
            {
                return true;
            }

            if (maximalValueNotPresent)
            {
                return TryParse(minValue, out TRange _);
            }

            if (minimalValueNotPresent)
            {
                return TryParse(maxValue, out TRange _);
            }
            
            TryParse(minValue, out TRange parsedMinValue);
            TryParse(maxValue, out TRange parsedMaxValue);

            // Example with ulong: "3" and "5" compare as 3 <= 5, which is valid; "5" and "3" give
            // a positive result, which is invalid.
            return Comparer<TRange>.Default.Compare(parsedMinValue, parsedMaxValue) <= 0;
        }
    }
}
