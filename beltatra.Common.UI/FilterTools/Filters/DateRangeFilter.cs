/*
 * Date range filter built from two date text boxes supplied by the range base. Each box is limited
 * to 10 characters and given the full-input flag, and validity is checked by parsing both ends as
 * DateTime and requiring the start not to be after the end.
 */
using System;
using System.Windows.Forms;
using AMS.TextBox;
using beltatra.Stg;

namespace beltatra.Common.UI.FilterTools.Filters
{
	internal sealed class DateRangeFilter : TextBoxRangeFilter<DateTextBox>
	{
		private const int TEXTBOX_LENGTH = 10;

		public DateRangeFilter(in AFilterRecord savedFilterRecord, in StorageAttributeDescriptor filterAttributeDescription): base(in savedFilterRecord, in filterAttributeDescription)
		{
			ConfigureDateTextBox(_firstFilterControl);
			ConfigureDateTextBox(_secondFilterControl);
		}

		private void ConfigureDateTextBox(Control dateTextBoxControl)
		{
			if (dateTextBoxControl is DateTextBox dateTextBox)
			{
				dateTextBox.MaxLength = TEXTBOX_LENGTH;
				dateTextBox.ModifyFlags(AMS_FULL_INPUT, true);
			}
		}

		public override bool IsFilterValid()
		{
			return IsFilterRangeValid<DateTime>(MinValue, MaxValue);
		}
	}
}
