/*
 * Validates ISO 20022 XML against a schema set loaded from the given folders, reading the whole
 * document through a schema-validating reader. Errors are written as lines to the caller's error
 * stream through the base-class writers, or thrown when no stream is given. After reading, any
 * error that was recorded raises one summary exception.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using obveza.Logs;
using obveza.Tools;
using beltatra.Common.Tools.Properties;

namespace beltatra.Common.Tools.XmlValidation
{
	public class Iso20022Validator : XmlValidators
	{
		private readonly XmlReaderSettings _readerSettings;

		/// <summary>
		/// Internal factory used by the XmlValidators Init methods.
		/// </summary>
		internal static Iso20022Validator Create( params string[] xsdFolders)
		{
			return new Iso20022Validator( XsdSchemaCollection.Create( xsdFolders));
		}

		private Iso20022Validator( XsdSchemaCollection xmlSchemaSet)
		{
			_xmlSchemaSet = xmlSchemaSet;
			_readerSettings = InitReaderSettings();
		}

		protected XmlReader CreateXmlReader( XmlTextReader xr)
		{
			xr.WhitespaceHandling = WhitespaceHandling.All;
			xr.EntityHandling = EntityHandling.ExpandEntities;
			// With no resolver, the reader does not fetch external references.
			xr.XmlResolver = null;
			return XmlReader.Create( xr, _readerSettings);
		}

		protected override void ValidateCore( XmlTextReader xr, bool strong, Stream errorStream)
		{
			if( SchemaCount == 0)
			{
				throw new ObvezaApplicationException( Resource.beltatraCommLogNoSchemasLoadedException);
			}

			var reader = CreateXmlReader( xr);

			try
			{
				_errorStream = errorStream;
				_isError = false;

				// The first node must be the XML declaration. Otherwise a severity-2 line is
				// written, or, without a stream, an exception is thrown.
				if( reader.Read() == false || reader.NodeType != XmlNodeType.XmlDeclaration)
				{
					if( _errorStream != null)
					{
						WriteErrorMessage( xr.LineNumber, xr.LinePosition, Resource.beltatraCommXmlSchemaDeclarationIsMissingException);
					}
					else
					{
						throw new XmlSchemaException( Resource.beltatraCommXmlSchemaDeclarationIsMissingException);
					}
				}

				while( reader.Read())
				{
					// Skip all <Object> nodes
					if( strong == false
						&& reader.NodeType == XmlNodeType.Element
						&& reader.LocalName == "Object"
						&& reader.NamespaceURI == "urn:cbr-ru:dsig:env:v1.1")
						reader.Skip();
				}
			}
			catch( XmlSchemaException)
			{
				throw; // Не отлавливается в диалоговом режиме
			}
			catch( System.OutOfMemoryException ex) when( _errorStream != null)
			{
				WriteOutOfMemoryMessage( ex.Message);
			}
			catch( Exception ex) when( _errorStream != null)
			{
				WriteErrorMessage( xr.LineNumber, xr.LinePosition, ex.Message);
			}
			finally
			{
				// Clearing the field after flushing makes the shared event handler throw until the
				// next call sets a stream.
				_errorStream?.Flush();
				_errorStream = null;
			}

			// WriteError sets _isError, so any line written during this run ends in this
			// exception.
			if( _isError)
			{
				throw new ObvezaApplicationException( Resource.beltatraCommValidationErrorsDetectedException);
			}
		}
	}
}
