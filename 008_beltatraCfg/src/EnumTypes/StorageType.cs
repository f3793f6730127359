namespace beltatra.Cfg.EnumTypes
{
	/// <summary>
	/// Тип хранилища
	/// </summary>
	public enum StorageType
	{
		/// <summary>
		/// FileStorage is 0 and is also what SetDefaults picks.
		/// </summary>
		FileStorage = 0,
		SubDirStorage = 1,
		SqlStorage = 2,
		OracleStorage = 3,
	}
}
