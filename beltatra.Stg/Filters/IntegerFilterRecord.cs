/*
 * Matches a record value against an inclusive integer range. Both bounds are required and are
 * parsed with int.TryParse when the filter is built, and the filter gets weight 2.
 */
using obveza.Tools;

namespace beltatra.Stg.Filters
{
	class IntegerFilterRecord : AFilterRecord
	{
		//-------------------------------------------------------------------
		// приоритет IntegerFilterRecord
		//-------------------------------------------------------------------
		internal const int INTEGER_FILTER_WEIGHT = 2;

		//------------------------------------------------------------------- 
		// Конструктор
		//-------------------------------------------------------------------
		internal IntegerFilterRecord(string minValue, string maxValue) : base(minValue, maxValue)
		{
			if (string.IsNullOrEmpty(minValue))
				throw new ObvezaApplicationException(Properties.Resources.MissingFilterMinValue);

			int iValue;
			if (!int.TryParse(minValue, out iValue))
				throw new ObvezaApplicationException(string.Format(Properties.Resources.WrongIntegerValue, minValue));
			_minValue = iValue;

			// Unlike minValue, maxValue isn't checked for emptiness first. A null or empty maximum
			// fails parsing and throws WrongIntegerValue rather than MissingFilterMinValue.
			if (!int.TryParse(maxValue, out iValue)) 
				throw new ObvezaApplicationException(string.Format(Properties.Resources.WrongIntegerValue, maxValue));
			_maxValue = iValue;
			Weight = INTEGER_FILTER_WEIGHT;
		}

		//-------------------------------------------------------------------
		// Проверка соответствия условию фильтрации
		//-------------------------------------------------------------------
		internal override bool IsMatched(string value)
		{
			int iValue;
			// Record values that aren't integers never match.
			if (!int.TryParse(value, out iValue)) return false;

			// For minimum "10" and maximum "20", "15" and "20" match, but "21" doesn't.
			return (_minValue <= iValue) && (iValue <= _maxValue);
		}

		//-------------------------------------------------------------------
		// Нижняя граница интервала
		//-------------------------------------------------------------------
		private readonly int _minValue;

		//-------------------------------------------------------------------
		// Верхняя граница интервала
		//-------------------------------------------------------------------
		private readonly int _maxValue;
	}
}
