using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using obveza.Ufebs.Envelope;
using obveza.Ufebs.Serialization;

namespace beltatra.Common.Tools.Transformator
{
	/// <summary>
	/// Takes documents out of their envelopes and signatures out of documents in one reading pass:
	/// the object and authentication code (KA) of a signature or SOAP envelope, and the protection
	/// codes (ZK, dsig:SigValue) of an ED, leaving the document that they sign.
	/// </summary>
	public static class SAX
	{
		/// <summary>
		/// Object and KA of the signature envelope in a SOAP envelope's body; both stay null when the
		/// body holds none.
		/// </summary>
		public static void ParseSoapEnvelope(Stream inStream, ref byte[] obj, ref byte[] ka)
		{
			var soapEnvelope = new SoapEnvelope();
			soapEnvelope.Read(inStream);
			TakeParts(soapEnvelope.SigEnvelopeBody, ref obj, ref ka);
		}

		public static void ParseSigEnvelope(Stream inStream, ref byte[] obj, ref byte[] ka)
		{
			var sigEnvelope = new SigEnvelope();
			sigEnvelope.Load(inStream);
			TakeParts(sigEnvelope, ref obj, ref ka);
		}

		/// <summary>
		/// Writes the envelope's object to objOut and its KA, if any, to signOut.
		/// </summary>
		public static void ParseSigEnvelope(XmlReader xr, Stream objOut, Stream signOut)
		{
			var sigEnvelope = new SigEnvelope(objOut);
			sigEnvelope.Load(xr);
			if (sigEnvelope.KA != null)
				signOut.Write(sigEnvelope.KA, 0, sigEnvelope.KA.Length);
		}

		private static void TakeParts(SigEnvelope sigEnvelope, ref byte[] obj, ref byte[] ka)
		{
			if (sigEnvelope == null)
				return;
			obj = ((MemoryStream)sigEnvelope.Object).ToArray();
			ka = sigEnvelope.KA;
		}

		public static List<byte[]> transform(string inFile, string outFile)
		{
			using (var input = new FileStream(inFile, FileMode.Open, FileAccess.Read, FileShare.Read))
			using (var output = new FileStream(outFile, FileMode.Create, FileAccess.Write, FileShare.None))
			{
				return transform(input, output);
			}
		}

		/// <summary>
		/// Copies the document to outStream without its dsig:SigValue elements, in the encoding its
		/// declaration names, and returns their decoded values in document order.
		/// </summary>
		public static List<byte[]> transform(Stream inStream, Stream outStream)
		{
			var values = new List<byte[]>();
			string sigNamespace = BaseEDSerializer.NSManager.LookupNamespace("dsig");
			var reader = new XmlTextReader(inStream) { WhitespaceHandling = WhitespaceHandling.All, XmlResolver = null };
			reader.Read();
			var settings = new XmlWriterSettings { Encoding = GetEncoding(reader), CloseOutput = false };
			using (XmlWriter writer = XmlWriter.Create(outStream, settings))
			{
				while (!reader.EOF)
				{
					if (reader.NodeType == XmlNodeType.Element && reader.LocalName == "SigValue" && reader.NamespaceURI == sigNamespace)
					{
						values.Add(Convert.FromBase64String(reader.ReadElementContentAsString()));
						continue;
					}
					WriteNode(reader, writer);
					reader.Read();
				}
			}
			return values;
		}

		private static Encoding GetEncoding(XmlReader reader)
		{
			string name = reader.NodeType == XmlNodeType.XmlDeclaration ? reader.GetAttribute("encoding") : null;
			return name == null || name.Equals("utf-8", StringComparison.OrdinalIgnoreCase)
				? new UTF8Encoding(false)
				: Encoding.GetEncoding(name);
		}

		private static void WriteNode(XmlReader reader, XmlWriter writer)
		{
			switch (reader.NodeType)
			{
				case XmlNodeType.XmlDeclaration:
					writer.WriteStartDocument();
					break;
				case XmlNodeType.Element:
					writer.WriteStartElement(reader.Prefix, reader.LocalName, reader.NamespaceURI);
					writer.WriteAttributes(reader, true);
					if (reader.IsEmptyElement)
						writer.WriteEndElement();
					break;
				case XmlNodeType.EndElement:
					writer.WriteFullEndElement();
					break;
				case XmlNodeType.Text:
					writer.WriteString(reader.Value);
					break;
				case XmlNodeType.Whitespace:
				case XmlNodeType.SignificantWhitespace:
					writer.WriteWhitespace(reader.Value);
					break;
				case XmlNodeType.CDATA:
					writer.WriteCData(reader.Value);
					break;
				case XmlNodeType.Comment:
					writer.WriteComment(reader.Value);
					break;
				case XmlNodeType.ProcessingInstruction:
					writer.WriteProcessingInstruction(reader.Name, reader.Value);
					break;
				case XmlNodeType.DocumentType:
					writer.WriteDocType(reader.Name, reader.GetAttribute("PUBLIC"), reader.GetAttribute("SYSTEM"), reader.Value);
					break;
				case XmlNodeType.EntityReference:
					writer.WriteEntityRef(reader.Name);
					break;
			}
		}
	}
}
