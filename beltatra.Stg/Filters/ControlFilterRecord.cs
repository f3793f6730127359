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
			// An empty filter value or "0" means the flag is not set; any other value means
			// it is set.
			_value = string.IsNullOrEmpty(value) || value == "0" ? "0" : "1";
			Weight = CONTROL_FILTER_WEIGHT;
		}

		//----------------------------------------------------------------------
		// Соответствует ли переданное значение условию фильтрации
		//----------------------------------------------------------------------
		internal override bool IsMatched(string value)
		{
			// As in StorageAttributes.Control, any record value other than "1" is unflagged.
			return _value == (value == "1" ? "1" : "0");
		}
	}
}
