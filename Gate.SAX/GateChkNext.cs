/*
 * Checks and routes incoming exchange messages in one gate pass. Files in the receive directory,
 * encoded and already decoded SOAP envelopes in the gate Receive storage, and completed ticket
 * records are each handled with Parallel.ForEach under one shared cancellation token. A message
 * has its authentication code (KA) checked over the signed envelope body and its protection code
 * (ZK) checked over the electronic document, is validated and deserialized, is saved to the Accept
 * storage and is then handed to an unloader. In agent mode envelope recipients are split between
 * the participant and isolated users. After unloading, postProcess writes SWIFT, SWIFT MX and
 * proprietary outputs and tickets, sends ED598 notices and, in service office mode, routes
 * documents to per-client unloaders; initialize must run before start, and done cancels and
 * closes.
 */
using syvelio.Ufebs;
using syvelio.Ufebs.Serialization;
using obveza.Ufebs;
using obveza.Ufebs.Envelope;
using obveza.Ufebs.Enums;
using obveza.Tools;
using obveza.Tools.Extensions;
using obveza.Logs;
using beltatra.Cfg;
using beltatra.Cfg.ConfigMappers;
using beltatra.Cfg.Constants;
using beltatra.Cfg.EnumTypes;
using beltatra.Cfg.Helpers;
using beltatra.Common;
using beltatra.Common.Tools;
using beltatra.Gate;
using beltatra.Gate.Extensions;
using beltatra.Gate.MessageRegistrar;
using beltatra.Gate.ProcessingData;
using beltatra.Gate.SAX;
using beltatra.Gate.Unloading;
using beltatra.Stg;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

/// @addtogroup beltatraAppllications
/// <summary>
/// Приложения СПФС
/// </summary>
/// @{


/// @addtogroup gate
/// <summary>
/// beltatra.Gate.SAX - программа - обработчик входящих сообщений
/// </summary>
/// @{
/// 
namespace beltatra.Gate.SAX
{


    public class GateChkNext : ParallelMessageProcessor
    {
        /// <summary>
        /// OIDs from configuration, loaded in initialize. A KA or ZK signing certificate must share
        /// at least one of them; a null or empty list turns the OID check off.
        /// </summary>
        private string[] _mustKAOIDs;
        private string[] _mustZKOIDs;
        /// <summary>
        /// UIC parsed from Envelope.To in initialize; CheckUis compares each signing certificate
        /// owner with it.
        /// </summary>
        private string _syvelioUis;

        /// <summary>
        /// Used for envelope decoding, extracting the decoded ED, ticket handling and document
        /// state updates on the storage paths.
        /// </summary>
        private readonly ReceivedMessageProcessorNext _messageProcessor;

        /// <summary>
        /// Cancelled in done. Its token is passed to every Parallel.ForEach, so a running pass
        /// stops starting new items once the gate shuts down.
        /// </summary>
        protected readonly CancellationTokenSource _cancellationTokenSource;

        //выходные обработчики
        private readonly IUnloaderFactory _unloaderFactory;
        /// <summary>
        /// Created only in agent work mode, so it stays null otherwise; each use is behind a null
        /// check or runs only in agent mode.
        /// </summary>
        private readonly IPrimaryUnloader _outputAgent;         //выходной обработчик для агента
        private readonly IAdditionalUnloader _outputOwn;        //выходной обработчик для собственных ФЭС
        private readonly IPrimaryUnloader _outputUfebs;         //выходной обработчик для УФЭБС
        private readonly IAdditionalUnloader _outputSwift;      //выходной обработчик для SWIFT
        private readonly IAdditionalUnloader _outputSwiftMx;    //выходной обработчик для SWIFT MX

        /// <summary>
        /// Per-client unloaders for service office mode. Each cache is given a factory method, and
        /// GetUnloader resolves a client's unloader from a client info record; one cache serves
        /// documents and the other serves notifications such as tickets.
        /// </summary>
        private readonly ServiceOfficeUnloadersCache _unloaders;              //выходные обработчики для ЦА
        private readonly ServiceOfficeUnloadersCache _notificationUnloaders;  //выходные обработчики для ЦА (для уведомлений)

        /// <summary>
        /// The ED503 extension also names the tickets made for ED201 receipts and ED508 control
        /// records.
        /// </summary>
        private const string _fileExtensionForEd503 = ".txt";
        private const string _fileExtensionForEd506 = ".xml";
        /// <summary>
        /// Escaped so the characters can sit inside a regex character class; processED514 replaces
        /// each of them in a terminal session number with an underscore.
        /// </summary>
        private static readonly string _invalidFilenameChars = Regex.Escape(new string(Path.GetInvalidFileNameChars()));
        private const string _fileExtensionForEd514 = ".txt";

        /// <summary>
        /// RalneVan creates this gate through reflection with the unloader factory chosen for the
        /// transport; the agent output exists only in agent work mode.
        /// </summary>
        public GateChkNext(IUnloaderFactory unloaderFactory)
            : base(Properties.Resource.gateChkName, GateComponentType.Chk)
        {
            // Files are taken from the exchange receive directory, and validation follows the
            // UFEBS configuration flag.
            _incDir = Directories.Exchange.Rcv;
            _isNeedValidation = beltatraCfg.Ufebs.Validate;
            _messageProcessor = new ReceivedMessageProcessorNext(GateName);
            _cancellationTokenSource = new CancellationTokenSource();

            _unloaderFactory = unloaderFactory;
            // The factory is initialized with the gate name before any unloader is created from
            // it.
            _unloaderFactory.Init(GateName);
            if (beltatraCfg.IsAgentWorkMode())
            {
                _outputAgent = _unloaderFactory.CreateAgentUnloader();
            }
            _outputOwn = _unloaderFactory.CreateOwnUnloader();
            _outputUfebs = _unloaderFactory.CreateUfebsUnloader();
            _outputSwift = _unloaderFactory.CreateSwiftUnloader();
            _outputSwiftMx = _unloaderFactory.CreateSwiftMxUnloader();

            // Factory methods are passed rather than unloaders, and a client's unloader is later
            // resolved through them by GetUnloader.
            _unloaders = new ServiceOfficeUnloadersCache(_unloaderFactory.CreateServiceOfficeUnloader);
            _notificationUnloaders = new ServiceOfficeUnloadersCache(_unloaderFactory.CreateServiceOfficeNotificationsUnloader);
        }

        /// <summary>
        /// True once done has requested cancellation.
        /// </summary>
        public bool IsStopped
        {
            get { return _cancellationTokenSource.IsCancellationRequested; }
        }

        /// <summary>
        /// Loads the signature OID lists and the expected UIC, then initializes the unloaders. The
        /// &amp;&amp; chain stops at the first Init that fails, leaving the later ones
        /// uninitialized, and the agent unloader is initialized only when all the others succeeded.
        /// </summary>
        public override bool initialize()
        {
            _mustKAOIDs = beltatraCfg.Signature.KaCheckOids;
            _mustZKOIDs = beltatraCfg.Signature.ZkCheckOids;

            if (!string.IsNullOrEmpty(beltatraCfg.Envelope.To))
            {
                _syvelioUis = SoapAddress.TryParse(beltatraCfg.Envelope.To).UIC;
            }

            printLog(obveza.Logs.LogMsgTypes.INFO, Properties.Resource.gateInputDir + _incDir);

            bool isReady = _outputUfebs.Init() &&
                _outputOwn.Init() &&
                _outputSwift.Init() &&
                _outputSwiftMx.Init();
            if (_outputAgent != null) isReady = isReady && _outputAgent.Init();
            return isReady;
        }

        /// <summary>
        /// The gate has no start condition of its own.
        /// </summary>
        public override bool IsStartEnabled()
        {
            return true;
        }

        /// <summary>
        /// Runs the four intake steps one after another, each to completion, and always reports
        /// ST_OK, because failures are logged per item. Decoded records are taken before encoded
        /// ones, so an envelope that is decoded in the last step is not picked up again as decoded
        /// during the same call.
        /// </summary>
        public override MessageRegistrar.RegistrarStatus start()
        {
            printLog(obveza.Logs.LogMsgTypes.INFO, Properties.Resource.gateStarted);

            processFilesFromRcv();
            processDecodedSoapEnvelopes();
            processTicketRecords();
            processEncodedSoapEnvelopes();

            return MessageRegistrar.RegistrarStatus.ST_OK;
        }

        /// <summary>
        /// Cancels the shared token before closing the unloaders, so running Parallel.ForEach loops
        /// stop starting new items. The using block disposes the token source right after Cancel.
        /// </summary>
        public override void done()
        {
            using (_cancellationTokenSource)
            {
                _cancellationTokenSource.Cancel();
            }

            _outputAgent?.Close();
            _outputUfebs.Close();
            _outputOwn.Close();
            _outputSwift.Close();
            _outputSwiftMx.Close();

            _unloaders.Close();
            _notificationUnloaders.Close();

            base.done();
        }

        /// <summary>
        /// Processes every file in the input directory in parallel. Cancellation from done surfaces
        /// as an exception from Parallel.ForEach; it is caught here and logged like any loop
        /// failure, and start then goes on to the next step.
        /// </summary>
        private void processFilesFromRcv()
        {
            try
            {
                Parallel.ForEach(Directory.GetFiles(_incDir),
                    new ParallelOptions() { CancellationToken = _cancellationTokenSource.Token },
                    processFileFromRcv);
            }
            catch (Exception ex)
            {
                printLog(obveza.Logs.LogMsgTypes.ERROR, ex.ToString());
            }
        }

        /// <summary>
        /// Builds the file info and lets checkInputFile decide whether the file is taken, then runs
        /// the processing inside doProcessingStateArea. Any exception, including one from the file
        /// info constructor, is logged with the file name and the inner exception's message
        /// appended, and it is not rethrown, so the other files continue.
        /// </summary>
        private void processFileFromRcv(string filename)
        {
            ReceivedFileInfo fileInfo;
            try
            {
                fileInfo = new ReceivedFileInfo(filename);
                if (checkInputFile(fileInfo))
                {
                    doProcessingStateArea(() =>
                    {
                        UfebsGateMessage message = new UfebsGateMessage(this.GateName, fileInfo, true, true);
                        return processMessageFromRcv(message);
                    }
                    );
                }
            }
            catch (Exception ex)
            {
                string errText = ex.Message;
                if (ex.InnerException != null)
                    errText += ex.InnerException.Message;

                printLog(obveza.Logs.LogMsgTypes.ERROR, string.Format(Properties.Resource.gateLogFileProcessingError, filename, errText));
            }
        }

        /// <summary>
        /// Opens the source, marks entry and runs the checks inside processGateMessage. It returns
        /// false when the source cannot be opened or when processGateMessage returns false.
        /// </summary>
        private bool processMessageFromRcv(UfebsGateMessage message)
        {
            if (!openMessageSource(message))
            {
                return false;
            }
            enter(message);
            return
                    processGateMessage(message, () =>
                    {
                        try
                        {
                            /// Обработка message
                            ChkGateProcessedMessage processedMessage = process(message);
                            // When no unloader was chosen, the input file is deleted through
                            // Remove after its sources are cleared. Otherwise the source is closed
                            // first and the processed message is unloaded.
                            if (processedMessage.Unloader == null)
                            {
                                message.ClearSources(true);
                                Remove(message);
                            }
                            else
                            {
                                message.CloseSource();
                                processedMessage.Unload();
                            }
                            // Post processing runs after either branch. It logs its own errors, so
                            // leave is still reached when it fails.
                            postProcess(processedMessage);
                            leave(message, true);
                        }
                        catch (ThreadAbortException)
                        {
                            // After a thread abort only a warning is logged, and leave is not
                            // called for this message.
                            printLog(obveza.Logs.LogMsgTypes.WARNING, beltatra.Gate.Properties.Resource.ralneVanLogWarnThreadAborted);
                        }
                    }
                    );
        }

        /// <summary>
        /// Handles, in parallel, each Receive storage key that FindReceived returns. Loop-level
        /// failures and cancellation are logged.
        /// </summary>
        private void processEncodedSoapEnvelopes()
        {
            try
            {
                Parallel.ForEach(BeltatraStg.GateStorages.Receive.FindReceived(),
                    new ParallelOptions() { CancellationToken = _cancellationTokenSource.Token },
                    key =>
                    {
                        processEncodedSoapEnvelope(key);
                    }
                    );
            }
            catch (Exception ex)
            {
                printLog(obveza.Logs.LogMsgTypes.ERROR, ex.ToString());
            }
        }

        /// <summary>
        /// When getDataFromStorage fails it has already logged the error, so the key is skipped
        /// here without another message.
        /// </summary>
        private void processEncodedSoapEnvelope(string key)
        {
            string filenameInStorage;
            StorageAttributes attributes;
            if (!getDataFromStorage(key, BeltatraStg.GateStorages.Receive, out filenameInStorage, out attributes)) return;
            // The original file name from the attributes is used only in the error log below.
            string filename = attributes.FileName;

            try
            {
                var fileInfo = new ReceivedFileInfo(filenameInStorage);
                if (base.checkInputFile(fileInfo))
                {
                    base.doProcessingStateArea(() =>
                    {
                        return processEncodedMessage(filenameInStorage, attributes);
                    }
                    );
                }
            }
            catch (Exception ex)
            {
                string errText = ex.Message;
                if (ex.InnerException != null)
                    errText += ex.InnerException.Message;

                printLog(obveza.Logs.LogMsgTypes.ERROR, string.Format(Properties.Resource.gateLogFileProcessingError, filename, errText));
            }
        }

        /// <summary>
        /// Resolves the data file name and the attributes for a storage key. On failure both
        /// outputs keep their defaults, an empty string and null, the error is logged, and false
        /// tells the caller to skip the record.
        /// </summary>
        private bool getDataFromStorage(string key, IStorageAdapterForGates storage, out string filenameInStorage, out StorageAttributes attributes)
        {
            attributes = null;
            filenameInStorage = string.Empty;

            try
            {
                filenameInStorage = storage.GetDataFilename(key);
                storage.SelectAttributes(key, out attributes);
                return true;
            }
            catch (Exception ex)
            {
                string errText = ex.Message;
                if (ex.InnerException != null)
                    errText += ex.InnerException.Message;
                printLog(obveza.Logs.LogMsgTypes.ERROR, errText + " -> " + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Opens an encoded SOAP envelope from storage and splits its signed body into a temporary
        /// file. In agent mode it routes the envelope between the participant and isolated users;
        /// it then decodes it and hands the resulting message to processMessage. It returns false
        /// when the source cannot be opened, when processGateMessage fails, or when the decoded
        /// message cannot be opened.
        /// </summary>
        public bool processEncodedMessage(string filenameInStorage, StorageAttributes attributes)
        {
            ChkGateEncodedMessage encodedMessage = new ChkGateEncodedMessage(this.GateName, filenameInStorage, attributes);

            if (!openMessageSource(encodedMessage))
            {
                return false;
            }
            enter(encodedMessage);
            ChkGateDecodedMessage decodedMessage = null;

            if (!processGateMessage(encodedMessage, () =>
            {
                try
                {
                    // The decoded body lives in a temporary file, which is deleted at the end of
                    // this block unless Detach is called below.
                    using (var decodedFile = new TempFile(Path.Combine(Directories.Common.Tmp, Path.GetRandomFileName())))
                    {
                        SoapEnvelope envelope = parseSoapEnvelope(encodedMessage.InputStream, decodedFile.Filename);
                        // The encoded source is closed as soon as the envelope has been read,
                        // since the body is now in the temporary file.
                        encodedMessage.CloseSource();

                        // Outside agent mode every envelope is treated as addressed to this
                        // participant.
                        bool isAddressedToAgent = true;
                        ChkGateDecodedMessage isolatedMessage = null;
                        if (beltatraCfg.IsAgentWorkMode())
                        {
                            IsolatedMessageAddresses msgRecipients = processEnvelopeReceivers(envelope, encodedMessage.Filename);
                            isAddressedToAgent = msgRecipients.IsAddressedToParticipant;
                            if (msgRecipients.IsAddressedToIsolated)
                            {
                                isolatedMessage = processMessageToIsolated(encodedMessage, envelope, decodedFile.Filename, msgRecipients);
                            }
                        }
                        // When the envelope names both the participant and isolated users,
                        // processMessageToIsolated returns null, and this branch replaces
                        // isolatedMessage with the participant's decoded message.
                        if (isAddressedToAgent)
                        {
                            _messageProcessor.decodeEnvelope(decodedFile.Filename);

                            var fileInfo = new FileInfo(decodedFile.Filename);
                            // Rejects a decoded body larger than 1000 * 1048576 = 1,048,576,000
                            // bytes. The error reports the size divided by 1048576, so a
                            // 1,200,000,000 byte file shows as 1144.
                            if (fileInfo.Length > 1000L * 1048576)
                                throw new ObvezaApplicationException(string.Format(Properties.Resource.MaxUnpackedMessageSizeExceed, decodedFile.Filename, fileInfo.Length / 1048576, 1000L));

                            isolatedMessage = _messageProcessor.processDecodedEd(encodedMessage, envelope, decodedFile.Filename);
                            isolatedMessage.DecodedFilename = decodedFile.Filename;
                        }

                        // The document is marked Decoded whichever route was taken.
                        _messageProcessor.UpdateState(envelope.MessageInfo13.AppMessageID, envelope.MessageInfo13.CorrelationMessageID, DocState.Decoded);

                        // In the isolated-only case this is the ChkGateIsolatedMessage from
                        // processMessageToIsolated, and DecodedFilename is not assigned anywhere
                        // in this method.
                        decodedMessage = isolatedMessage;
                        decodedMessage.Envelope = envelope;
                        // отцепляем объект тела SigEnvelope от конверта для возможности закрыть decodeFile
                        // ТОЛЬКО после этого можно делать decodedFile.Detach()
                        decodedMessage.Envelope.SigEnvelopeBody.Object = null;

                        // если decodedFilename не нулл, то после выхода из using'а файл будет удалён
                        // если мы тут файл удалять не хотим, то делаем decodedFile.Detach()
                        if (decodedMessage.DecodedFilename != null)
                        {
                            decodedFile.Detach();
                        }
                    }
                }
                catch (ThreadAbortException)
                {
                    printLog(obveza.Logs.LogMsgTypes.WARNING, beltatra.Gate.Properties.Resource.ralneVanLogWarnThreadAborted);
                }
            }
            ))
            {
                return false;
            }

            // в случае ошибки ("не наш" адресат) в очереди На обработку висит документ со статусом Entered
            // исправляем статус документа на "Ошибка обработки" (22)
            if (decodedMessage == null)
            {
                // The record is set to Error and true is returned, so the failure is recorded in
                // the storage state rather than in the return value.
                BeltatraStg.GateStorages.Receive.UpdateState(encodedMessage.IdInStorage, DocState.Error);
                return true;
            }

            // The using block disposes the decoded message after processMessage, and also when
            // opening its source fails.
            using (decodedMessage)
            {
                if (openMessageSource(decodedMessage))
                {
                    return processMessage(decodedMessage);
                }
            }
            return false;
        }

        /// <summary>
        /// Parses a SOAP envelope from envelopeStream and writes its signed body into
        /// envelopeBodyFileName, creating or overwriting that file. The file is closed before the
        /// method returns, so callers can open it again for decoding or reattach it as a stream.
        /// </summary>
        public SoapEnvelope parseSoapEnvelope(Stream envelopeStream, string envelopeBodyFileName)
        {
            SoapEnvelope envelope = new SoapEnvelope();

            using (var envelopeBody = new FileStream(envelopeBodyFileName, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                // отщепляем тело конверта
                envelope.SigEnvelopeBody = new SigEnvelope(envelopeBody);

                // читаем конверт
                envelope.Read(envelopeStream);

                // т.к. тело-конверта уже в файле -
                // обрываем потоковую связь объекта "тело конверта" с его потоком
                envelope.SigEnvelopeBody.Object = null;
            }
            return envelope;
        }

        /// <summary>
        /// Sorts the envelope's To addresses for agent mode. The first address equal to the
        /// configured From address marks the participant and is left out of the new list. An
        /// address with the same UIC is looked up by its ARM number in the UIC matching guide; when
        /// found, it is rewritten as UIC_PREFIX + user UIC + ARM number and recorded as an isolated
        /// recipient. Every other address is kept as it is.
        /// </summary>
        private IsolatedMessageAddresses processEnvelopeReceivers(SoapEnvelope envelope, string filename)
        {
            // Проверяем адресатов сообщения
            string syvelioAddress = beltatraCfg.Envelope.From;              //адрес центрального офиса
            SoapAddress syvelioSoapAddress = new SoapAddress(syvelioAddress);

            // The count only sizes the lists; they still grow if needed.
            var recipientsCount = envelope.MessageInfo13.To.Count;
            var usualRecipients = new List<string>(recipientsCount);
            
            var envelopeAddresses = new IsolatedMessageAddresses(recipientsCount);

            foreach (var refaddress in envelope.MessageInfo13.To)
            {
                var address = refaddress;
                // Only the first exact match counts. A repeated participant address falls through
                // to the UIC comparison below.
                if (!envelopeAddresses.IsAddressedToParticipant && address == syvelioAddress)
                { // сразу выделяем адрес участника обмена
                    envelopeAddresses.IsAddressedToParticipant = true;
                }
                else
                {
                    var sa = new SoapAddress(address);
                    if (sa.UIC == syvelioSoapAddress.UIC)
                    {
                        // если участник совпадает, проверяем на наличие обособленного подразделения
                        var userArm = sa.WPNumber;

                        var userUic = beltatraCfg.UicMatchingGuide.GetUicByArmNumber(userArm);
                        // An ARM number missing from the guide is logged, and the original address
                        // stays a plain recipient without setting the isolated flag.
                        if (string.IsNullOrEmpty(userUic))
                        {
                            ObvezaLog.PrintFileName(obveza.Logs.LogMsgTypes.WARNING, GateName, filename, "Обособленный пользователь с указанным номером АРМ не найден в справочнике. Адрес получателя - {0}", address);
                        }
                        else
                        {
                            address = UicConst.UIC_PREFIX + userUic + userArm;
                            envelopeAddresses.AddRecipient(address);
                            envelopeAddresses.IsAddressedToIsolated = true;
                        }
                    }
                    usualRecipients.Add(address);
                }
            }

            // Example: To holds the participant address and one address with the same UIC whose
            // ARM number maps to a user UIC. To then becomes just the rewritten address, From
            // becomes UIC_PREFIX plus the central UIC, and both flags are true.
            if (envelopeAddresses.IsAddressedToIsolated)
            {
                var oldTo = string.Join(", ", envelope.MessageInfo13.To);
                envelope.MessageInfo13.To = usualRecipients;
                var newTo = string.Join(", ", envelope.MessageInfo13.To);

                envelope.MessageInfo13.From = UicConst.UIC_PREFIX + syvelioSoapAddress.UIC;
                ObvezaLog.PrintFileName(obveza.Logs.LogMsgTypes.INFO, GateName, filename, Properties.Resource.gateAgentReceiverAddressChanged, oldTo, newTo);
            }
            else if (!envelopeAddresses.IsAddressedToParticipant)
            {
                // An envelope naming neither the participant nor a known isolated user is
                // rejected, so callers never see both flags false.
                throw new ObvezaApplicationException("Среди получателей сообщения нет ни участника обмена, ни обособленных пользователей");
            }

            return envelopeAddresses;
        }

        /// <summary>
        /// Rebuilds the whole SOAP envelope into a temporary file, with its body read back from the
        /// decoded body file, and copies it to the agent output, into one subfolder per recipient
        /// UIC when OutSubDirCreate is set. If the participant is also a recipient it returns null
        /// so that the caller goes on decoding for the participant. Otherwise the storage record is
        /// replaced by the rebuilt envelope with Performed attributes, and an isolated message
        /// listing the recipients is returned.
        /// </summary>
        private ChkGateIsolatedMessage processMessageToIsolated(ChkGateEncodedMessage encodedMessage,
            SoapEnvelope envelope,
            string envelopeBodyFileName,
            IsolatedMessageAddresses envelopeAddresses)
        {
            // Agent.Out must be configured even when OutEnabled is false; without it the message
            // fails.
            if (beltatraCfg.Agent.Out == null)
            {
                throw new GateSaxException(Properties.Resource.gateAgentOutFolderAbsent);
            }

            using (var outFile = new TempFile(Path.Combine(Directories.Common.Tmp, Path.GetRandomFileName())))
            {
                using (var bodyStream = new FileStream(envelopeBodyFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    using (var outStream = new FileStream(outFile.Filename, FileMode.Create, FileAccess.Write, FileShare.None))
                    {
                        // The body is reattached as a stream so that Save writes the complete
                        // envelope. Both streams are closed before the temporary file is copied.
                        envelope.SigEnvelopeBody.Object = bodyStream;
                        envelope.Save(outStream);
                    }
                }

                if (beltatraCfg.Agent.OutEnabled)
                {
                    // Сообщение в директорию на выдачу пользователю
                    if (beltatraCfg.Agent.OutSubDirCreate)
                    {
                        foreach (var addr in envelopeAddresses.Recipients)
                        {
                            string armUic = new SoapAddress(addr).UIC;
                            _outputAgent.Copy(encodedMessage.Filename, armUic, outFile.Filename);
                        }
                    }
                    else
                    {
                        _outputAgent.Copy(encodedMessage.Filename, outFile.Filename);
                    }
                }

                // The participant's copy continues through normal decoding in the caller, so
                // nothing is stored for it here.
                if (envelopeAddresses.IsAddressedToParticipant)
                {
                    return null;
                }
                else
                {
                    var helper = new IsolatedUserSoapEnvelopeHelper(new IsolatedUserSoapEnvelopeHelper.IsolatedUserSoapEnvelopeFromSyvelio(envelope));
                    var attributes = helper.getPerformedAttributes(encodedMessage.Filename);
                    attributes.State = DocState.Performed;
                    // The update runs while outFile still exists, because the TempFile is removed
                    // when this using block ends.
                    BeltatraStg.GateStorages.Receive.Update(encodedMessage.IdInStorage, outFile.Filename, attributes);
                    ObvezaLog.PrintFileName(obveza.Logs.LogMsgTypes.NOTICE, GateName, encodedMessage.Filename, Properties.Resource.gateLogIncomingMessageRecordFileUpdated, encodedMessage.Filename, encodedMessage.IdInStorage);
                    return new ChkGateIsolatedMessage(encodedMessage, envelopeAddresses.Recipients);
                }
            }
        }

        /// <summary>
        /// Handles, in parallel, each Receive storage key that FindDecoded returns.
        /// </summary>
        private void processDecodedSoapEnvelopes()
        {
            try
            {
                Parallel.ForEach(BeltatraStg.GateStorages.Receive.FindDecoded(),
                    new ParallelOptions() { CancellationToken = _cancellationTokenSource.Token },
                    key =>
                    {
                        processDecodedSoapEnvelope(key);
                    }
                    );
            }
            catch (Exception ex)
            {
                printLog(obveza.Logs.LogMsgTypes.ERROR, ex.ToString());
            }
        }

        private void processDecodedSoapEnvelope(string key)
        {
            string filenameInStorage;
            StorageAttributes attributes;
            if (!getDataFromStorage(key, BeltatraStg.GateStorages.Receive, out filenameInStorage, out attributes)) return;
            string filename = attributes.FileName;

            try
            {
                var fileInfo = new ReceivedFileInfo(filenameInStorage);
                if (base.checkInputFile(fileInfo))
                {
                    base.doProcessingStateArea(() =>
                    {
                        // When this message has no DecodedFilename, process reads the envelope
                        // again from the stored file to extract the signed body.
                        var message = new ChkGateDecodedMessage(this.GateName, filenameInStorage, attributes);
                        return processDecodedMessage(message);
                    }
                    );
                }
            }
            catch (Exception ex)
            {
                string errText = ex.Message;
                if (ex.InnerException != null)
                    errText += ex.InnerException.Message;

                printLog(obveza.Logs.LogMsgTypes.ERROR, string.Format(Properties.Resource.gateLogFileProcessingError, filename, errText));
            }
        }

        /// <summary>
        /// Entry is marked only after the source opens. The message is disposed at the end whatever
        /// processMessage returns.
        /// </summary>
        private bool processDecodedMessage(ChkGateDecodedMessage message)
        {
            using (message)
            {
                if (openMessageSource(message))
                {
                    enter(message);
                    return processMessage(message);
                }
            }
            return false;
        }

        /// <summary>
        /// Checks a decoded message, sets its storage record to Processed, unloads it when an
        /// unloader was chosen and runs post processing. Unlike the receive directory path, the
        /// source is not deleted when there is no unloader. It returns false only when
        /// processGateMessage fails.
        /// </summary>
        private bool processMessage(ChkGateDecodedMessage message)
        {
            ChkGateProcessedMessage processedMessage = null;
            if (!processGateMessage(message,
                () =>
                {
                    // The record is set to Processed right after process returns and before
                    // unloading, so a failure in Unload leaves it Processed rather than Entered.
                    try
                    {
                        /// Обработка message
                        processedMessage = process(message);
                        // pre process
                        BeltatraStg.GateStorages.Receive.UpdateState(message.IdInStorage, DocState.Processed);
                        // выгрузка внутрь
                        if (processedMessage.Unloader != null)
                        {
                            processedMessage.Unload();
                        }
                        // post process
                        message.TemporarySigEnvelopeFilename = null;
                        postProcess(processedMessage);

                        leave(message, true);
                    }
                    catch (ThreadAbortException)
                    {
                        printLog(obveza.Logs.LogMsgTypes.WARNING, beltatra.Gate.Properties.Resource.ralneVanLogWarnThreadAborted);
                    }
                }
                ))
            {
                return false;
            }

            // processedMessage stays null only when process did not return, for example after a
            // thread abort.
            if (processedMessage == null) // в случае ошибки в базе висит документ со статусом Entered
                BeltatraStg.GateStorages.Receive.UpdateState(message.IdInStorage, DocState.Error);

            return true;
        }

        /// <summary>
        /// Takes the ticket records in Completed state and processes each one in parallel.
        /// </summary>
        private void processTicketRecords()
        {
            try
            {
                Parallel.ForEach(BeltatraStg.Storages.Ticket.Find(new FilterAttributes(DocState.Completed)),
                    new ParallelOptions() { CancellationToken = _cancellationTokenSource.Token },
                    key =>
                    {
                        processTicketRecord(key);
                    }
                    );
            }
            catch (Exception ex)
            {
                printLog(obveza.Logs.LogMsgTypes.ERROR, ex.ToString());
            }
        }

        private void processTicketRecord(string key)
        {
            string filenameInStorage;
            StorageAttributes attributes;
            if (!getDataFromStorage(key, BeltatraStg.GateStorages.Ticket, out filenameInStorage, out attributes)) return;
            string filename = attributes.FileName;

            try
            {
                var fileInfo = new ReceivedFileInfo(filenameInStorage);
                if (checkInputFile(fileInfo))
                {
                    doProcessingStateArea(() =>
                    {
                        return processTicketMessage(filenameInStorage, attributes);
                    }
                    );
                }
            }
            catch (Exception ex)
            {
                string errText = ex.Message;
                if (ex.InnerException != null)
                    errText += ex.InnerException.Message;

                printLog(obveza.Logs.LogMsgTypes.ERROR, string.Format(Properties.Resource.gateLogFileProcessingError, filename, errText));
            }
        }

        /// <summary>
        /// Passes the ticket to the message processor and clears its sources. Either way the method
        /// returns the result of the final storage state update.
        /// </summary>
        public bool processTicketMessage(string filenameInStorage, StorageAttributes attributes)
        {
            var ticket = new ChkGateTicketMessage(GateName, filenameInStorage, attributes);

            if (!openMessageSource(ticket))
            {
                return false;
            }
            enter(ticket);

            bool processed = false;
            if (!processGateMessage(ticket,
                    () =>
                    {
                        try
                        {
                            // processed is set only after leave, so any step before it that ends
                            // early leads to the Error state below.
                            _messageProcessor.processTicket(ticket);
                            ticket.ClearSources(true);
                            leave(ticket, true);
                            processed = true;
                        }
                        catch (ThreadAbortException)
                        {
                            printLog(obveza.Logs.LogMsgTypes.WARNING, beltatra.Gate.Properties.Resource.ralneVanLogWarnThreadAborted);
                        }
                    }
                    ))
            {
                return false;
            }

            // A ticket whose processing failed has gone to the Error storage; its record is marked
            // Error, as a failed received envelope is, so that it is not taken up again each pass.
            if (!processed)
            {
                return beltatra.Stg.BeltatraStg.GateStorages.Ticket.UpdateState(ticket.IdInStorage, DocState.Error);
            }

            return beltatra.Stg.BeltatraStg.GateStorages.Ticket.UpdateState(ticket.IdInStorage, DocState.Performed);
        }

        /// <summary>
        /// Checks a raw received file. It validates the file, requires it to be a signature
        /// envelope, extracts the signed body into a temporary file, checks the KA over that body,
        /// validates the body and passes it to processEd. The body file is removed after processEd
        /// returns, so every step that reads it has to run inside processEd.
        /// </summary>
        protected ChkGateProcessedMessage process(UfebsGateMessage gateMessage)
        {
            // validation
            Validate(gateMessage, gateMessage.LogFilename);

            // LogFilename is set only while the extracted body is validated; it is null for every
            // other step, including processEd.
            string logFilename = gateMessage.LogFilename;
            gateMessage.LogFilename = null;

            if (BaseDocInquirer.GetStreamType(gateMessage.InputStream) != BaseDocType.SigEnvelope)
                throw new GateSaxException(string.Format(Properties.Resource.gateWrongMessageTypeException, gateMessage.Filename));

            // Создаем файл, где будет лежать тело сигнатуры-конверта
            using (TempFile signisationBody = new TempFile(Path.Combine(Directories.Common.Tmp, Path.GetRandomFileName())))
            {
                SigEnvelope signisationEnvelope = new SigEnvelope();

                using (FileStream signisationBodyFile = new FileStream(signisationBody.Filename, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    signisationEnvelope.Object = signisationBodyFile;
                    signisationEnvelope.Load(gateMessage.InputStream);

                    // The KA is read during loading, so an empty KA is rejected before the body
                    // file is closed and verified.
                    if (signisationEnvelope.KA.Length == 0)
                    {
                        throw new GateSaxException(Properties.Resource.gateAuthCodeCheckingCaption + Properties.Resource.gateAuthCodeValueNotFoundException);
                    }
                }

                // Обрабатываем информацию
                CheckKA(signisationBody.Filename, signisationEnvelope.KA);

                gateMessage.LogFilename = logFilename;
                Validate(signisationBody.Filename, logFilename);
                gateMessage.LogFilename = null;
                return processEd(gateMessage, signisationBody.Filename);
            }
        }

        /// <summary>
        /// Runs the same checks for a message from the Receive storage. An Envelope document,
        /// allowed only in AGENT or CITY work mode, is accepted into the Accept storage as an
        /// isolated message without KA or ZK checks. Any other document gets its signed body
        /// checked and passed to processEd; the body is extracted again from the stored SOAP file
        /// when DecodedFilename is empty.
        /// </summary>
        protected ChkGateProcessedMessage process(ChkGateDecodedMessage gateMessage)
        {
            // validation
            Validate(gateMessage, gateMessage.Filename, gateMessage.LogFilename);

            string logFilename = gateMessage.LogFilename;
            gateMessage.LogFilename = null;

            if (gateMessage.DocType == DocTypes.Envelope)
            {
                if ((beltatraCfg.BeltatraWorkMode != BeltatraWorkMode.AGENT) && (beltatraCfg.BeltatraWorkMode != BeltatraWorkMode.CITY))
                {
                    throw new GateSaxException(string.Format(Properties.Resource.gateWrongMessageTypeException, gateMessage.Filename));
                }

                acceptIsolatedMessage(gateMessage as ChkGateIsolatedMessage, gateMessage.Envelope);
                return new ChkGateProcessedMessage(this.GateName, gateMessage, true);
            }

            if (string.IsNullOrEmpty(gateMessage.DecodedFilename))
            {
                // This file is not a TempFile, so it stays after the method returns, and
                // DecodedFilename points to it for the later steps.
                string tmpFilename = Path.Combine(Directories.Common.Tmp, Path.GetRandomFileName());
                using (var inputEnvelopeBodyFile = new FileStream(gateMessage.FullFilename, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    using (var tmpFile = new FileStream(tmpFilename, FileMode.Create, FileAccess.Write, FileShare.None))
                    {
                        gateMessage.Envelope = new SoapEnvelope();
                        gateMessage.Envelope.SigEnvelopeBody = new SigEnvelope(tmpFile);
                        gateMessage.Envelope.Read(inputEnvelopeBodyFile);
                        gateMessage.Envelope.SigEnvelopeBody.Object = null;
                    }
                }
                gateMessage.DecodedFilename = tmpFilename;
            }

            printLog(obveza.Logs.LogMsgTypes.INFO, Properties.Resource.SigEnvelopeExtracted);
            var signatureEnvelope = gateMessage.Envelope.SigEnvelopeBody;

            if (signatureEnvelope.KA.Length == 0)
            {
                throw new GateSaxException(Properties.Resource.gateAuthCodeCheckingCaption + Properties.Resource.gateAuthCodeValueNotFoundException);
            }

            // Обрабатываем информацию
            CheckKA(gateMessage.DecodedFilename, signatureEnvelope.KA);

            gateMessage.LogFilename = logFilename;
            Validate(gateMessage.DecodedFilename, gateMessage.Filename, logFilename);
            gateMessage.LogFilename = null;
            return processEd(gateMessage, gateMessage.DecodedFilename);
        }

        /// <summary>
        /// Deserializes the ED, requires an ESID type, checks the ZK, saves the result to the
        /// Accept storage and picks the UFEBS unloader. Decoded messages also get a signature
        /// envelope file for the processed message. The ZK check runs before Save, so a document
        /// with a bad protection code never reaches the Accept storage.
        /// </summary>
        private ChkGateProcessedMessage processEd(UfebsGateMessage gateMessage, string decodedFilename)
        {
            ChkGateProcessedMessage processedMessage;

            var multiGateMessage = gateMessage as ChkGateDecodedMessage;
            if (multiGateMessage != null)
            {
                processedMessage = prepareProcessedMessage(multiGateMessage);
            }
            else
            {
                processedMessage = prepareProcessedMessage(gateMessage, decodedFilename);
            }

            if (!DocType.IsESID(processedMessage.Ed.edType))
                throw new GateSaxException(Properties.Resource.gateWrongUnknownTypeException);

            CheckZK(decodedFilename);

            // параметр определяет не запускается ли post обработка для сервисного бюро
            // в сервисном бюро выгрузка выходных сообщений и наполнение словаря организуется не здесь, а в ServiceOfficeSenderNext
            bool isServiceOfficeMessageProcessing = false;
            // In service office mode, documents for other clients are unloaded by the
            // postProcessForServiceOffice handlers. A true result skips the normal unloader choice
            // below and leaves NeedPostprocessing and Unloader as the handler set them.
            if (beltatraCfg.IsServiceOfficeWorkMode())
            {
                isServiceOfficeMessageProcessing = postProcessForServiceOffice(processedMessage);
            }

            // Собранные данные закладываем в очередь для оправки или на контроль
            processedMessage.Save(BeltatraStg.GateStorages.Accept);

            // если не обрабатываем сообщение для СБ, оставляем на окончательную пост обработку
            if (!isServiceOfficeMessageProcessing)
            {
                processedMessage.NeedPostprocessing = true;
                // With the UFEBS output disabled, Unloader stays null, and on the receive
                // directory path the raw file is then deleted.
                if (_outputUfebs.IsEnabled)
                {
                    processedMessage.Unloader = _outputUfebs;
                }
            }

            return processedMessage;
        }

        /// <summary>
        /// Used for raw files from the receive directory; the ED is deserialized straight from the
        /// decoded file.
        /// </summary>
        private ChkGateProcessedMessage prepareProcessedMessage(UfebsGateMessage gateMessage, string decodedFilename)
        {
            var processedMessage = new ChkGateProcessedMessage(GateName, gateMessage, false);
            using (FileStream dataStream = new FileStream(decodedFilename, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                processedMessage.deserializeEd(dataStream);
            }
            return processedMessage;
        }

        /// <summary>
        /// Builds a signature envelope file for the processed message from the decoded data, then
        /// reads the ED from the same stream.
        /// </summary>
        private ChkGateProcessedMessage prepareProcessedMessage(ChkGateDecodedMessage gateMessage)
        {
            ChkGateProcessedMessage processedMessage;
            using (FileStream dataStream = new FileStream(gateMessage.DecodedFilename, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                string tmpSigEnvelope = Path.Combine(Directories.Common.Tmp, Path.GetRandomFileName());
                gateMessage.createSigEnvelopeFile(tmpSigEnvelope, dataStream);

                processedMessage = new ChkGateProcessedMessage(GateName, gateMessage, tmpSigEnvelope);

                // Deserialization has to start at the beginning, whatever position
                // createSigEnvelopeFile left the stream at.
                dataStream.Seek(0, SeekOrigin.Begin);
                processedMessage.deserializeEd(dataStream);
            }
            return processedMessage;
        }

        /// <summary>
        /// Stores an isolated user's envelope in the Accept storage as an Envelope document in
        /// Accepted state. The number, date and author come from the envelope, and EDRecipient
        /// holds all recipients joined by "; ".
        /// </summary>
        private void acceptIsolatedMessage(ChkGateIsolatedMessage isolatedMessage, SoapEnvelope envelope)
        {
            var attrs = BeltatraStg.GateStorages.Accept.CreateAttributes();
            attrs.FileName = isolatedMessage.Filename;
            attrs.DocType = DocTypes.Envelope;
            attrs.EDNo = envelope.DocInfo13.DocNo;
            attrs.EDDate = envelope.DocInfo13.DocDate;
            attrs.EDAuthor = envelope.DocInfo13.DocAuthor;
            attrs.NSI = false;
            // Local time, formatted as day.month.year hours:minutes:seconds.
            attrs.AcceptTime = DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss");
            attrs.State = DocState.Accepted;
            attrs.EDRecipient = string.Join("; ", isolatedMessage.Recipients);

            // The stream is rewound so that Insert stores it from the start.
            isolatedMessage.InputStream.Seek(0, SeekOrigin.Begin);
            string id = BeltatraStg.GateStorages.Accept.Insert(isolatedMessage.InputStream, attrs);

            printLogFileName(obveza.Logs.LogMsgTypes.NOTICE, isolatedMessage.Filename, string.Format(Properties.Resource.gateLogFileReceived, isolatedMessage.Filename, id));
        }

        /// <summary>
        /// Runs after unloading. ED598 notices are sent first for any ED, even when
        /// NeedPostprocessing is false. The type-specific step runs only when post processing is
        /// needed and either the matching output is enabled or a notifications unloader is set.
        /// Every exception is logged and swallowed, so a post processing error does not fail the
        /// message.
        /// </summary>
        protected void postProcess(ChkGateProcessedMessage processedMessage)
        {
            try
            {
                ED ed = processedMessage?.Ed;
                if (ed == null) return;

                SendEd598IfNeed(ed);

                if (!processedMessage.NeedPostprocessing) return;

                // имя файла без расширения
                string inputName = Path.GetFileNameWithoutExtension(processedMessage.SourceFilename);

                // Example: in service office mode an ED201 handler sets a notifications unloader,
                // so that receipt gets past this check even when both SWIFT outputs are disabled.
                if (!NeedToPostProcess(ed.edType) && processedMessage.NotificationsUnloader == null) return;

                switch (ed)
                {
                    case ED201 ed201:
                        processED201(ed201, inputName, processedMessage.NotificationsUnloader);
                        break;
                    case ED501 ed501:
                        processED501(ed501);
                        break;
                    case ED503 ed503:
                        processED503(ed503, inputName);
                        break;
                    case ED508 ed508:
                        processED508(ed508, inputName, processedMessage.NotificationsUnloader);
                        break;
                    case ED514 ed514:
                        processED514(ed514, inputName);
                        break;
                    case ED515 ed515:
                        processED515(ed515, inputName, processedMessage.NotificationsUnloader);
                        break;
                    case ED574 ed574:
                        processED574(ed574, processedMessage.SourceFilename);
                        break;
                }
            }
            catch (Exception ex)
            {
                printLog(obveza.Logs.LogMsgTypes.ERROR, ex.ToString());
            }
        }

        /// <summary>
        /// Maps each post-processed type to the output it feeds. ED201 needs a SWIFT or SWIFT MX
        /// output; ED503 and ED508 need the SWIFT output; ED501 needs the proprietary output; ED514
        /// and ED515 need SWIFT MX; ED574 needs the automatic dictionary setting. Any other type
        /// returns false.
        /// </summary>
        private bool NeedToPostProcess(DocTypes docType)
        {
            switch (docType)
            {
                case DocTypes.ED201:
                    if (_outputSwiftMx.IsEnabled || _outputSwift.IsEnabled)
                        return true;
                    break;
                case DocTypes.ED503:
                case DocTypes.ED508:
                    if (_outputSwift.IsEnabled)
                        return true;
                    break;
                case DocTypes.ED501:
                    if (_outputOwn.IsEnabled)
                        return true;
                    break;
                case DocTypes.ED514:
                case DocTypes.ED515:
                    if (_outputSwiftMx.IsEnabled)
                        return true;
                    break;
                case DocTypes.ED574:
                    if (beltatraCfg.Processing.Use574SprAuto)
                        return true;
                    break;
            }
            return false;
        }

        /// <summary>
        /// Turns a receipt into a ticket for the document it refers to. The referenced ED is looked
        /// up in the Input storage: an ED503 gets SWIFT tickets and an ED514 gets a SWIFT MX
        /// ticket. Tickets go through the notifications unloader when one is set, and otherwise
        /// through the matching standard output if its CheckAndReport allows it.
        /// </summary>
        private void processED201(ED201 ed201, string inputName, IAdditionalUnloader notificationsUnloader)
        {
            // квитанция на документ
            // получаем информацию об исходном документе

            if (ed201.EDRefID == null)
            {
                return;
            }

            // проверяем notificationsUnloader на UNKNOWN (он может происходить при выгрузке в СБ)
            if (notificationsUnloader != null && !notificationsUnloader.CheckAndReport())
            {
                return;
            }

            string error;
            ED initialEd = GetInitialEd(ed201, ed201.EDRefID, out error);
            if (initialEd == null)
            {
                // A null result with a null error means the referenced document is of a type that
                // gets no ticket, so nothing is logged.
                if (error != null)
                    ObvezaLog.Print(obveza.Logs.LogMsgTypes.NOTICE, "processED201", error);
                return;
            }

            // выгружаем для исходных типов
            if (initialEd is ED503 ed503)
            {
                MakeTicketForEd503(ed503, notificationsUnloader, inputName);
            }

            if (initialEd is ED514 ed514)
            {
                if (notificationsUnloader == null)
                {
                    if (!_outputSwiftMx.CheckAndReport())
                    {
                        return;
                    }

                    notificationsUnloader = _outputSwiftMx;
                }
                MakeTicketForEd514(ed514, ed201, inputName, notificationsUnloader);
            }
        }

        /// <summary>
        /// Finds the one Input storage record whose author, date and number match the reference. No
        /// match, or more than one, sets an error that names the current ED. Only ED503 and ED514
        /// records are loaded and parsed; other types return null with no error, and storage errors
        /// are returned as text rather than thrown.
        /// </summary>
        private ED GetInitialEd(ED ed, EDRefID edRefId, out string errorMessage)
        {
            errorMessage = null;

            // Поиск в хранилище ED информацию
            List<StorageAttributes> found = BeltatraStg.GateStorages.Input.SelectByEdRefId(edRefId.EDAuthor, edRefId.EDDate, edRefId.EDNo);

            if (found.Count == 0)
            {
                errorMessage = string.Format(Properties.Resource.gateLogSWIFTFailsMessNotExist,
                    ed.EDNo,
                    ed.EDDate,
                    ed.EDAuthor);
                return null;
            }

            if (found.Count != 1)
            {
                errorMessage = string.Format(Properties.Resource.gateLogSWIFTFailsWrongMess, found.Count,
                    ed.EDNo,
                    ed.EDDate,
                    ed.EDAuthor);
                return null;
            }

            DocTypes edType = found[0].DocType;
            // RecId is the storage record id; it is used to fetch the data and appears in the
            // error texts.
            string fileName = found[0].RecId;   // File identify

            if (edType == DocTypes.ED503 || edType == DocTypes.ED514)
            {
                byte[] bDoc = null;
                try
                {
                    // An empty data array counts as a missing document.
                    if (!BeltatraStg.GateStorages.Input.SelectData(fileName, out bDoc) || bDoc.Length == 0)
                    {
                        errorMessage = string.Format(Properties.Resource.gateLogMessNotFoundError, fileName);
                        return null;
                    }
                }
                catch (Exception ex)
                {
                    errorMessage = ex.ToString();
                    return null;
                }

                return edType == DocTypes.ED503 ? getInitialEd503(fileName, bDoc, ref errorMessage) : getInitialEd514(fileName, bDoc, ref errorMessage);
            }

            return null;
        }

        /// <summary>
        /// Accepts the parsed signature envelope only if it holds an ED503; otherwise the error
        /// names the record id.
        /// </summary>
        private ED503 getInitialEd503(string recordId, byte[] bDoc, ref string errorMessage)
        {
            if (Utils.ParseSigEnvelope(bDoc) is ED503 initialEd)
            {
                return initialEd;
            }
            errorMessage = string.Format(Properties.Resource.gateLogWrongMessType, recordId, "ED503");
            return null;
        }

        /// <summary>
        /// Does the same as getInitialEd503, for ED514.
        /// </summary>
        private ED514 getInitialEd514(string recordId, byte[] bDoc, ref string errorMessage)
        {
            if (Utils.ParseSigEnvelope(bDoc) is ED514 initialEd)
            {
                return initialEd;
            }
            errorMessage = string.Format(Properties.Resource.gateLogWrongMessType, recordId, "ED514");
            return null;
        }

        /// <summary>
        /// Writes one ticket per SWIFT container of the ED503, to the notifications unloader or
        /// else to the SWIFT output. The text opens with "{1:F21", the identifier and "}", then a
        /// "{4:" block with the current time as yyMMddHHmm, "{451:1}" and an optional "{108:...}",
        /// and ends with "}". The original headers follow when AddSource is set.
        /// </summary>
        private void MakeTicketForEd503(ED503 ed503, IAdditionalUnloader notificationsUnloader, string inputName)
        {
            if (notificationsUnloader == null)
            {
                if (!_outputSwift.CheckAndReport())
                {
                    return;
                }

                notificationsUnloader = _outputSwift;
            }
            foreach (SwiftContainer con in ed503.SWIFTContainer)
            {
                var swiftDoc = new syvelio.Ufebs.SWIFT.SwiftDocument();
                // An unusable sender BIC gives an empty identifier, and the block then holds only
                // "{1:F21}".
                string id = getID(ed503.SenderSWIFTBIC, con.TerminalSessionNum);

                StringBuilder sb = new StringBuilder("{1:F21").Append(id).AppendLine("}");

                sb.Append("{4:");
                sb.Append("{177:").Append(DateTime.Now.ToString("yyMMddHHmm")).AppendLine("}");
                sb.Append("{451:1}");
                // If the container's document does not load or has no field 108, the ticket is
                // still written without it.
                if (swiftDoc.Load(con.SWIFTDocument) && swiftDoc.F108 != null)
                {
                    sb.AppendLine().Append("{108:").Append(swiftDoc.F108).Append("}");
                }
                sb.Append("}");     // конец блока с текстом сообщения

                if (beltatraCfg.Swift.AddSource)
                {
                    sb.AppendLine().Append(swiftDoc.H1.ToString()).Append(swiftDoc.H2.ToString()).Append(swiftDoc.H3_5);
                }

                // Example: inputName "in" and session number "001" give the file name in001.txt.
                string filename = inputName + con.TerminalSessionNum + _fileExtensionForEd503;
                notificationsUnloader.Send(filename, sb.ToString());
            }
        }

        /// <summary>
        /// The ticket file name is the caller's input name plus .txt. SwiftMxTicketMaker writes the
        /// content through the unloader's writer callback, from the initial ED514 and the receipt
        /// or notice.
        /// </summary>
        private void MakeTicketForEd514(ED514 ed514, ED ed, string filename, IAdditionalUnloader notificationsUnloader)
        {
            notificationsUnloader.Send(filename + _fileExtensionForEd514, (writer) =>
            {
                SwiftMxTicketMaker.MakeTicket(writer, ed514, ed);
            });
        }

        /// <summary>
        /// Follows the ED514 branch of processED201. A notifications unloader that is set is
        /// checked too, and a failed check skips the ticket. The referenced document must be an
        /// ED514, otherwise only the error, if any, is logged.
        /// </summary>
        private void processED515(ED515 ed515, string inputName, IAdditionalUnloader notificationsUnloader)
        {
            if (ed515.EDRefID == null)
            {
                return;
            }

            if (notificationsUnloader == null)
            {
                if (!_outputSwiftMx.CheckAndReport())
                {
                    return;
                }

                notificationsUnloader = _outputSwiftMx;
            }
            else if (!notificationsUnloader.CheckAndReport())
            {
                return;
            }

            string error;
            if (!(GetInitialEd(ed515, ed515.EDRefID, out error) is ED514 initialEd))
            {
                if (error != null) ObvezaLog.Print(obveza.Logs.LogMsgTypes.NOTICE, "processED515", error);
                return;
            }

            MakeTicketForEd514(initialEd, ed515, inputName, notificationsUnloader);
        }

        /// <summary>
        /// Builds a 12-character identifier from a SWIFT BIC and appends the session number. An
        /// 8-character BIC gets XXXX, so AAAABBCC becomes AAAABBCCXXXX; an 11-character BIC gets an
        /// X after its eighth character, so AAAABBCCDDD becomes AAAABBCCXDDD. An empty BIC or any
        /// other length gives an empty string, without the session number.
        /// </summary>
        protected string getID(string strSenderSWIFTBIC, string strTerminalSessionNum)
        {
            if (string.IsNullOrEmpty(strSenderSWIFTBIC))
                return string.Empty;

            string sender_swift_bic = string.Empty;
            switch (strSenderSWIFTBIC.Length) {
            case 8:
                sender_swift_bic = strSenderSWIFTBIC + "XXXX";
                break;
            case 11:
                sender_swift_bic = strSenderSWIFTBIC.Substring(0, 8) + "X" + strSenderSWIFTBIC.Substring(8, 3);
                break;
            default:
                return string.Empty;
            }

            return sender_swift_bic + strTerminalSessionNum;
        }

        /// <summary>
        /// Writes the base64-decoded proprietary document and attachment, each only when present,
        /// as author-date-number.Document and author-date-number.Attachment.
        /// </summary>
        private void processED501(ED501 ed501)
        {
            if (!_outputOwn.CheckAndReport())
            {
                return;
            }

            if (!string.IsNullOrEmpty(ed501.ProprietoryDocument))
                _outputOwn.Send(ed501.EDAuthor + "-" + ed501.EDDate + "-" + ed501.EDNo + ".Document", Convert.FromBase64String(ed501.ProprietoryDocument));
            if (!string.IsNullOrEmpty(ed501.ProprietoryAttachment))
                _outputOwn.Send(ed501.EDAuthor + "-" + ed501.EDDate + "-" + ed501.EDNo + ".Attachment", Convert.FromBase64String(ed501.ProprietoryAttachment));
        }
        /// <summary>
        /// Copies each SWIFT container's text as inputName + session number + .txt. Two containers
        /// with the same session number produce the same name.
        /// </summary>
        private void processED503(ED503 ed503, string inputName)
        {
            if (!_outputSwift.CheckAndReport())
            {
                return;
            }

            foreach (SwiftContainer con in ed503.SWIFTContainer)
            {
                string filename = inputName + con.TerminalSessionNum + _fileExtensionForEd503;
                _outputSwift.Send(filename, con.SWIFTDocument);
            }
        }

        /// <summary>
        /// Sends one ticket per control record of the ED508. The ED503 it refers to supplies the
        /// original SWIFT document when it can be found; without it, tickets are still made, only
        /// without field 108 and the source headers.
        /// </summary>
        private void processED508(ED508 ed508, string inputName, IAdditionalUnloader notificationsUnloader)
        {
            if (notificationsUnloader == null)
            {
                if (!_outputSwift.CheckAndReport())
                {
                    return;
                }

                notificationsUnloader = _outputSwift;
            }
            else if (!notificationsUnloader.CheckAndReport())
            {
                return;
            }

            // Looked up once and shared by every control record below.
            ED503 ed503 = FindInitialEd503(ed508);

            foreach (SwiftDocCtrlInfo sdci in ed508.SWIFTDocCtrlInfo)
            {
                makeTicket(sdci, ed503, ed508, inputName, notificationsUnloader);
            }
        }

        /// <summary>
        /// Decodes each SWIFT MX container from base64 and writes it to the SWIFT MX output.
        /// Characters that are invalid in file names are replaced in the session number, so "A/B"
        /// gives inputName + "A_B.txt".
        /// </summary>
        private void processED514(ED514 ed514, string inputName)
        {
            if (!_outputSwiftMx.CheckAndReport())
            {
                return;
            }

            foreach (SwiftMxContainer con in ed514.SwiftMxContainer)
            {
                var atsn = Regex.Replace(con.TerminalSessionNum, "[" + _invalidFilenameChars + "]", "_");
                var filename = inputName + atsn + _fileExtensionForEd514;
                _outputSwiftMx.Send(filename, Convert.FromBase64String(con.SWIFTDocument));
            }
        }

        /// <summary>
        /// Builds a ticket for one ED508 control record. With an error code list, the first code
        /// goes into field 405 after {451:1}. Without one, a missing control code gives {451:0} and
        /// a present one gives {451:1}. Field 108 and the source headers come from the matching
        /// container of the initial ED503 when it is found.
        /// </summary>
        private void makeTicket(SwiftDocCtrlInfo sdci, ED503 ed503, ED508 ed508, string inputName, IAdditionalUnloader notificationsUnloader)
        {
            syvelio.Ufebs.SWIFT.SwiftDocument En103 = findSWIFTDoc(ed503, sdci.TerminalSessionNum);
            string errcode = null;
            bool isCanceled = false;

            // Если есть код ошибки - то STAKЕMESSAGE иначе RELEASEMESSAGE
            // Для исходящих док-ов м/у СП: STAKЕMESSAGE
            // Для входящих док-ов м/у СП: RELEASEMESSAGE
            if (sdci.SWIFTErrCodeList != null && sdci.SWIFTErrCodeList.Count != 0)
            {
                // STAKЕ MESSAGE
                errcode = sdci.SWIFTErrCodeList[0].SWIFTErrCode;
            }
            else
            {
                // RELEASE MESSAGE
                isCanceled = (sdci.SWIFTCtrlCode == null); // Признак возврата документа
            }

            string id = getID(ed508.SenderSWIFTBIC, sdci.TerminalSessionNum);

            StringBuilder sb = new StringBuilder("{1:F21").Append(id).AppendLine("}");
            sb.Append("{4:{177:").Append(DateTime.Now.ToString("yyMMddHHmm")).AppendLine("}");
            if (isCanceled)
            {
                sb.Append("{451:0}");
            }
            else
            {
                sb.Append("{451:1}");
                if (!string.IsNullOrEmpty(errcode))
                {
                    sb.AppendLine().Append("{405:").Append(errcode).Append("}");
                }
            }

            if (En103?.F108 != null)
            {
                sb.AppendLine().Append("{108:").Append(En103.F108).Append("}");
            }
            sb.Append("}");     // конец блока с текстом сообщения

            if (beltatraCfg.Swift.AddSource && En103 != null)
            {
                sb.AppendLine();
                sb.Append(En103.H1).Append(En103.H2).Append(En103.H3_5);
            }

            string filename = inputName + sdci.TerminalSessionNum + _fileExtensionForEd503;
            notificationsUnloader.Send(filename, sb.ToString());
        }

        /// <summary>
        /// Returns the referenced ED503 only when exactly one Input record matches and that record
        /// is an ED503. Read or parse errors are logged as warnings and give null.
        /// </summary>
        private ED503 FindInitialEd503(ED508 ed508)
        {
            if (ed508.EDRefID == null)
            {
                return null;
            }

            // Поиск в хранилище ED информацию
            List<StorageAttributes> found = BeltatraStg.GateStorages.Input.SelectByEdRefId(ed508.EDRefID.EDAuthor, ed508.EDRefID.EDDate, ed508.EDRefID.EDNo);
            if (found.Count != 1 || found[0].DocType != DocTypes.ED503)
            {
                return null;
            }

            try
            {
                if (BeltatraStg.GateStorages.Input.SelectData(found[0].RecId, out byte[] bDoc) && bDoc.Length != 0)
                {
                    if (Utils.ParseSigEnvelope(bDoc) is ED503 initialEd)
                    {
                        return initialEd;
                    }
                }
            }
            catch (Exception ex)
            {
                ObvezaLog.Print(obveza.Logs.LogMsgTypes.WARNING, "processED508", ex.ToString());
            }

            return null;
        }

        /// <summary>
        /// Returns the first container with the given session number, loaded as a SWIFT document. A
        /// null ED503 or an empty session number gives null.
        /// </summary>
        private syvelio.Ufebs.SWIFT.SwiftDocument findSWIFTDoc(ED503 ed503, string terminalSessionNum)
        {
            if (ed503 == null || string.IsNullOrEmpty(terminalSessionNum))
                return null;

            foreach (SwiftContainer con in ed503.SWIFTContainer)
            {
                if (con.TerminalSessionNum == terminalSessionNum)
                {
                    var doc = new syvelio.Ufebs.SWIFT.SwiftDocument();
                    doc.Load(con.SWIFTDocument);
                    return doc;
                }
            }
            return null;
        }

        /// <summary>
        /// Receives the source file name as inputName. When day opening is tied to ED574 receipt
        /// and DictionMode is "1", OpenDayUtils.OnEd574Receive gets the ED574's date; the SWIFT BIC
        /// dictionary is then updated, and the count it returns is logged.
        /// </summary>
        private void processED574(ED574 ed574, string inputName)
        {
            // mode 1 -> open day g/c SWIFT receive
            if (beltatraCfg.Processing.DayOpeningMode == DayOpeningMode.SWIFT_RECEIVE_574)
            {
                if (ed574.DictionMode == "1")
                {
                    OpenDayUtils.OnEd574Receive(ed574.EDDate);
                }
            }

            int count = SwiftBic.Instance.ProcessEd574(ed574);
            printLogFileName(obveza.Logs.LogMsgTypes.INFO, inputName,
                string.Format(Properties.Resource.gateLogDocAddedToDictionary, BaseDocType.GetDocumentDescription(ed574.edType), ed574.EDNo, ed574.EDDate, ed574.EDAuthor, inputName, count));
        }

        /// <summary>
        /// Sends an ED598 for the initial ED of an ED503 or ED514 whose IsNotice is "1" or "true",
        /// and only when automatic ED598 sending is enabled. Errors are logged, the message at
        /// ERROR and the full text at NOTICE, and are not rethrown.
        /// </summary>
        private void SendEd598IfNeed(ED ed)
        {
            try
            {
                if (!beltatraCfg.Processing.IsEd598AutoSendEnabled)
                    return;

                if (ed is ED503 ed503)
                {
                    if (ed503.IsNotice == "1" || ed503.IsNotice == "true")
                    {
                        SendEd598(ed503.InitialED);
                    }
                }
                else
                {
                    if (ed is ED514 ed514)
                    {
                        if (ed514.IsNotice == "1" || ed514.IsNotice == "true")
                        {
                            SendEd598(ed514.InitialED);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                printLog(obveza.Logs.LogMsgTypes.ERROR, ex.Message);
                printLog(obveza.Logs.LogMsgTypes.NOTICE, ex.ToString());
            }
        }

        /// <summary>
        /// Builds an ED598 from this participant's UIC, the processing date and the next outgoing
        /// sequence number, referring to the initial ED. It stores the notice, wrapped in a
        /// signature envelope, in the Input storage; in SWIFT mode it also registers it with the
        /// input registrar.
        /// </summary>
        private void SendEd598(InitialED initialEd)
        {
            // подготовка
            DateTime opDate = OperatorConfigMapper.Processing.ProcessingDate;
            string author = SoapAddress.TryParse(beltatraCfg.Envelope.From).UIC;       // АВС получателя соообщения
            // The number comes from the outgoing sequence for this author; the short file name
            // format below casts it to int.
            long number = BeltatraSeq.GetCurrentNoWithShift(SequenceType.Out, author);

            // EDRefID = { ... } is a nested object initializer: it sets properties on the EDRefID
            // instance the new ED598 already holds instead of assigning a new one.
            var ed598 = new ED598()
            {
                EDAuthor = author,          // АВС формирующий сообщение
                EDDate = opDate.ToGostDateString(),   // Дата формирования сообщения
                // !!! Внутренний номер сообщения по каналу отправки между парой АВС - начинается с "1"
                EDNo = number.ToString(),   // Номер сообщения

                ActualReceiver = initialEd.EDAuthor,   // Код участника СПФС-получателя исходного сообщения ЭД 
                ReceiptDateTime = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ"),  // Дата и время формирования квитанции

                EDRefID =
                {
                    // Полноценный атрибут исходного сообщения
                    EDAuthor = initialEd.EDAuthor,  // Код оператора участника СПФС-отправителя исходного сообщения ЭД
                    EDDate = initialEd.EDDate,      // День формирования сообщения
                    EDNo = initialEd.EDNo,          // Номер сообщения
                    EDReceiver = initialEd.EDReceiver,// Код оператора участника СПФС-получателя исходного сообщения ЭД
                }
            };

            var attrs = BeltatraStg.Storages.Input.CreateAttributes();
            attrs.DocType = DocTypes.ED598;
            attrs.EDNo = ed598.EDNo;
            attrs.EDDate = ed598.EDDate;
            attrs.EDAuthor = ed598.EDAuthor;
            // SWIFT mode stores the notice as Registered, in line with the registration below that
            // only that mode performs.
            attrs.State = beltatraCfg.Mode == WorkMode.SWIFT ? DocState.Registered : DocState.Entered;
            attrs.Source = DocSource.CBK;
            attrs.FileName = beltatraCfg.Processing.UseShortFileNames ? StorageAttributes.MakeShortFileName(author, opDate, (int)number) : StorageAttributes.MakeFileName(author, opDate, ed598.EDNo);

            using (MemoryStream stream = new MemoryStream(1024))
            {
                new EDSerializer().Serialize(stream, ed598);
                var signatureEnvelope = Utils.MakeSigEnvelope(stream.ToArray());

                printLog(obveza.Logs.LogMsgTypes.INFO, string.Format(Properties.Resource.CreateSigEnvelopeForED598, attrs.FileName));

                string id = BeltatraStg.Storages.Input.Insert(signatureEnvelope, attrs);

                // The registration reuses the stored record id and the same signature envelope
                // bytes.
                if (beltatraCfg.Mode == WorkMode.SWIFT)
                {
                    var regEd598 = new DocInfo()
                    {
                        docType = attrs.DocType,
                        strNumber = attrs.EDNo,
                        strDate = attrs.EDDate,
                        strAuthor = attrs.EDAuthor
                    };

                    RalneVan.InputRegistrator.registerMessage(new MessageProcessingData(attrs.FileName, regEd598, attrs.Source)
                    {
                        IdInStorage = id,
                        SigEnvelope = signatureEnvelope
                    }
                        );
                }
            }
        }

        /// <summary>
        /// Removing a message here deletes its source file through AFileRegistrator.
        /// </summary>
        protected override void Remove(ASourceGateMessage sourceMessage)
        {
            AFileRegistrator.DeleteSourceFile(sourceMessage, GateName);
        }

        /// <summary>
        /// Verifies the KA signature over the data file, then requires the certificate owner's UIC
        /// to match. When required OIDs are configured and the certificate lists key usages, at
        /// least one OID must be shared. Any failure, including the GateSaxException thrown for a
        /// missing OID, is rethrown as a GateSaxException prefixed with the KA caption.
        /// </summary>
        private void CheckKA(string strDatFileName, byte[] ka)
        {
            string strSigKaFile = Path.Combine(Directories.Common.Tmp, Path.GetRandomFileName());
            using (TempFile signatureFile = new TempFile(strSigKaFile))
            {
                try
                {
                    // The signature bytes are written to a temporary file because Check takes file
                    // names for both the data and the signature.
                    File.WriteAllBytes(strSigKaFile, ka);
                    obveza.Sign.CertInfo certInfo;
                    obveza.Sign.ObvezaSign.Sign.Check(strDatFileName, strSigKaFile, out certInfo);
                    printLog(obveza.Logs.LogMsgTypes.NOTICE, Properties.Resource.gateLogAuthCodeChecked + Properties.Resource.gateLogCertificateOwner, certInfo.Name, certInfo.Uis);
                    CheckUis(certInfo.Uis, Properties.Resource.KA);
                    // Example: required OIDs {A, B} with key usages {C} fail, key usages {B, C}
                    // pass, and a certificate with no key usages passes.
                    if (_mustKAOIDs != null && _mustKAOIDs.Length > 0 && certInfo.KeyUsage != null && certInfo.KeyUsage.Length > 0 && !Comparator.FindAny(certInfo.KeyUsage, _mustKAOIDs))
                    {
                        setError(5);
                        throw new GateSaxException(ErrorText);
                    }
                    printLog(obveza.Logs.LogMsgTypes.NOTICE, Properties.Resource.gateLogAuthCodeChecked + Properties.Resource.gateLogOIDChecked, Utils.concatStrings(certInfo.KeyUsage));
                }
                catch (Exception ex)
                {
                    throw new GateSaxException(Properties.Resource.gateAuthCodeCheckingCaption + ex.Message);
                }
            }
        }

        /// <summary>
        /// Wraps CheckFile so that any failure becomes a GateSaxException prefixed with the
        /// protection code caption.
        /// </summary>
        private void CheckZK(string strFileName)
        {
            // Проверка файла на наличие ЭЦП
            // CheckFile будет брать РС из ED сообщения и проверять им ЭЦП
            try
            {
                CheckFile(strFileName);
            }
            catch (Exception ex)
            {
                throw new GateSaxException(Properties.Resource.gateProtectionCodeCheckingException + ex.Message);
            }
        }

        /// <summary>
        /// Transforms the ED file, which returns the protection code values and writes the data to
        /// be verified. Exactly one value is required; zero, or two or more, fail. The value is
        /// verified over the transformed file, then the certificate UIC and OIDs are checked as for
        /// the KA.
        /// </summary>
        private void CheckFile(string strFileName)
        {
            // считываем РС из документа
            string strTransformedFilePath = Path.Combine(Directories.Common.Tmp, Path.GetRandomFileName());
            string signatureFilePath = Path.Combine(Directories.Common.Tmp, Path.GetRandomFileName());
            using (TempFile transformedFile = new TempFile(strTransformedFilePath))
            using (TempFile signatureFile = new TempFile(signatureFilePath))
            {
                List<byte[]> values = beltatra.Common.Tools.Transformator.SAX.transform(strFileName, strTransformedFilePath);
                if (values.Count == 0)
                {
                    throw new GateSaxException(Properties.Resource.gateProtectionCodeValueNotFoundException);
                }

                if (values.Count > 1)
                {
                    throw new GateSaxException(Properties.Resource.gateTooManyValuesOfProtectionCodeException);
                }

                byte[] value = values[0];
                File.WriteAllBytes(signatureFilePath, value);

                // На выходе получаем информацию о сертификате,
                // которым было подписано сообщение
                obveza.Sign.CertInfo certInfo;
                obveza.Sign.ObvezaSign.Sign.Check(strTransformedFilePath, signatureFilePath, out certInfo);
                printLog(obveza.Logs.LogMsgTypes.NOTICE, Properties.Resource.gateLogProtectionCodeChecked + Properties.Resource.gateLogCertificateOwner, certInfo.Name, certInfo.Uis);
                CheckUis(certInfo.Uis, Properties.Resource.ZK);
                if (_mustZKOIDs != null && _mustZKOIDs.Length > 0 && certInfo.KeyUsage != null && certInfo.KeyUsage.Length > 0 && !Comparator.FindAny(certInfo.KeyUsage, _mustZKOIDs))
                {
                    setError(5);
                    throw new GateSaxException(ErrorText);
                }
                printLog(obveza.Logs.LogMsgTypes.NOTICE, Properties.Resource.gateLogProtectionCodeChecked + Properties.Resource.gateLogOIDChecked, Utils.concatStrings(certInfo.KeyUsage));
            }
        }

        void CheckUis(string uis, string signatureKind)
        {
            // The signing certificate must belong to the UIC parsed from Envelope.To in
            // initialize. When Envelope.To is empty, _syvelioUis stays null and no certificate passes
            // this check.
            if (uis.Equals(_syvelioUis))
            {
                return;
            }

            throw new GateSaxException(string.Format(Properties.Resource.OuValidationError, signatureKind));
        }

        /// <summary>
        /// Drops the hyphens, so YYYY-MM-DD becomes YYYYMMDD; a string without hyphens is returned
        /// unchanged.
        /// </summary>
        private static string makeYYYYMMDDString(string yyyy_mm_dd_string)
        {
            string[] strings = yyyy_mm_dd_string.Split('-');
            return string.Join("", strings);
        }

        private static string MakeFilename(ED201 ed201, string receiver_swiftbic)
        {
            // The name is made of the date digits, "ED201", "BELTATRA", the upper-case receiver BIC
            // and the number, separated by "#", with ".ED201" appended.
            string filename = makeYYYYMMDDString(ed201.EDDate) + "#ED201#BELTATRA#";
            filename += receiver_swiftbic.ToUpper() + "#" + ed201.EDNo + ".ED201";
            return filename;
        }

        /// <summary>
        /// Gives YYYYMMDD#SENDER#RECEIVER#number with no extension; the caller appends .Document or
        /// .Attachment.
        /// </summary>
        private static string MakeFilename(ED501 ed501, string sender_swiftbic, string receiver_swiftbic)
        {
            string filename = makeYYYYMMDDString(ed501.EDDate) + "#";
            filename += sender_swiftbic.ToUpper() + "#" + receiver_swiftbic.ToUpper() + "#" + ed501.EDNo;
            return filename;
        }

        /// <summary>
        /// Uses the initial ED's date and number. A count suffix is added only when there is more
        /// than one container: one container gives YYYYMMDD#SENDER#RECEIVER#N.txt, and two give
        /// ...#N#1.txt and ...#N#2.txt.
        /// </summary>
        private static string MakeFilename(ED503 ed503, int count, string sender_swiftbic, string receiver_swiftbic)
        {
            string filename = makeYYYYMMDDString(ed503.InitialED.EDDate) + "#";
            filename += sender_swiftbic.ToUpper() + "#" + receiver_swiftbic.ToUpper() + "#" + ed503.InitialED.EDNo;
            if (ed503.SWIFTContainer.Count > 1)
            {
                filename += "#" + count;
            }
            filename += _fileExtensionForEd503.ToLower();
            return filename;
        }

        /// <summary>
        /// Builds the same name as for ED503, with the lower-cased ISO format type after the date
        /// and a .xml extension.
        /// </summary>
        private static string MakeFilename(ED506 ed506, int count, string sender_swiftbic, string receiver_swiftbic, IsoContainer isoContainer)
        {
            string filename = makeYYYYMMDDString(ed506.InitialED.EDDate) + "#" + isoContainer.FormatType.ToLower() + "#";
            filename += sender_swiftbic.ToUpper() + "#" + receiver_swiftbic.ToUpper() + "#" + ed506.InitialED.EDNo;
            if (ed506.ISOContainer.Count > 1)
            {
                filename += "#" + count;
            }
            filename += _fileExtensionForEd506.ToLower();
            return filename;
        }

        /// <summary>
        /// The ED507, ED508, ED515 and ED598 names follow the ED201 pattern, each with its own type
        /// code.
        /// </summary>
        private static string MakeFilename(ED507 ed507, string receiver_swiftbic)
        {
            string filename = makeYYYYMMDDString(ed507.EDDate) + "#ED507#BELTATRA#";
            filename += receiver_swiftbic.ToUpper() + "#" + ed507.EDNo + ".ED507";
            return filename;
        }

        private static string MakeFilename(ED508 ed508, string receiver_swiftbic)
        {
            string filename = makeYYYYMMDDString(ed508.EDDate) + "#ED508#BELTATRA#";
            filename += receiver_swiftbic.ToUpper() + "#" + ed508.EDNo + ".ED508";
            return filename;
        }

        /// <summary>
        /// Applies the ED503 container-count rule to SWIFT MX containers, with a .txt extension.
        /// </summary>
        private static string MakeFilename(ED514 ed514, int count, string sender_swiftbic, string receiver_swiftbic)
        {
            string filename = makeYYYYMMDDString(ed514.InitialED.EDDate);
            filename += "#" + sender_swiftbic.ToUpper() + "#" + receiver_swiftbic.ToUpper() + "#" + ed514.InitialED.EDNo;
            if (ed514.SwiftMxContainer.Count > 1)
            {
                filename += "#" + count;
            }
            filename += _fileExtensionForEd514.ToLower();
            return filename;
        }

        private static string MakeFilename(ED515 ed515, string receiver_swiftbic)
        {
            string filename = makeYYYYMMDDString(ed515.EDDate) + "#ED515#BELTATRA#";
            filename += receiver_swiftbic.ToUpper() + "#" + ed515.EDNo + ".ED515";
            return filename;
        }

        private static string MakeFilename(ED598 ed598, string receiver_swiftbic)
        {
            string filename = makeYYYYMMDDString(ed598.EDDate) + "#ED598#BELTATRA#";
            filename += receiver_swiftbic.ToUpper() + "#" + ed598.EDNo + ".ED598";
            return filename;
        }
        
        /// <summary>
        /// Finds a service office client by UIC. It throws ServiceOfficeReceiveException when there
        /// is none, and that exception propagates out of processEd.
        /// </summary>
        private beltatra.Cfg.ServiceOfficeClientInfo GetReceiverInfo(string uic)
        {
            beltatra.Cfg.ServiceOfficeClientInfo receiverInfo = beltatraCfg.ServiceOfficeClients.GetClientInfoByUic(uic);
            if (receiverInfo == null)
            {
                throw new ServiceOfficeReceiveException(string.Format(beltatra.Gate.SAX.Properties.Resource.ralneVanChkSOReceiverUICNotFound, uic));
            }
            return receiverInfo;
        }

        /// <summary>
        /// Looks the client up by SWIFT BIC when one is given, and otherwise by UIC. Either lookup
        /// throws when nothing is found, and an unknown BIC does not fall back to the UIC.
        /// </summary>
        private beltatra.Cfg.ServiceOfficeClientInfo GetReceiverInfo(string swiftBic, string uic)
        {
            if (string.IsNullOrEmpty(swiftBic))
            {
                return GetReceiverInfo(uic);
            }

            beltatra.Cfg.ServiceOfficeClientInfo receiverInfo = beltatraCfg.ServiceOfficeClients.GetClientInfoBySwiftBic(swiftBic);
            if (receiverInfo == null)
            {
                throw new ServiceOfficeReceiveException(string.Format(beltatra.Gate.SAX.Properties.Resource.ralneVanChkSOReceiverSwitfBicNotFound, swiftBic));
            }
            return receiverInfo;
        }

        /// <summary>
        /// Takes the sender BIC from the service office dictionary. An unknown UIC throws, and a
        /// known UIC without a BIC gives an empty string.
        /// </summary>
        private string GetSenderSwiftBic(string uic)
        {
            ItemInfo574 spr = ServiceOfficeSwiftBic.Instance.findUIS(uic);
            if (spr == null)
            {
                throw new ServiceOfficeReceiveException(string.Format(beltatra.Gate.SAX.Properties.Resource.ralneVanChkSOSenderUICNotFound, uic));
            }
            return spr.FirstSwiftBicOrDefault ?? string.Empty;
        }
        
        /// <summary>
        /// Dispatches on the ED type to the service office handlers. A handler returns false when
        /// the document is for this participant's own UIC, so processEd goes on with normal
        /// unloading. ED574 only updates the dictionary and always gives false, and types without a
        /// handler give false as well.
        /// </summary>
        private bool postProcessForServiceOffice(ChkGateProcessedMessage processedMessage)
        {
            bool success = false;
            if (processedMessage.Ed is ED201 ed201)
            {
                success = postProcessForServiceOffice_ED201(ed201, processedMessage);
            }
            else if (processedMessage.Ed is ED501 ed501)
            {
                success = postProcessForServiceOffice_ED501(ed501);
            }
            else if (processedMessage.Ed is ED503 ed503)
            {
                success = postProcessForServiceOffice_ED503(ed503);
            }
            else if (processedMessage.Ed is ED506 ed506)
            {
                success = postProcessForServiceOffice_ED506(ed506);
            }
            else if (processedMessage.Ed is ED507 ed507)
            {
                success = postProcessForServiceOffice_ED507(ed507);
            }
            else if (processedMessage.Ed is ED508 ed508)
            {
                success = postProcessForServiceOffice_ED508(ed508, processedMessage);
            }
            else if (processedMessage.Ed is ED514 ed514)
            {
                success = postProcessForServiceOffice_ED514(ed514);
            }
            else if (processedMessage.Ed is ED515 ed515)
            {
                success = postProcessForServiceOffice_ED515(ed515, processedMessage);
            }
            else if (processedMessage.Ed is ED598 ed598)
            {
                success = postProcessForServiceOffice_ED598(ed598);
            }
            else if (processedMessage.Ed is ED574 ed574)
            {
                postProcessForServiceOffice_ED574(ed574, processedMessage.SourceFilename);
                success = false;
            }

            // On success with UnloadToSigEnvelope, the processed message gets the UFEBS unloader.
            // The ED201, ED507, ED508, ED515 and ED598 handlers skip their own per-client file in
            // that case.
            if (success && beltatraCfg.ServiceOffice.UnloadToSigEnvelope)
            {
                processedMessage.Unloader = _outputUfebs;
            }

            return success;
        }

        /// <summary>
        /// For a receipt meant for another client, sets that client's notifications unloader and
        /// NeedPostprocessing, so postProcess later writes the ticket for the client. It then
        /// writes the serialized ED201 unless UnloadToSigEnvelope is set.
        /// </summary>
        private bool postProcessForServiceOffice_ED201(ED201 ed201, ChkGateProcessedMessage processedMessage)
        {
            if (ed201.EDReceiver == new SoapAddress(beltatraCfg.Envelope.From).UIC)
            {
                return false;
            }

            var receiverInfo = GetReceiverInfo(ed201.EDReceiver);
            processedMessage.NotificationsUnloader = _notificationUnloaders.GetUnloader(receiverInfo);
            processedMessage.NeedPostprocessing = true;

            if (beltatraCfg.ServiceOffice.UnloadToSigEnvelope) return true;
            
            _unloaders.GetUnloader(receiverInfo).Send(MakeFilename(ed201, receiverInfo.SwiftBic), (writer) =>
            {
                new EDSerializer().Serialize(writer, ed201);
            });
            
            return true;
        }

        /// <summary>
        /// Writes the proprietary document, and the attachment when present, through the client's
        /// unloader, named date#SENDER#RECEIVER#number with .Document or .Attachment.
        /// </summary>
        private bool postProcessForServiceOffice_ED501(ED501 ed501)
        {
            if (ed501.ActualReceiver == new SoapAddress(beltatraCfg.Envelope.From).UIC)
            {
                return false;
            }

            var receiverInfo = GetReceiverInfo(ed501.ActualReceiver);
            var unloader = _unloaders.GetUnloader(receiverInfo);

            string filename = MakeFilename(ed501, GetSenderSwiftBic(ed501.EDAuthor), receiverInfo.SwiftBic);
            string filename1 = filename + ".Document";
            unloader.Send(filename1, Convert.FromBase64String(ed501.ProprietoryDocument));
            if (!string.IsNullOrEmpty(ed501.ProprietoryAttachment))
            {
                 string filename2 = filename + ".Attachment";
                 unloader.Send(filename2, Convert.FromBase64String(ed501.ProprietoryAttachment));
            }

            return true;
        }

        /// <summary>
        /// Requires InitialED and finds the client by receiver BIC or by actual receiver UIC. The
        /// sender BIC is taken from the ED, or else from the dictionary by the initial author, and
        /// each SWIFT container becomes its own file, numbered from 1.
        /// </summary>
        private bool postProcessForServiceOffice_ED503(ED503 ed503)
        {
            if (ed503.ActualReceiver == new SoapAddress(beltatraCfg.Envelope.From).UIC)
            {
                return false;
            }
            if (ed503.InitialED == null)
            {
                throw new ServiceOfficeReceiveException(beltatra.Gate.SAX.Properties.Resource.ralneVanChkSOInitialEDNotFilled);
            }

            var receiverInfo = GetReceiverInfo(ed503.ReceiverSWIFTBIC, ed503.ActualReceiver);
            var unloader = _unloaders.GetUnloader(receiverInfo);

            string senderSwiftBic = ed503.SenderSWIFTBIC;
            if (string.IsNullOrEmpty(senderSwiftBic))
            {
                senderSwiftBic = GetSenderSwiftBic(ed503.InitialED.EDAuthor);
            }

            int count = 0;
            foreach (SwiftContainer swiftContainer in ed503.SWIFTContainer)
            {
                string filename = MakeFilename(ed503, ++count, senderSwiftBic, receiverInfo.SwiftBic);
                unloader.Send(filename, swiftContainer.SWIFTDocument);
            }

            return true;
        }

        /// <summary>
        /// Follows the ED503 handler for ISO containers, decoding each one from base64.
        /// </summary>
        private bool postProcessForServiceOffice_ED506(ED506 ed506)
        {
            if (ed506.ActualReceiver == new SoapAddress(beltatraCfg.Envelope.From).UIC)
            {
                return false;
            }
            if (ed506.InitialED == null)
            {
                throw new ServiceOfficeReceiveException(beltatra.Gate.SAX.Properties.Resource.ralneVanChkSOInitialEDNotFilled);
            }

            var receiverInfo = GetReceiverInfo(ed506.ReceiverSWIFTBIC, ed506.ActualReceiver);
            var unloader = _unloaders.GetUnloader(receiverInfo);
            
            string sender_swiftbic = ed506.SenderSWIFTBIC;
            if (string.IsNullOrEmpty(sender_swiftbic))
            {
                sender_swiftbic = GetSenderSwiftBic(ed506.InitialED.EDAuthor);
            }

            int count = 0;
            foreach (IsoContainer isoContainer in ed506.ISOContainer)
            {
                string filename = MakeFilename(ed506, ++count, sender_swiftbic, receiverInfo.SwiftBic, isoContainer);
                unloader.Send(filename, Convert.FromBase64String(isoContainer.ISODocument));
            }

            return true;
        }

        /// <summary>
        /// Finds the client by SenderSWIFTBIC when it is set, and otherwise by EDReceiver, then
        /// writes the serialized ED507 unless UnloadToSigEnvelope is set.
        /// </summary>
        private bool postProcessForServiceOffice_ED507(ED507 ed507)
        {
            if (ed507.EDReceiver == new SoapAddress(beltatraCfg.Envelope.From).UIC)
            {
                return false;
            }

            var receiverInfo = GetReceiverInfo(ed507.SenderSWIFTBIC, ed507.EDReceiver);
            if (beltatraCfg.ServiceOffice.UnloadToSigEnvelope) return true;
            
            _unloaders.GetUnloader(receiverInfo).Send(MakeFilename(ed507, receiverInfo.SwiftBic), (writer) =>
            {
                new EDSerializer().Serialize(writer, ed507);
            });

            return true;
        }

        /// <summary>
        /// Like the ED201 handler, it sets the notifications unloader so that postProcess sends the
        /// ED508 tickets to the client.
        /// </summary>
        private bool postProcessForServiceOffice_ED508(ED508 ed508, ChkGateProcessedMessage processedMessage)
        {
            if (ed508.EDReceiver == new SoapAddress(beltatraCfg.Envelope.From).UIC)
            {
                return false;
            }

            var receiverInfo = GetReceiverInfo(ed508.SenderSWIFTBIC, ed508.EDReceiver);
            processedMessage.NotificationsUnloader = _notificationUnloaders.GetUnloader(receiverInfo);
            processedMessage.NeedPostprocessing = true;

            if (beltatraCfg.ServiceOffice.UnloadToSigEnvelope) return true;
            
            _unloaders.GetUnloader(receiverInfo).Send(MakeFilename(ed508, receiverInfo.SwiftBic), (writer) =>
            {
                new EDSerializer().Serialize(writer, ed508);
            });
            return true;
        }

        /// <summary>
        /// Follows the ED503 handler for SWIFT MX containers, decoding each one from base64.
        /// </summary>
        private bool postProcessForServiceOffice_ED514(ED514 ed514)
        {
            if (ed514.ActualReceiver == new SoapAddress(beltatraCfg.Envelope.From).UIC)
            {
                return false;
            }

            if (ed514.InitialED == null)
            {
                throw new ServiceOfficeReceiveException(beltatra.Gate.SAX.Properties.Resource.ralneVanChkSOInitialEDNotFilled);
            }

            var receiverInfo = GetReceiverInfo(ed514.ReceiverSWIFTBIC, ed514.ActualReceiver);
            var unloader = _unloaders.GetUnloader(receiverInfo);

            string senderSwiftBic = ed514.SenderSWIFTBIC;
            if (string.IsNullOrEmpty(senderSwiftBic))
            {
                senderSwiftBic = GetSenderSwiftBic(ed514.InitialED.EDAuthor);
            }

            int count = 0;
            foreach (SwiftMxContainer swiftMxContainer in ed514.SwiftMxContainer)
            {
                string filename = MakeFilename(ed514, ++count, senderSwiftBic, receiverInfo.SwiftBic);
                unloader.Send(filename, Convert.FromBase64String(swiftMxContainer.SWIFTDocument));
            }

            return true;
        }

        /// <summary>
        /// Like the ED508 handler, for the ED515 notice and its SWIFT MX ticket.
        /// </summary>
        private bool postProcessForServiceOffice_ED515(ED515 ed515, ChkGateProcessedMessage processedMessage)
        {
            if (ed515.EDReceiver == new SoapAddress(beltatraCfg.Envelope.From).UIC)
            {
                return false;
            }

            var receiverInfo = GetReceiverInfo(ed515.SenderSWIFTBIC, ed515.EDReceiver);
            processedMessage.NotificationsUnloader = _notificationUnloaders.GetUnloader(receiverInfo);
            processedMessage.NeedPostprocessing = true;

            if (beltatraCfg.ServiceOffice.UnloadToSigEnvelope) return true;
            
            _unloaders.GetUnloader(receiverInfo).Send(MakeFilename(ed515, receiverInfo.SwiftBic), (writer) =>
            {
                new EDSerializer().Serialize(writer, ed515);
            });
            return true;
        }

        /// <summary>
        /// Updates the service office BIC dictionary and logs the count that ProcessEd574 returns,
        /// under the service office log name.
        /// </summary>
        private void postProcessForServiceOffice_ED574(ED574 ed574, string sourceFilename)
        {
            int count = ServiceOfficeSwiftBic.Instance.ProcessEd574(ed574);
            ObvezaLog.PrintFileName(obveza.Logs.LogMsgTypes.INFO, beltatra.Gate.Properties.Resource.ServiceOfficeIncomingMessagesPerforming, sourceFilename, 
                Properties.Resource.gateLogDocAddedToDictionary, BaseDocType.GetDocumentDescription(ed574.edType), ed574.EDNo, ed574.EDDate, ed574.EDAuthor, sourceFilename, count);
        }

        /// <summary>
        /// Finds the client by ActualReceiver UIC and writes the serialized ED598 unless
        /// UnloadToSigEnvelope is set.
        /// </summary>
        private bool postProcessForServiceOffice_ED598(ED598 ed598)
        {
            if (ed598.ActualReceiver == new SoapAddress(beltatraCfg.Envelope.From).UIC)
            {
                return false;
            }

            var receiverInfo = GetReceiverInfo(ed598.ActualReceiver);

            if (beltatraCfg.ServiceOffice.UnloadToSigEnvelope) return true;
            
            _unloaders.GetUnloader(receiverInfo).Send(MakeFilename(ed598, receiverInfo.SwiftBic), (writer) =>
            {
                new EDSerializer().Serialize(writer, ed598);
            });

            return true;
        }
    }
    /// @}
}
/// @}
