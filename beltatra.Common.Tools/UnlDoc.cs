/*
 * Unwraps an incoming document stream, deserializes it into an ED and saves it in several forms.
 * Preparse must run first, because it sets docStream, ka and the ED objects that DocInfo and the
 * Save methods read. Save writes the document with its ZK cleared. SaveKA writes the unwrapped
 * bytes and puts ka into a ".ka.p7s" file beside them. SaveZK passes the stream through
 * SAX.transform and stores the first returned code in ".zk.p7s". CopyStream rewinds its source, so
 * every copy starts at offset 0.
 */
using System.IO;
using System.Collections.Generic;

using syvelio.Ufebs;
using syvelio.Ufebs.Serialization;

using obveza.Ufebs;

using beltatra.Common.Tools.Transformator;


namespace beltatra.Common.Tools
{
	public class UnlDoc
	{
		/// <summary>
		/// Adds the sizes of the ka bytes and the ZK to the base document info; each size is 0 when
		/// that part is absent.
		/// </summary>
		public class UnlDocInfo : DocInfo
		{
			public int KALength { get; }
			public int ZKLength { get; }

			internal UnlDocInfo( DocInfo di, int ka_length, int zk_length) : base( di)
			{
				KALength = ka_length;
				ZKLength = zk_length;
			}
		}

		private Stream docStream = null; // use this stream to save UL.
		private byte[] ka;
		private readonly EDSerializer serializer = new EDSerializer();
		private ED ed;

		private ED edWoZK; // ED without zk. (check zk, but don't use it.)

		public string Filename { get; set; }

		public UnlDocInfo DocInfo
		{
			get
			{
				// Stays null until Preparse has run.
				if( ed == null)
					return null;

				DocInfo baseDi = DocInquirer.GetObjectInfo( ed);
				return new UnlDocInfo( baseDi, ka?.Length ?? 0, ed?.ZK?.Length ?? 0);
			}
		}

		public bool HasStream => docStream != null;

		public string Preparse( Stream inStream)
		{
			string parseException = null;
			try
			{
				// The stream type chooses how to unwrap. The two envelope types return the inner
				// bytes and fill ka through ref; any other type is read as it is.
				var st = BaseDocInquirer.GetStreamType( inStream);
				if( st == obveza.Ufebs.Enums.DocTypes.RZNFTPSL)
				{
					byte[] bytes = null;
					SAX.ParseSoapEnvelope( inStream, ref bytes, ref ka);
					docStream = new MemoryStream( bytes);
				}
				else if( st == obveza.Ufebs.Enums.DocTypes.RZNSIGSL)
				{
					byte[] bytes = null;
					SAX.ParseSigEnvelope( inStream, ref bytes, ref ka);
					docStream = new MemoryStream( bytes);
				}
				else
				{
					docStream = inStream;
				}

				ed = ( ED)serializer.Deserialize( docStream);
				edWoZK = ( ED)serializer.Deserialize( docStream);
			}
			catch( System.Exception ex)
			{
				// On any failure, a placeholder ED with "?" as number and author keeps DocInfo
				// non-null. The error message is returned rather than thrown, and null is returned
				// on success.
				ed = new ED() { EDNo = "?", EDAuthor = "?"};

				parseException = ex.Message;
				edWoZK = null;
			}
			return parseException;
		}

		public void Save( string strFileName)
		{
			using( var FOUT = new FileStream( strFileName, FileMode.Create, FileAccess.Write, FileShare.None))
			{
				// If parsing succeeded, the output is serialized again with ZK removed; otherwise
				// the raw bytes of docStream are copied.
				if( edWoZK != null)
				{
					edWoZK.ZK = null;
					serializer.Serialize( FOUT, edWoZK);
				}
				else
				{
					CopyStream( docStream, FOUT);
				}
				FOUT.Close();
			}
		}

		public void SaveKA( string strFileName)
		{
			// ka is set only by the envelope branches of Preparse, so plain documents end here.
			if( ka == null)
				throw new obveza.Tools.ObvezaApplicationException( Properties.Resource.beltatraCommMessHasNoAuthCodeException);

			using( var fin = new FileStream( strFileName, FileMode.Create, FileAccess.Write, FileShare.None))
			{
				docStream.Seek( 0, SeekOrigin.Begin);
				CopyStream( docStream, fin);
				// File.OpenWrite does not truncate an existing file, so SetLength(0) drops any old
				// content before the key is written.
				var fkey = File.OpenWrite( strFileName + ".ka.p7s");
				fkey.SetLength( 0);
				fkey.Write( ka, 0, ka.Length);
				fkey.Close();
				fin.Close();
			}
		}

		public void SaveZK( string strFileName)
		{
			using( var fin = new FileStream( strFileName, FileMode.Create, FileAccess.Write, FileShare.None))
			{
				docStream.Seek( 0, SeekOrigin.Begin);
				// transform writes the converted document into fin and returns the codes it found;
				// only the first is stored. If the list is empty, the output file has already been
				// created when the exception is thrown.
				List<byte[]> aks = SAX.transform( docStream, fin);
				if( aks.Count == 0)
					throw new obveza.Tools.ObvezaApplicationException( Properties.Resource.beltatraCommDocHasNoProtectionCodeException);
				var fkey = File.OpenWrite( strFileName + ".zk.p7s");
				fkey.SetLength( 0);
				fkey.Write( aks[ 0], 0, aks[ 0].Length);
				fkey.Close();
				fin.Close();
			}
		}

		public void SaveItemZK( string strFileName, int index)
		{
			// A negative index returns without creating any file.
			if( index < 0)
				return;

			using( var fin = new FileStream( strFileName, FileMode.Create, FileAccess.Write, FileShare.None))
			{
				ED itemed = null;

				var ms = new MemoryStream();
				new EDSerializer().Serialize(ms, itemed);

				ms.Seek( 0, SeekOrigin.Begin);
				List<byte[]> aks = SAX.transform( ms, fin);
				if( aks.Count == 0)
					throw new obveza.Tools.ObvezaApplicationException( Properties.Resource.beltatraCommMessHasNoProtectionCodeException);
				var fkey = File.OpenWrite( strFileName + ".zk.p7s");
				fkey.SetLength( 0);
				fkey.Write( aks[ 0], 0, aks[ 0].Length);
				fkey.Close();
				fin.Close();
			}
		}

		/// <summary>
		/// The input must be seekable. The copy reads 32 KB chunks until Read returns 0.
		/// </summary>
		private void CopyStream( Stream instream, Stream outstream)
		{
			byte[] buf = new byte[ 0x8000];
			int l = 0;
			instream.Seek( 0, SeekOrigin.Begin);
			while( ( l = instream.Read( buf, 0, buf.Length)) > 0)
			{
				outstream.Write( buf, 0, l);
			}
		}

		public UnlDocInfo GetItemInfo( int index)
		{
			return null;
		}
	}
}
