/*
 * Serialises processing and settlement details of a message in the "ed" namespace.
 * ProcessingDetails carries optional date attributes and a nested Session. SettlementCondition
 * carries a condition code and one scheme-parameter object, which is picked while reading by the
 * child's name from three SchemeParameters subclasses; CoverFundsSchemeParameters nests a
 * CoverSum. Each Load expects the reader on its own start element and throws ESerializerException
 * otherwise. Loads that read children walk forward to their closing tag, while the attribute-only
 * Loads leave the reader on the start element.
 */
using obveza.Ufebs.Serialization;

namespace obveza.Ufebs
{
    /// <summary>
    /// How a message is processed: a scenario and debit and credit dates as optional attributes,
    /// plus at most one Session child.
    /// </summary>
    public class ProcessingDetails : ISerialize
    {
        public string BusinessScenario { get; set; }
        public string DebitDate { get; set; }
        public string CreditDate { get; set; }
        public Session Session { get; set; }

        public void Save(BaseEDSerializer sr)
        {
            sr.Writer.WriteStartElement("ed", "ProcessingDetails", sr.NSMan.LookupNamespace("ed"));
            // Null attributes are left out, and Load reads missing ones back as null, so each one
            // round-trips.
            if (BusinessScenario != null)
                sr.Writer.WriteAttributeString("BusinessScenario", BusinessScenario);
            if (DebitDate != null)
                sr.Writer.WriteAttributeString("DebitDate", DebitDate);
            if (CreditDate != null)
                sr.Writer.WriteAttributeString("CreditDate", CreditDate);

            // The Session element is written only when a Session object is present.
            Session?.Save(sr);

            sr.Writer.WriteEndElement();
        }

        public object Load(BaseEDSerializer sr)
        {
            if (BaseEDSerializer.PreCheckElement(sr, "ProcessingDetails"))
            {
                // Attributes are read before the empty-element check, so a self-closing element
                // still yields them.
                BusinessScenario = sr.Reader.GetAttribute("BusinessScenario");
                DebitDate = sr.Reader.GetAttribute("DebitDate");
                CreditDate = sr.Reader.GetAttribute("CreditDate");

                // A self-closing element has no closing tag, so returning here stops the loop from
                // reading past it into the parent.
                if (sr.Reader.IsEmptyElement) return this;

                while (sr.Reader.Read())
                {
                    // A Session child replaces any earlier one. Session.Load stops on its own
                    // closing tag, and this loop then continues to the ProcessingDetails closing
                    // tag.
                    if (BaseEDSerializer.PreCheckElement(sr, "Session"))
                    {
                        Session = new Session();
                        Session.Load(sr);
                    }
                    else if (sr.Reader.NodeType == System.Xml.XmlNodeType.EndElement &&
                             sr.Reader.LocalName == "ProcessingDetails")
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

    /// <summary>
    /// A time interval kept as two attribute strings; no time format is checked.
    /// </summary>
    public class TimeFromTo : ISerialize
    {
        public string TimeFrom { get; set; }
        public string TimeTo { get; set; }

        public void Save(BaseEDSerializer sr)
        {
            sr.Writer.WriteStartElement("ed", "TimeFromTo", sr.NSMan.LookupNamespace("ed"));
            // Both attributes are written unconditionally, unlike the optional attributes
            // elsewhere in this file.
            sr.Writer.WriteAttributeString("TimeFrom", TimeFrom);
            sr.Writer.WriteAttributeString("TimeTo", TimeTo);
            sr.Writer.WriteEndElement();
        }

        public object Load(BaseEDSerializer sr)
        {
            // Only the local name is compared, not the namespace. Only attributes are read, and
            // the reader does not move, so any child content is left for the caller's loop.
            if (sr.Reader.NodeType == System.Xml.XmlNodeType.Element && sr.Reader.LocalName == "TimeFromTo")
            {
                TimeFrom = sr.Reader.GetAttribute("TimeFrom");
                TimeTo = sr.Reader.GetAttribute("TimeTo");
            }
            else
            {
                throw new ESerializerException(GetType().Name);
            }

            return this;
        }
    }

    /// <summary>
    /// A settlement session: an optional type attribute plus either a session identifier or a
    /// settlement time as a child element.
    /// </summary>
    public class Session : ISerialize
    {
        public string SessionType { get; set; }
        public string SessionID { get; set; }
        public string SettlementTime { get; set; }

        public void Save(BaseEDSerializer sr)
        {
            sr.Writer.WriteStartElement("ed", "Session", sr.NSMan.LookupNamespace("ed"));
            // SessionType is optional. SessionID wins when both values are set, and with neither
            // set an empty Session element is written.
            if (SessionType != null)
                sr.Writer.WriteAttributeString("SessionType", SessionType);
            if (SessionID != null)
                sr.Writer.WriteElementString("ed", "SessionID", sr.NSMan.LookupNamespace("ed"), SessionID);
            else if (SettlementTime != null)
                sr.Writer.WriteElementString("ed", "SettlementTime", sr.NSMan.LookupNamespace("ed"), SettlementTime);

            sr.Writer.WriteEndElement();
        }

        public object Load(BaseEDSerializer sr)
        {
            if (sr.Reader.NodeType == System.Xml.XmlNodeType.Element && sr.Reader.LocalName == "Session")
            {
                SessionType = sr.Reader.GetAttribute("SessionType");
            }
            else
            {
                throw new ESerializerException(GetType().Name);
            }

            // Without this check, a self-closing Session would make the loop read on into the
            // parent's content.
            if (sr.Reader.IsEmptyElement) return this;
            while (sr.Reader.Read())
            {
                if (sr.Reader.NodeType == System.Xml.XmlNodeType.Element)
                {
                    // Children are matched by local name only; whichever of SessionID or
                    // SettlementTime is read last wins, since each clears the other.
                    if (sr.Reader.LocalName == "SessionID")
                    {
                        SessionID = sr.Reader.ReadString();
                        SettlementTime = null;
                    }
                    else if (sr.Reader.LocalName == "SettlementTime")
                    {
                        SettlementTime = sr.Reader.ReadString();
                        SessionID = null;
                    }
                }
                else if (sr.Reader.NodeType == System.Xml.XmlNodeType.EndElement && sr.Reader.LocalName == "Session")
                {
                    break;
                }
            }

            return this;
        }
    }

    /// <summary>
    /// Settlement terms: a condition code attribute and at most one scheme-parameter child.
    /// </summary>
    public class SettlementCondition : ISerialize
    {
        public string ConditionCode { get; set; }

        public SchemeParameters SchemeParameters { get; set; }

        public void Save(BaseEDSerializer sr)
        {
            sr.Writer.WriteStartElement("ed", "SettlementCondition", sr.NSMan.LookupNamespace("ed"));
            // ConditionCode is written unconditionally, even when null.
            sr.Writer.WriteAttributeString("ConditionCode", ConditionCode);

            // SchemeParameters.Save is virtual, so the concrete subclass writes its own element,
            // and a bare SchemeParameters instance writes nothing.
            SchemeParameters?.Save(sr);

            sr.Writer.WriteEndElement();
        }

        public object Load(BaseEDSerializer sr)
        {
            if (BaseEDSerializer.PreCheckElement(sr, "SettlementCondition"))
            {
                ConditionCode = sr.Reader.GetAttribute("ConditionCode");

                if (sr.Reader.IsEmptyElement) return this;
                while (sr.Reader.Read())
                {
                    if (sr.Reader.NodeType == System.Xml.XmlNodeType.Element)
                    {
                        // The child's name decides which SchemeParameters subclass is created; any
                        // other child is ignored, and a later scheme element replaces an earlier
                        // one. Each subclass Load receives the reader on its own start element.
                        switch (sr.Reader.LocalName)
                        {
                            case "LiquidityReservationSchemeParameters":
                                LiquidityReservationSchemeParameters lr = new LiquidityReservationSchemeParameters();
                                lr.Load(sr);
                                SchemeParameters = lr;
                                break;
                            case "CoverFundsSchemeParameters":
                                CoverFundsSchemeParameters cf = new CoverFundsSchemeParameters();
                                cf.Load(sr);
                                SchemeParameters = cf;
                                break;
                            case "RCPSchemeParameters":
                                RcpSchemeParameters rcp = new RcpSchemeParameters();
                                rcp.Load(sr);
                                SchemeParameters = rcp;
                                break;
                        }
                    }
                    else if (sr.Reader.NodeType == System.Xml.XmlNodeType.EndElement &&
                             sr.Reader.LocalName == "SettlementCondition")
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

    /// <summary>
    /// Base for scheme parameters. Save writes nothing and Load returns null, so only the
    /// subclasses carry data. The base class does not implement ISerialize; each subclass adds it.
    /// </summary>
    public class SchemeParameters
    {
        public virtual void Save(BaseEDSerializer sr)
        {
        }

        public virtual object Load(BaseEDSerializer sr)
        {
            return null;
        }
    }

    /// <summary>
    /// Liquidity reservation scheme: an optional confirmation author and a CancelIfNotReserved flag
    /// kept as a string.
    /// </summary>
    public class LiquidityReservationSchemeParameters : SchemeParameters, ISerialize
    {
        public string ConfirmationMessageAuthor { get; set; }

        public string CancelIfNotReserved { get; set; }

        public override void Save(BaseEDSerializer sr)
        {
            // No prefix is given, so the writer uses a prefix already bound to the "ed" namespace
            // if one is in scope.
            sr.Writer.WriteStartElement("LiquidityReservationSchemeParameters", sr.NSMan.LookupNamespace("ed"));
            if (ConfirmationMessageAuthor != null)
                sr.Writer.WriteAttributeString("ConfirmationMessageAuthor", ConfirmationMessageAuthor);
            // CancelIfNotReserved is written even when null, while ConfirmationMessageAuthor is
            // written only when set.
            sr.Writer.WriteAttributeString("CancelIfNotReserved", CancelIfNotReserved);
            sr.Writer.WriteEndElement();
        }

        public override object Load(BaseEDSerializer sr)
        {
            // Reads attributes only and leaves the reader on the start element;
            // SettlementCondition's loop then moves past it.
            if (sr.Reader.NodeType == System.Xml.XmlNodeType.Element &&
                sr.Reader.LocalName == "LiquidityReservationSchemeParameters")
            {
                ConfirmationMessageAuthor = sr.Reader.GetAttribute("ConfirmationMessageAuthor");
                CancelIfNotReserved = sr.Reader.GetAttribute("CancelIfNotReserved");
            }
            else
            {
                throw new ESerializerException(GetType().Name);
            }

            return this;
        }
    }

    /// <summary>
    /// Cover funds scheme: an optional participant to notify plus an optional CoverSum child with
    /// the amount bounds.
    /// </summary>
    public class CoverFundsSchemeParameters : SchemeParameters, ISerialize
    {
        public string ParticipantToBeNotified { get; set; }
        public CoverSum CoverSum { get; set; }

        public override void Save(BaseEDSerializer sr)
        {
            sr.Writer.WriteStartElement("CoverFundsSchemeParameters", sr.NSMan.LookupNamespace("ed"));
            if (ParticipantToBeNotified != null)
                sr.Writer.WriteAttributeString("ParticipantToBeNotified", ParticipantToBeNotified);

            // CoverSum is written inside this element only when present.
            CoverSum?.Save(sr);

            sr.Writer.WriteEndElement();
        }

        public override object Load(BaseEDSerializer sr)
        {
            if (BaseEDSerializer.PreCheckElement(sr, "CoverFundsSchemeParameters"))
            {
                // Attributes are read before the empty-element check, so a self-closing element
                // still provides ParticipantToBeNotified.
                ParticipantToBeNotified = sr.Reader.GetAttribute("ParticipantToBeNotified");

                if (sr.Reader.IsEmptyElement) return this;
                while (sr.Reader.Read())
                {
                    // CoverSum.Load reads only attributes and does not move the reader, so this
                    // loop itself walks on to the CoverFundsSchemeParameters closing tag.
                    if (BaseEDSerializer.PreCheckElement(sr, "CoverSum"))
                    {
                        CoverSum = new CoverSum();
                        CoverSum.Load(sr);
                    }
                    else if (sr.Reader.NodeType == System.Xml.XmlNodeType.EndElement &&
                             sr.Reader.LocalName == "CoverFundsSchemeParameters")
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

    /// <summary>
    /// Minimum and maximum cover amounts held as strings; no numeric parsing or range check is done
    /// here.
    /// </summary>
    public class CoverSum : ISerialize
    {
        public string Min { get; set; }
        public string Max { get; set; }

        public void Save(BaseEDSerializer sr)
        {
            sr.Writer.WriteStartElement("CoverSum", sr.NSMan.LookupNamespace("ed"));
            // Both bounds are written unconditionally, whatever their values.
            sr.Writer.WriteAttributeString("Min", Min);
            sr.Writer.WriteAttributeString("Max", Max);
            sr.Writer.WriteEndElement();
        }

        public object Load(BaseEDSerializer sr)
        {
            // Matched by local name only; both bounds are read, and the reader stays on the
            // element.
            if (sr.Reader.NodeType == System.Xml.XmlNodeType.Element && sr.Reader.LocalName == "CoverSum")
            {
                Min = sr.Reader.GetAttribute("Min");
                Max = sr.Reader.GetAttribute("Max");
            }
            else
            {
                throw new ESerializerException(GetType().Name);
            }

            return this;
        }
    }

    /// <summary>
    /// Scheme parameters for the element named RCPSchemeParameters: a processing date range plus an
    /// optional clearing circuit.
    /// </summary>
    public class RcpSchemeParameters : SchemeParameters, ISerialize
    {
        public string BeginProcessingDate { get; set; }
        public string EndProcessingDate { get; set; }
        public string ClearingCircuit { get; set; }

        public override void Save(BaseEDSerializer sr)
        {
            // The element name is spelt RCPSchemeParameters, and Load checks the same spelling, so
            // the two sides must stay in step.
            sr.Writer.WriteStartElement("RCPSchemeParameters", sr.NSMan.LookupNamespace("ed"));
            // Both processing dates are always written; ClearingCircuit is written only when it is
            // set.
            sr.Writer.WriteAttributeString("BeginProcessingDate", BeginProcessingDate);
            sr.Writer.WriteAttributeString("EndProcessingDate", EndProcessingDate);
            if (ClearingCircuit != null)
                sr.Writer.WriteAttributeString("ClearingCircuit", ClearingCircuit);
            sr.Writer.WriteEndElement();
        }

        public override object Load(BaseEDSerializer sr)
        {
            if (sr.Reader.NodeType == System.Xml.XmlNodeType.Element &&
                sr.Reader.LocalName == "RCPSchemeParameters")
            {
                BeginProcessingDate = sr.Reader.GetAttribute("BeginProcessingDate");
                EndProcessingDate = sr.Reader.GetAttribute("EndProcessingDate");
                // A missing ClearingCircuit reads back as null, which matches Save leaving it out.
                ClearingCircuit = sr.Reader.GetAttribute("ClearingCircuit");
            }
            else
            {
                throw new ESerializerException(GetType().Name);
            }

            return this;
        }
    }
}
