using System.Collections.Generic;

namespace beltatra.Common.Tools
{
	/// <summary>
	/// The items of one part of the SWIFT participant directory, as a list or keyed by UIS.
	/// </summary>
	internal interface ISwiftBicCollection : IEnumerable<ItemInfo574>
	{
		int Count { get; }

		void Add(ItemInfo574 record);

		void Clear();
	}
}
