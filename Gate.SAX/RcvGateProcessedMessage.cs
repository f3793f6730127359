/*
 * Wraps a message read by the receiving gate. Its storage attributes are built up front from the
 * file name, document type, receive time and SOAP message info. An envelope that carries
 * acknowledgement info makes the message a ticket. storeSoapEnvelope and storeTicket both insert
 * the source stream through Save and log the new id; storeTicket first adds the reason and the
 * date. InStorage turns true once Save has assigned the record id.
 */
using System;
using System.IO;

using syvelio.Ufebs;
using obveza.Logs;
using obveza.Ufebs;
using obveza.Ufebs.Envelope;
using obveza.Ufebs.Enums;
using beltatra.Gate.ProcessingData;
using beltatra.Stg;

namespace beltatra.Gate.SAX
{
    public class RcvGateProcessedMessage : AProcessedMessage
    {
        readonly AcknowledgementInfo13 _ackInfo;

        public StorageAttributes Attributes { get; }
        public String IdInStorage { get; private set; }
        private Stream SourceStream { get; set; }

        public override bool InStorage => IdInStorage != null;
        public bool IsTicket => _ackInfo != null;

        public RcvGateProcessedMessage(ASourceGateMessage sourceMessage, DocTypes docType, SoapEnvelope soapEnvelope)
            : base(sourceMessage.GateName, sourceMessage.Filename)
        {
            Attributes = new StorageAttributes();
            Attributes.DocType = docType;
            Attributes.FileName = sourceMessage.Filename;
            Attributes.ReceiveTime = System.DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss");
            Attributes.State = DocState.Accepted;
            SourceStream = sourceMessage.InputStream;

            // The log line below prints an empty MessageID when the envelope has no message info.
            fillMessageInfo(soapEnvelope.MessageInfo13);
            
            ObvezaLog.Print(LogMsgTypes.Info, GateName, "MessageID=" + Attributes.MessageId);

            _ackInfo = soapEnvelope.AcknowledgementInfo13; 
        }

        /// <summary>
        /// A null message info leaves the three id attributes unset.
        /// </summary>
        private void fillMessageInfo(MessageInfo13 messageInfo)
        {
            if( messageInfo == null ) return;
            Attributes.AppMessageId = messageInfo.AppMessageID;
            Attributes.MessageId = messageInfo.MessageID;
            Attributes.RefMessageId = messageInfo.CorrelationMessageID;
        }
 
        public override void Save(IStorage storage)
        {
            IdInStorage = storage.Insert(SourceStream, Attributes);
            // The id is written back so that anyone holding Attributes sees the record id.
            Attributes.RecId = IdInStorage;
        }

        public void storeSoapEnvelope(IStorage storage)
        {
            Save(storage);
            ObvezaLog.PrintFileName(LogMsgTypes.Trace, GateName, SourceFilename, Properties.Resource.gateLogIncomingMessageFileStored, SourceFilename, IdInStorage);
        }

        /// <summary>
        /// Call this only for tickets, because _ackInfo is dereferenced without a check. Any result
        /// code other than "0000" stores the result text as Reason. EDDate gets the current date as
        /// yyyy-MM-dd.
        /// </summary>
        public void storeTicket(IStorage storage)
        { 
            int ackType = _ackInfo.AcknowledgementType;
            string resultCode = _ackInfo.ResultCode;
            string resultText = _ackInfo.ResultText;
            if (resultCode != "0000")
                Attributes.Reason = resultText;
            Attributes.EDDate = System.DateTime.Now.ToString("yyyy-MM-dd");

            Save(storage); 
            ObvezaLog.PrintFileName(LogMsgTypes.Trace, GateName, Path.GetFileName(SourceFilename), Properties.Resource.gateLogTicketFileStored, SourceFilename, IdInStorage, ackType);
        }
    }
}
