namespace beltatra.Cfg.EnumTypes
{
	/// <summary>
	/// Параметры запуска модуля АРМ-ЭП-В
	/// </summary>
	public enum GateStart
	{
		/// <summary>
		/// Выключить
		/// </summary>
		Disable = 0,
		/// <summary>
		/// Включить все функции
		/// </summary>
		EnableAll,
		/// <summary>
		/// Включить функции для сотрудников, осуществляющих
		/// рассылку документов по текущему рабочему месту оператора
		/// </summary>
		EnableOper,
		/// <summary>
		/// Включить основные функции
		/// </summary>
		EnableCtr,
	}
}
