/*
 * Keeps the part stored in swift.nsi.2 as a UIS-keyed dictionary that each ED574 extends rather
 * than replaces, and merges it into a shared dictionary.
 */
using syvelio.Ufebs;
using System;
using System.Collections.Generic;

namespace beltatra.Common.Tools
{
	internal class OtherSwiftBicParts : ASwiftBicPart
	{
		private const string FILENAME = "swift.nsi.2";

		public OtherSwiftBicParts()
			: base(FILENAME, new SwiftBicDictionary())
		{
		}

		protected override int ProcessSyvelioCustomerInfo(List<SyvelioCustomerInfo> customer_info_list)
		{
			// раскладываем УИС в алфавитном порядке для более предсказуемой истории загрузки версий
			customer_info_list.Sort(_itemComparison);

			var itemCount = 0;

			foreach (var cci in customer_info_list)
			{
				ItemInfo574 _info;
				// The cast holds because the constructor passes a SwiftBicDictionary. Earlier
				// entries stay: the count gains 1 per new UIS plus what AddSwiftBics returns, and
				// the 501/503 flags can only be switched on.
				if (!((SwiftBicDictionary)_items).TryGetValue(cci.UIS, out _info))
				{
					_items.Add(new ItemInfo574(cci));
					itemCount++;
				}
				else
				{
					itemCount += _info.AddSwiftBics(cci.SWIFTBIC);

					bool enabled501, enabled503;
					cci.GetFlags(out enabled501, out enabled503);

					_info.Enabled501 |= enabled501;
					_info.Enabled503 |= enabled503;
				}
			}

			return itemCount;
		}

		private static readonly Comparison<SyvelioCustomerInfo> _itemComparison = (x, y) =>
		{
			var _compareUIS = String.Compare(x.UIS, y.UIS);

			if (_compareUIS != 0)
				return _compareUIS;

			// Within one UIS, an empty or null SWIFTBIC sorts first, e.g. (U, null) before (U, X).
			// A new UIS's item is therefore built from its entry without a BIC when there is one.
			if (String.IsNullOrEmpty(x.SWIFTBIC))
			{
				if (!String.IsNullOrEmpty(y.SWIFTBIC))
					return -1;
				else
					return 0;
			}

			if (String.IsNullOrEmpty(y.SWIFTBIC))
				return 1;

			return String.Compare(x.SWIFTBIC, y.SWIFTBIC);
		};

		public override void AddPartTo(Dictionary<string, ItemInfo574> commonCollection)
		{
			foreach (var item in _items)
			{
				ItemInfo574 _info;
				if (commonCollection.TryGetValue(item.UIS, out _info))
					_info.Merge(item);
				else
					commonCollection[item.UIS] = item;
			}
		}
	}
}
