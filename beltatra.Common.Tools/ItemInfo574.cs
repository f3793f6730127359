/*
 * Holds one participant record: UIS, name, validity dates, two flags and a comma-separated SWIFT
 * BIC list kept as a single string. A record can be built from a '#'-separated line, from customer
 * info or from sender info. ToString writes the same seven-field line back. Merge and AddSwiftBics
 * extend the BIC list without repeating BICs already held.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using syvelio.Ufebs;

namespace beltatra.Common.Tools
	{
	public class ItemInfo574
		{
		private const string        FieldsSeparatorString = "#";
		private static readonly char[] FieldsSeparator = { FieldsSeparatorString[ 0 ] };
		private static readonly char[] SwiftBicSeparator = { ',' };

		private string              _swiftBics;
		private readonly string     _beginDate;
		private readonly string     _endDate;


		/// <summary>
		/// AsEnumerable returns the array itself, and string[] implements
		/// IReadOnlyCollection&lt;string&gt;, so the cast succeeds.
		/// </summary>
		private static readonly IReadOnlyCollection<string> _emptySwiftBics = new string[]  {}.AsEnumerable() as IReadOnlyCollection<string>;

		public IReadOnlyCollection<string> SwiftBicCollection
			{
			get
				{	
				return HasNoSwiftBics
						? _emptySwiftBics
						: _swiftBics.Split( SwiftBicSeparator, System.StringSplitOptions.RemoveEmptyEntries ).AsEnumerable() as IReadOnlyCollection<string>;
				}
			}
 
		public string SWIFTBIC => _swiftBics ?? string.Empty;

		public bool HasNoSwiftBics => string.IsNullOrEmpty( _swiftBics );

		public string FirstSwiftBicOrDefault
			{
			get
				{
				if( HasNoSwiftBics )
					return string.Empty;

				// For "AAA,BBB" this returns "AAA"; a list with no comma is returned whole.
				var sepIndex = _swiftBics.IndexOf( SwiftBicSeparator[ 0 ] );
				return sepIndex == -1
						? _swiftBics
						: _swiftBics.Substring( 0, sepIndex );
				}
			}

		public string UIS  { get; private set; }
		public string Name { get; private set; }

		internal bool Enabled501 { get; set; }
		internal bool Enabled503 { get; set; }

		internal ItemInfo574( string data )
			{
			// Fewer than five fields leaves every field unset; five or six leave both flags false;
			// from seven on, only "1" counts as true.
			var str = data.Split( FieldsSeparator );
			if( str.Length >= 5 )
				{
				UIS        = str[ 0 ];
				SetSwiftBics( str[ 1 ] );
				_beginDate = str[ 2 ];
				_endDate   = str[ 3 ];
				Name       = str[ 4 ];
				if( str.Length >= 7 )
					{
					Enabled501 = ( str[ 5 ] == "1" );
					Enabled503 = ( str[ 6 ] == "1" );
					}
				}
			}

		internal ItemInfo574( SyvelioCustomerInfo cci )
			{
			UIS  = cci.UIS;
			SetSwiftBics( cci.SWIFTBIC );
			Name = cci.Name;
			cci.GetFlags( out var flagE501, out var flagE503 );
			Enabled501 = flagE501;
			Enabled503 = flagE503;
			}

		internal ItemInfo574( SyvelioSenderInfo csi )
			{
			UIS = csi.UIS;
			SetSwiftBics( csi.SWIFTBIC );
			}

		public override string ToString()
			{
			// Always seven fields; null dates or name are written as empty, so records built from
			// info objects still produce a full line.
			return string.Join( FieldsSeparatorString, UIS, SWIFTBIC, _beginDate, _endDate, Name, Enabled501 ? "1" : "0", Enabled503 ? "1" : "0" );
			}

		internal void Merge( ItemInfo574 anotherItem )
			{
			SetSwiftBics( anotherItem._swiftBics );
			// Flags combine by OR, so a flag once set is never cleared by a merge.
			Enabled501 |= anotherItem.Enabled501;
			Enabled503 |= anotherItem.Enabled503;
			}

		private void SetSwiftBics( string swiftBics )
			{
			// Empty input leaves the list alone; when the current list is empty the new string is
			// taken as is, without removing duplicates inside it.
			if( string.IsNullOrEmpty( swiftBics ) )
				return;

			if( string.IsNullOrEmpty( _swiftBics ) )
				{
				_swiftBics = swiftBics;	
				return;
				}

			MergeSwiftBics( swiftBics );
			}

		internal int AddSwiftBics( string swiftBics )
			{
			var added = 0;
			
			if( string.IsNullOrEmpty( swiftBics ) )
				return added;

			if( string.IsNullOrEmpty( _swiftBics ) )
				{
				_swiftBics = swiftBics;
				// Counts one per comma-separated part: for "A,B,C" the search hits commas at 1 and
				// 3, then -1, so added ends at 3.
				var sepIndex = 0;
				while( sepIndex != -1 )
					{
					++added;
					sepIndex = swiftBics.IndexOf( SwiftBicSeparator[ 0 ], sepIndex + 1);
					}
				return added;
				}

			return MergeSwiftBics( swiftBics );
			}

		private int MergeSwiftBics( string swiftBics )
			{
			var added = 0;

			var anotherSwiftBics = swiftBics.Split( SwiftBicSeparator, System.StringSplitOptions.RemoveEmptyEntries );

			var joinedBics = new StringBuilder(_swiftBics);
			// Seeded with the current BICs so both already-held and repeated incoming ones are
			// skipped: current "A,B" plus "B,C,C" gives "A,B,C" and returns 1.
			var knownBics = new HashSet<string>( _swiftBics.Split( SwiftBicSeparator, System.StringSplitOptions.RemoveEmptyEntries ) );
			foreach( var anotherSwiftBic in anotherSwiftBics )
				{
				// Compares whole BICs, so each distinct BIC is appended once.
				if( knownBics.Add( anotherSwiftBic ) )
					{
					joinedBics.Append( SwiftBicSeparator[ 0 ] ).Append( anotherSwiftBic );
					++added;
					}
				}

			_swiftBics = joinedBics.ToString();
			return added;
			}
		}
	}
