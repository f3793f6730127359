/*
 * Handles incoming SOAP envelopes and the follow-up steps on them. RegisterSoapEnvelope checks
 * type, encoding and authentication info, then stores the message as a ticket or as an envelope.
 * decodeEnvelope decrypts and/or unpacks a file in place, according to configuration.
 * processDecodedEd writes the envelope with a decoded body to a temp file and replaces the Receive
 * record with it. processTicket and UpdateState move the state of a sent record, and of its
 * original request in Input, forward from a ticket's result.
 */
using System;
using System.IO;
using syvelio.Ufebs;
using obveza.Logs;
using obveza.Tools;
using obveza.Tools.Package;
using obveza.Transport;
using obveza.Ufebs;
using obveza.Ufebs.Enums;
using obveza.Ufebs.Envelope;
using obveza.Sign;
using Resource = beltatra.Gate.SAX.Properties.Resource;
using Directories = beltatra.Cfg.Helpers.Directories;
using beltatra.Common;
using beltatra.Stg;
using beltatra.Cfg;
using ConfigMappers = beltatra.Cfg.ConfigMappers;


namespace beltatra.Gate.SAX;

public class ReceivedMessageProcessorNext
{
    private static readonly byte[] XmlBytes = {0x3c, 0x3f, 0x78, 0x6d, 0x6c}; // == "<?xml"
    private readonly string GateName;

    public ReceivedMessageProcessorNext(string gateName)
    {
        GateName = gateName;
    }

    public RcvGateProcessedMessage RegisterSoapEnvelope(ASourceGateMessage gateMessage)
    {
        // Both probes read the input stream before the envelope itself is read from it.
        DocTypes docType = BaseDocInquirer.GetStreamType(gateMessage.InputStream);

        if (!DocType.IsSOAP(docType))
        {
            throw new GateSaxException(Resource.gateSoapEnvelopeRequiredException);
        }

        System.Text.Encoding encoding = BaseDocInquirer.GetStreamEncoding(gateMessage.InputStream);

        //Если кодировка не Windows или UTF-8 - ошибка
        if (encoding.CodePage != 1251 && encoding.CodePage != System.Text.Encoding.UTF8.CodePage)
        {
            throw new GateSaxException(Resource.gateForbiddenEncodingException);
        }

        // The body object is cleared before Read, so the envelope is loaded without an attached
        // body stream.
        SoapEnvelope envelope = new SoapEnvelope();
        envelope.SigEnvelopeBody = new SigEnvelope();
        envelope.SigEnvelopeBody.Object = null;

        envelope.Read(gateMessage.InputStream);
        // Rewinds so the storing step below reads the message from its first byte.
        gateMessage.InputStream.Seek(0, SeekOrigin.Begin);

        //проверяем если нету ни АО ни КАО
        if (envelope.AcknowledgementInfo13 == null && envelope.SigEnvelopeBody.KA == null)
        {
            throw new GateSaxException(Resource.gateMissingAuthCodeException);
        }

        RcvGateProcessedMessage rcvMessage = new RcvGateProcessedMessage(gateMessage, docType, envelope);


        // The ticket or envelope kind is decided by RcvGateProcessedMessage from the type and
        // envelope, and it selects the target storage.
        if (rcvMessage.IsTicket)
        {
            rcvMessage.storeTicket(BeltatraStg.GateStorages.Ticket);
        }
        else
        {
            rcvMessage.storeSoapEnvelope(BeltatraStg.GateStorages.Receive);
        }
        
        return rcvMessage;
    }

    internal ChkGateDecodedMessage processDecodedEd(ChkGateEncodedMessage encodedMessage, SoapEnvelope envelope,
        string envelopeBodyFileName)
    {
        // Scratch file for the rebuilt envelope, scoped by TempFile for the rest of the method.
        string tempEdFileName = Path.Combine(Directories.Common.Tmp, Path.GetRandomFileName());

        using (new TempFile(tempEdFileName))
        {
            /*
             * В КАО во Body должен быть base64Binary
             * Если поторопиться и проверить это на этапе загрузки контейнера, то Body осядет в памяти
             * Чтобы этого не допустить, подготавливаю OutputStream для записи envelope.Body во временный файл
             * В прочем, я не удостоверился, что при загрузке контейнера тело прочитанного файла сохранится в памяти
             * Но здесь код написан с учетом его записи во временный файл.
             */
            DocInfo info;
            using (FileStream @in = new FileStream(envelopeBodyFileName, FileMode.Open, FileAccess.Read))
            {
                using (FileStream @out = new FileStream(tempEdFileName, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    // The body file becomes the envelope's body, so Save streams it into the
                    // output file.
                    envelope.SigEnvelopeBody.Object = @in;
                    envelope.Save(@out);
                    // Save has moved the input to its end, so it is rewound before the body's own
                    // attributes are read.
                    @in.Seek(0, SeekOrigin.Begin);
                    info = DocInquirer.GetStreamInfo(@in);
                }
            }
            // A missing date falls back to today as yyyy-MM-dd; the record state becomes INP_ED.
            StorageAttributes attributes = new StorageAttributes
            {
                EDNo = info.strNumber,
                EDAuthor = info.strAuthor,
                DocType = info.docType,
                EDDate = string.IsNullOrEmpty(info.strDate) ? DateTime.Now.ToString("yyyy-MM-dd") : info.strDate,
                State = DocState.INP_ED
            };
            BeltatraStg.GateStorages.Receive.Update(encodedMessage.IdInStorage, tempEdFileName, attributes);

            ObvezaLog.PrintFileName(LogMsgTypes.INFO, GateName, encodedMessage.Filename,
                Resource.gateLogIncomingMessageRecordFileUpdated, encodedMessage.Filename, encodedMessage.IdInStorage);

            return new ChkGateDecodedMessage(encodedMessage, info.docType);
        }
    }

    public void decodeEnvelope(string strObjFileName)
    {
        // With both crypt and pack off the file is already plain, and it is left as is.
        if (!ConfigMappers.beltatraCfg.Envelope.UseCrypt && !ConfigMappers.beltatraCfg.Envelope.UsePack)
        {
            return;
        }

        string strOutFileName = Path.Combine(Directories.Common.Tmp, Path.GetRandomFileName());



        bool bIs1cSimpleExchange;
        byte[] b = new byte[XmlBytes.Length];

        using (FileStream fsOutFile = new FileStream(strObjFileName, FileMode.OpenOrCreate, FileAccess.Read))
        {
            // A file shorter than the XML prefix, or not starting with it, counts as encoded. A
            // plain XML file is rejected below if either mode is enabled.
            bIs1cSimpleExchange = fsOutFile.Read(b, 0, XmlBytes.Length) == XmlBytes.Length &&
                                  Comparator.CompareHash(b, XmlBytes);
        }

        

        if (ConfigMappers.beltatraCfg.Envelope.UseCrypt)
        {
            if (bIs1cSimpleExchange)
            {
                throw new GateSaxException(Resource.gateMessageMustBeEncodedException);
            }

            ObvezaSign.Sign.Decode(strObjFileName, strOutFileName);

            ObvezaLog.Print(LogMsgTypes.VERB, GateName, Resource.gateLogMessageDecoded);
        }

        if (ConfigMappers.beltatraCfg.Envelope.UsePack)
        {
            if (bIs1cSimpleExchange)
            {
                throw new GateSaxException(Resource.gateMessageMustBePackedException);
            }

            // The output file location depends on the modes. With both on, decode goes obj→out and
            // unpack goes out→obj, so the result is already in obj. With only one on, the result
            // is in out.
            if (ConfigMappers.beltatraCfg.Envelope.UseCrypt)
            {
                Packman.UnpackFile(strOutFileName, strObjFileName);
                File.Delete(strOutFileName);
            }
            else
            {
                Packman.UnpackFile(strObjFileName, strOutFileName);
            }

            ObvezaLog.Print(LogMsgTypes.VERB, GateName, Resource.gateLogMessageUnpacked);
        }

        // True when exactly one mode is on, the case where the result sits in the temp file and
        // must replace the original.
        if (ConfigMappers.beltatraCfg.Envelope.UseCrypt ^ ConfigMappers.beltatraCfg.Envelope.UsePack)
        {
            File.Delete(strObjFileName);
            FileIoPatched.Move(strOutFileName, strObjFileName);
        }
    }

    /// <summary>
    /// A transport ticket for a sent envelope: result code "0000" marks the sent record (and its
    /// request in Input) delivered, any other code a delivery error, with the ticket as the
    /// response.
    /// </summary>
    internal void processTicket(ChkGateTicketMessage ticket)
    {
        SoapEnvelope envelope = new SoapEnvelope();
        envelope.SigEnvelopeBody = new SigEnvelope();
        envelope.SigEnvelopeBody.Object = null;
        envelope.Read(ticket.InputStream);
        ticket.Envelope = envelope;

        AcknowledgementInfo13 ack = envelope.AcknowledgementInfo13;
        DocState state = ack.ResultCode == "0000" ? DocState.Delivered : DocState.DeliverError;
        ResponseStr response = new ResponseStr
        {
            stgName = RespStgName.rsStgFile,
            key = ticket.IdInStorage,
            insTime = ticket.Attributes.ReceiveTime,
            state = ack.ResultCode,
            fileName = ticket.Filename
        };

        // If MessageInfo13 is absent, both ids are null and UpdateState returns without changes.
        UpdateState(envelope.MessageInfo13?.AppMessageID, envelope.MessageInfo13?.CorrelationMessageID, state, response);
    }

    internal void UpdateState(string appMessageId, string refMessageId, DocState state)
    {
        UpdateState(appMessageId, refMessageId, state, null);
    }

    private void UpdateState(string appMessageId, string refMessageId, DocState state, ResponseStr response)
    {
        if (appMessageId == null && refMessageId == null)
        {
            return;
        }

        try
        {
            // The correlation id, when present, takes priority and is matched against the message
            // id. Otherwise the application message id is used.
            var sentList = refMessageId != null
                ?BeltatraStg.GateStorages.Send.SelectByMessageId(refMessageId):
                BeltatraStg.GateStorages.Send.SelectByAppMessageId(appMessageId);

            
            // A missing or ambiguous sent record stops the update; the same applies to the input
            // lookup below.
            if (sentList.Count != 1)
            {
                return;
            }

            var sent = sentList[0];

            // The state only ever moves forward. For example, a sent record already at Delivered
            // is not set back to DeliverError.
            if (sent.State < state)
            {
                sent.State = state;
                BeltatraStg.GateStorages.Send.UpdateAttributes(sent.RecId, sent);
            }

            var inputList = BeltatraStg.GateStorages.Input.SelectByEdRefId(
                sent.EDAuthor, sent.EDDate, sent.EDNo);

            if (inputList.Count != 1)
            {
                return;
            }

            var input = inputList[0];
            string inputId = input.RecId;

            // Without a response, only a forward state change is written. With one, the response
            // text is always written, along with the higher of the two states.
            if (response == null)
            {
                if (input.State < state)
                {
                    ((IStorageAdapterForGates)BeltatraStg.GateStorages.Input).UpdateState(inputId, state);
                }
            }
            else
            {
                // метод UpdateState в AdapterForInputStorage - для одного типа, а для другого - нет (user_files -  нет)
                // при обработке входящих запрсов я делал отдельно в Receive
                if (input.State < state)
                {
                    input.State = state;
                }

                BeltatraStg.GateStorages.Input.UpdateState(inputId, input.State, response.Response);
            }
        }
        catch (Exception x)
        {

            // Lookup and update errors are logged with both ids and not rethrown, so the caller
            // carries on.
            ObvezaLog.PrintArgs(LogMsgTypes.ERROR, GateName, Resource.gateLogInitialMessageStatusUpdateError,
                refMessageId, appMessageId, x.ToString());
        }
    }
}
