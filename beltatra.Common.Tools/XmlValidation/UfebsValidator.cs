/*
 * Checks XML documents against a set of XSD schemas in either a lenient or a strict mode. Create
 * loads the schemas from folders, and the constructor builds two reader settings that differ only
 * in whether warnings are reported. ValidateCore wraps the caller's text reader, requires an XML
 * declaration, then reads every node. Strict mode adds checks on node kinds, attribute namespaces
 * and element namespaces. When an error stream is given, handled problems are written to it;
 * otherwise they throw. The _isError flag, reset at the start, becomes one exception after reading
 * ends.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;

using obveza.Tools;
using obveza.Logs;

using syvelio.Ufebs;
using syvelio.Ufebs.Serialization;

using beltatra.Cfg;

using beltatra.Common.Tools.Properties;

namespace beltatra.Common.Tools.XmlValidation
{
	public class UfebsValidator : XmlValidators
	{
		private readonly XmlReaderSettings _readerSettings;
		private readonly XmlReaderSettings _strongReaderSettings;

		/// <summary>
		/// Schemas from all the given folders go into one collection, which both reader settings
		/// use.
		/// </summary>
		internal static UfebsValidator Create( params string[] xsdFolders)
		{
			return new UfebsValidator( XsdSchemaCollection.Create( xsdFolders));
		}

		private UfebsValidator( XsdSchemaCollection xmlSchemaSet)
		{
			_xmlSchemaSet = xmlSchemaSet;
			_readerSettings = InitReaderSettings();
			// Only strict mode reports schema warnings; the lenient reader reports errors only.
			_readerSettings.ValidationFlags = XmlSchemaValidationFlags.None;
			_strongReaderSettings = InitReaderSettings();
			_strongReaderSettings.ValidationFlags = XmlSchemaValidationFlags.ReportValidationWarnings;
		}

		/// <summary>
		/// The text reader is set up before it is wrapped, because XmlReader.Create applies its
		/// settings only to the outer reader. A null XmlResolver stops external resources from
		/// being fetched.
		/// </summary>
		protected XmlReader CreateXmlReader( XmlTextReader textReader, bool strong)
		{
			textReader.WhitespaceHandling = WhitespaceHandling.All;
			textReader.EntityHandling = EntityHandling.ExpandEntities;
			textReader.XmlResolver = null;
			return XmlReader.Create( textReader, strong ? _strongReaderSettings : _readerSettings);
		}

		protected override void ValidateCore( XmlTextReader xr, bool strong, Stream errorStream)
		{
			if( SchemaCount == 0)
			{
				throw new ObvezaApplicationException( Resource.beltatraCommLogNoSchemasLoadedException);
			}

			var reader = CreateXmlReader( xr, strong);

			try
			{
				_errorStream = errorStream;
				_isError = false;

				// The first Read must land on the XML declaration. If it is missing, the problem
				// is written to the error stream and reading goes on, or it throws when there is
				// no stream.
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
				// In lenient mode, Skip moves past the whole dsig envelope Object element, so this
				// loop never visits its child nodes.
				while( reader.Read())
				{
					// Skip all <Object> nodes
					if( strong == false
						&& reader.NodeType == XmlNodeType.Element
						&& reader.LocalName == "Object"
						&& reader.NamespaceURI == "urn:cbr-ru:dsig:env:v1.1")
						reader.Skip();

					// Strict mode rejects CDATA, comments, processing instructions and DOCTYPE
					// anywhere in the document.
					if( strong)
					{
						if( reader.NodeType == XmlNodeType.CDATA
							|| reader.NodeType == XmlNodeType.Comment
							|| reader.NodeType == XmlNodeType.ProcessingInstruction
							|| reader.NodeType == XmlNodeType.DocumentType)
						{
							throw new ObvezaApplicationException( String.Format( Resource.beltatraCommIllegalXmNodeException, reader.NodeType));
						}
					}
					if( strong && reader.NodeType == XmlNodeType.Element && reader.HasAttributes)
					{
						for( int i = 0; i < reader.AttributeCount; i++)
						{
							// Moving to an attribute makes Name, Prefix, Value and NamespaceURI
							// describe that attribute instead of the element.
							reader.MoveToAttribute( i);
							// xsi and xml namespace attributes are forbidden in strict mode, so
							// instance documents cannot point to their own schemas.
							if( reader.NamespaceURI == "http://www.w3.org/2001/XMLSchema-instance"
								|| reader.NamespaceURI == "http://www.w3.org/XML/1998/namespace")
							{
								throw new ObvezaApplicationException( String.Format( Resource.beltatraCommIllegalXmNamespaceException, reader.Name, reader.NamespaceURI));
							}
							// Every non-empty namespace declared with xmlns must belong to a
							// loaded schema.
							if( reader.Prefix == "xmlns" && string.IsNullOrEmpty(reader.Value) == false
								&& _xmlSchemaSet.Contains( reader.Value) == false)
							{
								throw new ObvezaApplicationException( String.Format( Resource.beltatraCommUndefinedXmNamespaceDefinitionException, reader.Value));
							}
						}
						// Moving back to the element is needed because otherwise the element
						// namespace check below would read the last attribute.
						reader.MoveToElement();
					}
					// Element namespaces are checked against loaded schemas in addition to schema
					// validation.
					if( strong && reader.NodeType == XmlNodeType.Element && string.IsNullOrEmpty( reader.NamespaceURI) == false
						&& _xmlSchemaSet.Contains( reader.NamespaceURI) == false)
					{
						throw new ObvezaApplicationException( String.Format( Resource.beltatraCommUndefinedXmNamespaceUsingException, reader.Name, reader.NamespaceURI));
					}
				}
			}
			catch( XmlSchemaException)
			{
				// Schema exceptions are rethrown ahead of the filtered handlers, so they are never
				// written to the error stream.
				throw; // Не отлавливается в диалоговом режиме
			}
			catch( System.OutOfMemoryException ex) when( _errorStream != null)
			{
				WriteOutOfMemoryMessage( ex.Message);
			}
			catch( Exception ex) when( _errorStream != null)
			{
				// Other exceptions are caught only when an error stream is set, and they are
				// recorded at the text reader's current position. Without a stream they propagate
				// unchanged.
				WriteErrorMessage( xr.LineNumber, xr.LinePosition, ex.Message);
			}
			finally
			{
				// The stream field is cleared even when an exception escapes, so the next call
				// starts without it.
				_errorStream?.Flush();
				_errorStream = null;
			}

			if( _isError)
			{
				throw new ObvezaApplicationException( Resource.beltatraCommValidationErrorsDetectedException);
			}
		}
	}
}
