using System;
using System.IO;

namespace obveza.Tools
{
	/// <summary>
	/// Удаляет файл по окончании using, если он не был отсоединен (Detach).
	/// </summary>
	public sealed class TempFile : IDisposable
	{
		private bool _detached;

		public TempFile( string filename )
		{
			Filename = filename;
		}

		public string Filename { get; }

		/// <summary>
		/// The file is kept after Dispose.
		/// </summary>
		public void Detach()
		{
			_detached = true;
		}

		public void Dispose()
		{
			if (!_detached && File.Exists( Filename )) {
				File.Delete( Filename );
			}
		}
	}
}
