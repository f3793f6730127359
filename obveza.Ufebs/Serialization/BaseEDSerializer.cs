/*
 * Base class for serializers that turn XML documents in the "ed" namespace into objects
 * implementing ISerialize, and back. A static namespace table, shared by every instance and by the
 * envelope classes, maps prefixes to URIs. Each Serialize overload puts a writer into the writer
 * field and then calls serialize, which writes the document, has the object save itself through
 * this serializer, then closes and clears the writer. Each Deserialize overload sets the reader
 * field and calls deserialize, which maps every element it meets to a type through mapObjects and
 * has a new instance load itself. The Reader and Writer properties throw when no such operation is
 * running.
 */
using System;
using System.Text;
using System.Xml;

namespace obveza.Ufebs.Serialization
{
    public abstract class BaseEDSerializer
    {
        static BaseEDSerializer()
        {
            // Built once per process in the static constructor. It is read-only after that.
            nsMan = new XmlNamespaceManager(new NameTable());
            nsMan.AddNamespace("dc", "urn:cbr-ru:dc:v1.0");
            nsMan.AddNamespace("ed", "urn:cbr-ru:ed:v2.0");
            nsMan.AddNamespace("dsig", "urn:cbr-ru:dsig:v1.1");
            nsMan.AddNamespace("sen", "urn:cbr-ru:dsig:env:v1.1");
            nsMan.AddNamespace("props", "urn:cbr-ru:msg:props:v1.2");
            nsMan.AddNamespace("props13", "urn:cbr-ru:msg:props:v1.3");
            nsMan.AddNamespace("eprops", "urn:cbr-rzn:msg:eprops:v1.0");
            nsMan.AddNamespace("env", "http://www.w3.org/2003/05/soap-envelope");
        }

        /// <summary>
        /// Used as the writer encoding by the Stream and TextWriter overloads of Serialize.
        /// </summary>
        public System.Text.Encoding Encoding { get; set; } = Encoding.GetEncoding(1251);

        protected struct ObjectMap
        {
            /// <summary>
            /// All map entries share the "ed" prefix. Only the local name differs from entry to
            /// entry.
            /// </summary>
            internal static readonly string prefix = "ed";
            internal string localName;
            internal Type objectType;
            public ObjectMap(string name, Type objtype)
            {
                localName = name;
                objectType = objtype;
            }
        }

        protected static readonly XmlNamespaceManager nsMan;

        public XmlNamespaceManager NSMan {
            get { return nsMan; }
        }

        public static XmlNamespaceManager NSManager {
            get { return nsMan; }
        }

        protected BaseEDSerializer() { }

        /// <summary>
        /// Deserialize() with no arguments reads this field, so it must be set before that call.
        /// </summary>
        protected System.IO.Stream stream = null;

        protected XmlReader reader = null;
        public XmlReader Reader
        {
            get
            {
                // The reader field is non-null only inside deserialize, so ISerialize.Load
                // implementations may only use Reader during loading.
                CheckForNull(reader, Properties.Resources.obvezaUFEBSSerializerIsNotReadable);
                return reader;
            }
        }

        protected XmlWriter writer = null;
        public XmlWriter Writer
        {
            get
            {
                // The writer field is non-null only inside serialize, between its creation and
                // Close.
                CheckForNull(writer, Properties.Resources.obvezaUFEBSSerializerIsNotWriteable);
                return writer;
            }
        }

        public System.IO.Stream Stream
        {
            get { return stream; }
        }

        /// <summary>
        /// Derived classes supply the table of element names and types that findObjectType
        /// searches.
        /// </summary>
        protected virtual ObjectMap[] mapObjects
        {
            get;
        }

        private void CheckForNull(object obj, string exceptionMessage)
        {
            if (obj == null)
                throw new ESerializerException(exceptionMessage, null);
        }

        private void serialize(object obj)
        {
            writer.WriteStartDocument();
            // obj must implement ISerialize, otherwise the cast throws before Save runs.
            ISerialize saver = (ISerialize)obj;
            saver.Save(this);
            writer.WriteEndDocument();
            writer.Close();
            // The writer is cleared so that Writer throws after serialization ends.
            writer = null;
        }

        public System.IO.MemoryStream Serialize(ED ed)
        {
            // Closing the writer does not close this MemoryStream, because CloseOutput defaults to
            // false. That is why it can be rewound and returned ready to read.
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            Serialize(stream, ed);
            stream.Seek(0, System.IO.SeekOrigin.Begin);
            return stream;
        }

        public virtual void Serialize(System.IO.Stream pStream, object obj)
        {
            if (!pStream.CanWrite)
                throw new ESerializerException(Properties.Resources.obvezaUFEBSSerializerThreadIsNotWriteable, null);
            XmlWriterSettings writerSettings = new XmlWriterSettings();
            writerSettings.Encoding = Encoding;
            writerSettings.Indent = true;
            writer = XmlWriter.Create(pStream, writerSettings);
            serialize(obj);
        }

        public void Serialize(System.IO.TextWriter textWriter, object obj)
        {
            XmlWriterSettings writerSettings = new XmlWriterSettings();
            writerSettings.Encoding = Encoding;
            writerSettings.Indent = true;

            // When the writer is created over a TextWriter, XmlWriter uses the TextWriter's
            // encoding and ignores the Encoding setting.
            writer = XmlWriter.Create(textWriter, writerSettings);
            serialize(obj);
        }

        public virtual void Serialize(XmlWriter pXmlWriter, object obj)
        {
            // A caller-supplied writer must still be in its start state, because serialize calls
            // WriteStartDocument on it. The writer is closed afterwards.
            writer = pXmlWriter;
            serialize(obj);
        }

        protected virtual object deserialize()
        {
            // This setting only takes effect when the caller passes an XmlTextReader to
            // Deserialize(XmlReader).
            if (reader is XmlTextReader)
                ((XmlTextReader)reader).Normalization = true;

            object retObj = null;
            try
            {
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        // Elements that Load leaves unread are looked up here as well, so an
                        // unmapped one raises the wrong-document-type error. If several objects
                        // load, the last one is returned.
                        Type objectType = findObjectType(reader);
                        if (objectType == null)
                            throw new ESerializerException(string.Format(Properties.Resources.obvezaUFEBSWrongDocTypeException, reader.LocalName, reader.NamespaceURI), null);
                        // The mapped type needs a public parameterless constructor and must
                        // implement ISerialize.
                        ISerialize loader = (ISerialize)Activator.CreateInstance(objectType);
                        retObj = loader.Load(this);
                    }
                }
            }
            catch (Exception ee)
            {
                // Every failure is wrapped, including the ESerializerException raised above, so
                // callers see the deserialization error with the real cause as InnerException.
                throw new ESerializerException(Properties.Resources.obvezaUFEBSEDDeserializationError,
                    ee);
            }
            finally
            {
                // The reader is closed even when the caller supplied it. Clearing the field makes
                // Reader throw afterwards.
                reader.Close();
                reader = null;
            }

            return retObj;
        }

        protected virtual Type findObjectType(XmlReader reader)
        {
            // Returns the first entry whose local name matches, provided the element is in the
            // "ed" namespace. For example, a name that exists in the map but sits in another
            // namespace returns null.
            foreach (ObjectMap map in mapObjects)
                if (map.localName == reader.LocalName)
                    if (reader.NamespaceURI == nsMan.LookupNamespace(ObjectMap.prefix))
                    {
                        return map.objectType;
                    }

            return null;
        }

        public virtual object Deserialize()
        {
            // Unlike Deserialize(Stream), this overload does not rewind the stream; it reads from
            // the stream's current position.
            if (!stream.CanRead)
                throw new ESerializerException(Properties.Resources.obvezaUFEBSSerializerThreadIsNotReadable, null);
            reader = XmlReader.Create(stream);
            return deserialize();
        }

        public virtual object Deserialize(System.IO.Stream pStream)
        {
            if (!pStream.CanRead)
                throw new ESerializerException(Properties.Resources.obvezaUFEBSSerializerThreadIsNotReadable, null);
            // Rewinds so the whole stream is parsed from the start. That requires a seekable
            // stream.
            pStream.Seek(0, System.IO.SeekOrigin.Begin);
            reader = XmlReader.Create(pStream);
            return deserialize();
        }

        public virtual object Deserialize(System.IO.TextReader pTextReader)
        {
            reader = XmlReader.Create(pTextReader);
            return deserialize();
        }

        public virtual object Deserialize(XmlReader pXmlReader)
        {
            reader = pXmlReader;
            return deserialize();
        }

        public static bool PreCheckElement(BaseEDSerializer sr, string elementName, string nameSpace = "ed")
        {
            // Reads through the Reader property, so this can only be used during deserialization.
            // A null or empty nameSpace checks the element name only.
            bool bRetVal = sr.Reader.NodeType == XmlNodeType.Element && sr.Reader.LocalName == elementName;
            if (!string.IsNullOrEmpty(nameSpace))
                bRetVal = bRetVal && (sr.Reader.NamespaceURI == sr.NSMan.LookupNamespace(nameSpace));
            return bRetVal;
        }

        public static bool PreCheckElement(BaseEDSerializer sr)
        {
            // Matches any element in the "ed" namespace, whatever its name.
            return sr.Reader.NodeType == XmlNodeType.Element && sr.Reader.NamespaceURI == sr.NSMan.LookupNamespace("ed");
        }

        public static bool PreCheckElementXmlReader(XmlReader xr, string elementName, string nameSpace,
            bool checkType = true)
        {
            bool bRetVal = xr.LocalName == elementName && xr.NamespaceURI == NSManager.LookupNamespace(nameSpace);
            // With checkType false an end tag with the same name and namespace also matches.
            // SigEnvelope.LoadElement relies on its caller to have filtered to elements already.
            if (checkType)
                bRetVal = bRetVal && xr.NodeType == XmlNodeType.Element;
            return bRetVal;
        }

        public static bool PreCheckElementXmlReader(XmlReader xr, string nameSpace)
        {
            // Matches any element in the given prefix's namespace. SoapEnvelope's block loaders
            // use it to pick up props13 children.
            return xr.NodeType == XmlNodeType.Element && xr.NamespaceURI == NSManager.LookupNamespace(nameSpace);
        }
    }
}
