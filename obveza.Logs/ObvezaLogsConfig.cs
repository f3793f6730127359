namespace obveza.Logs
{
	/// <summary>
	/// Конфигурация obvezaLogs.dll
	/// </summary>
	public class ObvezaLogsConfig
	{
		#region Properties

		/// <summary>
		/// Использовать журнал Windows для вывода записей.
		/// </summary>
		public bool UseEventLog { get; set; }

		/// <summary>
		/// Использовать Syslog для вывода записей.
		/// </summary>
		public bool UseSysLog { get; set; }

		/// <summary>
		/// Адрес сервера Syslog.
		/// </summary>
		public string SysLogHost { get; set; }

		/// <summary>
		/// Порт сервера Syslog.
		/// </summary>
		public string SysLogPort { get; set; }

		/// <summary>
		/// Используемый протокол взаимодействия с сервером Syslog.
		/// </summary>
		public string SysLogProtocol { get; set; }

		/// <summary>
		/// Использовать почту для вывода записей.
		/// </summary>
		public bool UseMail { get; set; }

		/// <summary>
		/// Почтовый адрес, на который будут высланы записи.
		/// </summary>
		public string MailAddress { get; set; }

		/// <summary>
		/// Value of "source" tag in syslog event.
		/// </summary>
		public string SysLogSource { get; set; }

		/// <summary>
		/// Value of structured data id prefix.
		/// </summary>
		public string SysLogSdIdPrefix { get; set; }
		#endregion
	}
}
