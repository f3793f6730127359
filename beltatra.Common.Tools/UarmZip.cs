/*
 * Packs local files into a zip archive through System.IO.Packaging, one compressed part per file.
 * The constructor opens the archive and holds it in pkg. WriteFile checks that the source file can
 * be opened exclusively before adding it as a part. Dispose closes the package once.
 */
using beltatra.Common.Tools.Properties;
using obveza.Logs;
using obveza.Tools;
using System;
using System.IO;
using System.IO.Compression;
using System.IO.Packaging;

namespace beltatra.Common.Tools
{
	/*
	 * Class for transport layer i/o archive
	 */
	public sealed class UarmZip : IDisposable
	{
		private Package pkg = null;
		private bool disposed = false;


		/*
		 * Either create a new zip or open existing
		 */
		public UarmZip( string filename)
		{
			if( pkg != null)
			{
				throw new ObvezaApplicationException( Resource.beltatraCommArchiveAlreadyOpenException);
			}
			// Package.Open with only a path opens the archive, or creates it if it does not exist.
			pkg = Package.Open(filename);
		}

		public void Dispose()
		{
			// The flag makes a second Dispose do nothing.
			if ( disposed == false)
			{
				Close();
				disposed = true;
			}
		}

		private void Close()
		{
			if( pkg != null)
			{
				pkg.Close();
			}
			pkg = null;
		}

		public void WriteFile( string filename, string keyID, string relativepath)
		{
			if (pkg == null)
			{
				throw new ObvezaApplicationException( Resource.beltatraCommFileIsNotOpenException);
			}

			byte[] buf = new byte[1024*1024];
			// A missing source file is skipped silently, so no part is added and nothing is
			// logged.
			if( File.Exists( filename) == false)
			{
				return;
			}

			// Если файл занят другими, то не упаковываем!!!
			try
			{
				// FileShare.None fails if any other handle is open on the file; the text of that
				// exception is added to the thrown message.
				FileStream fs = new FileStream( filename, FileMode.Open,
					FileAccess.ReadWrite, FileShare.None);
				fs.Close();
			}
			catch( Exception e)
			{
				throw new ObvezaApplicationException(
					string.Format( Resource.beltatraCommFileIsUnaviableException, filename) + "\n" + e);
			}


			// The part name is relativepath/keyID_name. For example, "in", "K1" and "C:\a\doc.xml"
			// give "in/K1_doc.xml", which is escaped before it becomes a relative URI.
			Uri uri = new Uri( Uri.EscapeUriString( relativepath+"/"+keyID + "_" + Path.GetFileName( filename)), UriKind.Relative);
			ZipPackagePart prt = ( ZipPackagePart)pkg.CreatePart( uri, "application/octet-stream", CompressionOption.Normal);

			using( FileStream fis = File.OpenRead(filename))
			{
				using( Stream fos = prt.GetStream())
				{
					// Copies in 1 MB chunks until the read position reaches the file length.
					while( fis.Position != fis.Length)
					{
						int l = fis.Read( buf, 0, buf.Length);
						fos.Write( buf, 0, l);
					}
				}
			}

			ObvezaLog.PrintLogRecovery( Resource.beltatraCommLogFileAddedToArchive, filename);
		}
	}
}
