/*
 * Models one ChangeSYVELIODirDataInfo element: a DictionUpdateMode attribute plus seven lists of
 * child components. It is paired with a serializer that maps the element to and from XML. On
 * write, the attribute goes out first, then the children grouped by kind in a fixed order, each
 * child saving itself. On read, the element's namespace is checked before the attribute is taken.
 * Then readElement routes each child in the ed namespace to the matching list by its local name,
 * so order inside one kind is kept but kinds come back grouped.
 */
using System.Collections.Generic;
using obveza.Ufebs;
using System.Xml;
using obveza.Ufebs.Serialization;

namespace syvelio.Ufebs
{
    /// <summary>
    /// The tag string here, the one passed to the base constructor and the literal that ED512
    /// matches on are three separate literals, so all three must stay identical.
    /// </summary>
    [Tag("ChangeSYVELIODirDataInfo")]
    public class ChangeSyvelioDirDataInfo : AUfebsComponent
    {

        /// <summary>
        /// Read back as null when the attribute is absent, yet writeAttributes writes it
        /// unconditionally with no null check.
        /// </summary>
        public string DictionUpdateMode { get; set; }

        /// <summary>
        /// Each list starts empty, so a new instance writes no child elements until entries are
        /// added; a list becomes null only if a caller assigns null through its setter.
        /// </summary>
        public List<Counteragent> Counteragent { get; set; } = new List<Counteragent>();

        public List<OurSwiftBic> OURSWIFTBIC { get; set; } = new List<OurSwiftBic>();

        public List<SenderTslcUis> SenderTSLCUIS { get; set; } = new List<SenderTslcUis>();

        public List<SenderIsoUis> SenderISOUIS { get; set; } = new List<SenderIsoUis>();

        public List<SenderIsoTsUis> SenderISOTSUIS { get; set; } = new List<SenderIsoTsUis>();

        public List<SenderIsoCtccrUis> SenderISOCTCCRUIS { get; set; } = new List<SenderIsoCtccrUis>();


        public List<OurMxSwiftBic> OURMXSWIFTBIC { get; set; } = new List<OurMxSwiftBic>();

        public ChangeSyvelioDirDataInfo() : base("ChangeSYVELIODirDataInfo")
        {

        }

        /// <summary>
        /// Called by the base component to get the serializer bound to this instance, which then
        /// reads and writes this object's properties through UfebsComponent.
        /// </summary>
        protected override AUfebsComponentSerializer createUfebsComponentSerializer()
        {
            return new ChangeSyvelioDirDataInfoSerializer(this);
        }
    }


    /// <summary>
    /// Works on the single component handed to its constructor, exposed as UfebsComponent, so each
    /// serializer instance serves one component.
    /// </summary>
    public class ChangeSyvelioDirDataInfoSerializer : TUfebsComponentSerializer<ChangeSyvelioDirDataInfo>
    {
        public ChangeSyvelioDirDataInfoSerializer(ChangeSyvelioDirDataInfo ufebs_component)
            : base(ufebs_component)
        {

        }

        protected override void writeAttributes(XmlWriter writer)
        {
            writer.WriteAttributeString("DictionUpdateMode", UfebsComponent.DictionUpdateMode);
        }

        /// <summary>
        /// Children are written grouped by kind in this order, so input that interleaved
        /// Counteragent, OURSWIFTBIC, Counteragent is written back as Counteragent, Counteragent,
        /// OURSWIFTBIC. OURMXSWIFTBIC comes last here even though readElement tests it second.
        /// </summary>
        protected override void writeElements(XmlWriter writer)
        {
            foreach (var item in UfebsComponent.Counteragent)
            {
                item.Save(writer);
            }

            foreach (var item in UfebsComponent.OURSWIFTBIC)
            {
                item.Save(writer);
            }

            foreach (var item in UfebsComponent.SenderTSLCUIS)
            {
                item.Save(writer);
            }

            foreach (var item in UfebsComponent.SenderISOUIS)
            {
                item.Save(writer);
            }

            foreach (var item in UfebsComponent.SenderISOTSUIS)
            {
                item.Save(writer);
            }

            foreach (var item in UfebsComponent.SenderISOCTCCRUIS)
            {
                item.Save(writer);
            }

            foreach (var item in UfebsComponent.OURMXSWIFTBIC)
            {
                item.Save(writer);
            }
        }

        protected override void readAttributes(XmlReader reader)
        {
            // An element outside the ed namespace fails the whole load with ESerializerException
            // carrying the tag name, before DictionUpdateMode is touched.
            if (!checkReaderNamespace(reader, "ed"))
                throw new ESerializerException(UfebsComponent.TagName);
            UfebsComponent.DictionUpdateMode = reader.GetAttribute("DictionUpdateMode");
        }

        /// <summary>
        /// All seven lists, OURMXSWIFTBIC included, are cleared here, so reloading the same object
        /// replaces the previous entries.
        /// </summary>
        protected override void clearElements()
        {
            UfebsComponent.Counteragent.Clear();
            UfebsComponent.OURSWIFTBIC.Clear();
            UfebsComponent.SenderTSLCUIS.Clear();
            UfebsComponent.SenderISOUIS.Clear();
            UfebsComponent.SenderISOTSUIS.Clear();
            UfebsComponent.SenderISOCTCCRUIS.Clear();
            UfebsComponent.OURMXSWIFTBIC.Clear();
        }

        protected override void readElement(XmlReader reader)
        {
            // Child elements from any other namespace are skipped quietly here rather than
            // rejected, unlike the attribute check that throws.
            var ns = BaseEDSerializer.NSManager.LookupNamespace("ed");
            if (reader.NamespaceURI != ns) return;

            // Each case builds a fresh child, lets it load itself from the reader and appends it,
            // so two Counteragent elements yield two entries in document order; names not listed
            // fall to default and are ignored.
            switch (reader.LocalName)
            {
                case "Counteragent":
                    var counteragent = new Counteragent();
                    counteragent.Load(reader);
                    UfebsComponent.Counteragent.Add(counteragent);
                    break;
                case "OURSWIFTBIC":
                    var ourSwiftBic = new OurSwiftBic();
                    ourSwiftBic.Load(reader);
                    UfebsComponent.OURSWIFTBIC.Add(ourSwiftBic);
                    break;
                case "OURMXSWIFTBIC":
                    var ourMxSwiftBic = new OurMxSwiftBic();
                    ourMxSwiftBic.Load(reader);
                    UfebsComponent.OURMXSWIFTBIC.Add(ourMxSwiftBic);
                    break;
                case "SenderTSLCUIS":
                    var senderTslcUis = new SenderTslcUis();
                    senderTslcUis.Load(reader);
                    UfebsComponent.SenderTSLCUIS.Add(senderTslcUis);
                    break;
                case "SenderISOUIS":
                    var senderIsoUis = new SenderIsoUis();
                    senderIsoUis.Load(reader);
                    UfebsComponent.SenderISOUIS.Add(senderIsoUis);
                    break;
                case "SenderISOTSUIS":
                    var senderIsoTsUis = new SenderIsoTsUis();
                    senderIsoTsUis.Load(reader);
                    UfebsComponent.SenderISOTSUIS.Add(senderIsoTsUis);
                    break;
                case "SenderISOCTCCRUIS":
                    var senderIsoCtccrUis = new SenderIsoCtccrUis();
                    senderIsoCtccrUis.Load(reader);
                    UfebsComponent.SenderISOCTCCRUIS.Add(senderIsoCtccrUis);
                    break;
                default:
                    break;
            }
        }
    }
}
