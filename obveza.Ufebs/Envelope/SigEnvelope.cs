/*
 * Writes and reads a signature envelope: a sen:SigEnvelope element holding a sen:SigContainer with
 * an optional dsig:MACValue built from KA, and a sen:Object element whose base64 content comes
 * from the Object stream or, failing that, from byteObject. Save takes either a raw stream, where
 * it owns the whole document, or a writer already inside another document. Load finds a
 * sen:SigEnvelope start tag and hands each child element to LoadElement until the matching end
 * tag. Namespace URIs come from the shared BaseEDSerializer.NSManager table.
 */
using obveza.Ufebs.Serialization;
using System;
using System.IO;
using System.Text;
using System.Xml;

namespace obveza.Ufebs.Envelope
{
    public class SigEnvelope
    {
        /// <summary>
        /// 2 &lt;&lt; 19 is 2 * 2^19 = 1,048,576 bytes, the chunk size for both encoding and
        /// decoding the Object content.
        /// </summary>
        private const int BUFFER_SIZE = 2 << 19;   //1 мег

        public byte[] KA { get; set; }           // K(A) = {O}K(A),
        /// <summary>
        /// Save uses this array only when Object is null or has zero length; Load never fills it.
        /// </summary>
        public byte[] byteObject { get; set; }   // если КАБС не устанавливался, то устанавливается этот атрибут

        /// <summary>
        /// The default empty MemoryStream has Length 0, so Save falls back to byteObject until
        /// something is written into it. Save and LoadElement both call Seek on this stream, so it
        /// must be seekable.
        /// </summary>
        public System.IO.Stream Object {get; set;} = new MemoryStream();
        
        public SigEnvelope()
        {
        }

        /// <summary>
        /// LoadElement writes decoded content into this stream starting at position 0.
        /// </summary>
        public SigEnvelope(System.IO.Stream sobj)
        {
            Object = sobj;
        }

        /// <summary>
        /// Uses code page 1251. The using block disposes the writer, which flushes it into pStream.
        /// Because the writer starts in WriteState.Start, Save(XmlWriter) also writes the XML
        /// declaration and the document end.
        /// </summary>
        public void Save(System.IO.Stream pStream)
        {
            XmlWriterSettings writerSettings = new XmlWriterSettings();
            writerSettings.Encoding = Encoding.GetEncoding(1251);
            writerSettings.Indent = true;

            using (XmlWriter xw = XmlWriter.Create(pStream, writerSettings))
            {
                Save(xw);
            }
        }

        public void Save(XmlWriter xw)
        {
            // On a fresh writer this method owns the prologue and the document end. When called
            // from SoapEnvelope.SaveBody the writer is mid-document, so only the element is
            // written.
            bool documentMode = true;
            if (xw.WriteState != WriteState.Start)
                documentMode = false;
            else
                xw.WriteStartDocument();

            xw.WriteStartElement("sen", "SigEnvelope", BaseEDSerializer.NSManager.LookupNamespace("sen"));
            // A null prefix namespace resolves "sen" from the scope opened above. SigContainer is
            // always written, and is empty when KA is null.
            xw.WriteStartElement("sen", "SigContainer", null);
            if (this.KA != null)
            {
                xw.WriteStartElement("dsig", "MACValue", BaseEDSerializer.NSManager.LookupNamespace("dsig"));
                // enveloped base64
                xw.WriteBase64(this.KA, 0, this.KA.Length);
                xw.WriteEndElement();
            }
            xw.WriteEndElement();
            xw.WriteStartElement("sen", "Object", null);
            // Object takes precedence over byteObject, so a non-empty stream hides any array that
            // is also set.
            if (Object != null && Object.Length != 0)
            {
                // Rewinds so the whole stream is encoded regardless of where its position was
                // left.
                Object.Seek(0, SeekOrigin.Begin);
                BinaryReader br = new BinaryReader(Object);
                int bytesread = 0;
                byte[] buffer = new byte[BUFFER_SIZE];
                do
                {
                    // The loop stops after the first read that returns less than the buffer size.
                    // For example, 2.5 MiB is read as 1 MiB, 1 MiB and 0.5 MiB. An exact multiple
                    // of 1 MiB ends with a zero-byte read, which writes nothing.
                    bytesread = br.Read(buffer, 0, BUFFER_SIZE);
                    xw.WriteBase64(buffer, 0, bytesread);
                } while (BUFFER_SIZE <= bytesread);
            }
            else if (byteObject != null && byteObject.Length != 0)
                xw.WriteBase64(byteObject, 0, byteObject.Length);
            xw.WriteEndElement();
            xw.WriteEndElement();
            if (documentMode)
                xw.WriteEndDocument();
        }

        /// <summary>
        /// Rewinds pStream before parsing. A null XmlResolver means no external DTDs or entities
        /// are fetched.
        /// </summary>
        public object Load(System.IO.Stream pStream)
        {
            pStream.Seek(0, System.IO.SeekOrigin.Begin);
            XmlTextReader reader = new XmlTextReader(pStream);
            reader.XmlResolver = null;
            return Load(reader);
        }

        /// <summary>
        /// The outer loop skips nodes until a sen:SigEnvelope start tag. After that envelope's end
        /// tag it keeps reading to the end of the input, so the reader is exhausted on return, and
        /// any later SigEnvelope is merged into this same instance.
        /// </summary>
        public object Load(XmlReader xr)
        {
            while (xr.Read())
            {
                if (!BaseEDSerializer.PreCheckElementXmlReader(xr, "SigEnvelope", "sen"))
                    continue;
                while (xr.Read())
                {
                    if (xr.NodeType == XmlNodeType.Element)
                    {
                        // Receives every child element. SigContainer matches no branch in
                        // LoadElement, so it is passed over and its MACValue child arrives here on
                        // a later iteration.
                        LoadElement(xr);
                    }
                    else if (xr.NodeType == XmlNodeType.EndElement)
                    {
                        if (xr.LocalName == "SigEnvelope")
                            break;
                    }
                }
            }

            return this;
        }

        private void LoadElement(XmlReader xr)
        {
            // The node-type check is skipped because the caller only passes element nodes.
            if (BaseEDSerializer.PreCheckElementXmlReader(xr, "MACValue", "dsig", false))
            {
                string strKA = xr.ReadString();
                // Malformed base64 raises FormatException from Convert, which is not wrapped here.
                KA = Convert.FromBase64String(strKA);
            }
            else if (BaseEDSerializer.PreCheckElementXmlReader(xr, "Object", "sen", false) && Object != null)
            {
                // A null Object means the sen:Object content is not read at all.
                Object.Seek(0, SeekOrigin.Begin);
                int bytesread = 0;
                byte[] buffer = new byte[BUFFER_SIZE];
                try
                {
                    // ReadElementContentAsBase64 returns 0 once the element's content is used up
                    // and moves past its end tag, which ends the loop.
                    while ((bytesread = xr.ReadElementContentAsBase64(buffer, 0, buffer.Length)) > 0)
                        Object.Write(buffer, 0, bytesread);
                }
                catch (Exception ex)
                {
                    // Any read or decode failure is rethrown as ESerializerException with the
                    // resource text followed by the original message.
                    throw new ESerializerException(Properties.Resources.errorBase64 + "\n" + ex.Message, ex);
                }
                // The stream position is left at the end of the decoded data, so a consumer must
                // rewind it before reading.
                Object.Flush();
            }
        }
    }
}
