/*
 * Holds the format, the terminal session number and, when read from a stream or file, the whole
 * document as Base64. It builds these from a stream, a file or a byte array with a given parser,
 * and every failure reaches the caller as IsoDocumentException.
 */
using System;
using System.IO;
using System.Xml;
using beltatra.Common.Tools.Helpers;
using beltatra.Common.Tools.Properties;

namespace beltatra.Common.Tools
{
	/// <summary>
	/// Ошибки при разборе ИСО документов
	/// </summary>
	[Serializable]
	public sealed class IsoDocumentException : Exception
	{
		public IsoDocumentException(string message) : base(message) { }
		public IsoDocumentException(string message, Exception inner_exception) : base(message, inner_exception) { }
		/// <summary>
		/// This is the serialization constructor used by the [Serializable] exception pattern.
		/// </summary>
		private IsoDocumentException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
	}

	public class IsoDocument
	{
		public string formatType { get; set; }
		public string terminalSessionNum { get; set; }

		// Для сообщений 506 Файл несёт в себе контент ИСОшного документа
		// может быть не заполнено, если мы используем parseFromBytes
		public string docISO { get; set; }

		public IsoDocument()
		{
			terminalSessionNum = formatType = docISO = null;
		}

		public IsoDocument(string formatType, string terminalSessionNum)
		{
			this.formatType = formatType;
			this.terminalSessionNum = terminalSessionNum;
			this.docISO = null;
		}

		public static IsoDocument Parse(Iso20022AttributesParser parser, Stream inputStream)
		{
			// The stream is always rewound first, so it must support seeking and any earlier read
			// position is ignored.
			inputStream.Seek(0, SeekOrigin.Begin);
			return GetIsoDocument(parser, inputStream);
		}

		public static IsoDocument Parse(Iso20022AttributesParser parser, string filename)
		{
			// The file is opened read-only with reads shared, and it is closed once parsing
			// returns or throws.
			using (var file = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				return GetIsoDocument(parser, file);
			}
		}

		private static IsoDocument GetIsoDocument(Iso20022AttributesParser parser, Stream inputStream)
		{
			XmlNodeList nodeList = null;
			Exception docFindExc = null;
			try
			{
				XmlDocument xml = new XmlDocument();
				xml.Load(inputStream);
				nodeList = parser.findDocumentNodeList(xml);
			}
			catch (Exception e)
			{
				docFindExc = e;
			}
			try
			{
				//Если нет документа вы выбрасывает исключение: ошибку документа, а не ошибку схемы.
				if (docFindExc == null)
				{
					var nameSpace = nodeList != null && nodeList.Count > 0 ? nodeList[0].NamespaceURI : null;
					nameSpace = nameSpace ?? string.Empty;
					// Если не нашлось схемы, кидаем эксепшен
					if (!XmlValidation.XmlValidators.IsoValidator.HasSchema(nameSpace))
						throw new IsoDocumentException(Resource.beltatraCommInvalidIsoMessageType);
				}
				// Если будет невалидный ИСО и отсутствует документ, вылетит ошибка о том, что документ невалидный, а не о том что схема отсутствует
				XmlValidation.XmlValidators.IsoValidator.ValidateAndRewind(inputStream, true);

				//Вываливаем ошибку парсинга документа
				if (docFindExc != null)
					throw docFindExc;

				var doc = parser.parse(nodeList);
				// docISO is filled from the input stream through StreamHelper after parsing, and
				// only this path sets it.
				doc.docISO = StreamHelper.ToBase64String(inputStream);
				return doc;
			}
			catch (IsoDocumentException)
			{
				// An exception that is already IsoDocumentException passes through unchanged. Any
				// other exception is wrapped, with the ed506InvalidIsoFormatException text
				// followed by the original message.
				throw;
			}
			catch (Exception e)
			{
				throw new IsoDocumentException(Resource.ed506InvalidIsoFormatException + e.Message);
			}
		}
		/// <summary>
		/// This in-memory path checks only that a schema exists for the namespace and runs no
		/// validation. It leaves docISO null and wraps every exception, IsoDocumentException
		/// included, so each message gains the prefix.
		/// </summary>
		public static IsoDocument parseFromBytes(byte[] data, Iso20022AttributesParser parser)
		{
			try
			{
				XmlNodeList nodeList = null;
				XmlDocument xml = new XmlDocument();
				xml.Load(new MemoryStream(data));
				nodeList = parser.findDocumentNodeList(xml);
				var nameSpace = nodeList != null && nodeList.Count > 0 ? nodeList[0].NamespaceURI : null;
				nameSpace = nameSpace ?? string.Empty;
				if (!XmlValidation.XmlValidators.IsoValidator.HasSchema(nameSpace))
					throw new IsoDocumentException(Resource.beltatraCommInvalidIsoMessageType);
				return parser.parse(nodeList);
			}
			catch (Exception e)
			{
				throw new IsoDocumentException(Resource.ed506InvalidIsoFormatException + e.Message);
			}
		}
	}
}
