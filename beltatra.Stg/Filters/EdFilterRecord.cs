/*
 * Matches a record's document type against required filter text and gives the filter weight 1.
 */
using System;
using obveza.Tools;

namespace beltatra.Stg.Filters
{
	//---------------------------------------------------------------
	// Отбор по типу документа.
	//---------------------------------------------------------------
	class EdFilterRecord : AFilterRecord
	{
		//----------------------------------------------------------------------
		// Приоритет EdFilterRecord
		//----------------------------------------------------------------------
		internal const int ED_FILTER_WEIGHT = 1;

		//----------------------------------------------------------------------
		// Отбираемое значение
		//----------------------------------------------------------------------
		private readonly string _value;

		//----------------------------------------------------------------------
		// Конструктор
		//----------------------------------------------------------------------
		internal EdFilterRecord(string value) : base(value, null)
		{
			if (string.IsNullOrEmpty(value))
				throw new ObvezaApplicationException(Properties.Resources.MissingEdTypeValue);
			_value = value;
			Weight = ED_FILTER_WEIGHT;
		}

		//----------------------------------------------------------------------
		// Соответствие условию фильтрации
		//----------------------------------------------------------------------
		internal override bool IsMatched(string value)
		{
			// The test runs in reverse: the record value must occur inside the filter text. So a
			// filter "AB CD" matches "CD", and an empty record value matches any filter.
			return _value.Contains(value);
		}
	}
}
