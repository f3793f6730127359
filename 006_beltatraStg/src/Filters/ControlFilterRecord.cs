namespace beltatra.Stg.Filters
{
	//-----------------------------------------------------
	// фильтрация по признаку контроля
	//-----------------------------------------------------
	class ControlFilterRecord : AFilterRecord
	{
		//----------------------------------------------------------------------
		// приоритет ControlFilterRecord
		//----------------------------------------------------------------------
		private const int CONTROL_FILTER_WEIGHT = 1;

		//----------------------------------------------------------------------
		// значение поля фильтра
		//----------------------------------------------------------------------
		private readonly string _value;

		//----------------------------------------------------------------------
		// Конструктор
		//----------------------------------------------------------------------
		internal ControlFilterRecord(string value) : base(value, null)
		{
			// Any non-empty filter value means the flag is set, so "0" still matches records
			// stored with "1".
			_value = string.IsNullOrEmpty(value) ? "0" : "1";
			Weight = CONTROL_FILTER_WEIGHT;
		}

		//----------------------------------------------------------------------
		// Соответствует ли переданное значение условию фильтрации
		//----------------------------------------------------------------------
		internal override bool IsMatched(string value)
		{
			// Records are compared against the literal "0" or "1" only.
			return _value == value;
		}
	}
}
