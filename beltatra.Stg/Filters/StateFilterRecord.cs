/*
 * Matches a record's DocState against a filter given either as a state or as descriptive text.
 * Text that resolves to a state is stored as the enum value; other text is kept and compared with
 * DocInquirer.GetDocStateDescription for each record.
 */
using System;
using syvelio.Ufebs;
using obveza.Tools;

namespace beltatra.Stg.Filters
{
	class StateFilterRecord : AFilterRecord
	{
		//----------------------------------------------------------------------
		// Приоритет StateFilterRecord (по состоянию)
		//----------------------------------------------------------------------
		internal const int STATE_FILTER_WEIGHT = 1;

		//----------------------------------------------------------------------
		// Приоритет StateFilterRecord (по описанию)
		//----------------------------------------------------------------------
		internal const int STATE_DESCRIPTION_FILTER_WEIGHT = 2;

		//----------------------------------------------------------------------
		// Признак состояния документа, заданный непосредственно числом
		//----------------------------------------------------------------------
		private readonly DocState? _value;    

		//----------------------------------------------------------------------
		// Признак состояния документа, заданный в текстовом описании
		//----------------------------------------------------------------------
		private readonly string _description; 

		internal StateFilterRecord(string value) : base(value, null)
		{
			if (string.IsNullOrEmpty(value)) throw new ObvezaApplicationException(Properties.Resources.MissingStateValue);

			DocState state;
			// Name or number parsing comes first, and the description lookup runs only if it
			// fails. A resolved state gets weight 1; unresolved text gets weight 2.
			if (Enum.TryParse(value, out state) || DocInquirer.TryFindDocStateDescriptionValue(value, out state))
			{
				_value = state;
				Weight = STATE_FILTER_WEIGHT;
				return;
			}

			_description = value;
			Weight = STATE_DESCRIPTION_FILTER_WEIGHT;
		}

		internal override bool IsMatched(string value)
		{
			DocState state;
			// Record values that don't parse as DocState never match.
			if (!Enum.TryParse(value, out state)) return false;
			// Unresolved text must equal the record's state description, case included.
			return _value != null
				? (state == _value)
				: DocInquirer.GetDocStateDescription(state).CompareTo(_description) == 0;
		}
	}
}
