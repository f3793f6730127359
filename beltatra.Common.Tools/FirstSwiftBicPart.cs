/*
 * Keeps the part stored in swift.nsi.1 as a list that each ED574 replaces wholesale, and merges it
 * by UIS into a shared dictionary.
 */
using System.Collections.Generic;
using syvelio.Ufebs;

namespace beltatra.Common.Tools
{
	internal class FirstSwiftBicPart : ASwiftBicPart
	{
		private const string FILENAME = "swift.nsi.1";

		public FirstSwiftBicPart()
			: base(FILENAME, new SwiftBicList())
		{
		}

		protected override int ProcessSyvelioCustomerInfo(List<SyvelioCustomerInfo> customer_info_list)
		{
			_items.Clear();
			foreach (var cci in customer_info_list)
				_items.Add(new ItemInfo574(cci));

			return _items.Count;
		}

		public override void AddPartTo(Dictionary<string, ItemInfo574> commonCollection)
		{
			// List items sharing a UIS become one entry: the first is stored and later ones are
			// merged into it.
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
