/*
 * Matches record text in one of two ways, with weight 2 either way. With one value it is a
 * case-insensitive substring match; with a maximum present it is an inclusive string range.
 */
using System;
using obveza.Tools;

namespace beltatra.Stg.Filters
{
	class StringFilterRecord : AFilterRecord
	{
		//----------------------------------------------------------------------
		// Приоритет StringFilterRecord
		//----------------------------------------------------------------------
		internal const int STRING_FILTER_WEIGHT = 2;

		//----------------------------------------------------------------------
		// Конструктор
		//----------------------------------------------------------------------
		internal StringFilterRecord(string minValue, string maxValue = null) : base(minValue, maxValue)
		{
			if (string.IsNullOrEmpty(maxValue))
			{
				if (string.IsNullOrEmpty(minValue))
					throw new ObvezaApplicationException(Properties.Resources.MissingFilterValue);
				_minValue = minValue.ToLower();
			}
			else
			{
				// In range mode the minimum may be empty but not null. Neither bound is
				// lowercased, so range comparison is case-sensitive and culture-sensitive.
				_minValue = minValue ?? throw new ObvezaApplicationException(Properties.Resources.MissingFilterMinValue);
			}
			_maxValue = maxValue;
			Weight = STRING_FILTER_WEIGHT;
		}

		internal override bool IsMatched(string value)
		{
			// With the single value "abc", the record text "xABCy" matches.
			return string.IsNullOrEmpty(_maxValue)
				? value.ToLower().Contains(_minValue)
				: (value.CompareTo(_minValue) >= 0) && (value.CompareTo(_maxValue) <= 0);
		}

		private readonly string _minValue;

		private readonly string _maxValue;
	}
}
