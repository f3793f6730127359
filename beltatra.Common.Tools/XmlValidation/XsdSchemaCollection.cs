/*
 * Builds a schema set from XSD files listed in a shared hash map. For each subfolder, the file
 * names come from the map under "Xsd\<subfolder>", and the files are read from the same subfolder
 * under Directories.Common.Xsd. Each file is added under its targetNamespace. The map is loaded
 * once, on the first Create, and kept in a static field.
 */
using System.IO;
using System.Xml;
using System.Xml.Schema;
using obveza.Logs;
using beltatra.Cfg;
using beltatra.Cfg.Helpers;
using beltatra.Common.Tools.Properties;

namespace beltatra.Common.Tools.XmlValidation
{
	public class XsdSchemaCollection : XmlSchemaSet
	{
		private static HashMap _hashCollection;

		public static XsdSchemaCollection Create( params string[] xsdSubFolders)
		{
			var sc = new XsdSchemaCollection();

			if( _hashCollection == null)
			{
				_hashCollection = HashMap.LoadHashes();
			}

			foreach( var xsdSubFolder in xsdSubFolders)
			{
				var hkXsdSubFolder = Path.Combine( "Xsd", xsdSubFolder);
				var xsdFolder = Path.Combine( Directories.Common.Xsd, xsdSubFolder);
				sc.LoadSchemaSet( _hashCollection.GetNames( hkXsdSubFolder), xsdFolder);
			}
			return sc;
		}

		private void LoadSchemaSet( string[] xsdSchemaFileNames, string xsdSchemaFolderPath)
		{
			foreach( var xsdSchemaFileName in xsdSchemaFileNames)
			{
				var xsdSchemaFilePath = Path.Combine( xsdSchemaFolderPath, xsdSchemaFileName);
				using( var xr = new XmlTextReader( xsdSchemaFilePath))
				{
					while( xr.Read())
					{
						// Only the first schema element is examined. A file whose schema has no
						// targetNamespace is skipped without being added or logged.
						if( xr.NodeType == XmlNodeType.Element && xr.LocalName == "schema")
						{
							var xsdNamespace = xr.GetAttribute( "targetNamespace");
							if( string.IsNullOrEmpty( xsdNamespace))
							{
								break;
							}
							Add( xsdNamespace, xsdSchemaFilePath);
							ObvezaLog.PrintFileName( LogMsgTypes.Info, Resource.beltatraCommLogSchemasLoadingCaption, Resource.beltatraCommLogSchemaFileLoaded, xsdNamespace, xsdSchemaFileName);
							break;
						}
					}
				}
			}
		}
	}
}
