/*
 * Implements the ED512 document: EDNo, EDDate and EDAuthor attributes plus a list of
 * ChangeSyvelioDirDataInfo components, each saving and loading itself. clear empties the list, and
 * readElement appends one component for each matching child element.
 */
using obveza.Ufebs;
using System.Collections.Generic;
using obveza.Ufebs.Enums;
using obveza.Ufebs.Serialization;

namespace syvelio.Ufebs
{
    [obveza.Ufebs.Serialization.Serializer(typeof(ED512))]
    public class ED512 : Esid
    {
        public List<ChangeSyvelioDirDataInfo> ChangeSYVELIODirDataInfo { get; set; } = new List<ChangeSyvelioDirDataInfo>();

        public ED512() : base()
        {
            edType = DocTypes.v512;
        }


        /// <summary>
        /// Only three header attributes are handled; unlike ED510 and ED511, no EDReceiver is
        /// written or read.
        /// </summary>
        protected override void writeAttributes(BaseEDSerializer sr)
        {
            sr.Writer.WriteAttributeString(nameof(EDNo), EDNo);
            sr.Writer.WriteAttributeString(nameof(EDDate), EDDate);
            sr.Writer.WriteAttributeString(nameof(EDAuthor), EDAuthor);
        }

        protected override void writeElements(BaseEDSerializer sr)
        {
            // Components are written in list order, each emitting its own DictionUpdateMode
            // attribute and child lists.
            foreach (var item in ChangeSYVELIODirDataInfo)
            {
                item.Save(sr);
            }
        }

        protected override void readAttributes(BaseEDSerializer sr)
        {
            if (sr.Reader.NamespaceURI != sr.NSMan.LookupNamespace("ed"))
                throw new ESerializerException(edType.ToString());

            EDNo = sr.Reader.GetAttribute(nameof(EDNo));
            EDDate = sr.Reader.GetAttribute(nameof(EDDate));
            EDAuthor = sr.Reader.GetAttribute(nameof(EDAuthor));
        }

        protected override void clear()
        {
            ChangeSYVELIODirDataInfo.Clear();
        }

        /// <summary>
        /// Both the local name and the ed namespace must match, so a same-named element from
        /// another namespace is skipped; the literal has to equal the tag on
        /// ChangeSyvelioDirDataInfo.
        /// </summary>
        protected override void readElement(BaseEDSerializer sr)
        {
            if (sr.Reader.LocalName == "ChangeSYVELIODirDataInfo" &&
                sr.Reader.NamespaceURI == sr.NSMan.LookupNamespace("ed"))
            {
                var servCode = new ChangeSyvelioDirDataInfo();
                servCode.Load(sr);
                ChangeSYVELIODirDataInfo.Add(servCode);
            }
        }
    }
}
