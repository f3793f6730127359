/*
 * Maps each SWIFT BIC to its record; Add files one record under every BIC in its list.
 */
namespace beltatra.Common.Tools
	{
	using System;
	using System.Collections.Generic;
	using System.Runtime.Serialization;

	[Serializable]
	public class ItemList574BySwift : Dictionary<string, ItemInfo574>
		{
		internal ItemList574BySwift() { }
		protected ItemList574BySwift( SerializationInfo info, StreamingContext context )
			: base( info, context ) {	}

		internal void Add( ItemInfo574 itemInfo )
			{
			foreach( var swiftBic in itemInfo.SwiftBicCollection )
				{
				// Removing first lets a later record take over a BIC instead of Dictionary.Add
				// throwing on the duplicate key.
				if( ContainsKey( swiftBic ) )
					Remove( swiftBic );
				Add( swiftBic, itemInfo );
				}
			}
		}
	}
