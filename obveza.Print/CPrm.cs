/*
 * Static print settings shared across the code: file names, temp directory and a fragment flag.
 */
namespace obveza.Print
{
	public static class CPrm
	{
		public static bool 	SelectFragment { get; set; } = false;
		internal static string 	TmpDir { get; set; }

		public static string SrcFileName { get; set;}
		public static string DatFileName { get; set;}
		public static string TagFileName { get; set;}
		public static string PrvFileName { get; set;}
			
		/// <summary>
		/// CReportPrm.init copies this default margin into all four margins.
		/// </summary>
		public static int 	MinOffset { get; set; } = 5;
	}
}
