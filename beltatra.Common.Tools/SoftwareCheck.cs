/*
 * Verifies installed files against a stored hash list. For each folder, the names listed under its
 * relative key are hashed from the real directory and compared. Check(bool) throws on the first
 * missing, unlisted or damaged file. Check(PrintDelegate) reports every file and keeps going; it
 * first stores its callback in a static field, which CheckHash1 then reads. It covers the full
 * check's folders except Hlp.
 */
using System.IO;
using obveza.Sign;
using obveza.Tools;
using obveza.Tools.Extensions;
using beltatra.Cfg;
using beltatra.Cfg.Helpers;
using beltatra.Common.Tools.Properties;
using HashMap = beltatra.Cfg.HashMap;

namespace beltatra.Common.Tools
	{
	public static class SoftwareCheck
		{
		public delegate void PrintDelegate( string fileName, string result );

		private static PrintDelegate printDelegate;

		public static void Check( bool bBinOnly )
			{
			var hm = HashMap.LoadHashes();
			CheckHash( Directories.Common.Bin, hm, "Bin" );

			// Passing true limits the check to Bin.
			if( !bBinOnly )
				{
				CheckHash( Directories.Common.Hlp, hm, "Hlp" );

				CheckHash( Directories.Common.Xsd, hm, "Xsd" );

				CheckHash( Path.Combine( Directories.Common.Xsd, "ed" ), hm, "Xsd\\ed" );

				var isoDir = Path.Combine( Directories.Common.Xsd, "iso20022" );
				CheckHash( isoDir, hm, "Xsd\\iso20022" );
				CheckHash( Path.Combine( isoDir, "tslc" ), hm, "Xsd\\iso20022\\tslc" );
				}
			}

		public static void Check( PrintDelegate pPrintDelegate )
			{
			printDelegate = pPrintDelegate;
			var hm = HashMap.LoadHashes();

			CheckHash1( Directories.Common.Bin, hm, "Bin" );
			CheckHash1( Directories.Common.Xsd, hm, "Xsd" );
			CheckHash1( Path.Combine( Directories.Common.Xsd, "ed" ), hm, "Xsd\\ed" );
			var isoDir = Path.Combine( Directories.Common.Xsd, "iso20022" );
			CheckHash1( isoDir, hm, "Xsd\\iso20022" );
			CheckHash1( Path.Combine( isoDir, "tslc" ), hm, "Xsd\\iso20022\\tslc" );
			}

		private static void CheckHash( string dir, HashMap hm, string path )
			{
			var names = hm.GetNames( path );

			// Only listed names are checked: other files in the folder are never looked at, and a
			// folder with no entries passes.
			if( names == null || names.Length == 0 )
				return;

			foreach( var name in names )
				{
				var filename = Path.Combine( dir, name );
				if( !File.Exists( filename ) )
					throw new ObvezaApplicationException( string.Format( Resource.beltatraCommFileIsMissingException, name ) );

				var hdata = HashProxy.HashFile( filename );
				// The hash is looked up by the relative key (e.g. "Xsd\\ed" plus the name), while
				// the file is read from the real directory.
				var hash  = hm[ Path.Combine( path, name ) ];
				if( hash == null )
					throw new ObvezaApplicationException( string.Format( Resource.beltatraCommFileIsUndefinedException, name ) );

				if( !Comparator.CompareHash( hdata, hash ) )
					throw new ObvezaApplicationException( string.Format( Resource.beltatraCommFileIsDamagedException, name ) );
				}
			}

		private static void CheckHash1( string dir, HashMap hm, string path )
			{
			// Reached only through Check(PrintDelegate) in the shown code; a null callback passed
			// there fails here.
			if( printDelegate == null )
				throw new ObvezaApplicationException( Resource.beltatraCommPrintDelegateNotDefinedException );

			var names = hm.GetNames( path );

			if( names == null || names.Length == 0 )
				return;

			foreach( var name in names )
				{
				var filename = Path.Combine( dir, name );
				if( !File.Exists( filename ) )
					{
					// A missing file is reported with its full path; other results use the bare
					// name.
					printDelegate( filename, Resource.beltatraCommLogEtlDescFileNotFound );
					continue;
					}

				var hdata = HashProxy.HashFile( filename );
				var hash  = hm[ Path.Combine( path, name ) ];
				if( hash == null )
					{
					printDelegate( name, Resource.beltatraCommLogEtlDescRecordNotFound );
					continue;
					}

				if( Comparator.CompareHash( hdata, hash ) )
					printDelegate( name, "" );
				else
					printDelegate( name, Resource.beltatraCommLogEtlDescFileDamaged );
				}
			}
		}
	}
