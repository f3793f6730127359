/*
 * Filter row whose single value control is an alphanumeric text box placed at the shared value
 * column. Its text becomes MinValue, and MaxValue stays empty.
 */
using beltatra.Stg;
using AMS.TextBox;

namespace beltatra.Common.UI.FilterTools.Filters
{
	internal sealed class AlphanumericFilter: StgFilter
	{
		public AlphanumericFilter(in AFilterRecord savedFilterRecord, in StorageAttributeDescriptor filterAttributeDescription) : base(in savedFilterRecord, in filterAttributeDescription)
		{
			_firstFilterControl = CreateTextBox<AlphanumericTextBox>(_topX);
			Controls.Add(_firstFilterControl);
		}
	}
}
