namespace beltatra.Cfg.EnumTypes
{
	/// <summary>
	/// Режим работы
	/// </summary>
	public enum ConfigStage
	{
		/// <summary>
		/// Install is 0 and is the default for an unset field.
		/// </summary>
		Install = 0, // Конфигурация установки
		Initial = 1, // Стартовая конфигурация
		Config = 2, // Конфигурация
		Initialized = Config, // 001 AdminForm: the administrator has configured the workstation
	}
}
