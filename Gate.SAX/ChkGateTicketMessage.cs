/*
 * Ticket message built from a stored record's attributes, which supply its storage id and file
 * name; Envelope is filled in later, once the ticket's SOAP envelope is read.
 */
using syvelio.Ufebs;
using obveza.Ufebs;
using obveza.Ufebs.Envelope;
using beltatra.Stg;

namespace beltatra.Gate.SAX;

public class ChkGateTicketMessage : UfebsGateMessage
{
    public string IdInStorage { get; }
    public StorageAttributes Attributes { get; }
    public SoapEnvelope Envelope { get; set; }

    public ChkGateTicketMessage(string gateName, string fullFilename, StorageAttributes attributes) :
        base(gateName, fullFilename, true, false)
    {
        IdInStorage = attributes.RecId;
        Filename = attributes.FileName;
        Attributes = attributes;
    }
}
