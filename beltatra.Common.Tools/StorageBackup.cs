/*
 * Backs up, clears and restores a document storage. A backup writes each key as key.content and
 * key.attributes into a fresh Tmp\backup folder, adds backup.description and zips the folder, then
 * deletes it. A restore unpacks into Tmp\restore after an entry-count and size check that may ask
 * the user. It then inserts each content file with its attributes between BeginUpdate and
 * EndUpdate. Attributes travel as flat Windows-1251 XML.
 */
using beltatra.Stg;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using obveza.Common.Ui.Forms;
using obveza.Logs;
using obveza.Tools;
using obveza.Tools.Package;
using beltatra.Cfg.Helpers;
using System.Windows.Forms;
using beltatra.Common.Tools.Properties;

namespace beltatra.Common.Tools
	{
	public static class StorageBackup
		{
		private const string DESCRIPTION_FILENAME = "backup.description";

		private const int  MAX_ENTRY_COUNT = 500000;
		/// <summary>
		/// 20480 * 1024 fits in int, then * 1024L promotes to long: 21,474,836,480 bytes (20 GiB);
		/// MAX_TOTAL_SIZE / MEGABYTE gives 20480 for the message.
		/// </summary>
		private const long MAX_TOTAL_SIZE  = 20480 * 1024 * 1024L;
		private const long MEGABYTE        = 1024 * 1024;

		public static void BackupStorage( IStorageForGui storage, string pathToFile )
			{
			var keys = storage.Find( null );
			// With no keys nothing is written, and an existing file at pathToFile is left
			// untouched.
			if( keys.Length == 0 )
				return;
			
			BackupStorage( storage, pathToFile, keys );
			}

		public static int BackupStorage( IStorageForGui Storage, string PathToFile, FilterAttributes dateFilter )
			{
			var Keys = Storage.Find( new FilterAttributes( dateFilter ) );
			if( Keys.Length == 0 )
				return 0;

			return BackupStorage( Storage, PathToFile, Keys );
			}

		public static int BackupStorage( IStorageForGui Storage, string PathToFile, string[] Keys )
			{
			if( Storage == null )
				throw new ArgumentNullException( nameof( Storage ) );
			if( PathToFile == null || PathToFile == "" )
				throw new ArgumentNullException( nameof( PathToFile ) );
			if( Keys == null || Keys.Length == 0 )
				throw new ArgumentNullException( nameof( Keys ) );

			var tmpPath = Path.Combine( Directories.Common.Tmp, "backup" );

			// The folder is emptied first because AddFilesToArc zips every *.content it finds, so
			// leftovers from an earlier run would enter the archive.
			if( Directory.Exists( tmpPath ) )
				Directory.Delete( tmpPath, true );

			Directory.CreateDirectory( tmpPath );
			StorageAttributes attributes;
			byte[]            content;

			foreach( var key in Keys )
				{
				attributes = null;
				// Missing or empty content is replaced by fixed text, so every key still gets a
				// .content entry and counts in the returned total.
				if( !Storage.Select( key, out content, out attributes ) || content.Length == 0 )
					{
					content = Encoding.GetEncoding( 1251 ).GetBytes( "BackupStorage. DATA not found" );
					}

				// Keys become file names, so each key must be a valid file name.
				var contentPath    = Path.Combine( tmpPath, key + ".content" );
				var attributesPath = Path.Combine( tmpPath, key + ".attributes" );

				using( var fs = new FileStream( contentPath, FileMode.Create, FileAccess.Write, FileShare.None ) )
					{
					fs.Write( content, 0, content.Length );
					}

				using( var fs = new FileStream( attributesPath, FileMode.Create, FileAccess.Write, FileShare.None ) )
					{
					SerializeAttributes( fs, attributes );
					}
				}

			using( var sw = new StreamWriter( Path.Combine( tmpPath, DESCRIPTION_FILENAME ), false, Encoding.GetEncoding( 1251 ) ) )
				{
				sw.WriteLine( Storage.NickName );
				sw.WriteLine( Storage.Name );
				sw.WriteLine( DateTime.Now.ToString( "dd.MM.yyyy HH:mm:ss" ) );
				// The fourth line holds the key count, including keys written with placeholder
				// content.
				sw.WriteLine( Keys.Length );
				}

			AddFilesToArc( tmpPath, PathToFile );

			// Deleted only after the archive is written; if an earlier step throws, the folder
			// stays until the next run clears it.
			Directory.Delete( tmpPath, true );

			return Keys.Length;
			}

		public static void ClearStorage( IStorageForGui storage, string ACTION, DateTime theDate, int day )
			{
			ObvezaLog.PrintArgs( LogMsgTypes.Info, ACTION, Resource.clearOlderThanDateAction, storage.Name, theDate.Date.ToString( "dd-MM-yyyy" ) );

			// Always mode 1 (strictly older than theDate); day is only used in the report text.
			ClearStorage( storage, 1, theDate );

			ObvezaLog.PrintArgs( LogMsgTypes.Information, Resource.clearStorageAction, Resource.clearOlderThanDateReport, storage.Name, day );

			MsgBox.Show( string.Format( Resource.clearOlderThanDateReport, storage.Name, day ), "", MessageBoxButtons.OK, MessageBoxIcon.Information );
			}

		public static void ClearStorage( IStorageForGui Storage, int backupMode, DateTime dt )
			{
			// Year-first format makes ordinal string order match date order for the mode 1
			// comparison.
			var strDate = dt.ToString( "yyyy-MM-dd" );

			switch( backupMode )
				{
				// Mode 0 deletes documents whose EDDate equals the date, 1 deletes earlier ones, 2
				// empties the storage, any other value does nothing.
				case 0:
					var Keys = Storage.Find( new FilterAttributes( StorageAttribute.EDDate, strDate ) );

					foreach( var key in Keys )
						Storage.Delete( key );
					break;

				case 1:
					Keys = Storage.Find( null );

					foreach( var key in Keys )
						{
						StorageAttributes attributes;
						Storage.SelectAttributes( key, out attributes );
						// Records without attributes are kept.
						if( attributes != null && string.Compare( attributes.EDDate, strDate ) < 0 )
							Storage.Delete( key );
						}
					break;

				case 2:
					Storage.Clear();
					break;
				}
			}

		private static void AddFilesToArc( string strDir, string strArcFileName )
			{
			if( File.Exists( strArcFileName ) )
				File.Delete( strArcFileName );

			using( var zipRes = new ZipFile( strArcFileName ) )
				{
				zipRes.AddFile( Path.Combine( strDir, DESCRIPTION_FILENAME ) );

				string[] fileArray = Directory.GetFiles( strDir, "*.content" );

				for( int count = 0; count < fileArray.Length; count++ )
					{
					// Each .content is paired with the .attributes of the same base name; the
					// description entry goes in first.
					string attrFile = Path.Combine( strDir, Path.GetFileNameWithoutExtension( fileArray[ count ] ) ) + ".attributes";

					zipRes.AddFile( fileArray[ count ] );
					zipRes.AddFile( attrFile );
					}
				}
			}

		public static void RestoreStorage( IStorageForGui storage, string pathToFile, Func<string, string, MessageBoxButtons, MessageBoxIcon, DialogResult> showMessageBox )
			{
			if( storage == null )
				throw new ArgumentNullException( nameof( storage ) );

			if( string.IsNullOrEmpty( pathToFile ) )
				throw new ArgumentNullException( nameof( pathToFile ) );

			var tmpPath = Path.Combine( Directories.Common.Tmp, "restore" );
			if( Directory.Exists( tmpPath ) )
				Directory.Delete( tmpPath, true );
			Directory.CreateDirectory( tmpPath );

			// If the user declines the size check, nothing is extracted and the loop below inserts
			// nothing, though BeginUpdate and EndUpdate still run.
			ExtractFilesFromArc( pathToFile, tmpPath, showMessageBox );

			storage.BeginUpdate();

			var files = Directory.GetFiles( tmpPath, "*.content" );

			foreach( var file in files )
				{
				// Defaults come from the storage, and values from the .attributes file are
				// combined in with |=; without that file the defaults alone are used.
				var attributes     = storage.CreateAttributes();
				var edAttributes   = new StorageAttributes( attributes );
				var attributesPath = Path.Combine( tmpPath, Path.GetFileNameWithoutExtension( file ) + ".attributes" );
				if( File.Exists( attributesPath ) )
					using( var fs = new FileStream( attributesPath, FileMode.Open, FileAccess.Read, FileShare.Read ) )
						{
						DeserializeAttributes( fs, edAttributes );
						}

				attributes |= edAttributes;

				// Insert receives the path of the extracted content file, not its bytes.
				storage.Insert( file, attributes );
				}

			storage.EndUpdate();
			Directory.Delete( tmpPath, true );
			}

		private static bool CheckArchiveSafeDialog( int count, long totalLenght, Func<string, string, MessageBoxButtons, MessageBoxIcon, DialogResult> showMessageBox )
			{
			var    isSafe  = false;
			string message = string.Empty;
			// Entry count is checked before size, so when both are exceeded only the count message
			// is shown.
			if( count > MAX_ENTRY_COUNT )
				{
				message = string.Format( Resource.TooManyFiles, count, MAX_ENTRY_COUNT );
				}
			else if( totalLenght > MAX_TOTAL_SIZE )
				{
				message = string.Format( Resource.TooLargeFiles, MAX_TOTAL_SIZE / MEGABYTE );
				}
			else
				{
				isSafe = true;
				}

			// The dialog is shown only when a limit is exceeded; answering Yes lets extraction go
			// ahead.
			return isSafe || DialogResult.Yes == showMessageBox( message + " " + Resource.Continue, Resource.OpenArchive, MessageBoxButtons.YesNo, MessageBoxIcon.Warning );
			}

		private static void ExtractFilesFromArc( string archiveFileName, string targetPath, Func<string, string, MessageBoxButtons, MessageBoxIcon, DialogResult> showMessageBox )
			{
			using( var zip = new UnzipFile( archiveFileName, Directories.Root ) )
				{
				if(CheckArchiveSafeDialog( zip.EntryCount, zip.UnpackedLength, showMessageBox ))
					zip.GetFiles( targetPath );
				}
			}

		public static string GetBackupDescription( string archiveFileName )
			{
			// A stale copy is removed first so the existence check below reflects only this
			// archive.
			var filename = Path.Combine( Directories.Common.Tmp, DESCRIPTION_FILENAME );
			if( File.Exists( filename ) )
				File.Delete( filename );

			try
				{
				using( var zip = new UnzipFile( archiveFileName, Directories.Root ) )
					zip.GetFileByName( DESCRIPTION_FILENAME, Directories.Common.Tmp, false );
				}
			catch( FileNotFoundException ex ) when( ex.FileName.Equals( DESCRIPTION_FILENAME ) ) { return String.Empty; }

			if( !File.Exists( filename ) )
				return string.Empty;
			using( var sr = new StreamReader( filename, Encoding.GetEncoding( 1251 ) ) )
				{
				return sr.ReadToEnd();
				}
			}

		public static void SerializeAttributes( Stream s, StorageAttributes attributes )
			{
			var xWriter = new XmlTextWriter( s, Encoding.GetEncoding( 1251 ) );
			xWriter.WriteStartDocument();

			xWriter.WriteStartElement( "Attributes" );

			// Each attribute becomes a child of <Attributes> named by its descriptor's Name, with
			// the value as text.
			foreach( KeyValuePair<StorageAttribute, string> pair in attributes )
				{
				xWriter.WriteElementString( StorageAttributes.GetDescriptor( pair.Key ).Name, pair.Value );
				}

			xWriter.WriteEndElement();
			xWriter.WriteEndDocument();

			xWriter.Close();
			}

		public static void DeserializeAttributes( Stream s, StorageAttributes attributes )
			{
			var xReader = new XmlTextReader( s );
			// DTDs are rejected and no resolver is set, so an attributes file cannot make the
			// reader fetch external content.
			xReader.DtdProcessing = DtdProcessing.Prohibit;
			xReader.XmlResolver   = null;

			string nodeName = null;

			while( xReader.Read() )
				{
				switch( xReader.NodeType )
					{
					// The last element name is remembered and each text node is stored under it;
					// the root <Attributes> has no text of its own, so only child values reach
					// SetValue.
					case XmlNodeType.Element:
						nodeName = xReader.LocalName;
						break;
					case XmlNodeType.Text:
						attributes.SetValue( nodeName, xReader.Value );
						break;
					}
				}

			xReader.Close();
			}
		}
	}
