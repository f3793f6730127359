namespace obveza.Logs
{
	/// <summary>
	/// Состояние проверки хэша логов.
	/// </summary>
	public static class LogHash
	{
		/// <summary>
		/// Состояние проверки хэша логов.
		/// </summary>
		public static bool IsMELNEMEXRecoveryState { get; set; }
	}
}
