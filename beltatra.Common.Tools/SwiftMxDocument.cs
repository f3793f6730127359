/*
 * Parses an ISO 20022 message carrying a business application header (AppHdr), given as a stream
 * or a Base64 string. The message is validated against the schema chosen by the AppHdr namespace.
 * The sender and receiver BICs, message identifiers, service and creation date are then read into
 * a SwiftMxHeader. A missing AppHdr, an unknown namespace, malformed XML or bad Base64 throw.
 * Schema and header-parsing errors are stored in ErrorMsg and make Load return false.
 */
using System;
using System.IO;
using System.Xml;
using beltatra.Common.Tools.Properties;
using static beltatra.Common.Tools.XmlValidation.XmlValidators;

namespace beltatra.Common.Tools
{
	[System.Serializable]
	public sealed class SwiftMxDocumentException : Exception
	{
		public SwiftMxDocumentException(string message) : base(message)
		{
		}

		public SwiftMxDocumentException(string message, Exception inner_exception) : base(message, inner_exception)
		{
		}

		// Required by Serializable
		private SwiftMxDocumentException(System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
	}

	public class SwiftMxHeader
	{
		public string BicFiSender { get; set; }
		public string BicFiReceiver { get; set; }
		public string MsgDefIdr { get; set; }
		public string BizMsgIdr { get; set; }
		public string BizSvc { get; set; }

		public string CreDt { get; set; }
	}

	public class SwiftMxDocument
	{
		public string ErrorMsg { get; private set; } = string.Empty;
		public SwiftMxHeader SwiftMxHeader { get; private set; }
		public string Base64Document { get; private set; }

		public bool Load(Stream swiftMxStream)
		{
			// The whole stream is buffered for the Base64 copy, capped at Int32.MaxValue bytes.
			// The stream must support Length and Seek; it is rewound so the XML parser reads it
			// again from the start.
			var bufLsize = swiftMxStream.Length >= Int32.MaxValue ? Int32.MaxValue : (int) swiftMxStream.Length;
			var buffer = new byte[bufLsize];
			var totalRead = 0;
			int bytesRead;
			while (totalRead < bufLsize && (bytesRead = swiftMxStream.Read(buffer, totalRead, bufLsize - totalRead)) > 0)
				totalRead += bytesRead;
			swiftMxStream.Seek(0, SeekOrigin.Begin);

			return ProcessSwiftMx(swiftMxStream, Convert.ToBase64String(buffer));
		}

		public bool Load(string base64Document)
		{
			using (var stream = new MemoryStream(Convert.FromBase64String(base64Document)))
			{
				return ProcessSwiftMx(stream, base64Document);
			}
		}

		private bool ProcessSwiftMx(Stream swiftMxStream, string base64Document)
		{
			var swiftMx = new XmlDocument();
			swiftMx.Load(XmlReader.Create(swiftMxStream));
			// Base64Document is set only when both checks pass, but SwiftMxHeader may be partly
			// filled even on failure.
			if (!ValidateBah(swiftMx) || !GetBahAttributes(swiftMx))
				return false;

			Base64Document = base64Document;

			return true;
		}

		private bool ValidateBah(XmlDocument swiftMx)
		{
			try
			{
				var xnl = swiftMx.GetElementsByTagName("AppHdr");
				if (xnl == null || xnl.Count == 0)
				{
					throw new SwiftMxDocumentException(Resource.beltatraCommIso20022MissingAppHdr);
				}

				if (!IsoValidator.HasSchema(xnl[0].NamespaceURI))
				{
					throw new SwiftMxDocumentException(Resource.beltatraCommInvalidIsoMessageType);
				}

                IsoValidator.ValidateString(swiftMx.OuterXml);
			}
			catch (SwiftMxDocumentException)
			{
				// A SwiftMxDocumentException reaches the caller. Any other failure, such as a
				// schema violation, only sets ErrorMsg.
				throw;
			}
			catch (Exception e)
			{
				ErrorMsg = Resource.ed514InvalidSwiftMxFormatException + e.Message;
			}

			return String.IsNullOrEmpty(ErrorMsg);
		}

		private bool GetBahAttributes(XmlDocument swiftMx)
		{
			try
			{
				var bah = swiftMx.DocumentElement?.GetElementsByTagName("AppHdr")[0];

				SwiftMxHeader = new SwiftMxHeader();

				// Children are matched by their qualified Name, so prefixed elements are not
				// picked up. A non-element child makes the XmlElement cast throw, which lands in
				// the catch below.
				if (bah != null)
					foreach (XmlElement item in bah)
					{
						switch (item.Name)
						{
							case "Fr":
								SwiftMxHeader.BicFiSender = CheckBicFiElement(item.GetElementsByTagName("BICFI"));
								break;
							case "To":
								SwiftMxHeader.BicFiReceiver = CheckBicFiElement(item.GetElementsByTagName("BICFI"));
								break;
							case "BizMsgIdr":
								SwiftMxHeader.BizMsgIdr = item.InnerText;
								break;
							case "MsgDefIdr":
								SwiftMxHeader.MsgDefIdr = item.InnerText;
								break;
							case "BizSvc":
								SwiftMxHeader.BizSvc = item.InnerText;
								break;
							case "CreDt":
								SwiftMxHeader.CreDt = item.InnerText;
								break;
						}
					}
			}
			catch (Exception e)
			{
				// A SwiftMxDocumentException from CheckBicFiElement is caught here too, unlike in
				// ValidateBah, and only sets ErrorMsg.
				ErrorMsg = Resource.beltatraCommSwiftMxBahParsingError + " " + e.Message;
			}

			return String.IsNullOrEmpty(ErrorMsg);
		}

		private string CheckBicFiElement(XmlNodeList bicFi)
		{
			// GetElementsByTagName searches all descendants, so the first BICFI anywhere inside Fr
			// or To is taken.
			if (bicFi == null || bicFi.Count == 0)
				throw new SwiftMxDocumentException(Resource.beltatraCommIso20022MissingOrEmptyBicFiTag);
			return bicFi[0].InnerText;
		}
	}
}
