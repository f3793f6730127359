using System.IO;

namespace obveza.Tools
{
	/// <summary>
	/// Настройки, хранимые в файле folder/fileName и защищенные хешем (DataSerializer).
	/// </summary>
	public abstract class CfgData : DataObject
	{
		private readonly AHashCalculator _hashCalculator;

		protected CfgData( string folder, string fileName, AHashCalculator hashCalculator ) : base( "Config" )
		{
			ConfigFolder = folder;
			ConfigFileName = fileName;
			_hashCalculator = hashCalculator;
		}

		public string ConfigFolder { get; }

		public string ConfigFileName { get; }

		public override string GetCfgFileName()
		{
			return Path.Combine( ConfigFolder, ConfigFileName );
		}

		/// <summary>
		/// Throws DataSerializerException when the stored hash does not match the content.
		/// </summary>
		public void Load()
		{
			new DataSerializer( _hashCalculator ).Load( GetCfgFileName(), this );
		}

		public void Save()
		{
			new DataSerializer( _hashCalculator ).Save( GetCfgFileName(), this );
		}
	}
}
