/*
 * Runs the gate that accepts incoming UFEBS electronic documents, checks them and stores them in
 * the gate's input storage. Each registered message becomes a QueueItem in one shared
 * ConcurrentQueue, and the item's CurrentProcessor says which of three processors owns it.
 * UfebsQueueProcessor runs processUfebs on its items in parallel, and process checks encoding,
 * duplicates, attributes and attachments. Success passes the item to the store processor, whose
 * StoreMessage saves it and removes the source. A missing file passes it to the remover. The
 * EdRefId duplicate checker is registered in process and unregistered either when process fails or
 * after storing.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using obveza.Logs;
using obveza.Sign;
using obveza.Tools.Extensions;
using obveza.Transport;
using obveza.Ufebs;
using obveza.Ufebs.Enums;
using beltatra.Cfg;
using beltatra.Cfg.ConfigMappers;
using beltatra.Cfg.EnumTypes;
using beltatra.Cfg.Helpers;
using beltatra.Common.Tools;
using beltatra.Common.Tools.Helpers;
using beltatra.Gate.MessageRegistrar;
using beltatra.Gate.ProcessingData;
using beltatra.Gate.QueueProcessing;
using beltatra.Stg;
using SwiftContainer = syvelio.Ufebs.SwiftContainer;
using SwiftMxContainer = syvelio.Ufebs.SwiftMxContainer;

namespace beltatra.Gate.SAX
{
    public sealed class GateUfebs : FileRegistratorGate, IAuthorizationCodeController
    {
        /// <summary>
        /// OIDs copied from the signature settings in initialize; checkKA requires the signer
        /// certificate to carry at least one of them when both lists are non-empty.
        /// </summary>
        private string[] _mustKAOIDs;
        private readonly AQueueProcessor _performUfebsQueueProcessor;
        private readonly AQueueProcessor _removeItemQueueProcessor;
        private readonly AQueueProcessor _storeQueueProcessor;

        /// <summary>
        /// Shared by all three processors; an item stays in the queue while it moves between
        /// stages, and only its CurrentProcessor changes.
        /// </summary>
        private readonly ConcurrentQueue<QueueItem> _queue = new ConcurrentQueue<QueueItem>();

        /// <summary>
        /// Holds the EdRefIds of messages currently in progress, so two copies of one document
        /// cannot pass process at the same time.
        /// </summary>
        private readonly EdRefIdDuplicatesChecker _edRefIdDuplicatesChecker = new EdRefIdDuplicatesChecker();

        protected override bool UseLog => true;

        protected override bool IsGateEnabled => beltatraCfg.IsParticipantWorkMode();

        public GateUfebs(IMessageRegistrarFactory registrarFactory)
            : base(Properties.Resource.gateUfebsName, GateComponentType.Ufebs, registrarFactory, beltatraCfg.CasTransport,
                beltatraCfg.Ufebs)
        {
            // Outgoing exchange directory; StoreMessage raises the out-message event only when
            // this path is non-empty.
            _outPath = Directories.Exchange.Snd;

            _performUfebsQueueProcessor = new UfebsQueueProcessor(this, _queue, new AdaptiveDelay(100, 5));
            _removeItemQueueProcessor =
                new QueueItemRemover<QueueItem>(GateName, _queue, new AdaptiveDelay(50, 4));
            _storeQueueProcessor =
                new QueueSaver<QueueItem>(this, _queue, new AdaptiveDelay(50, 4));
            // Every processor shares the same queue, and each acts only on items whose
            // CurrentProcessor points to it.
            QueueProcessors = new AQueueProcessor[] { _performUfebsQueueProcessor, _removeItemQueueProcessor, _storeQueueProcessor };
        }

        protected override void registerMessage(GateMessage message)
        {
            // Back-pressure: the caller blocks while more than 500 items are pending, polling
            // every 100 ms, and stops waiting once cancellation is requested, so the queue can
            // exceed 500 on shutdown.
            while (_queue.Count > 500 && !_cancellationTokenSource.IsCancellationRequested)
            {
                System.Threading.Thread.Sleep(100);
            }

            // A new item always starts with the UFEBS processor as owner.
            _queue.Enqueue(new QueueItem(message, _performUfebsQueueProcessor));
        }

        public override bool initialize()
        {
            // Cached here because doLogicalControlAndValidation reads the field rather than the
            // configuration.
            _isNeedValidation = beltatraCfg.Ufebs.Validate;

            PrintInputSourceParameters();
            PrintOutResourceParameters();

            printLog(LogMsgTypes.Info,
                Properties.Resource.gateUfebsValidate +
                (beltatraCfg.Ufebs.Validate
                    ? Properties.Resource.gateDoControl
                    : Properties.Resource.gateDoNotControl));
            // Must run before checkKA is used; until then _mustKAOIDs is null and the OID check in
            // checkKA is skipped.
            _mustKAOIDs = beltatraCfg.Signature.KaSignOids;

            return true;
        }

        protected override GateMessage createIncomeGateMessage(QueueFileInfo queueFileInfo)
        {
            return new UfebsGateMessage(GateName, queueFileInfo, UseLog, true);
        }

        protected override void StoreMessage(RegistratorQueueItem queueItem)
        {
            // The `as` cast yields null for other message types; the finally block and the
            // local-service step both guard against that.
            ClientProcessedMessage message = queueItem.ProcessedMessage as ClientProcessedMessage;
            try
            {
                // If saving throws, the source is not cleared or removed, but the finally block
                // still releases the EdRefId.
                queueItem.ProcessedMessage.Save(BeltatraStg.GateStorages.Input);

                queueItem.SourceMessage.MoveToErrorStgIfError = false; //выполнена обработка. убрали файл и перемещать нечего

                queueItem.SourceMessage.ClearSources(true);
                this.Remove(queueItem.SourceMessage);
            }
            finally
            {
                // Releases the EdRefId reserved in process, whether or not saving succeeded, so a
                // later copy of the same document can be checked against storage instead of being
                // blocked in memory.
                if (beltatraCfg.Processing.UseDuplicateCheck && (message?.ProcessingData?.EdRefId != null))
                {
                    _edRefIdDuplicatesChecker.Unregister(message.ProcessingData.EdRefId);
                }
            }

            // Runs only after a successful save, because an exception above leaves the method
            // before this point.
            if (beltatraCfg.Mode == WorkMode.LocalService && !string.IsNullOrEmpty(_outPath) && message != null)
            {
                // In local service mode the stored message is moved on to the second attribute
                // control state and handed out through the out-message event.
                message.UpdateStatus(BeltatraStg.GateStorages.Input, syvelio.Ufebs.DocState.SecondAttributeControl);
                InvokeOnOutMessage(message.ProcessingData);
            }
        }

        protected override bool performErrorExtension(Exception error, ASourceGateMessage message)
        {
            // processUfebs sets this flag to true before processing, and StoreMessage sets it to
            // false once the source is removed, so only failures during processing move the file
            // to error storage.
            if (message.MoveToErrorStgIfError)
            {
                message.putMessageToErr(error);
            }

            return true;
        }

        /// <summary>
        /// Order matters: encoding is checked before deserializing, and the in-memory duplicate
        /// registration happens before the storage lookup. Any exception after Register, when
        /// duplicate checking is on, unregisters the EdRefId and rethrows, so a failed message does
        /// not block a later resend.
        /// </summary>
        protected AProcessedMessage process(GateMessage sourceGateMessage)
        {
            UfebsGateMessage ufebsGateMessage = sourceGateMessage as UfebsGateMessage;
            Validate(ufebsGateMessage, ufebsGateMessage.LogFilename);
            UfebsGateProcessedMessage message = UfebsGateProcessedMessage.makeUfebsMessage(ufebsGateMessage);
            // Signature envelopes are unpacked first and receive the gate itself.
            if (message is SigEnvelopeProcessedMessage @event)
            {
                @event.parseSigEnvelope(this);
            }

            if (!message.hasCorrectEdEncoding())
                throw new GateSaxException(Properties.Resource.gateForbiddenEncodingException + " " +
                                           message.SourceFilename);

            ED ed = message.deserializeEd();

            // Register returns false when the same EdRefId is already in progress; nothing was
            // registered then, so this throw is outside the try that would unregister.
            if (beltatraCfg.Processing.UseDuplicateCheck && !_edRefIdDuplicatesChecker.Register((EDRefID)ed))
            {
                throw new GateSaxException(Properties.Resource.gateDuplicateCheckFailedException);
            }

            try
            {
                // Checks documents already saved in input storage, using the author, date and
                // number from the document info.
                if (beltatraCfg.Processing.UseDuplicateCheck
                    && BeltatraStg.GateStorages.Input.ExistsEdRefId(
                        message.DocInfo.strAuthor,
                        message.DocInfo.strDate,
                        message.DocInfo.strNumber))
                {
                    throw new GateSaxException(Properties.Resource.gateDuplicateCheckFailedException);
                }

                doLogicalControlAndValidation(message, ed, ufebsGateMessage.LogFilename);

                if (beltatraCfg.Mode == WorkMode.LocalService)
                {
                    if (message is EdProcessedMessage edProcessedMessage)
                    {
                        // In local service mode a plain ED is wrapped as a signature envelope
                        // message.
                        message = new SigEnvelopeProcessedMessage(edProcessedMessage);
                    }
                }

                if (beltatraCfg.IsServiceOfficeWorkMode())
                {
                    message.setWorkplaceNumber(ed);
                }
            }
            catch (Exception) when (beltatraCfg.Processing.UseDuplicateCheck)
            {
                _edRefIdDuplicatesChecker.Unregister((EDRefID)ed);
                throw;
            }


            return message;
        }

        /// <summary>
        /// Container validation and attachment checks come first, and logical control runs only
        /// when UseLogicalCheckGate is on. Most findings go to writeErrorToLog rather than
        /// throwing, so one bad document can report several problems before the final HasError
        /// check rejects it.
        /// </summary>
        private void doLogicalControlAndValidation(UfebsGateProcessedMessage message, ED ed, string logFilename)
        {
            // For document number 15 the prefix becomes "1#?#?#15#".
            message.SetLogMessagePrefix("1#?#?#" + message.DocInfo.strNumber + "#");

            LogicControlHelper ed_ = EDHelper.Create(ed);

            if (_isNeedValidation)
            {
                if (ed_ is IContainerValidator validator)
                {
                    // A failed container validation logs the validator's own control messages, yet
                    // the trace line below is written either way.
                    if (!validator.ValidateContainers(logFilename, false))
                        ed_.LogControlMessages(message.writeErrorToLog);
                    printLog(LogMsgTypes.Trace,
                        string.Format(Properties.Resource.gateSwiftMXValidationComplete,
                            ed_.GetEdNameString()));
                }
            }

            CheckAttachments(message, ed);


            if (beltatraCfg.Processing.UseLogicalCheckGate)
            {
                doLogicalControlForDocInfo(message);
                doLogicalControl(message, ed);
                if (ed_ != null && !ed_.LogicalControl())
                    ed_.LogControlMessages(message.writeErrorToLog);
            }

            // Turns the findings logged above into one rejection, so a document with errors never
            // reaches storage.
            if (message.HasError)
            {
                throw new GateSaxException(Properties.Resource.gateErrDetectedException);
            }
        }

        /// <summary>
        /// The only document types allowed when logical checking is enabled; CheckType falls back
        /// to the ESID test otherwise.
        /// </summary>
        private static readonly HashSet<DocTypes> _allowedDocTypes = new HashSet<DocTypes>()
        {
            DocTypes.Ed501,
            DocTypes.Ed503,
            DocTypes.Ed504,
            DocTypes.Ed506,
            DocTypes.Ed509,
            DocTypes.Ed512,
            DocTypes.Ed513,
            DocTypes.Ed514,
            DocTypes.Ed540,
            DocTypes.Ed542,
            DocTypes.Ed573,
            DocTypes.Ed598,
            DocTypes.Ed599
        };

        private void doLogicalControlForDocInfo(UfebsGateProcessedMessage message)
        {
            // A forbidden type throws at once, unlike the checks below, which only log.
            if (!CheckType(message.DocInfo.docType))
                throw new GateSaxException(string.Format(Properties.Resource.gateUfebsForbiddenMessTypeException,
                                                             BaseDocType.GetDocumentName(message.DocInfo.docType),
                                                             message.SourceFilename));

            // The author must be a prefix of an entry in the client list or, in service office
            // mode, a known service office client.
            if (!checkUIS(message.DocInfo.strAuthor))
                message.writeErrorToLog(Properties.Resource.gateUfebsWrongEDReceiver + " " + message.DocInfo.strAuthor);

            // Exact string comparison with today's processing date in GOST format, so any other
            // date, including a valid earlier one, is logged as wrong.
            if (message.DocInfo.strDate != OperatorConfigMapper.Processing.ProcessingDate.ToGostDateString())
                message.writeErrorToLog(Properties.Resource.gateUfebsWrongEDDate + " " + message.DocInfo.strDate);

            // The number must lie within the receiver-side range, bounds included; for example,
            // with a range of 1 to 999, 1000 is logged. int.Parse throws on a non-numeric value,
            // and that exception leaves process instead of being logged.
            if (int.Parse(message.DocInfo.strNumber) < EdNoRange.GetMin(SequenceType.ReceiverSide) ||
                int.Parse(message.DocInfo.strNumber) > EdNoRange.GetMax(SequenceType.ReceiverSide))
                message.writeErrorToLog(Properties.Resource.gateIncorrectEDNo + " " +
                                        message.DocInfo.strNumber);
            SwiftBic swiftBic = SwiftBic.Instance;

            if (swiftBic.findUIS(message.DocInfo.strAuthor) == null)
                message.writeErrorToLog(string.Format(Properties.Resource.gateEDAuthorNotFoundException,
                    message.DocInfo.strAuthor));

            // Receiver and actual receiver are optional; each is looked up only when present.
            if (!string.IsNullOrEmpty(message.DocInfo.strReceiver) &&
                swiftBic.findUIS(message.DocInfo.strReceiver) == null)
                message.writeErrorToLog(Properties.Resource.gateActualReceiverNotFoundException + " " +
                                        message.DocInfo.strReceiver);
            if (!string.IsNullOrEmpty(message.DocInfo.strActualReceiver) &&
                swiftBic.findUIS(message.DocInfo.strActualReceiver) == null)
                message.writeErrorToLog(Properties.Resource.gateActualReceiverNotFoundException + " " +
                                        message.DocInfo.strActualReceiver);
        }

        private void doLogicalControl(UfebsGateProcessedMessage message, ED ed)
        {
            // Only these three types have extra content checks; a type that does not match its ED
            // class is silently skipped.
            switch (message.DocInfo.docType)
            {
                case DocTypes.Ed503:
                    if (ed is syvelio.Ufebs.ED503 ed503) CheckEd503(message, ed503);
                    break;
                case DocTypes.Ed514:
                    if (ed is syvelio.Ufebs.ED514 ed514) CheckEd514(message, ed514);
                    break;
                case DocTypes.Ed598:
                    if (ed is syvelio.Ufebs.ED598 ed598) CheckEd598(message, ed598);
                    break;
            }
        }

        private void CheckAttachments(UfebsGateProcessedMessage message, ED ed)
        {
            // Types not listed here, such as ED512, get no attachment check.
            switch (message.DocInfo.docType)
            {
                case DocTypes.Ed501:
                    if (ed is syvelio.Ufebs.ED501 ed501) CheckEd501Attachments(message, ed501);
                    break;
                case DocTypes.Ed503:
                    if (ed is syvelio.Ufebs.ED503 ed503) CheckEd503Attachments(message, ed503);
                    break;
                case DocTypes.Ed504:
                    if (ed is syvelio.Ufebs.ED504 ed504) CheckEd504Attachments(message, ed504);
                    break;
                case DocTypes.Ed506:
                    if (ed is syvelio.Ufebs.ED506 ed506) CheckEd506Attachments(message, ed506);
                    break;
                case DocTypes.Ed509:
                    if (ed is syvelio.Ufebs.ED509 ed509) CheckEd509Attachments(message, ed509);
                    break;
                case DocTypes.Ed513:
                    if (ed is syvelio.Ufebs.ED513 ed513) CheckEd513Attachments(message, ed513);
                    break;
                case DocTypes.Ed514:
                    if (ed is syvelio.Ufebs.ED514 ed514) CheckEd514Attachments(message, ed514);
                    break;
            }
        }

        private void CheckEd501Attachments(UfebsGateProcessedMessage message, syvelio.Ufebs.ED501 ed501)
        {
            long size;
            // The computed size is passed to the message text together with the configured limit
            // for this type.
            if (!AttachmentHelper.IsAttachmentsSizeCorrect(ed501, out size))
            {
                throw new GateSaxException(string.Format(Properties.Resource.gateIncorrectFileSize,
                    message.SourceFilename, size, beltatraCfg.Own.Size));
            }
        }

        private void CheckEd503Attachments(UfebsGateProcessedMessage message, syvelio.Ufebs.ED503 ed503)
        {
            long size;
            if (!AttachmentHelper.IsAttachmentsSizeCorrect(ed503, out size))
            {
                throw new GateSaxException(string.Format(Properties.Resource.gateIncorrectFileSize,
                    message.SourceFilename, size, beltatraCfg.Swift.Size));
            }

            // ED503 is checked for both total size and number of SWIFT containers.
            if (!AttachmentHelper.IsAttachmentCountCorrect(ed503.edType, ed503.SWIFTContainer.Count))
            {
                throw new GateSaxException(string.Format(Properties.Resource.gateUfebsIncorrectDocCount1,
                    ed503.SWIFTContainer.Count, beltatraCfg.Swift.Count));
            }
        }

        private void CheckEd504Attachments(UfebsGateProcessedMessage message, syvelio.Ufebs.ED504 ed504)
        {
            long size;
            if (!AttachmentHelper.IsAttachmentsSizeCorrect(ed504, out size))
            {
                throw new GateSaxException(string.Format(Properties.Resource.gateIncorrectFileSize,
                    message.SourceFilename, size, beltatraCfg.Ufebs.Ed504MaxSize));
            }
        }

        private void CheckEd506Attachments(UfebsGateProcessedMessage message, syvelio.Ufebs.ED506 ed506)
        {
            long size;
            if (!AttachmentHelper.IsAttachmentsSizeCorrect(ed506, out size))
            {
                throw new GateSaxException(string.Format(Properties.Resource.gateIncorrectFileSize,
                    message.SourceFilename, size, beltatraCfg.Ufebs.Ed506MaxSize));
            }
        }

        private void CheckEd509Attachments(UfebsGateProcessedMessage message, syvelio.Ufebs.ED509 ed509)
        {
            long size;
            if (!AttachmentHelper.IsAttachmentsSizeCorrect(ed509, out size))
            {
                throw new GateSaxException(string.Format(Properties.Resource.gateIncorrectFileSize,
                    message.SourceFilename, size, beltatraCfg.Ufebs.Ed509MaxSize));
            }
        }

        private void CheckEd513Attachments(UfebsGateProcessedMessage message, syvelio.Ufebs.ED513 ed513)
        {
            long size;
            if (!AttachmentHelper.IsAttachmentsSizeCorrect(ed513, out size))
            {
                throw new GateSaxException(string.Format(Properties.Resource.gateIncorrectFileSize,
                    message.SourceFilename, size, beltatraCfg.Ufebs.Ed513MaxSize));
            }
        }

        private void CheckEd514Attachments(UfebsGateProcessedMessage message, syvelio.Ufebs.ED514 ed514)
        {
            long size;
            if (!AttachmentHelper.IsAttachmentsSizeCorrect(ed514, out size))
            {
                throw new GateSaxException(string.Format(Properties.Resource.gateIncorrectFileSize,
                    message.SourceFilename, size, beltatraCfg.SwiftMx.Size));
            }

            // As with ED503, both size and container count are limited, here using the SWIFT MX
            // settings.
            if (!AttachmentHelper.IsAttachmentCountCorrect(ed514.edType, ed514.SwiftMxContainer.Count))
            {
                throw new GateSaxException(string.Format(Properties.Resource.gateUfebsIncorrectDocCount1,
                    ed514.SwiftMxContainer.Count, beltatraCfg.SwiftMx.Count));
            }
        }

        private void CheckEd503(UfebsGateProcessedMessage message, syvelio.Ufebs.ED503 ed503)
        {
            // The count check can be turned off in settings, and then any declared quantity is
            // accepted.
            if (!beltatraCfg.Swift.CountCheck)
                return;

            // The declared quantity must match the actual container count; for example, three
            // containers with a declared "2" logs an error. Convert.ToInt32 turns a null value
            // into 0.
            if (ed503.SWIFTContainer.Count != Convert.ToInt32(ed503.SWIFTContainerQuantity))
                message.writeErrorToLog(string.Format(
                    Properties.Resource.gateUfebsIncorrectDocCount, ed503.SWIFTContainer.Count,
                    ed503.SWIFTContainerQuantity));
        }

        private void CheckEd514(UfebsGateProcessedMessage message, syvelio.Ufebs.ED514 ed514)
        {
            if (!beltatraCfg.SwiftMx.CountCheck)
                return;

            if (ed514.SwiftMxContainer.Count != Convert.ToInt32(ed514.SWIFTContainerQuantity))
                message.writeErrorToLog(string.Format(
                    Properties.Resource.gateUfebsIncorrectDocCount, ed514.SwiftMxContainer.Count,
                    ed514.SWIFTContainerQuantity));
        }

        /// <summary>
        /// An ED598 must refer to an accepted ED503 or ED514 that asked for a notice. The
        /// referenced document is looked up in accept storage by author, date and number, and only
        /// the first matching record is used.
        /// </summary>
        private void CheckEd598(UfebsGateProcessedMessage message, syvelio.Ufebs.ED598 ed598)
        {
            List<StorageAttributes> records = BeltatraStg.GateStorages.Accept.SelectByInitialEd(
                ed598.EDRefID.EDAuthor,
                ed598.EDRefID.EDDate,
                ed598.EDRefID.EDNo);

            if (records.Count == 0)
            {
                message.writeErrorToLog(Properties.Resource.InitialEdNotFoundForEd598);
                return;
            }

            StorageAttributes record = records[0];
            var recType = record.DocType;
            switch (recType)
            {
                case DocTypes.Ed503:
                case DocTypes.Ed514:
                    string acceptedRecordId = record.RecId;
                    // Loads and parses the stored body; a null result carries the reason in error.
                    var answerEd = GetAcceptedEd(acceptedRecordId, out string error);
                    if (answerEd == null)
                    {
                        message.writeErrorToLog(error);
                        return;
                    }

                    error = CheckAcceptedEd(answerEd, acceptedRecordId, recType);
                    if (!string.IsNullOrEmpty(error))
                    {
                        message.writeErrorToLog(error);
                    }

                    break;
                default:
                    message.writeErrorToLog(Properties.Resource.InitialEdForEd598HasWrongType);
                    return;
            }
        }

        /// <summary>
        /// Storage errors and empty data both return null with a message instead of throwing, so
        /// CheckEd598 can log them as ordinary findings.
        /// </summary>
        private ED GetAcceptedEd(string acceptedRecordId, out string errorMessage)
        {
            errorMessage = null;
            byte[] data;
            try
            {
                if (!(BeltatraStg.GateStorages.Accept as IStorage).SelectData(acceptedRecordId, out data) ||
                    data.Length == 0)
                {
                    errorMessage = String.Format(Properties.Resource.InitialEdNotFoundForEd598, acceptedRecordId);
                    return null;
                }
            }
            catch (Exception ex)
            {
                errorMessage = ex.ToString();
                return null;
            }

            // The stored data is parsed as a signature envelope to get the ED back.
            return Utils.ParseSigEnvelope(data);
        }

        /// <summary>
        /// Returns an empty string when the accepted document asks for a notice. A null, "0" or
        /// "false" IsNotice means it does not; the comparison is case-sensitive, so "False" counts
        /// as a request. If the parsed document is of neither type, the error names the type the
        /// record claimed.
        /// </summary>
        private string CheckAcceptedEd(ED answerEd, string recId, DocTypes answerDocType)
        {
            var error = String.Empty;
            if (answerEd is syvelio.Ufebs.ED503 ed503)
            {
                if (ed503.IsNotice == null || ed503.IsNotice == "0" || ed503.IsNotice == "false")
                {
                    error = Properties.Resource.InitialEdForEd598IsWithoutNotice;
                }
            }
            else
            {
                if (answerEd is syvelio.Ufebs.ED514 ed514)
                {
                    if (ed514.IsNotice == null || ed514.IsNotice == "0" || ed514.IsNotice == "false")
                    {
                        error = Properties.Resource.InitialEdForEd598IsWithoutNotice;
                    }
                }
                else
                {
                    if (DocTypes.Ed503 == answerDocType)
                    {
                        error = String.Format(Properties.Resource.gateLogWrongMessType, recId,
                            "ED503");
                    }
                    else
                    {
                        error = String.Format(Properties.Resource.gateLogWrongMessType, recId,
                            "ED514");
                    }
                }
            }

            return error;
        }

        /// <summary>
        /// Verifies the authorization code signature over data. The signer certificate must carry
        /// one of two accepted reglament key usage values and, when configured, one of the required
        /// OIDs.
        /// </summary>
        public void checkKA(byte[] data, byte[] sign)
        {
            // A missing or empty signature fails before any cryptographic check.
            if ((sign == null) || (sign.Length == 0))
                throw new GateSaxException(Properties.Resource.gateAuthCodeCheckingCaption +
                                           Properties.Resource.gateAuthCodeValueNotFoundException);

            try
            {
                CertInfo certSignerInfo;
                ObvezaSign.Sign.Check(data, sign, out certSignerInfo);
                printLog(LogMsgTypes.Info,
                    Properties.Resource.gateAuthCodeCheckingCaption + Properties.Resource.gateLogCertificateOwner,
                    certSignerInfo.Name, certSignerInfo.Uis);

                // Case-insensitive comparison against the two accepted values; anything else sets
                // the bad pipeline signature error.
                if ((string.Compare(certSignerInfo.ReglamentKeyUsage, "1.3.6.1.4.1.3670.4.20.20", true) !=
                     0) &&
                    (string.Compare(certSignerInfo.ReglamentKeyUsage,
                        "1.3.6.1.5.5.7.3.1.200.20", true) !=
                     0))
                {
                    setError(GateExceptionType.eBadPipelineSignature);
                    throw new GateSaxException(ErrorText);
                }

                printLog(LogMsgTypes.Trace,
                    Properties.Resource.gateAuthCodeCheckingCaption + Properties.Resource.gateLogIODIsSuitable,
                    certSignerInfo.ReglamentKeyUsage);

                // Skipped when no OIDs are configured or the certificate lists no key usage, so
                // such certificates pass this step.
                if ((_mustKAOIDs != null) && (_mustKAOIDs.Length > 0) && (certSignerInfo.KeyUsage != null) &&
                    (certSignerInfo.KeyUsage.Length > 0) &&
                    (!Comparator.FindAny(certSignerInfo.KeyUsage, _mustKAOIDs)))
                {
                    setError(GateExceptionType.eBadCertKeyUsageValue);
                    throw new GateSaxException(ErrorText);
                }

                printLog(LogMsgTypes.Trace,
                    Properties.Resource.gateAuthCodeCheckingCaption + Properties.Resource.gateLogOIDChecked,
                    Utils.concatStrings(certSignerInfo.KeyUsage));
            }
            catch (Exception ex)
            {
                // Every failure, including the GateSaxExceptions thrown above, is rethrown with
                // the caption prefixed to its message.
                throw new GateSaxException(Properties.Resource.gateAuthCodeCheckingCaption + ex.Message);
            }
        }

        /// <summary>
        /// With logical checking on, only the allowed set passes; otherwise any ESID type passes.
        /// </summary>
        private bool CheckType(DocTypes edType)
        {
            return beltatraCfg.Processing.UseLogicalCheckGate ?
                    _allowedDocTypes.Contains(edType) : 
                    syvelio.Ufebs.DocType.IsESID(edType);
        }


        private bool checkUIS(string edAuthor)
        {
            foreach (string item in beltatraCfg.ClientInfo.ClientList)
            {
                // Prefix match: an entry passes when it starts with the author; an empty author
                // matches any entry because IndexOf returns 0.
                if (item.IndexOf(edAuthor) == 0)
                    return true;
            }

            return beltatraCfg.IsServiceOfficeWorkMode() && beltatraCfg.ServiceOfficeClients.IsUicInDict(edAuthor);
        }

        /// <summary>
        /// Returns false when the source cannot be opened. Otherwise it marks the source to go to
        /// error storage on failure, enters it into the gate, and runs the size check and process
        /// under processGateMessage; the processed result is kept on the item for StoreMessage.
        /// </summary>
        private bool processUfebs(QueueItem item)
        {
            return doProcessingStateArea(() =>
            {
                if (!openMessageSource((StoredSourceMessage)item.Message))
                    return false;

                ASourceGateMessage sourceMessage = (ASourceGateMessage)item.Message;
                sourceMessage.MoveToErrorStgIfError = true;
                this.enter(sourceMessage);
                return processGateMessage(sourceMessage, () =>
                {
                    CheckMessageMaxSize(item);
                    item.ProcessedMessage = process(item.Message);
                });
            });
        }


        /// <summary>
        /// The UFEBS processing stage: each iteration scans the shared queue and handles, in
        /// parallel, only the items it owns.
        /// </summary>
        protected class UfebsQueueProcessor : AQueueProcessor
        {
            private readonly GateUfebs _gate;
            private readonly ConcurrentQueue<QueueItem> _queue;

            public UfebsQueueProcessor(GateUfebs gate, ConcurrentQueue<QueueItem> queue, AdaptiveDelay delay)
                : base(delay)
            {
                _gate = gate;
                _queue = queue;
            }

            /// <summary>
            /// Returns whether any owned item was handled, and sets error if any of them failed. An
            /// empty queue returns false with no error, and an exception from the loop itself is
            /// logged and reported as an error with nothing processed.
            /// </summary>
            protected override bool processIteration(out bool error)
            {
                try
                {
                    error = false;
                    if (_queue.Count == 0)
                    {
                        return false;
                    }

                    bool hadError = false;
                    bool processed = false;
                    // Parallel.ForEach walks the queue without removing items, so entries owned by
                    // other stages are merely skipped.
                    Parallel.ForEach(_queue, (item, state) =>
                    {
                        if (_cancellationToken.IsCancellationRequested)
                        {
                            // Break stops new iterations from starting but does not end this one,
                            // so the current item is still handled.
                            state.Break();
                        }

                        if (item.CurrentProcessor != this)
                        {
                            return;
                        }

                        try
                        {
                            // On success ownership passes to the store stage; on failure ownership
                            // is unchanged.
                            if (_gate.processUfebs(item) == true)
                            {
                                item.CurrentProcessor = _gate._storeQueueProcessor;
                            }
                            else
                            {
                                hadError = true;
                            }
                        }
                        catch (FileNotFoundException ex)
                        {
                            // A vanished source file cannot be retried, so the item goes to the
                            // remover stage.
                            item.CurrentProcessor = _gate._removeItemQueueProcessor;
                            hadError = true;
                            logException(_gate.GateName, ex);
                        }

                        // The shared flags are only ever set to true, so the order in which
                        // threads write them does not change the result.
                        processed = true;
                    });
                    error = hadError;
                    return processed;
                }
                catch (Exception ex)
                {
                    logException(_gate.GateName, ex);
                    error = true;
                    return false;
                }
            }
        }
    }
}
