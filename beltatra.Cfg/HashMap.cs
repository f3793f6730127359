/*
 * Loads the hash map stored as "arms.hash", hashing with SignaturaHashCalculator. The constants
 * give folder names, with the Xsd subfolders joined by backslashes.
 */
using obveza.Tools;
using beltatra.Cfg.ConfigReaders;

namespace beltatra.Cfg
{
	/// <summary>
	///     Speichert Hashes zu Dateien
	/// </summary>
	public class HashMap : obveza.Tools.HashMap
	{
		public const string Bin = nameof(Bin);
		public const string Hlp = nameof(Hlp);
		public const string Xsd = nameof(Xsd);
		public const string XsdEd = Xsd + "\\ed";
		public const string XsdIso = Xsd + "\\iso20022";
		public const string XsdTslc = XsdIso + "\\tslc";

		private static readonly AHashCalculator _hashCalculator = new SignaturaHashCalculator();

		private HashMap() : base("arms.hash", _hashCalculator)
		{
		}

		/// <summary>
		/// The private constructor makes this the only way to get an instance, and the instance is
		/// always already loaded.
		/// </summary>
		public static HashMap LoadHashes()
		{
			var hm = new HashMap();
			hm.Load();
			return hm;
		}
	}
}
