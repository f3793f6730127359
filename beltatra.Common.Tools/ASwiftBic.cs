/*
 * Keeps participant records in two lookups: one keyed by UIS, and one keyed by each SWIFT BIC a
 * record lists. Subclasses fill both lookups in load(), which Init calls. They refresh the lookups
 * in checkActual, which find and findUIS call before every lookup. Header574 carries a timestamp
 * and an optional EDRefID, and converts them to and from a '#'-separated line.
 */
namespace beltatra.Common.Tools
	{
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using syvelio.Ufebs;

	public abstract class ASwiftBic
		{
		/// <summary>
		/// Both BIC counts count BIC keys, not records: a record listing three BICs adds three here
		/// and one to itemCountUIS.
		/// </summary>
		public int itemCount     => _swiftBicIndex.Count;
		public int itemCountSWIFT=> _swiftBicIndex.Count;
		public int itemCountUIS => _items.Count;

		public Dictionary<string, ItemInfo574> itemsSWIFT => _swiftBicIndex;
		public Dictionary<string, ItemInfo574> itemsUIS => _items;

		public abstract 	Header574 headerInfo { get;  }

		protected ASwiftBic()
			{
			
			}
		public bool Init()
			{
			return load();
			}

		protected readonly object _swiftBicLock = new object();

		protected readonly Dictionary<string, ItemInfo574> _items     = new Dictionary<string, ItemInfo574>();
		protected readonly ItemList574BySwift              _swiftBicIndex = new ItemList574BySwift();

		protected abstract bool load();

		public abstract bool checkActual();


		// =============================================================

		public ItemInfo574 find( string pSWIFTBIC )
			{
			// The bool returned by checkActual is ignored, so the lookup goes ahead on whatever
			// the dictionaries hold; an unknown key yields null.
			checkActual();
			return _swiftBicIndex.TryGetValue( pSWIFTBIC, out var itemInfo )
				       ? itemInfo
				       : null;
			}

		public  ItemInfo574 findUIS( string uis )
			{
			checkActual();
			return _items.TryGetValue( uis, out var itemInfo )
				       ? itemInfo
				       : null;
			}
		
		public abstract int ProcessEd574( ED574 ed574 );
		}

	public readonly struct Header574
		{
		public readonly System.DateTime DateTime;
		public readonly obveza.Ufebs.EDRefID RefID ;
		public Header574(string str)
			{
			DateTime = System.DateTime.Now;
			RefID = null;
			var culture   = new System.Globalization.CultureInfo( "ru-RU" );



			// Expected form is "dd.MM.yyyy HH:mm:ss#author#date#no"; with fewer than four fields
			// or a first field of "-" RefID stays null and DateTime stays at now, so the "-#0#0#0"
			// written by ToString for a null RefID reads back as no reference.
			var strings = str.Split("#".ToCharArray());
			if( strings.Length >= 4 )
				{
				if( strings[ 0 ] != "-" )
					{
					RefID       = new obveza.Ufebs.EDRefID();
					DateTime    = System.Convert.ToDateTime( strings[ 0 ], culture );
					RefID.EDAuthor = strings[ 1 ];
					RefID.EDDate   = strings[ 2 ];
					RefID.EDNo     = strings[ 3 ];
					}
				}
			}

		public Header574(obveza.Ufebs.EDRefID ed_refid)
			{
			DateTime = System.DateTime.Now;
			RefID    = ed_refid;

			}

		public override string ToString()
			{
			return RefID != null
					? DateTime.ToString( "dd.MM.yyyy HH:mm:ss" ) + "#" + RefID.EDAuthor + "#" + RefID.EDDate + "#" +
					  RefID.EDNo
					: "-#0#0#0";
			}
		}
	}
