namespace beltatra.Cfg.EnumTypes
{
	/// <summary>
	/// Режим перехода между операционными днями
	/// </summary>
	public enum DayOpeningMode
	{
		/// <summary>
		/// переход не выполняется
		/// </summary>
		None,
		/// <summary>
		/// переход выполняется по сообщению клиринговой системы
		/// </summary>
		Ed574,
		/// <summary>
		/// переход выполняется в указанное время (в автоматическом режиме)
		/// </summary>
		Time,
	}
}
