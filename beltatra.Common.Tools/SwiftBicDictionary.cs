/*
 * UIS-keyed ItemInfo574 store for the parts that combine entries by UIS.
 */
using System;
using System.Collections.Generic;
using syvelio.Ufebs;

namespace beltatra.Common.Tools
{
	[Serializable]
	internal class SwiftBicDictionary : Dictionary<string, ItemInfo574>, ISwiftBicCollection
	{
		public SwiftBicDictionary()
			: base()
		{ }
		protected SwiftBicDictionary(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		public void Add(ItemInfo574 record)
		{
			// A record whose UIS is already present replaces the old one instead of throwing.
			this[record.UIS] = record;
		}

		/// <summary>
		/// foreach over this type yields the stored items, not key-value pairs.
		/// </summary>
		public new IEnumerator<ItemInfo574> GetEnumerator()
		{
			return this.Values.GetEnumerator();
		}
	}
}
