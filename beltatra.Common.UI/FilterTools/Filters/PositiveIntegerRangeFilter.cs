/*
 * Integer range filter built from two integer text boxes that reject negatives and cap whole
 * digits at the count the caller gives. Both ends are compared as ulong.
 */
using AMS.TextBox;
using beltatra.Stg;

namespace beltatra.Common.UI.FilterTools.Filters
{
	internal sealed class PositiveIntegerRangeFilter : TextBoxRangeFilter<IntegerTextBox>
	{
		private readonly int _maxDigitCount;

		public PositiveIntegerRangeFilter(in AFilterRecord savedFilterRecord, in StorageAttributeDescriptor filterAttributeDescription, int maxDigitCount) : base(in savedFilterRecord, in filterAttributeDescription)
		{
			// Stored before the configure calls because they read it; the text boxes themselves
			// already exist from the base constructor.
			_maxDigitCount = maxDigitCount;
			ConfigureIntegerTextBox(_firstFilterControl);
			ConfigureIntegerTextBox(_secondFilterControl);
		}

		private void ConfigureIntegerTextBox(System.Windows.Forms.Control integerTextBoxControl)
		{
			if (integerTextBoxControl is IntegerTextBox integerTextBox)
			{
				integerTextBox.MaxWholeDigits = _maxDigitCount;
				integerTextBox.AllowNegative = false;
			}
		}

		public override bool IsFilterValid()
		{
			return IsFilterRangeValid<ulong>(MinValue, MaxValue);
		}
	}
}
