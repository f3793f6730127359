namespace beltatra.Cfg.EnumTypes
{
	/// <summary>
	/// Формат регистрационного идентификатора
	/// </summary>
	public enum IDType
	{
		/// <summary>
		/// Guid is member zero, the default.
		/// </summary>
		Guid,
		EDRefID,
		OnByEdRefID = EDRefID,
	}
}
