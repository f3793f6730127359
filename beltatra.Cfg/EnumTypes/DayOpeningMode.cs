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

		/// <summary>
		/// Other spellings: 010 opens the day on ED574 as SWIFT_RECEIVE_574, 026 runs its timer
		/// for the timed mode as Config.
		/// </summary>
		SWIFT_RECEIVE_574 = Ed574,
		Config = Time,
	}
}
