/*
 * Matches a record's DocSource value against a filter that names it either directly or by
 * descriptive text. The constructor turns the text into an enum value when it can. Otherwise it
 * keeps the text and compares it with each record's description from
 * DocInquirer.GetSourceDescription.
 */
using System;
using syvelio.Ufebs;
using obveza.Tools;
using obveza.Ufebs.Enums;

namespace beltatra.Stg.Filters
{
	class SourceFilterRecord : AFilterRecord
	{
		//----------------------------------------------------------------------
		// Приоритет SourceFilterRecord (по истончнику)
		//----------------------------------------------------------------------
		internal const int SOURCE_FILTER_WEIGHT = 1;

		//----------------------------------------------------------------------
		// Приоритет SourceFilterRecord (по описанию)
		//----------------------------------------------------------------------
		internal const int SOURCE_DESCRIPTION_FILTER_WEIGHT = 2;

		//----------------------------------------------------------------------
		// Признак отправителя, заданный непосредственно числом
		//----------------------------------------------------------------------
		private readonly DocSource? _value;				

		//-------------------------------------------------------------------
		// Признак отправителя, заданный в текстовом описании
		//-------------------------------------------------------------------
		private readonly string _description;			  

		internal SourceFilterRecord(string value) : base(value, null)
		{
			if (string.IsNullOrEmpty(value))
				throw new ObvezaApplicationException(Properties.Resources.MissingSourceValue);

			DocSource m;
			// Enum.TryParse accepts a member name or a number, and the description lookup runs
			// only when that fails. A resolved value gets weight 1; unresolved text gets weight 2.
			if (Enum.TryParse(value, out m) || DocInquirer.TryFindDocSourceDescriptionValue(value, out m))
			{
				_value = m;
				Weight = SOURCE_FILTER_WEIGHT;
				return;
			}

			_description = value;
			Weight = SOURCE_DESCRIPTION_FILTER_WEIGHT;
		}

		//-------------------------------------------------------------------
		// Соответствие фильтру
		//-------------------------------------------------------------------
		internal override bool IsMatched(string value)
		{
			DocSource source;
			// The record value must itself parse as DocSource, or it doesn't match.
			if (!Enum.TryParse(value, out source))
				return false;
			// In description mode the record's description must compare equal to the stored text,
			// case included.
			return _value != null
				? (source == _value)
				: DocInquirer.GetSourceDescription(source).CompareTo(_description) == 0;
		}
	}
}
