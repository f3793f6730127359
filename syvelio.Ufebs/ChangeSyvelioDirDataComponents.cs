/*
 * Models groups of sender identifiers (UIS and SWIFTBIC) and the type numbers listed under each as
 * XML components, and converts them to and from XML. Each component class passes its tag name to
 * the base constructor and returns its own serializer from createUfebsComponentSerializer. The
 * serializer fills or writes the component through four hooks: attributes, and then each child
 * element. Parents keep their children in lists created in their constructors and handle them
 * through the children's own Save and Load, so each class handles one level of a nesting such as
 * OURSWIFTBIC, SenderSWIFTBIC, SWIFTTypeList. Most child lookups check the "ed" namespace URI
 * taken from the shared BaseEDSerializer.NSManager.
 */
using System.Xml;
using obveza.Ufebs;
using obveza.Ufebs.Serialization;
using obveza.Ufebs.Enums;
using System.Collections.Generic;

namespace syvelio.Ufebs
{
    /// <summary>
    /// Serializes an IsoTypeList as an element whose only content is the ISOTypeNo attribute; the
    /// empty element hooks mean it has no children to write or read.
    /// </summary>
    public class IsoTypeListSerializer : TUfebsComponentSerializer<IsoTypeList>
    {
        public IsoTypeListSerializer(IsoTypeList ufebs_component) : base(ufebs_component) { }

        protected override void writeAttributes(XmlWriter writer)
        {
            // ISOTypeNo is required here: it is written whatever its value, unlike the optional
            // SWIFTBIC attributes of the sender components below.
            writer.WriteAttributeString("ISOTypeNo", UfebsComponent.ISOTypeNo);
        }

        protected override void writeElements(XmlWriter writer)
        {
        }

        protected override void readAttributes(XmlReader reader)
        {
            // Rejects an element outside the "ed" namespace before any attribute is read, throwing
            // ESerializerException with this component's tag name; every other "ed" check in this
            // file follows the same pattern.
            if (!checkReaderNamespace(reader, "ed"))
                throw new ESerializerException(UfebsComponent.TagName);

            // GetAttribute yields null when the attribute is absent, so a missing ISOTypeNo leaves
            // the property null rather than failing.
            UfebsComponent.ISOTypeNo = reader.GetAttribute("ISOTypeNo");
        }

        protected override void readElement(XmlReader reader)
        {
        }
    }

    /// <summary>
    /// Holds a required UIS, an optional SWIFTBIC and any number of ISOTypeList children under the
    /// SenderISOUIS tag.
    /// </summary>
    public class SenderIsoUis : AUfebsComponent
    {
        public string UIS { get; set; }
        public string SWIFTBIC { get; set; }
        public List<IsoTypeList> ISOTypeList { get; set; }

        public SenderIsoUis()
            : base("SenderISOUIS")
        {
            // The list is created here so the serializer can Add to it and run ForEach over it
            // with no null check; an empty list writes no children.
            ISOTypeList = new List<IsoTypeList>();
        }

        protected override AUfebsComponentSerializer createUfebsComponentSerializer()
        {
            return new SenderIsoUisSerializer(this);
        }
    }

    /// <summary>
    /// Mirrors SenderIsoUis to XML: UIS and SWIFTBIC become attributes, and each ISOTypeList entry
    /// becomes a child element.
    /// </summary>
    public class SenderIsoUisSerializer : TUfebsComponentSerializer<SenderIsoUis>
    {
        public SenderIsoUisSerializer(SenderIsoUis ufebs_component) : base(ufebs_component) { }

        protected override void writeAttributes(XmlWriter writer)
        {
            writer.WriteAttributeString("UIS", UfebsComponent.UIS);

            // SWIFTBIC is optional, and both null and empty omit it. Because reading yields null
            // for a missing attribute, a SWIFTBIC of "" that is saved and loaded again comes back
            // as null.
            if (!string.IsNullOrEmpty(UfebsComponent.SWIFTBIC))
                writer.WriteAttributeString("SWIFTBIC", UfebsComponent.SWIFTBIC);
        }

        protected override void writeElements(XmlWriter writer)
        {
            // Children are written in list order, each through its own serializer via Save.
            UfebsComponent.ISOTypeList.ForEach(x => x.Save(writer));
        }

        protected override void readAttributes(XmlReader reader)
        {
            if (!checkReaderNamespace(reader, "ed"))
                throw new ESerializerException(UfebsComponent.TagName);

            UfebsComponent.UIS = reader.GetAttribute("UIS");
            // An absent SWIFTBIC reads back as null, which is the case writeAttributes leaves out.
            UfebsComponent.SWIFTBIC = reader.GetAttribute("SWIFTBIC");
        }

        protected override void readElement(XmlReader reader)
        {
            // Only an ISOTypeList element in the "ed" namespace is taken, and this method passes
            // over any other child. Each match becomes a new IsoTypeList appended in document
            // order, so duplicates are kept.
            if (reader.LocalName == "ISOTypeList" && reader.NamespaceURI == BaseEDSerializer.NSManager.LookupNamespace("ed"))
            {
                var item = new IsoTypeList();
                item.Load(reader);
                UfebsComponent.ISOTypeList.Add(item);
            }
        }
    }

    /// <summary>
    /// Has the same shape as SenderIsoUis but with no SWIFTBIC: a required UIS and TSLCTypeList
    /// children under the SenderTSLCUIS tag.
    /// </summary>
    public class SenderTslcUis : AUfebsComponent
    {
        public string UIS { get; set; }
        public List<TslcTypeList> TSLCTypeList { get; set; }

        public SenderTslcUis() : base("SenderTSLCUIS") 
        {
            TSLCTypeList = new List<TslcTypeList>();
        }

        protected override AUfebsComponentSerializer createUfebsComponentSerializer()
        {
            return new SenderTslcUisSerializer(this);
        }
    }

    /// <summary>
    /// Reading and writing mirror each other over UIS and the TSLCTypeList children; the read hooks
    /// come first in the source, which has no effect on behavior.
    /// </summary>
    public class SenderTslcUisSerializer : TUfebsComponentSerializer<SenderTslcUis>
    {
        public SenderTslcUisSerializer(SenderTslcUis ufebs_component) : base(ufebs_component) { }

        protected override void readAttributes(XmlReader reader)
        {
            if (!checkReaderNamespace(reader, "ed"))
                throw new ESerializerException(UfebsComponent.TagName);

            UfebsComponent.UIS = reader.GetAttribute("UIS");
        }

        protected override void readElement(XmlReader reader)
        {
            // A child must match both the TSLCTypeList local name and the "ed" namespace URI. Each
            // match is loaded into a new TslcTypeList and appended.
            if (reader.LocalName == "TSLCTypeList" && reader.NamespaceURI == BaseEDSerializer.NSManager.LookupNamespace("ed"))
            {
                var item = new TslcTypeList();
                item.Load(reader);
                UfebsComponent.TSLCTypeList.Add(item);
            }
        }

        protected override void writeAttributes(XmlWriter writer)
        {
            // UIS is always written; this component has no optional attribute.
            writer.WriteAttributeString("UIS", UfebsComponent.UIS);
        }

        protected override void writeElements(XmlWriter writer)
        {
            UfebsComponent.TSLCTypeList.ForEach(x => x.Save(writer));
        }
    }

    /// <summary>
    /// Top of the SWIFT branch: an optional SWIFTBIC and SenderSWIFTBIC children under the
    /// OURSWIFTBIC tag, each child carrying its own SWIFTTypeList entries.
    /// </summary>
    public class OurSwiftBic : AUfebsComponent
    {
        public string SWIFTBIC { get; set; }
        
        public List<SenderSwiftBic> SenderSWIFTBIC { get; set; }

        public OurSwiftBic()
            : base("OURSWIFTBIC")
        {
            // Starts empty so that readElement can append and writeElements can iterate at once.
            SenderSWIFTBIC = new List<SenderSwiftBic>();
        }

        protected override AUfebsComponentSerializer createUfebsComponentSerializer()
        {
            return new OurSwiftBicSerializer(this);
        }
    }

    public class OurSwiftBicSerializer : TUfebsComponentSerializer<OurSwiftBic>
    {
        public OurSwiftBicSerializer(OurSwiftBic ufebs_component) : base(ufebs_component) { }

        protected override void writeAttributes(XmlWriter writer)
        {
            // Unlike the sender components, this element can have no attributes at all: when
            // SWIFTBIC is null or empty it is written bare.
            if (!string.IsNullOrEmpty(UfebsComponent.SWIFTBIC))
                writer.WriteAttributeString("SWIFTBIC", UfebsComponent.SWIFTBIC);
        }

        protected override void writeElements(XmlWriter writer)
        {
            // Each SenderSWIFTBIC saves its own nested SWIFTTypeList, so one Save per item writes
            // the whole subtree.
            foreach (var item in UfebsComponent.SenderSWIFTBIC)
            {
                item.Save(writer);
            }
        }

        protected override void readAttributes(XmlReader reader)
        {
            if (!checkReaderNamespace(reader, "ed"))
                throw new ESerializerException(UfebsComponent.TagName);

            UfebsComponent.SWIFTBIC = reader.GetAttribute("SWIFTBIC");
        }

        /// <summary>
        /// Discards every SenderSWIFTBIC child held so far. Among the list holders in this file,
        /// only this class and SenderSwiftBic override this hook, so the others keep their lists
        /// when it runs.
        /// </summary>
        protected override void clearElements()
        {
            UfebsComponent.SenderSWIFTBIC.Clear();
        }

        protected override void readElement(XmlReader reader)
        {
            // The child must be SenderSWIFTBIC in the "ed" namespace. Each one is loaded through
            // its own serializer, which in turn collects its SWIFTTypeList entries, and is then
            // appended.
            if (reader.LocalName == "SenderSWIFTBIC" && reader.NamespaceURI == BaseEDSerializer.NSManager.LookupNamespace("ed"))
            {
                SenderSwiftBic item = new SenderSwiftBic();
                item.Load(reader);
                UfebsComponent.SenderSWIFTBIC.Add(item);
            }
        }
    }

    /// <summary>
    /// Middle level of the SWIFT branch: a required UIS, an optional SWIFTBIC and the SWIFTTypeList
    /// entries for this sender, under the SenderSWIFTBIC tag.
    /// </summary>
    public class SenderSwiftBic : AUfebsComponent
    {
        public string UIS { get; set; }
        public string SWIFTBIC { get; set; }
        public List<SwiftTypeList> SWIFTTypeList { get; set; }

        public SenderSwiftBic() : base("SenderSWIFTBIC")
        {
            SWIFTTypeList = new List<SwiftTypeList>();
        }

        protected override AUfebsComponentSerializer createUfebsComponentSerializer()
        {
            return new SenderSwiftBicSerializer(this);
        }
    }

    /// <summary>
    /// Applies the same attribute rules as SenderIsoUisSerializer and adds a clearElements override
    /// for its SWIFTTypeList children.
    /// </summary>
    public class SenderSwiftBicSerializer : TUfebsComponentSerializer<SenderSwiftBic>
    {
        public SenderSwiftBicSerializer(SenderSwiftBic ufebs_component) : base(ufebs_component) { }

        protected override void writeAttributes(XmlWriter writer)
        {
            writer.WriteAttributeString("UIS", UfebsComponent.UIS);

            // Null or empty omits SWIFTBIC, so an empty value saved and loaded again comes back as
            // null.
            if (!string.IsNullOrEmpty(UfebsComponent.SWIFTBIC))
                writer.WriteAttributeString("SWIFTBIC", UfebsComponent.SWIFTBIC);
        }

        protected override void writeElements(XmlWriter writer)
        {
            foreach (var item in UfebsComponent.SWIFTTypeList)
            {
                item.Save(writer);
            }
        }

        protected override void readAttributes(XmlReader reader)
        {
            if (!checkReaderNamespace(reader, "ed"))
                throw new ESerializerException(UfebsComponent.TagName);

            UfebsComponent.UIS = reader.GetAttribute("UIS");
            UfebsComponent.SWIFTBIC = reader.GetAttribute("SWIFTBIC");
        }

        protected override void clearElements()
        {
            // Empties SWIFTTypeList through the base clearElements hook, as OurSwiftBicSerializer
            // does for its own children.
            UfebsComponent.SWIFTTypeList.Clear();
        }

        protected override void readElement(XmlReader reader)
        {
            // Each SWIFTTypeList child in the "ed" namespace becomes a new SwiftTypeList appended
            // in document order.
            if (reader.LocalName == "SWIFTTypeList" && reader.NamespaceURI == BaseEDSerializer.NSManager.LookupNamespace("ed"))
            {
                SwiftTypeList item = new SwiftTypeList();
                item.Load(reader);
                UfebsComponent.SWIFTTypeList.Add(item);
            }
        }
    }

    /// <summary>
    /// Leaf of the SWIFT branch, holding one SWIFTTypeNo attribute and no children.
    /// </summary>
    public class SwiftTypeList : AUfebsComponent
    {
        public string SWIFTTypeNo { get; set; }

        public SwiftTypeList() : base("SWIFTTypeList") { }

        protected override AUfebsComponentSerializer createUfebsComponentSerializer()
        {
            return new SwiftTypeListSerializer(this);
        }
    }

    public class SwiftTypeListSerializer : TUfebsComponentSerializer<SwiftTypeList>
    {
        public SwiftTypeListSerializer(SwiftTypeList ufebs_component) : base(ufebs_component) { }

        protected override void writeAttributes(XmlWriter writer)
        {
            // SWIFTTypeNo is written whatever its value, since the leaf has nothing else to carry.
            writer.WriteAttributeString("SWIFTTypeNo", UfebsComponent.SWIFTTypeNo);
        }

        protected override void writeElements(XmlWriter writer)
        {
        }

        protected override void readAttributes(XmlReader reader)
        {
            if (!checkReaderNamespace(reader, "ed"))
                throw new ESerializerException(UfebsComponent.TagName);

            // A missing SWIFTTypeNo reads as null.
            UfebsComponent.SWIFTTypeNo = reader.GetAttribute("SWIFTTypeNo");
        }

        protected override void readElement(XmlReader reader)
        {
        }
    }

    /// <summary>
    /// Same shape as IsoTypeList but under the ISOTSTypeList tag. It still uses the attribute name
    /// ISOTypeNo, not a name of its own.
    /// </summary>
    public class IsoTsTypeList : AUfebsComponent
    {
        public string ISOTypeNo { get; set; }

        public IsoTsTypeList() : base("ISOTSTypeList") { }

        protected override AUfebsComponentSerializer createUfebsComponentSerializer()
        {
            return new IsoTsTypeListSerializer(this);
        }
    }

    public class IsoTsTypeListSerializer : TUfebsComponentSerializer<IsoTsTypeList>
    {
        public IsoTsTypeListSerializer(IsoTsTypeList ufebs_component) : base(ufebs_component) { }

        protected override void writeAttributes(XmlWriter writer)
        {
            // ISOTypeNo is always written here, as for IsoTypeList.
            writer.WriteAttributeString("ISOTypeNo", UfebsComponent.ISOTypeNo);
        }

        protected override void writeElements(XmlWriter writer)
        {
        }

        protected override void readAttributes(XmlReader reader)
        {
            if (!checkReaderNamespace(reader, "ed"))
                throw new ESerializerException(UfebsComponent.TagName);

            UfebsComponent.ISOTypeNo = reader.GetAttribute("ISOTypeNo");
        }

        protected override void readElement(XmlReader reader)
        {
        }
    }

    /// <summary>
    /// Holds a required UIS, an optional SWIFTBIC and ISOTSTypeList children under the
    /// SenderISOTSUIS tag.
    /// </summary>
    public class SenderIsoTsUis : AUfebsComponent
    {
        public string UIS { get; set; }
        public string SWIFTBIC { get; set; }
        public List<IsoTsTypeList> ISOTSTypeList { get; set; }

        public SenderIsoTsUis()
            : base("SenderISOTSUIS")
        {
            ISOTSTypeList = new List<IsoTsTypeList>();
        }

        protected override AUfebsComponentSerializer createUfebsComponentSerializer()
        {
            return new SenderIsoTsUisSerializer(this);
        }
    }

    public class SenderIsoTsUisSerializer : TUfebsComponentSerializer<SenderIsoTsUis>
    {
        public SenderIsoTsUisSerializer(SenderIsoTsUis ufebs_component) : base(ufebs_component) { }

        protected override void writeAttributes(XmlWriter writer)
        {
            writer.WriteAttributeString("UIS", UfebsComponent.UIS);

            // Null and empty both omit SWIFTBIC, as for SenderIsoUis.
            if (!string.IsNullOrEmpty(UfebsComponent.SWIFTBIC))
                writer.WriteAttributeString("SWIFTBIC", UfebsComponent.SWIFTBIC);
        }

        protected override void writeElements(XmlWriter writer)
        {
            // Children are written in list order; an empty list writes none.
            UfebsComponent.ISOTSTypeList.ForEach(x => x.Save(writer));
        }

        protected override void readAttributes(XmlReader reader)
        {
            if (!checkReaderNamespace(reader, "ed"))
                throw new ESerializerException(UfebsComponent.TagName);

            UfebsComponent.UIS = reader.GetAttribute("UIS");
            UfebsComponent.SWIFTBIC = reader.GetAttribute("SWIFTBIC");
        }

        protected override void readElement(XmlReader reader)
        {
            // Only ISOTSTypeList children in the "ed" namespace are taken, each into a new
            // IsoTsTypeList.
            if (reader.LocalName == "ISOTSTypeList" && reader.NamespaceURI == BaseEDSerializer.NSManager.LookupNamespace("ed"))
            {
                var item = new IsoTsTypeList();
                item.Load(reader);
                UfebsComponent.ISOTSTypeList.Add(item);
            }
        }
    }

    /// <summary>
    /// Same shape as IsoTypeList under the ISOCTCCRTypeList tag, again with the ISOTypeNo attribute
    /// name.
    /// </summary>
    public class IsoCtccrTypeList : AUfebsComponent
    {
        public string ISOTypeNo { get; set; }

        public IsoCtccrTypeList() : base("ISOCTCCRTypeList") { }

        protected override AUfebsComponentSerializer createUfebsComponentSerializer()
        {
            return new IsoCtccrTypeListSerializer(this);
        }
    }

    public class IsoCtccrTypeListSerializer : TUfebsComponentSerializer<IsoCtccrTypeList>
    {
        public IsoCtccrTypeListSerializer(IsoCtccrTypeList ufebs_component) : base(ufebs_component) { }

        protected override void writeAttributes(XmlWriter writer)
        {
            writer.WriteAttributeString("ISOTypeNo", UfebsComponent.ISOTypeNo);
        }

        protected override void writeElements(XmlWriter writer)
        {
        }

        protected override void readAttributes(XmlReader reader)
        {
            if (!checkReaderNamespace(reader, "ed"))
                throw new ESerializerException(UfebsComponent.TagName);

            UfebsComponent.ISOTypeNo = reader.GetAttribute("ISOTypeNo");
        }

        protected override void readElement(XmlReader reader)
        {
        }
    }

    /// <summary>
    /// Holds a required UIS, an optional SWIFTBIC and ISOCTCCRTypeList children under the
    /// SenderISOCTCCRUIS tag.
    /// </summary>
    public class SenderIsoCtccrUis : AUfebsComponent
    {
        public string UIS { get; set; }
        public string SWIFTBIC { get; set; }
        public List<IsoCtccrTypeList> ISOCTCCRTypeList { get; set; }

        public SenderIsoCtccrUis()
            : base("SenderISOCTCCRUIS")
        {
            ISOCTCCRTypeList = new List<IsoCtccrTypeList>();
        }

        protected override AUfebsComponentSerializer createUfebsComponentSerializer()
        {
            return new SenderIsoCtccrUisSerializer(this);
        }
    }

    public class SenderIsoCtccrUisSerializer : TUfebsComponentSerializer<SenderIsoCtccrUis>
    {
        public SenderIsoCtccrUisSerializer(SenderIsoCtccrUis ufebs_component) : base(ufebs_component) { }

        protected override void writeAttributes(XmlWriter writer)
        {
            writer.WriteAttributeString("UIS", UfebsComponent.UIS);

            // Null and empty both omit SWIFTBIC.
            if (!string.IsNullOrEmpty(UfebsComponent.SWIFTBIC))
                writer.WriteAttributeString("SWIFTBIC", UfebsComponent.SWIFTBIC);
        }

        protected override void writeElements(XmlWriter writer)
        {
            UfebsComponent.ISOCTCCRTypeList.ForEach(x => x.Save(writer));
        }

        protected override void readAttributes(XmlReader reader)
        {
            if (!checkReaderNamespace(reader, "ed"))
                throw new ESerializerException(UfebsComponent.TagName);

            UfebsComponent.UIS = reader.GetAttribute("UIS");
            UfebsComponent.SWIFTBIC = reader.GetAttribute("SWIFTBIC");
        }

        protected override void readElement(XmlReader reader)
        {
            // Only ISOCTCCRTypeList children in the "ed" namespace are taken. Each becomes a new
            // IsoCtccrTypeList, appended in order.
            if (reader.LocalName == "ISOCTCCRTypeList" && reader.NamespaceURI == BaseEDSerializer.NSManager.LookupNamespace("ed"))
            {
                var item = new IsoCtccrTypeList();
                item.Load(reader);
                UfebsComponent.ISOCTCCRTypeList.Add(item);
            }
        }
    }

    /// <summary>
    /// Root of the MX branch: SWIFTBIC and MXSenderSWIFTBIC children under OURMXSWIFTBIC. Unlike
    /// OurSwiftBic, its SWIFTBIC is written whatever its value, and its serializer has no
    /// clearElements override.
    /// </summary>
    public class OurMxSwiftBic : AUfebsComponent
    {
        public string SWIFTBIC { get; set; }

        public List<MxSenderSwiftbic> MXSenderSWIFTBIC { get; set; }

        public OurMxSwiftBic() : base("OURMXSWIFTBIC")
        {
            MXSenderSWIFTBIC = new List<MxSenderSwiftbic>();
        }

        protected override AUfebsComponentSerializer createUfebsComponentSerializer()
        {
            return new OurMxSwiftBicSerializer(this);
        }
    }

    public class OurMxSwiftBicSerializer : TUfebsComponentSerializer<OurMxSwiftBic>
    {
        public OurMxSwiftBicSerializer(OurMxSwiftBic ufebs_component) : base(ufebs_component) { }

        protected override void readAttributes(XmlReader reader)
        {
            if (!checkReaderNamespace(reader, "ed"))
                throw new ESerializerException(UfebsComponent.TagName);

            UfebsComponent.SWIFTBIC = reader.GetAttribute("SWIFTBIC");
        }

        protected override void readElement(XmlReader reader)
        {
            // This matches on the local name alone, so an MXSenderSWIFTBIC child is loaded
            // whatever namespace URI it has.
            if (reader.LocalName == "MXSenderSWIFTBIC")
            {
                MxSenderSwiftbic item = new MxSenderSwiftbic();
                item.Load(reader);
                UfebsComponent.MXSenderSWIFTBIC.Add(item);
            }
        }

        protected override void writeAttributes(XmlWriter writer)
        {
            // SWIFTBIC is written with no null or empty test.
            writer.WriteAttributeString("SWIFTBIC", UfebsComponent.SWIFTBIC);
        }

        protected override void writeElements(XmlWriter writer)
        {
            // Each MX sender writes its own single SWIFTMXTypeList beneath it.
            foreach (MxSenderSwiftbic item in UfebsComponent.MXSenderSWIFTBIC)
            {
                item.Save(writer);
            }
        }
    }

    /// <summary>
    /// One MX sender: a UIS, an optional SWIFTBIC and a single SwiftMxTypeList object rather than a
    /// list, under the MXSenderSWIFTBIC tag.
    /// </summary>
    public class MxSenderSwiftbic : AUfebsComponent
    {
        public string UIS { get; set; }

        public string SWIFTBIC { get; set; }

        public SwiftMxTypeList SwiftMxTypeList { get; set; }

        public MxSenderSwiftbic() : base("MXSenderSWIFTBIC")
        {
            // The object is created here so readElement can load into it and writeElements can
            // save it with no null check. As a result a SWIFTMXTypeList child is saved even when
            // none was read.
            SwiftMxTypeList = new SwiftMxTypeList();
        }

        protected override AUfebsComponentSerializer createUfebsComponentSerializer()
        {
            return new MxSenderSwiftBicSerializer(this);
        }
    }

    public class MxSenderSwiftBicSerializer : TUfebsComponentSerializer<MxSenderSwiftbic>
    {
        public MxSenderSwiftBicSerializer(MxSenderSwiftbic ufebs_component) : base(ufebs_component) { }

        protected override void readAttributes(XmlReader reader)
        {
            UfebsComponent.UIS = reader.GetAttribute("UIS");
            UfebsComponent.SWIFTBIC = reader.GetAttribute("SWIFTBIC");
        }

        protected override void readElement(XmlReader reader)
        {
            // Every SWIFTMXTypeList child loads into the same existing instance, so with two such
            // elements the second Load works on the object the first one filled.
            if (reader.LocalName == "SWIFTMXTypeList")
                UfebsComponent.SwiftMxTypeList.Load(reader);
        }

        protected override void writeAttributes(XmlWriter writer)
        {
            writer.WriteAttributeString("UIS", UfebsComponent.UIS);

            // Only null omits SWIFTBIC here: an empty string is still written as SWIFTBIC="",
            // whereas the other sender serializers drop empty values too.
            if (UfebsComponent.SWIFTBIC != null)
                writer.WriteAttributeString("SWIFTBIC", UfebsComponent.SWIFTBIC);
        }

        protected override void writeElements(XmlWriter writer)
        {
            UfebsComponent.SwiftMxTypeList.Save(writer);
        }
    }

    /// <summary>
    /// Leaf of the MX branch, holding the SWIFTMXTypeNo attribute and no children.
    /// </summary>
    public class SwiftMxTypeList : AUfebsComponent
    {
        public string SWIFTMXTypeNo { get; set; }

        public SwiftMxTypeList() : base("SWIFTMXTypeList") { }

        protected override AUfebsComponentSerializer createUfebsComponentSerializer()
        {
            return new SwiftMxTypeListSerializer(this);
        }
    }

    public class SwiftMxTypeListSerializer : TUfebsComponentSerializer<SwiftMxTypeList>
    {
        public SwiftMxTypeListSerializer(SwiftMxTypeList ufebs_component) : base(ufebs_component) { }

        protected override void readAttributes(XmlReader reader)
        {
            // A missing SWIFTMXTypeNo reads as null.
            UfebsComponent.SWIFTMXTypeNo = reader.GetAttribute("SWIFTMXTypeNo");
        }

        protected override void readElement(XmlReader reader)
        {
        }

        protected override void writeAttributes(XmlWriter writer)
        {
            // SWIFTMXTypeNo is always written, including when it was never set.
            writer.WriteAttributeString("SWIFTMXTypeNo", UfebsComponent.SWIFTMXTypeNo);
        }

        protected override void writeElements(XmlWriter writer)
        {
        }
    }

}
