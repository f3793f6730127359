/*
 * Saves and loads a PersistentObject through its virtual Save and Load, protecting the file with a
 * hash. DataSerializer first serializes the object with no hash to compute a Base64 digest, then
 * calls Save again passing that digest. On load it recomputes the digest from the loaded content
 * and compares it with the stored one. The serializer clears Modified after each save or load,
 * which needs the protected internal setter. A digest mismatch raises DataSerializerException, and
 * a rejected file name raises ArgumentException.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using obveza.Tools.Properties;

namespace obveza.Tools
{
	/// <summary>
	/// Исключения объекта
	/// </summary>
	[Serializable]
	public sealed class PersistentObjectException : Exception
	{
		public PersistentObjectException( string message ) : base( message ) { }
		public PersistentObjectException( string message, Exception inner_exception ) : base( message, inner_exception ) { }
		private PersistentObjectException( SerializationInfo info, StreamingContext context ) : base( info, context ) { }
	}

	/// <summary>
	/// Исключения сериализатора объекта
	/// </summary>
	[Serializable]
	public sealed class DataSerializerException : Exception
	{
		public DataSerializerException( string message ) : base( message ) { }
		public DataSerializerException( string message, Exception inner_exception ) : base( message, inner_exception ) { }
		private DataSerializerException( SerializationInfo info, StreamingContext context ) : base( info, context ) { }
	}

	/// <summary>
	/// Сериализатор с хешированием
	/// </summary>
	public class DataSerializer
	{
		private readonly AHashCalculator HashCalculator;

		public DataSerializer( AHashCalculator hash_calculator )
		{
			HashCalculator = hash_calculator;
		}

		public void Save( string filename, PersistentObject data )
		{
			// Rejects empty names and any name containing <, >, |, NUL or a double quote before
			// touching the file system.
			if (!Regex.IsMatch( filename, "^[^<>|\0\"]+$" )) {
				throw new ArgumentException( Resource.beltatraBadFileName );
			}

			try {
				using (FileStream fs = new FileStream( filename, FileMode.Create, FileAccess.Write, FileShare.None )) {
					Save( fs, data );
				} // using
			} finally {
				// FileMode.Create truncates the file first, so a save that throws before writing
				// leaves an empty file. Any zero-length result is deleted here.
				FileInfo fi = new FileInfo( filename );
				if (fi.Exists && fi.Length == 0)
					fi.Delete();
			}
		}

		internal void Save( Stream s, PersistentObject data )
		{
			string hash = calcHash( data );
			data.Save( s, hash );

			data.Modified = false;
		}

		/// <summary>
		/// Десериализация
		/// </summary>
		public void Load( string filename, PersistentObject data )
		{
			if (!Regex.IsMatch( filename, "^[^<>|\0\"]+$" )) {
				throw new ArgumentException( Resource.beltatraBadFileName );
			}

			using (FileStream fs = new FileStream( filename, FileMode.Open, FileAccess.Read, FileShare.Read )) {
				Load( fs, data );
			} // using
		}

		internal void Load( Stream s, PersistentObject data )
		{
			string storedHash = "";

			try {
				data.Load( s, out storedHash );
			} finally {
				// Modified is reset even when Load throws, since filling the object during loading
				// can mark it modified.
				data.Modified = false;
			}

			// The check passes only when re-serializing the loaded content reproduces the bytes
			// hashed at save time, so a subclass's Save and Load must round-trip exactly.
			string actualHash = calcHash( data );

			// Сравниваем записанный в Xml-файле хеш суммарного содержимого 
			// со вновь рассчитанным, чтобы выявить случаи, когда файл был
			// подкорректирован внешними программами
			if (storedHash != actualHash) {
				throw new DataSerializerException( string.Format( Resource.beltatraCfgDataIntegrityViolationException, data.Name ) );
			}
		} // Load


		private string calcHash( PersistentObject data )
		{
			using (MemoryStream ms = new MemoryStream( 2048 )) {
				data.Save( ms, null );
				byte[] buffer = ms.ToArray();

				return Convert.ToBase64String( HashCalculator.calculateHash( buffer ) );
			}
		}
	} // DataSerializer


	/// <summary>
	/// Объект дерева
	/// </summary>
	public class PersistentObject
	{
		/// <summary>
		/// Имя корневого узла дерева
		/// </summary>
		protected string RootName;

		/// <summary>
		/// Флаг модификации объекта
		/// </summary>
		public bool Modified { get; protected internal set; }

		protected PersistentObject( string strRootName )
		{
			RootName = strRootName;
		}

		/// <summary>
		/// Имя корневого узла
		/// </summary>
		internal string Name => RootName;

		/// <summary>
		/// Сериализовать объект
		/// </summary>
		public virtual void Save( Stream fs, string hash ) { }

		/// <summary>
		/// Десериализация объекта
		/// </summary>
		public virtual void Load( Stream fs, out string hash )
		{
			// An out parameter must be assigned, so the base class returns a fixed placeholder.
			hash = "unspecified";
		}
	}
} // namespace
