/*
 * ISwiftBicCollection backed by a List, so items with the same UIS are kept side by side.
 */
using syvelio.Ufebs;
using System.Collections.Generic;

namespace beltatra.Common.Tools
{
	internal class SwiftBicList : List<ItemInfo574>, ISwiftBicCollection
	{
		public new IEnumerator<ItemInfo574> GetEnumerator()
		{
			return (IEnumerator<ItemInfo574>)base.GetEnumerator();
		}
	}
}
