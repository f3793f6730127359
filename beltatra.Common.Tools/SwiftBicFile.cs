/*
 * Reads and writes one text file under the Spr directory: the header on the first line and one
 * item per following line. It records the file's write time at each read or write so IsActual can
 * tell whether the file changed since.
 */
using System;
using System.IO;
using syvelio.Ufebs;
using obveza.Logs;
using beltatra.Cfg.Helpers;
using beltatra.Common.Tools.Properties;

namespace beltatra.Common.Tools
{
	internal class SwiftBicFile
	{
		public DateTime? SavedIn { get; private set; }
		public string Name { get; private set; }

		public SwiftBicFile(string name)
		{
			Name = Path.Combine(Directories.Common.Spr, name);
			SavedIn = null;
		}

		public void save(Header574 header, ISwiftBicCollection records)
		{
			using (var sw = new StreamWriter(Name))
			{
				// headerInfo
				sw.WriteLine(header.ToString());

				// _items
				foreach (var item in records)
					sw.WriteLine(item.ToString());
			}

			SavedIn = File.GetLastWriteTime(Name);
		}

		public Header574 Load(ISwiftBicCollection records)
		{
			var _result = default(Header574);

			if (File.Exists(Name))
			{
				using (var sr = new StreamReader(Name))
				{
					string _nsi;
					if ((_nsi = sr.ReadLine()) != null) // header
						if (!String.IsNullOrEmpty(_nsi))
							_result = new Header574(_nsi);

					// Every remaining line, empty ones included, becomes an item.
					while ((_nsi = sr.ReadLine()) != null)
						records.Add(new ItemInfo574(_nsi));
				}

				SavedIn = File.GetLastWriteTime(Name);
			}
			else
			{
				ObvezaLog.PrintFileName(LogMsgTypes.Warning, Resource.beltatraCommLogControlCaption, Name, Resource.beltatraCommLogSWIFTFileNotFound, Name);
				SavedIn = null;
			}

			return _result;
		}

		public bool IsActual()
		{
			// If the file exists, it is actual only when a time was recorded and equals the
			// current write time. If the file is missing, it is actual only when nothing was
			// recorded, as after loading a missing file.
			var _savedIn = SavedIn;

			if (File.Exists(Name))
			{
				var _modified = File.GetLastWriteTime(Name);
				return (!_savedIn.HasValue)
					? false
					: (!_savedIn.HasValue)
						? true
						: _savedIn.GetValueOrDefault() == _modified;
			}

			return !_savedIn.HasValue;
		}
	}
}
