/*
 * Base for one stored piece of the SWIFT BIC directory. It pairs an item collection with a
 * SwiftBicFile and loads both from disk. On each ED574 it rebuilds the header, lets the subclass
 * fold the customer entries into the collection, then writes the header and items back. isActual
 * tells whether the file still matches what this part last read or wrote.
 */
using System.Collections.Generic;
using syvelio.Ufebs;
using obveza.Logs;
using obveza.Ufebs;
using beltatra.Common.Tools.Properties;

namespace beltatra.Common.Tools
{
	internal abstract class ASwiftBicPart
	{
		public Header574 Header { get; protected set; }

		protected readonly SwiftBicFile _file;
		protected readonly ISwiftBicCollection _items;

		protected ASwiftBicPart(string filename, ISwiftBicCollection items)
		{
			_file = new SwiftBicFile(filename);
			_items = items;
		}

		public int processEd574(ED574 ed574)
		{
			var _edrefid = new EDRefID
				{
					EDAuthor = ed574.EDAuthor,
					EDDate = ed574.EDDate,
					EDNo = ed574.EDNo
				};

			ObvezaLog.PrintArgs(LogMsgTypes.Info, Resource.beltatraCommLogControlCaption, Resource.beltatraCommLogSWIFTLoadingDetails,
				new object[]
				{
					ed574.EDAuthor,
					ed574.EDDate,
					ed574.EDNo,
					ed574.DictionMode
				});

			Header = new Header574(_edrefid);

			// The header is replaced before the subclass runs, so it already reflects this ED574
			// even if processing throws and nothing is saved.
			int itemCount = ProcessSyvelioCustomerInfo(ed574.SyvelioCustomerInfo);

			ObvezaLog.PrintArgs(LogMsgTypes.Success, Resource.beltatraCommLogControlCaption, Resource.beltatraCommLogSWIFTLoadedAmount, new object[] { itemCount });

			_file.save(Header, _items);

			return itemCount;
		}

		public void Clear()
		{
			_items.Clear();
			_file.save(Header, _items);
		}

		protected abstract int ProcessSyvelioCustomerInfo(List<SyvelioCustomerInfo> customer_info_list);
		public abstract void AddPartTo(Dictionary<string, ItemInfo574> commonCollection);

		public bool isActual()
		{
			return _file.IsActual();
		}

		public void load()
		{
			_items.Clear();
			// A missing file or an empty first line leaves the default Header574 here.
			Header = _file.Load(_items);
		}
	}
}
