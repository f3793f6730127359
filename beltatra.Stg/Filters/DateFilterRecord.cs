/*
 * Matches a record's date text against one date or an inclusive date range. Both bounds are parsed
 * with DateTime.TryParse when the filter is built, so bad input fails early with an exception.
 */
using System;
using obveza.Tools;

namespace beltatra.Stg.Filters
{
	class DateFilterRecord : AFilterRecord
	{
		private const int DATE_FILTER_WEIGHT = 2;
		private const int DATE_FILTER_RANGE_WEIGHT = 3;

		internal DateFilterRecord(string minValue, string maxValue = null) : base(minValue, maxValue)
		{
			if (string.IsNullOrEmpty(minValue)) throw new ObvezaApplicationException(Properties.Resources.MissingDateValue);
			DateTime dValue;
			if (!DateTime.TryParse(minValue, out dValue)) throw new ObvezaApplicationException(string.Format(Properties.Resources.WrongDateValue, minValue));

			_minValue = dValue;
			Weight = DATE_FILTER_WEIGHT;

			// Without a maximum, the filter keeps weight 2 and matches one exact date.
			if (maxValue == null) return;

			if (!DateTime.TryParse(maxValue, out dValue))
				throw new ObvezaApplicationException(string.Format(Properties.Resources.WrongDateValue, maxValue));

			_maxValue = dValue;
			Weight = DATE_FILTER_RANGE_WEIGHT;
		}

		internal override bool IsMatched(string value)
		{
			DateTime dValue;
			// Record values that don't parse as dates are simply not matched.
			if (!DateTime.TryParse(value, out dValue)) return false;
			if (_maxValue != null)
				return (_minValue <= dValue) && (dValue <= _maxValue);

			// Exact comparison includes the time of day, so a record value that carries a time
			// doesn't equal a date-only minimum.
			return DateTime.Compare(dValue, _minValue) == 0;
		}

		//----------------------------------------------------------------------
		// Минимальное значение диапазона (само значение если диапазон пуст)
		//----------------------------------------------------------------------
		private readonly DateTime _minValue;

		//----------------------------------------------------------------------
		// Максимальное значение диапазона
		//----------------------------------------------------------------------
		private readonly DateTime? _maxValue; 
	}
}
