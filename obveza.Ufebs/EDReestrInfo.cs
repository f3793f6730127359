using System.Collections.Generic;
using System.Xml;
using obveza.Ufebs.Serialization;

namespace obveza.Ufebs
{
    /// <summary>
    /// Register information: an optional TransactionID attribute followed by any number of
    /// EDReestrFieldList children, each read and written by FieldList.
    /// </summary>
    public class EDReestrInfo : ISerialize
    {
        public string TransactionID { get; set; }
        public List<FieldList> EDReestrFieldList { get; set; } = new List<FieldList>();

        public EDReestrInfo()
        {
        }

        /// <summary>
        /// The items are copied into the list created at construction, so later changes to the
        /// caller's list do not reach this object; the FieldList objects themselves are shared. A
        /// null list leaves the list empty.
        /// </summary>
        public EDReestrInfo(string pTransactionID, List<FieldList> pEDReestrFieldList)
        {
            TransactionID = pTransactionID;
            if (pEDReestrFieldList != null)
            {
                foreach (FieldList item in pEDReestrFieldList)
                    EDReestrFieldList.Add(item);
            }
        }

        public void Save(BaseEDSerializer sr)
        {
            sr.Writer.WriteStartElement("ed", "EDReestrInfo", sr.NSMan.LookupNamespace("ed"));
            // A null TransactionID writes no attribute, and Load reads its absence back as null.
            if (TransactionID != null)
                sr.Writer.WriteAttributeString("TransactionID", TransactionID);

            if (EDReestrFieldList.Count > 0)
            {
                foreach (FieldList item in EDReestrFieldList)
                    item.Save(sr);
            }

            sr.Writer.WriteEndElement();
        }

        public object Load(BaseEDSerializer sr)
        {
            if (BaseEDSerializer.PreCheckElement(sr, "EDReestrInfo", "ed"))
            {
                TransactionID = sr.Reader.GetAttribute("TransactionID");
            }
            else
            {
                // Anything other than the expected start element, as judged by PreCheckElement,
                // throws instead of being skipped.
                throw new ESerializerException(GetType().Name);
            }

            if (sr.Reader.IsEmptyElement)
                return this;
            else while (sr.Reader.Read())
                {
                    // Each matching child creates a fresh FieldList, which is loaded from the
                    // current reader position and appended. The list is not cleared first, so
                    // loading into an already filled object adds to its contents.
                    if (sr.Reader.LocalName == "EDReestrFieldList" &&
                        sr.Reader.NamespaceURI == sr.NSMan.LookupNamespace("ed"))
                    {
                        var fieldList = new FieldList(FieldListType.EDReestrFieldList);
                        fieldList.Load(sr);
                        EDReestrFieldList.Add(fieldList);
                    }
                    else if (sr.Reader.NodeType == XmlNodeType.EndElement &&
                             sr.Reader.LocalName == "EDReestrInfo")
                    {
                        // Stops on this element's closing tag, leaving the reader on it for the
                        // caller.
                        break;
                    }
                }
            return this;
        }
    }
}
