/*
 * Models an ED501 message with header attributes, a proprietary document given either as text or
 * as a stream, an optional attachment and an optional nested InitialED. The write and read
 * overrides mirror each other, so readElement recognises again each element that writeElements
 * emits.
 */
using System;
using System.IO;
using obveza.Ufebs;
using obveza.Ufebs.Enums;
using obveza.Ufebs.Serialization;

namespace syvelio.Ufebs
{
	public class ED501 : Esid
	{
		/// <summary>
		/// Chunk size for copying the document stream: 1048576 bytes, that is 1 MiB.
		/// </summary>
		private const int BUFFERSIZE = 1048576;
		public string ActualReceiver { get; set; }

		public string ProprietoryDocument { get; set; }
		public string ProprietoryAttachment { get; set; }
		public System.IO.Stream ProprietoryDocumentStream { get; set; }

		// Ссылка на предыдущий документ
		// Необходим для вложенных документов.
		public InitialED InitialED { get; set; }

		public ED501()
			: base()
		{
			// Marks the type as Esid_501, which DocType.IsESID counts as an ESID document.
			this.edType = DocTypes.Esid_501;
		}

		protected override void writeAttributes(BaseEDSerializer sr)
		{
			sr.Writer.WriteAttributeString("EDNo", EDNo);
			sr.Writer.WriteAttributeString("EDDate", EDDate);
			sr.Writer.WriteAttributeString("EDAuthor", EDAuthor);
			sr.Writer.WriteAttributeString("ActualReceiver", ActualReceiver);
		}

		protected override void writeElements(BaseEDSerializer sr)
		{
			// Text takes precedence, so the stream is written only when the string is null or
			// empty.
			if ((object)(this.ProprietoryDocument) != null &&
				!this.ProprietoryDocument.Equals(string.Empty))
			{
				sr.Writer.WriteElementString("ed", "ProprietoryDocument", null,
					this.ProprietoryDocument);
			}
			else if (this.ProprietoryDocumentStream != null)
			{
				sr.Writer.WriteStartElement("ed", "ProprietoryDocument", null);
				// Rewinds first, so a stream that was already read elsewhere is still written from
				// its start.
				this.ProprietoryDocumentStream.Seek(0, SeekOrigin.Begin);
				BinaryReader brStream = new BinaryReader(ProprietoryDocumentStream);
				int nReadBytes = 0;
				byte[] arrBuffer = new byte[BUFFERSIZE];
				// Each chunk is appended as Base64 inside the same element, and the loop stops
				// after a read returns zero bytes.
				do
				{
					nReadBytes = brStream.Read(arrBuffer, 0, BUFFERSIZE);
					sr.Writer.WriteBase64(arrBuffer, 0, nReadBytes);
				}
				while (nReadBytes > 0); //пока не достигнут конец потока
				sr.Writer.WriteEndElement();
			}

			if ((object)(this.ProprietoryAttachment) != null &&
				!this.ProprietoryAttachment.Equals(string.Empty))
			{
				sr.Writer.WriteElementString("ed", "ProprietoryAttachment", null,
					this.ProprietoryAttachment);
			}
			
			// The nested InitialED is written through its own Save, after the document and the
			// attachment.
			if (this.InitialED != null)
				this.InitialED.Save(sr);
		}

		protected override void readAttributes(BaseEDSerializer sr)
		{
			this.EDNo = sr.Reader.GetAttribute("EDNo");
			this.EDDate = sr.Reader.GetAttribute("EDDate");
			this.EDAuthor = sr.Reader.GetAttribute("EDAuthor");
			this.ActualReceiver = sr.Reader.GetAttribute("ActualReceiver");
		}

		protected override void readElement(BaseEDSerializer sr)
		{
			// The three checks are independent, and each needs both the local name and the "ed"
			// namespace, so a same-named element in another namespace is skipped.
			if ((sr.Reader.LocalName == "ProprietoryDocument") &&
				(sr.Reader.NamespaceURI == sr.NSMan.LookupNamespace("ed")))
			{
				this.ProprietoryDocument = sr.Reader.ReadString();
			}
			
			if ((sr.Reader.LocalName == "ProprietoryAttachment") &&
				(sr.Reader.NamespaceURI == sr.NSMan.LookupNamespace("ed")))
			{
				this.ProprietoryAttachment = sr.Reader.ReadString();
			}
			
			if ((sr.Reader.LocalName == "InitialED") &&
				(sr.Reader.NamespaceURI == sr.NSMan.LookupNamespace("ed")))
			{
				this.InitialED = new InitialED();
				InitialED.Load(sr);
			}
		}
	}
}
