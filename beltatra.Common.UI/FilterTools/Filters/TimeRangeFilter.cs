/*
 * Time range filter built from two time text boxes that show seconds. Each box is limited to 8
 * characters and given the full-input flag, and both ends are parsed and compared as TimeSpan.
 */
using System;
using System.Windows.Forms;
using AMS.TextBox;
using beltatra.Stg;

namespace beltatra.Common.UI.FilterTools.Filters
{
	internal sealed class TimeRangeFilter : TextBoxRangeFilter<TimeTextBox>
	{
		private const int TEXTBOX_LENGTH = 8;
		public TimeRangeFilter(in AFilterRecord savedFilterRecord, in StorageAttributeDescriptor filterAttributeDescription) : base(in savedFilterRecord, in filterAttributeDescription)
		{
			ConfigureTimeTextBox(_firstFilterControl);
			ConfigureTimeTextBox(_secondFilterControl);
		}

		private void ConfigureTimeTextBox(Control timeTextBoxControl)
		{
			if (timeTextBoxControl is TimeTextBox timeTextBoxExt)
			{
				timeTextBoxExt.ModifyFlags(AMS_FULL_INPUT, true);
				timeTextBoxExt.MaxLength = TEXTBOX_LENGTH;

				timeTextBoxExt.ShowSeconds = true;
			}
		}

		public override bool IsFilterValid()
		{
			return IsFilterRangeValid<TimeSpan>(MinValue, MaxValue);
		}
	}
}
