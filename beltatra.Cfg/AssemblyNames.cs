/*
 * Holds the short assembly names of the application's modules as string constants, one per module.
 */
namespace beltatra.Cfg
{
	public static class AssemblyNames
	{
		public const string ADMIN_ASSEMBLY_NAME = "Admin";
		public const string MELNEMEX_ASSEMBLY_NAME = "Melnemex";
		public const string CORE_ASSEMBLY_NAME = "Core";
		public const string GATE_ASSEMBLY_NAME = "Gate";
		public const string GATE_SAX_ASSEMBLY_NAME = "Gate.SAX";
		public const string OPER_ASSEMBLY_NAME = "Oper";
		public const string STG_FILE_ASSEMBLY_NAME = "StgFile";
	}
}
