using System;
using obveza.Tools;

namespace beltatra.Stg.Filters
{
	/// <summary>
	/// Matches the time part of a Timestamp, either exactly or within an inclusive range.
	/// </summary>
	class TimeFilterRecord : AFilterRecord
	{
		//----------------------------------------------------------------------
		// Приоритет TimeFilterRecord
		//----------------------------------------------------------------------
		internal const int TIME_FILTER_WEIGHT = 3;

		//----------------------------------------------------------------------
		// Формат значения в фильтре
		//----------------------------------------------------------------------
		private const string TIME_FORMAT = "hhmmss";

		//----------------------------------------------------------------------
		// Формат проверяемого в фильтре значения атрибута StorageAttributes.Timestamp
		//----------------------------------------------------------------------
		private const string TIMESTAMP_FORMAT = "yyyyMMdd:hhmmss";

		//----------------------------------------------------------------------
		// Чистая длина формата времени (без даты и разделителя)
		//----------------------------------------------------------------------
		private static readonly int _timeLength = TIME_FORMAT.Length;

		//----------------------------------------------------------------------
		// Длина префикса времени в формате значения StorageAttributes.Timestamp
		//----------------------------------------------------------------------
		private static readonly int _timePrefixLength = TIMESTAMP_FORMAT.Length - _timeLength;

		//----------------------------------------------------------------------
		// Конструктор
		//----------------------------------------------------------------------
		internal TimeFilterRecord(string minValue, string maxValue = null) : base(minValue, maxValue)
		{
			// Both error branches throw; the choice only picks which message is shown.
			if (string.IsNullOrEmpty(minValue))
			{
				// Если минимальное значение пусто, то фильтр пуст вне зависимости от maxValue

				if (string.IsNullOrEmpty(maxValue))
					throw new ObvezaApplicationException(Properties.Resources.MissingFilterValue);
				throw new ObvezaApplicationException(Properties.Resources.MissingFilterMinValue);
			}

			TimeSpan time;
			// Filter bounds are read as "hhmmss" first, then by TimeSpan.TryParse, so "10:30" is also
			// accepted here though the record time is "hhmmss".
			if (!TimeSpan.TryParseExact(minValue, TIME_FORMAT, null, System.Globalization.TimeSpanStyles.None, out time) && !TimeSpan.TryParse(minValue, out time))
				throw new ObvezaApplicationException(string.Format(Properties.Resources.WrongTimeValue, minValue));
			_minValue = time;

			if (!string.IsNullOrEmpty(maxValue))
			{
				if (!TimeSpan.TryParseExact(maxValue, TIME_FORMAT, null, System.Globalization.TimeSpanStyles.None, out time) && !TimeSpan.TryParse(maxValue, out time))
					throw new ObvezaApplicationException(string.Format(Properties.Resources.WrongTimeValue, maxValue));
				_maxValue = time;
			}

			Weight = TIME_FILTER_WEIGHT;

		}

		//----------------------------------------------------------------------
		// Соответствует ли переданное значение условию фильтрации
		//----------------------------------------------------------------------
		internal override bool IsMatched(string value)
		{
			// The format strings give 6 time digits after a 9-character prefix, so values shorter
			// than 15 characters never match.
			if (string.IsNullOrEmpty(value) || (value.Length < _timePrefixLength + _timeLength)) return false;

			TimeSpan time;
			// For "20240101:103000" the substring from index 9 is "103000", read as 10:30:00.
			if (!TimeSpan.TryParseExact(
					value.Substring(_timePrefixLength, _timeLength),
					TIME_FORMAT,
					null, 
					System.Globalization.TimeSpanStyles.None,
					out time))
				return false;

			// With no maximum only an exact second matches.
			return _maxValue != null
				? ((_minValue <= time) && (time <= (TimeSpan)_maxValue))
				: TimeSpan.Compare(time, _minValue) == 0;
		}

		//----------------------------------------------------------------------
		// Минимальное значение в условии фильтрации
		//----------------------------------------------------------------------
		private readonly TimeSpan _minValue;

		//----------------------------------------------------------------------
		// Максимальное значение в условии фильтрации
		//----------------------------------------------------------------------
		private readonly TimeSpan? _maxValue;
	}
}
