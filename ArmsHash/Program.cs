using System;
using System.IO;
using obveza.Sign;
using beltatra.Cfg;

namespace beltatra.ArmsHash
{
	/// <summary>
	/// Writes ROOT/Bin/arms.hash: every file installed in the folders that the software check
	/// (SoftwareCheck) compares, with its hash, sealed with the configuration's own hash, the same
	/// file that the schema loading (XsdSchemaCollection) takes the schema names from.
	/// Usage: mono ArmsHash.exe ROOT
	/// </summary>
	public static class Program
	{
		private const string HASH_FILENAME = "arms.hash";

		public static int Main(string[] args)
		{
			if (args.Length != 1)
			{
				Console.Error.WriteLine("usage: ArmsHash.exe ROOT");
				return 2;
			}
			var root = Path.GetFullPath(args[0]);
			var hashFile = Path.Combine(root, HashMap.Bin, HASH_FILENAME);
			var hashes = new obveza.Tools.HashMap(hashFile, HASH_FILENAME, new SignaturaHashCalculator());
			foreach (var folder in new[] { HashMap.Bin, HashMap.Hlp, HashMap.Xsd, HashMap.XsdEd, HashMap.XsdIso, HashMap.XsdTslc })
			{
				var directory = Path.Combine(root, folder.Replace('\\', Path.DirectorySeparatorChar));
				if (!Directory.Exists(directory))
					continue;
				foreach (var file in Directory.GetFiles(directory))
				{
					var name = Path.GetFileName(file);
					if (name != HASH_FILENAME)
						hashes[folder + "\\" + name] = HashProxy.HashFile(file);
				}
			}
			hashes.Save();
			Console.WriteLine(hashFile);
			return 0;
		}
	}
}
