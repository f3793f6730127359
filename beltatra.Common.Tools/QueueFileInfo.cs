/*
 * Describes a file to be queued, from either a disk path or a transport SourceItem. For a path,
 * FileExists reflects the disk. A SourceItem without a filename is named by its Id, or else by a
 * new 32-hex-digit GUID. FileExists is then set true without any disk check.
 */
namespace beltatra.Common.Tools
	{
	using System.IO;
	using obveza.Transport;

	public class QueueFileInfo
		{
		public string     Filename   { get; private set; }
		public string     FullName   { get; private set; }
		public bool       FileExists { get; private set; }
		public SourceItem SourceItem { get; private set; }

		public void Init( string filename )
			{
			FullName   = filename;
			Filename   = Path.GetFileName( FullName );
			FileExists = File.Exists( FullName );
			}

		public virtual void Init( SourceItem sourceItem )
			{
			SourceItem = sourceItem;
			if( string.IsNullOrEmpty( sourceItem.Filename ) )
				{
				Filename = string.IsNullOrEmpty( sourceItem.Id )
								 ? System.Guid.NewGuid().ToString( "N" )
								 : sourceItem.Id;
				FullName = Filename;
				}
			else
				{
				FullName = sourceItem.Filename;
				Filename = Path.GetFileName( FullName );
				}

			FileExists = true;
			}
		}
	}
