using System;
using System.IO;
using System.Text;
using System.Xml;
using obveza.Ufebs.Enums;

namespace obveza.Ufebs
{
    /// <summary>
    ///     Определитель типа входящего ЭС
    /// </summary>
    public abstract class BaseDocInquirer
    {
        /// <summary>
        /// Shared UTF-8 instance without a byte order mark. It is returned whenever the encoding is
        /// missing, says utf-8 or cannot be resolved.
        /// </summary>
        private static readonly UTF8Encoding _utf8Encoding = new UTF8Encoding(false);

        protected BaseDocInquirer()
        {
        }

        /// <summary>
        ///     Найти тип ЭС по файлу
        /// </summary>
        /// <param name="strXmlFileName">Имя файла</param>
        /// <returns>Тип ЭС</returns>
        public static DocTypes GetFileType(string strXmlFileName)
        {
            // The reader and the file are closed once the type is found. Only the start of the
            // document is read.
            using (StreamReader sr = new StreamReader(strXmlFileName))
            {
                return GetType(sr);
            }
        }

        /// <summary>
        ///     Найти тип ЭС по потоку
        /// </summary>
        /// <param name="s">Поток</param>
        /// <returns>Тип ЭС</returns>
        public static DocTypes GetStreamType(System.IO.Stream s)
        {
            // The position is saved because StreamReader reads ahead in blocks, which moves the
            // stream well past the XML that was inspected. The stream must support seeking.
            long p = s.Position;
            // This reader is deliberately not disposed, because disposing it would also close the
            // caller's stream.
            StreamReader sr = new StreamReader(s);
            DocTypes retvalue = GetType(sr);
            s.Seek(p, SeekOrigin.Begin);
            return retvalue;
        }

        /// <summary>
        ///     Найти тип ЭС по текстовому потоку TextReader
        /// </summary>
        /// <param name="reader">Текстовый поток</param>
        /// <returns>Тип ЭС</returns>
        public static DocTypes GetType(TextReader reader)
        {
            DocTypes dt = DocTypes.Unknown;
            // Any parse or I/O error is swallowed. The result is whatever type had been found so
            // far, or Unknown.
            try
            {
                XmlTextReader xmlReader = new XmlTextReader(reader);
                // With no resolver, DTDs and external entities referenced by the message are not
                // fetched.
                xmlReader.XmlResolver = null;
                // True means the root is not a SOAP envelope, so its name alone gives the type.
                // False leaves dt as SoapEnvelope, or Unknown if there is no element, and the
                // reader sits on the root.
                if (DetermineRootElement(xmlReader, ref dt))
                    return dt;

                dt = GetTypeOfMsg(xmlReader, dt);
            }
            catch (Exception)
            {
            }

            return dt;
        }

        /// <summary>
        /// Inside a SOAP envelope, looks for the text of AcknowledgementType. 1, 2 and 3 map to the
        /// three ticket types. Any other value, or none before the end of Header, leaves dt
        /// unchanged.
        /// </summary>
        private static DocTypes GetTypeOfMsg(XmlTextReader xmlReader, DocTypes dt)
        {
            bool isAckType = false;

            while (xmlReader.Read())
            {
                if (xmlReader.NodeType == XmlNodeType.Element)
                {
                    if (xmlReader.LocalName == "AcknowledgementType")
                        isAckType = true;
                }
                else if (xmlReader.NodeType == XmlNodeType.Text && isAckType)
                {
                    switch (xmlReader.Value)
                    {
                        case "1":
                            dt = DocTypes.TckSnd;
                            break;

                        case "2":
                            dt = DocTypes.TckRcv;
                            break;

                        case "3":
                            dt = DocTypes.TckAcp;
                            break;
                    }

                    // Stops at the first text after AcknowledgementType, even if the value was not
                    // recognised.
                    break;
                }
                else if (xmlReader.NodeType == XmlNodeType.EndElement)
                {
                    // The flag is cleared on every end tag, so text that follows a closed
                    // AcknowledgementType is not taken as its value.
                    isAckType = false;

                    if (xmlReader.LocalName == "Header")
                    {
                        break;
                    }
                }
            }

            return dt;
        }

        /// <summary>
        /// Reads only up to the first element. dt is always overwritten from its local name.
        /// </summary>
        private static bool DetermineRootElement(XmlTextReader xmlReader, ref DocTypes dt)
        {
            // SOAP
            while (xmlReader.Read())
                if (xmlReader.NodeType == XmlNodeType.Element)
                {
                    dt = BaseDocType.GetElementType(xmlReader.LocalName);

                    if (dt != DocTypes.SoapEnvelope)
                        return true;
                    break;
                }

            return false;
        }

        /// <summary>
        ///     Эвристическое определение типа ЭС по объекту (который должен являться классом типа ED)
        /// </summary>
        /// <param name="ed">Объект ЭС</param>
        /// <returns>Тип ЭС</returns>
        public static DocTypes GetObjectType(object ed)
        {
            ED tmp = ed as ED;
            // Null and objects that are not ED give Unknown.
            return tmp?.edType ?? DocTypes.Unknown;
        }

        /// <summary>
        ///     Определить кодировку XML файла
        /// </summary>
        /// <param name="strFileName">Имя файла</param>
        /// <returns>Объект типа Encoding, если кодировка определена, может быть null, если кодировка по умолчанию UTF-8</returns>
        public static Encoding GetFileEncoding(string strFileName)
        {
            using (StreamReader sr = new StreamReader(strFileName))
            {
                return GetEncoding(sr);
            }
        }

        /// <summary>
        ///     Определить кодировку XML потока (кодировка по умолчанию UTF-8)
        /// </summary>
        /// <param name="s">Поток, содержащий XML</param>
        public static Encoding GetStreamEncoding(Stream s)
        {
            // Unlike GetStreamType, this always starts from offset 0 and leaves the stream at 0,
            // not at the caller's position. The stream must support seeking.
            s.Seek(0, SeekOrigin.Begin);
            StreamReader sr = new StreamReader(s);

            Encoding retvalue = GetEncoding(sr);

            s.Seek(0, SeekOrigin.Begin);
            return retvalue;
        }

        /// <summary>
        ///     Определить кодировку XML документа, читаемого посредством TextReader (кодировка по умолчанию UTF-8)
        /// </summary>
        /// <param name="tr">TextReader, открытый/настроенный на чтение XML</param>
        private static Encoding GetEncoding(TextReader tr)
        {
            try
            {
                XmlTextReader xmlReader = new XmlTextReader(tr);
                xmlReader.XmlResolver = null;

                while (xmlReader.Read())
                {
                    if (xmlReader.NodeType == XmlNodeType.XmlDeclaration)
                    {
                        string strEncoding = xmlReader.GetAttribute("encoding");

                        // A missing, blank or utf-8 encoding returns the shared BOM-less instance.
                        // Any other name goes to Encoding.GetEncoding, which throws for unknown
                        // names. That throw is caught below and UTF-8 is returned.
                        if (String.IsNullOrWhiteSpace(strEncoding) || strEncoding.Equals("utf-8", StringComparison.OrdinalIgnoreCase))
                            return _utf8Encoding;
                        return System.Text.Encoding.GetEncoding(strEncoding);
                    }

                    // An XML declaration can only come before the root element, so scanning stops
                    // there.
                    if (xmlReader.NodeType == XmlNodeType.Element)
                        break;
                }
            }
            catch (Exception)
            {
            }

            return _utf8Encoding;
        }
    }
}
