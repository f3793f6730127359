/*
 * Defines InitialED, a reference element that reuses EDRefID under its own name. Also defines the
 * settlement-time limits SettleNotEarlier and SettleNotLater. SettleNotEarlier carries either a
 * session identifier or a settlement time; reading one clears the other. SettleNotLater carries
 * only a settlement time.
 */
using obveza.Ufebs.Serialization;

namespace obveza.Ufebs
{
    public class InitialED : EDRefID
    {
        public InitialED()
        {
            // Only the element name changes; reading and writing behave as in EDRefID.
            elementName = "InitialED";
        }
    }

    public class SettleNotEarlier : ISerialize
    {
        public string SessionID { get; set; }
        public string SettlementTime { get; set; }

        public void Save(BaseEDSerializer sr)
        {
            sr.Writer.WriteStartElement("ed", "SettleNotEarlier", sr.NSMan.LookupNamespace("ed"));

            // SessionID takes precedence when both are set, and with neither set the element is
            // written empty. A null namespace argument makes the writer resolve the "ed" prefix
            // from the scope.
            if (SessionID != null)
                sr.Writer.WriteElementString("ed", "SessionID", null, SessionID);
            else if (SettlementTime != null)
                sr.Writer.WriteElementString("ed", "SettlementTime", null, SettlementTime);

            sr.Writer.WriteEndElement();
        }

        public object Load(BaseEDSerializer sr)
        {
            if (BaseEDSerializer.PreCheckElement(sr, "SettleNotEarlier"))
            {
                // An empty element has no children and no closing tag, so the fields keep their
                // previous values.
                if (sr.Reader.IsEmptyElement) return this;
                while (sr.Reader.Read())
                {
                    if (sr.Reader.NodeType == System.Xml.XmlNodeType.Element)
                    {
                        switch (sr.Reader.LocalName)
                        {
                            // The child read last wins, because each case clears the other field.
                            case "SessionID":
                                SessionID = sr.Reader.ReadString();
                                SettlementTime = null;
                                break;
                            case "SettlementTime":
                                SettlementTime = sr.Reader.ReadString();
                                SessionID = null;
                                break;
                        }
                    }
                    else if (sr.Reader.NodeType == System.Xml.XmlNodeType.EndElement &&
                             sr.Reader.LocalName == "SettleNotEarlier")
                    {
                        break;
                    }
                }
            }
            else
            {
                throw new ESerializerException(GetType().Name);
            }

            return this;
        }
    }

    public class SettleNotLater : ISerialize
    {
        public string SettlementTime { get; set; }

        public void Save(BaseEDSerializer sr)
        {
            sr.Writer.WriteStartElement("ed", "SettleNotLater", sr.NSMan.LookupNamespace("ed"));

            // Written without a null check, so a SettlementTime element is always emitted.
            sr.Writer.WriteElementString("ed", "SettlementTime", null, SettlementTime);

            sr.Writer.WriteEndElement();
        }

        public object Load(BaseEDSerializer sr)
        {
            if (BaseEDSerializer.PreCheckElement(sr, "SettleNotLater"))
            {
                if (sr.Reader.IsEmptyElement) return this;
                while (sr.Reader.Read())
                {
                    // Every node is tested as a possible SettlementTime start element; other nodes
                    // are passed over until the closing tag.
                    if (BaseEDSerializer.PreCheckElement(sr, "SettlementTime"))
                    {
                        SettlementTime = sr.Reader.ReadString();
                    }
                    else if (sr.Reader.NodeType == System.Xml.XmlNodeType.EndElement &&
                             sr.Reader.LocalName == "SettleNotLater")
                    {
                        break;
                    }
                }
            }
            else
            {
                throw new ESerializerException(GetType().Name);
            }

            return this;
        }
    }
}
