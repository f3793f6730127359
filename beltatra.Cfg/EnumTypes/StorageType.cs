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

		/// <summary>
		/// Other spellings of the members above in 001, 002, 006, 012 and 015.
		/// </summary>
		File = FileStorage,
		Files = FileStorage,
		FilePerTable = FileStorage,
		Directory = SubDirStorage,
		SQL = SqlStorage,
		MySql = SqlStorage,
		Oracle = OracleStorage,

		/// <summary>
		/// Names with no counterpart above, which the code tells apart: a storage description whose
		/// type is not "file" (006), a type not yet set (015) and the encrypted user files (002).
		/// </summary>
		Undefined = -1,
		Encrypted = 4,
		DBMS = 5,
	}
}
