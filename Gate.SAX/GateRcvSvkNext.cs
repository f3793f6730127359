/*
 * Pulls messages from a receiver chosen by the transport settings, registers them, and hands the
 * stored results to a checking gate. Three queue processors share one concurrent queue. The
 * registrator fills the queue from the receiver, the queue processor passes each item it owns to
 * the checking gate, and the cleaner removes finished items. A queue item's CurrentProcessor field
 * decides which processor may act on it. initialize() must run before start(), because the
 * registrator reads from the receiver it creates. Two helpers follow: one sets input-document
 * states by an ED reference, and one writes or copies files into an output folder with a time
 * limit.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using beltatra.Common.Tools;
using beltatra.Gate.SAX.Properties;
using obveza.Logs;
using obveza.Ufebs;
using obveza.Tools;
using obveza.Transport;
using beltatra.Gate.QueueProcessing;
using beltatra.Gate.ProcessingData;
using beltatra.Cfg;
using beltatra.Cfg.Constants;
using beltatra.Transport;
using syvelio.Ufebs;
using beltatra.Stg;
using beltatra.Cfg.ConfigMappers;
using ConfigMappers = beltatra.Cfg.ConfigMappers;

namespace beltatra.Gate.SAX
{
    public class GateRcvSvkNext : ParallelMessageProcessor
    {
        private static readonly string _gateName = Resource.gateLogReceivingFromSVK;
        /// <summary>
        /// This field is static, so every instance of the gate shares one message processor, and it
        /// is created from the same static gate name.
        /// </summary>
        private static readonly ReceivedMessageProcessorNext _messageProcessor = new ReceivedMessageProcessorNext(_gateName);

        /// <summary>
        /// Links a registered gate message to the processor that currently owns it. Ownership
        /// starts with the queue processor and moves to the cleaner once checking succeeds.
        /// </summary>
        protected class QueueItem : RegistratorQueueItem
        {
            public QueueItem(ASourceGateMessage message, AQueueProcessor currentProcessor)
                : base(message)
            {
                CurrentProcessor = currentProcessor;
            }

        }

        /// <summary>
        /// This group is built from QueueProcessors in start() and is stopped in done(). It stays
        /// null until start() runs.
        /// </summary>
        protected AQueueProcessor.QueueProcessors _queueProcessors;
        protected AQueueProcessor[] QueueProcessors;
        private readonly AQueueProcessor _queueProcessor;
        private readonly AQueueProcessor _queueCleaner;
        private readonly GateChkNext _gateChk;
        /// <summary>
        /// The registrator adds items to this queue, the queue processor works through them, and
        /// the cleaner removes them. registerSvkMessages stops adding while the queue holds more
        /// than 500 items.
        /// </summary>
        private readonly ConcurrentQueue<QueueItem> _queue = new ConcurrentQueue<QueueItem>();

        /// <summary>
        /// Runs the receiving loop. It passes a null adaptive delay because process() waits on its
        /// own between packages.
        /// </summary>
        protected class SvkRegistrator : AQueueProcessor
        {
            private readonly GateRcvSvkNext _gate;

            public SvkRegistrator(GateRcvSvkNext gate)
                : base((AdaptiveDelay)null) //registrator background delay is driven with it's own logic
            {
                _gate = gate;
            }

            /// <summary>
            /// The loop repeats until cancellation. After an iteration that asks for a pause, it
            /// waits RefreshInterval units. Each unit is ten 100 ms sleeps, and cancellation is
            /// checked between sleeps. For example, a RefreshInterval of 3 gives at most 30 sleeps,
            /// about 3 seconds. Because the loop is a do-while, a value of 0 or less still waits
            /// one unit.
            /// </summary>
            protected override void process()
            {
                while (!_cancellationToken.IsCancellationRequested) {
                    bool iterationError;
                    bool needToDelay = processIteration(out iterationError);
                    if (needToDelay) {
                        int delay = Convert.ToInt32(Cfg.ConfigMappers.beltatraCfg.Transport.RefreshInterval);
                        do {
                            for (int i = 0; i < 10 && !_cancellationToken.IsCancellationRequested; i++) {
                                Task.Delay(100).Wait();
                            }

                            --delay;
                        } while (!_cancellationToken.IsCancellationRequested && delay > 0);
                    }
                }
            }

            /// <summary>
            /// The result is the pause flag from registerSvkMessages. This iteration never reports
            /// an error, because failures are logged and emailed inside the registration methods.
            /// </summary>
            protected override bool processIteration(out bool error) {
                error = false;
                bool pauseBeforeNextPackage = _gate.registerSvkMessages(_cancellationToken);
                return pauseBeforeNextPackage;
            }
        }

        protected class QueueProcessor : AQueueProcessor
        {
            private readonly GateRcvSvkNext _gate;
            private readonly ConcurrentQueue<QueueItem> _queue;

            public QueueProcessor(GateRcvSvkNext gate, ConcurrentQueue<QueueItem> queue, AdaptiveDelay delay)
                : base(delay)
            {
                _gate = gate;
                _queue = queue;
            }

            /// <summary>
            /// Reports whether any owned item was handled and whether any of them failed. A failed
            /// item keeps this processor as its owner, so the next iteration tries it again.
            /// </summary>
            protected override bool processIteration(out bool error) {
                error = false;
                try {
                    if (_queue.Count == 0) {
                        return false;
                    }

                    bool hadError = false;
                    bool processed = false;
                    // The ConcurrentQueue enumerator works on a snapshot, so items added during
                    // this pass wait for the next iteration. Items already handed to the cleaner
                    // are skipped.
                    Parallel.ForEach(_queue, (item, state) => {
                        if (_cancellationToken.IsCancellationRequested) {
                            // Break stops new iterations from starting, but it does not leave this
                            // lambda, so the current item is still processed.
                            state.Break();
                        }

                        if (item.CurrentProcessor == this) {
                            if (_gate.process(item)) {
                                // On success, ownership moves to the cleaner, which takes the item
                                // out of the shared queue.
                                item.CurrentProcessor = _gate._queueCleaner;
                            }
                            else {
                                // Several threads can write hadError and processed. They only ever
                                // change from false to true, so the last writer does not matter.
                                hadError = true;
                            }
                            processed = true;
                        }
                    });
                    error = hadError;
                    return processed;
                }
                catch (Exception e) {
                    logException(_gate.GateName, e);
                    error = true;
                    return false;
                }
            }
        }

        /// <summary>
        /// Processors are listed in pipeline order: registrator, queue processor, cleaner. The
        /// queue processor and the cleaner share the queue, and the registrator reaches it through
        /// the gate.
        /// </summary>
        public GateRcvSvkNext(GateChkNext gateChk)
            : base(_gateName, GateComponentType.GCT_SVK_RECV)
        {
            _outPath = Cfg.Helpers.Directories.Exchange.Rcv;

            _gateChk = gateChk;

            _queueProcessor = new QueueProcessor(this, _queue, new AdaptiveDelay(50, 4));
            _queueCleaner = new QueueCleaner<QueueItem>(base.GateName, _queue, new AdaptiveDelay(50, 4));

            QueueProcessors = new AQueueProcessor[] {
                new SvkRegistrator(this), _queueProcessor, _queueCleaner
        };
        }

        /// <summary>
        /// Stays null until initialize() succeeds. done() closes it only when it was created.
        /// </summary>
        protected IMessageReceiver sourceInc = null;

        /// <summary>
        /// With the AMQP10 protocol, the receiver uses the SISnIK interface and the SVK HTTP "from"
        /// address. Any other protocol uses the SI interface and the MQ "from" address. A failure
        /// stores the exception message in ErrorText and returns false.
        /// </summary>
        public override bool initialize()
        {
            try {
                if (beltatraCfg.Transport.Protocol == Protocol.AMQP10) {
                    sourceInc = MessageSourceCreator.CreateReceiver(
                        InterfaceType.SISnIK, ((GateParameters)beltatraCfg.GatePrm).SvkParameters.httpAdrFrom(), beltatraCfg.GatePrm);
                    printLog(LogMsgTypes.Info, Gate.SAX.Properties.Resource.gateLogSVKServerHTTP,
                        ((GateParameters)beltatraCfg.GatePrm).SvkParameters.httpAdrFrom());
                }
                else {
                    sourceInc = MessageSourceCreator.CreateReceiver(
                        InterfaceType.SI, ((GateParameters)beltatraCfg.GatePrm).SvkParameters.mqAdrFrom(), beltatraCfg.GatePrm);
                    printLog(LogMsgTypes.Info, Gate.SAX.Properties.Resource.gateLogSVKServerHTTPReceive,
                        ((GateParameters)beltatraCfg.GatePrm).SvkParameters.mqAdrFrom());
                }

                return true;
            }
            catch (Exception e) {
                printLog(LogMsgTypes.Error, e.ToString());
                ErrorText = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Start is allowed only when SVK receiving is switched on and the exchange receive folder
        /// exists. Otherwise the reason is logged and false is returned.
        /// </summary>
        public override bool IsStartEnabled()
        {
            if (beltatraCfg.Transport.UseSvkRcv) {
                if (Directory.Exists(_outPath)) {
                    return true;
                }

                printLog(LogMsgTypes.Error, Resource.gateDirectoryUnaviable + _outPath);
            }
            else {
                printLog(LogMsgTypes.Info, Gate.SAX.Properties.Resource.gateStartNotAllowed);
            }

            return false;
        }

        /// <summary>
        /// Builds the processor group from the array created in the constructor and starts it.
        /// </summary>
        public override MessageRegistrar.RegistrarStatus start()
        {
            printLog(LogMsgTypes.Info, Resource.gateLogThreadStarting);

            MessageRegistrar.RegistrarStatus result = MessageRegistrar.RegistrarStatus.rsStartError;
            if (QueueProcessors != null) {
                _queueProcessors = AQueueProcessor.CreateQueueProcessors(QueueProcessors);
                _queueProcessors.Start();
                result = MessageRegistrar.RegistrarStatus.Started;
            }

            // A start error is returned only when there are no processors to start.
            return result;
        }

        /// <summary>
        /// The processors are stopped before the receiver is closed. This stops the registrator
        /// from reading the receiver after it is closed. Errors during shutdown are logged at Info
        /// level and are not rethrown.
        /// </summary>
        public override void done()
        {
            try {
                if (_queueProcessors != null && !_queueProcessors.Stop(5000)) {
                    printLog(LogMsgTypes.Warning, "FileRegistratorGate's tasks are not stopped.");
                }

                if (Status.Inited) {
                    Status.stop();
                    UpdateStatus();
                    printLog(LogMsgTypes.Info, beltatra.Gate.Properties.Resource.gateEnd);
                }

                sourceInc?.Close();
            }
            catch (Exception e) {
                printLog(LogMsgTypes.Info, beltatra.Gate.Properties.Resource.gateEndError, e.ToString());
            }
        }

        /// <summary>
        /// Applies back-pressure by polling every 100 ms while more than 500 items are queued, then
        /// reads one package. A receiver that supports browsing is read in bulk, and any other
        /// receiver is read one item at a time. The result tells the registrator whether to pause.
        /// </summary>
        protected bool registerSvkMessages(CancellationToken cancellationToken) {
            while (_queue.Count > 500 && !cancellationToken.IsCancellationRequested) {
                Thread.Sleep(100);
            }

            IBufferedMessageReceiver bufferedSourceInc = sourceInc as IBufferedMessageReceiver;
            if (bufferedSourceInc == null) {
                return registerUnbufferedItems(cancellationToken);
            }

            return registerBufferedItems(bufferedSourceInc, cancellationToken);
        }

        /// <summary>
        /// Lists the waiting items and handles them in parallel. Each item is deleted from the
        /// source only after registerItem returns true. An empty list or any unread item asks for a
        /// pause. An exception inside one item is logged and rethrown, so Parallel.ForEach raises
        /// an AggregateException that is caught below.
        /// </summary>
        private bool registerBufferedItems(IBufferedMessageReceiver bufferedSourceInc, CancellationToken cancellationToken) {
            try {
                List<SourceItem> items = bufferedSourceInc.browse();
                if (items.Count == 0) {
                    return true;
                }

                bool pause = false;
                Parallel.ForEach(items, (item, state) => {
                    try {
                        if (bufferedSourceInc.getData(item).DataRead) {
                            if (registerItem(item)) {
                                bufferedSourceInc.Delete(item);
                            }
                        }
                        else {
                            // Several threads may set this flag. It only changes from false to
                            // true.
                            pause = true;
                        }

                        if (cancellationToken.IsCancellationRequested) {
                            printLog(LogMsgTypes.Details, Resource.gateLogMessHandlingTerminated);
                            state.Break();
                        }
                    }
                    catch (Exception e) {
                        logException(e, item);
                        throw;
                    }
                });
                return pause;

            }
            catch (Exception e) {
                // The error text sent by email includes every inner exception of an
                // AggregateException. The method returns true so that the registrator pauses
                // before trying again.
                Status.setError(e.Message);
                printLog(LogMsgTypes.Error, e.ToString());
                string errStr = e.Message;
                if (e is AggregateException ae) {
                    var stringBuilder = new StringBuilder(ae.ToString());
                    foreach (var exception in ae.InnerExceptions) {
                        stringBuilder.AppendLine(exception.ToString());
                    }

                    errStr = stringBuilder.ToString();
                }

                sendErrorMessageOnEmail(Resource.gateLogMessHandlingError, makeErrString(string.Empty, errStr));
                return true;
            }
        }

        /// <summary>
        /// Fetches items until the receiver returns null. The receiver's flag on the last fetch
        /// decides the pause. When cancellation ends the loop, that flag comes from a fetch that
        /// still returned an item.
        /// </summary>
        private bool registerUnbufferedItems(CancellationToken cancellationToken) {
            SourceItem item = null;
            try {
                GetMessageDataResult transportError;
                item = sourceInc.GetNextItem(out transportError);
                while (item != null) {
                    if (registerItem(item)) {
                        sourceInc.Delete(item);
                    }

                    if (cancellationToken.IsCancellationRequested) {
                        printLog(LogMsgTypes.Details, Resource.gateLogMessHandlingTerminated);
                        break;
                    }

                    item = null;
                    item = sourceInc.GetNextItem(out transportError);
                }

                // True only when the receiver reported that no next message exists, so a drained
                // source pauses and a source that stopped for other reasons is read again at once.
                return transportError.NoNextMessage;
            }
            catch (Exception e) {
                // The item's file name, when known, goes into the emailed error text. An exception
                // stops the rest of this package.
                string itemFileNameDesc = logException(e, item);
                sendErrorMessageOnEmail(Resource.gateLogMessHandlingError, makeErrString(itemFileNameDesc, e.Message));
                return true;
            }
        }

        /// <summary>
        /// Marks the gate status as errored and logs the error against the item's file when it has
        /// one. Returns that file name, or an empty string, for use in the error email.
        /// </summary>
        private string logException(Exception e, SourceItem item) {
            Status.setError(e.Message);
            string filenameDesc = string.Empty;
            if (item != null && !string.IsNullOrEmpty(item.Filename)) {
                filenameDesc = item.Filename;
                printLogFileName(LogMsgTypes.Error, item.Filename, string.Format("{0}: {1}", item.Filename, e.ToString()));
            }
            else {
                printLog(LogMsgTypes.Error, e.ToString());
            }

            return filenameDesc;
        }

        /// <summary>
        /// Returning true tells the caller to delete the item from the source. Items with null or
        /// empty data are logged and dropped this way. So are INFO items when INFO saving is off or
        /// the Info folder is missing.
        /// </summary>
        private bool registerItem(SourceItem item) {
            try {
                byte[] data = item.Data;
                if (data == null) {
                    string fileName = string.IsNullOrEmpty(item.Filename) ? Resource.Absent : item.Filename;
                    printLog(LogMsgTypes.Error, Resource.gateLogDataIsNullWarning, item.Id, fileName);
                    return true;
                }

                printLog(LogMsgTypes.Info, Resource.gateLogDataReceived, item.Id, data.Length);
                if (data.Length == 0) {
                    string fileName = string.IsNullOrEmpty(item.Filename) ? Resource.Absent : item.Filename;
                    printLog(LogMsgTypes.Error, Resource.gateLogDataIsNullWarning, item.Id, fileName);
                    return true;
                }

                // The file name comes from the item's Filename, or its Id when Filename is empty.
                // Invalid file-name characters are replaced in either case.
                string filename = string.IsNullOrEmpty(item.Filename) ? item.Id.ReplaceInvalidFileNameCharacters() : item.Filename.ReplaceInvalidFileNameCharacters();
                if (item.Format == "INFO") {
                    if (!beltatraCfg.Transport.InfoEnabled || !Directory.Exists(beltatraCfg.Transport.Info)) {
                        ReportInfo(filename, data.Length);
                        return true;
                    }
                }

                return registerSvkMessage(item, filename);
            }
            finally {
                // Clears the payload whatever the outcome, so the item does not keep the message
                // bytes after registration.
                item.Data = null;
            }
        }

        /// <summary>
        /// Logs start and finish for a message that is not stored. It also enters and leaves the
        /// processing status so the message still counts as processed.
        /// </summary>
        private void ReportInfo(string filename, int length) {
            printLogFileName(LogMsgTypes.Info, filename,
                string.Format(beltatra.Gate.Properties.Resource.ralneVanLogFileProcessingStartedWithBytes, filename, length));

            Status.enter();
            UpdateStatus();
            Status.leave();
            UpdateStatus(UpdateStatusReason.Processed);

            printLogFileName(LogMsgTypes.Info, filename,
                string.Format(beltatra.Gate.Properties.Resource.ralneVanLogFileProcessingFinished, filename));
        }

        /// <summary>
        /// Registers one message inside the gate's processing area. INFO messages are saved to the
        /// Info folder, and all other messages go through SOAP envelope registration.
        /// </summary>
        private bool registerSvkMessage(SourceItem item, string filename) {
            RcvSvkGateMessage gateMessage = new RcvSvkGateMessage(GateName, filename, item.Data);

            return doProcessingStateArea(() => {
                enter(gateMessage);

                if (item.Format == "INFO") {
                    //Формат получаемых свком квитанций о доставке совпадает с форматом информационных сообщений,
                    //в связи с чем была добавлена настройка info_enabled для сохранения квитанций в папку info.
                    //Т.к. обработка квитанции о доставке в редакции NEXT не предусмотрена, сохраняем входящие в папку info.
                    return processGateMessage(gateMessage, () => {
                        printLog(LogMsgTypes.Info, Resource.gateLogInfoMessIsNotToHandle);
                        // The file is written under the gate message's file name. writeDataTo
                        // replaces an existing file of the same name and logs a warning.
                        writeDataTo(Path.Combine(beltatraCfg.Transport.Info, gateMessage.Filename), item.Data);
                        leave(gateMessage);
                    });
                }

                AProcessedMessage processedMessage = null;
                bool res = processGateMessage(gateMessage,
                    () => {
                        processedMessage = _messageProcessor.RegisterSoapEnvelope(gateMessage);
                        leave(gateMessage);
                    });

                if (res) {
                    // The source item is deleted here, as soon as registration succeeds. A
                    // non-null processed message is then queued for the checking gate, owned by
                    // the queue processor.
                    sourceInc.Delete(item);
                    if (processedMessage != null) {
                        var newItem = new QueueItem(gateMessage, _queueProcessor);
                        newItem.ProcessedMessage = processedMessage;
                        _queue.Enqueue(newItem);
                    }
                }

                // The lambda returns false after the normal path, whether or not registration
                // succeeded.
                return false;
            });
        }

        /// <summary>
        /// Passes one registered message to the checking gate. Tickets are read from the ticket
        /// storage and other messages from the receive storage, both by storage id. Returning false
        /// keeps the item with the queue processor for a retry. This happens when the checking gate
        /// is stopped or storage runs out of space. Other exceptions reach the queue processor's
        /// catch.
        /// </summary>
        protected bool process(QueueItem item) {
            try {
                if (_gateChk.IsStopped) {
                    HandleFatalException(item.SourceMessage,
                        new Exception(string.Format(beltatra.Gate.SAX.Properties.Resource.NotRunning,
                            _gateChk.GateName)));
                    return false;
                }

                return doProcessingStateArea(() => {
                    RcvGateProcessedMessage rcvGateProcessedMessage = item.ProcessedMessage as RcvGateProcessedMessage;
                    if (rcvGateProcessedMessage != null) {
                        string recId = rcvGateProcessedMessage.IdInStorage;
                        if (rcvGateProcessedMessage.IsTicket) {
                            return _gateChk.processTicketMessage(
                                BeltatraStg.GateStorages.Ticket.GetDataFilename(recId),
                                rcvGateProcessedMessage.Attributes);
                        }
                        else {
                            return _gateChk.processEncodedMessage(
                                ((IStorageAdapterForGates)BeltatraStg.GateStorages.Receive).GetDataFilename(recId),
                                rcvGateProcessedMessage.Attributes);
                        }
                    }

                    // A processed message of any other type has nothing to check, so it is treated
                    // as done and goes to the cleaner.
                    return true;
                });
            }
            catch (NotEnoughSpaceException e) {
                HandleFatalException(item.SourceMessage, e);
                return false;
            }
        }

        /// <summary>
        /// Replaces an existing file, with a warning in the log, then writes the bytes and logs the
        /// upload.
        /// </summary>
        private void writeDataTo(string filename, byte[] data) {
            if (File.Exists(filename)) {
                printLogFileName(LogMsgTypes.Warning, filename,
                    string.Format(Resource.gateLogOverwriteFileWarning, filename));
                delExistFile(filename);
            }

            File.WriteAllBytes(filename, data);
            printLogFileName(LogMsgTypes.Info, filename, string.Format(Resource.gateLogUploadFileInfo, filename));
        }

        /// <summary>
        /// Builds the email body: file name, a "0000" line, an empty line, then the message. For
        /// example, ("a.xml", "boom") gives "a.xml\r\n0000\r\n\r\nboom".
        /// </summary>
        private static string makeErrString(string filename, string message) {
            return filename + "\r\n" +
                   "0000" + "\r\n" +
                   "\r\n" +
                   message;
        }

        protected override void Remove(ASourceGateMessage sourceMessage) {

        }
    }

    internal static class InputStatesController
    {
        /// <summary>
        /// Looks up input records by author, date and number, and does nothing if any of them is
        /// missing. One match gets edState forced. With several matches, only waiting or processed
        /// records are considered. If exactly one remains, it gets edState forced. Otherwise each
        /// remaining record is set to psStatus instead, so 2 of 3 waiting leaves both at psStatus.
        /// Failures are logged as warnings.
        /// </summary>
        public static void UpdateInputEdState(EDRefID edReference, DocState edState) {
            if (edReference == null || edReference.EDAuthor == null || edReference.EDDate == null ||
                edReference.EDNo == null) {
                return;
            }

            try {
                var idList = BeltatraStg.GateStorages.Input.SelectByEdRefId(
                    edReference.EDAuthor, edReference.EDDate, edReference.EDNo);
                if (idList.Count == 0) {
                    return;
                }

                if (idList.Count == 1) {
                    BeltatraStg.GateStorages.Input.UpdateStateForced(idList[0].RecId, edState);
                    return;
                }

                var selectedIdList = selectProcessPassedInputKeys(idList);
                if (selectedIdList.Count == 1) {
                    BeltatraStg.GateStorages.Input.UpdateStateForced(selectedIdList[0], edState);
                }
                else {
                    foreach (string s in selectedIdList) {
                        ((IStorageAdapterForGates)BeltatraStg.GateStorages.Input).UpdateState(s, DocState.psStatus);
                    }
                }
            }
            catch (Exception status) {
                ObvezaLog.PrintEx(LogMsgTypes.Warning, Gate.Properties.Resource.ralneVanDocStatusUpdateError,
                    edReference.EDAuthor, edReference.EDDate, edReference.EDNo, status.ToString());
            }
        }

        /// <summary>
        /// Keeps the record ids whose state is psWaiting or psProcessed, in input order.
        /// </summary>
        private static List<string> selectProcessPassedInputKeys(List<StorageAttributes> inputStorageRecords) {
            List<string> res = new List<string>();
            foreach (StorageAttributes inputStorageRecord in inputStorageRecords) {
                if (inputStorageRecord.State == DocState.psWaiting || inputStorageRecord.State == DocState.psProcessed) {
                    res.Add(inputStorageRecord.RecId);
                }
            }

            return res;
        }
    }

    /// <summary>
    /// Writes bytes to, or copies a file into, the output folder under a time limit. There are
    /// three outcomes. Success is logged. Error is logged as a warning and returns false, so the
    /// caller can try again. UnknownError deletes the output file and throws an IOException.
    /// </summary>
    internal class MessageFileWriter
    {
        private readonly string _gateName;
        private readonly string _outputDir;
        private readonly FileEraser _fileEraser;

        public MessageFileWriter(string gateName, FileEraser fileEraser, string outputDir)
        {
            _gateName = gateName;
            _outputDir = outputDir;
            _fileEraser = fileEraser;
        }

        protected void printLogFileName(LogMsgTypes msgtype, string fileName, string msg) {
            ObvezaLog.PrintFileName(msgtype, _gateName, fileName, msg);
        }

        /// <summary>
        /// Copies the source into the output folder under the given name and returns true only on
        /// success.
        /// </summary>
        public bool CopyFile(string sourceFilename, string filename) {
            string destinationFilename = Path.Combine(_outputDir, filename);
            Result res = copyFile(sourceFilename, destinationFilename);
            if (res.Code == Results.Success) {
                printLogFileName(LogMsgTypes.Info, filename, string.Format(Resource.ralneVanLogMessInputFileRemovedTo,
                    filename, destinationFilename));
            }
            else {
                // The source is kept, so that the next attempt copies it again.
                if (res.Code == Results.UnknownError) {
                    reportUnknownError(destinationFilename,
                        string.Format(Resource.ralneVanLogFileHandlingError, sourceFilename, destinationFilename, res.Error));
                }

                if (res.Code == Results.Error) {
                    reportError(filename, string.Format(Resource.gateLogMessInputFileNotRemovedTo, sourceFilename,
                        destinationFilename, res.LogErrorMessage));
                }
            }

            return res.Code == Results.Success;
        }

        /// <summary>
        /// Writes the bytes into the output folder under the given name. On Error, the warning says
        /// the data will be saved again.
        /// </summary>
        public bool WriteData(byte[] sourceData, string filename) {
            string destinationFilename = Path.Combine(_outputDir, filename);
            Result res = writeData(sourceData, destinationFilename);
            if (res.Code == Results.Success) {
                printLogFileName(LogMsgTypes.Info, filename, string.Format(Resource.ralneVanLogMessInputFileRemovedTo,
                    filename, destinationFilename));
            }
            else {
                if (res.Code == Results.UnknownError) {
                    reportUnknownError(destinationFilename,
                        string.Format(Resource.gateLogMessInputDataNotWrittenTo,filename, destinationFilename, res.Error));
                }

                if (res.Code == Results.Error) {
                    reportError(filename, string.Format(Resource.gateLogMessInputDataNotWrittenTo, filename, destinationFilename, res.LogErrorMessage)
                        + " " + Resource.gateLogMessInputDataWillSavedAgain);
                }
            }

            return res.Code == Results.Success;
        }

        private void reportError(string filename, string errorMessage) {
            printLogFileName(LogMsgTypes.Warning, filename, errorMessage);
        }

        /// <summary>
        /// Removes any partly written output before throwing, so a later attempt starts from a
        /// missing file.
        /// </summary>
        private void reportUnknownError(string outputFilename, string errorMessage) {
            _fileEraser.DeleteFile(outputFilename);
            throw new IOException(errorMessage);
        }

        /// <summary>
        /// A null, empty or missing source counts as success, because there is nothing to copy. The
        /// copy does not overwrite, so it relies on writeToOutput deleting the target first.
        /// </summary>
        private Result copyFile(string fileFrom, string fileTo) {
            if (fileFrom == null || (fileFrom.Length == 0) || !File.Exists(fileFrom)) {
                return Result.Success;
            }

            return writeToOutputWithWaiting(outputFilename =>
                FileIoPatched.Copy(fileFrom, outputFilename, false), fileTo);
        }

        private Result writeData(byte[] data, string fileTo) {
            return writeToOutputWithWaiting(outputFilename => File.WriteAllBytes(outputFilename, data), fileTo);
        }

        /// <summary>
        /// Runs the write on a task and waits TimeoutSend seconds, with a minimum of 5. For
        /// example, 2 is raised to 5, so the wait is 5000 ms. The token is then cancelled, and
        /// writeToOutput checks it after the delete and after the write. Any completed result other
        /// than Success or UnknownError, and any late result, is returned as Error.
        /// </summary>
        private Result writeToOutputWithWaiting(Action<string> writeAction, string fileTo) {
            ObvezaLog.Print(LogMsgTypes.Details, Resource.gateMoveFileWithWaiting,
                string.Format(Resource.gateLogTimeoutLimit, ConfigMappers.beltatraCfg.Transport.TimeoutSend));

            int timeout = Convert.ToInt32(ConfigMappers.beltatraCfg.Transport.TimeoutSend);
            if (timeout < 5)
                timeout = 5;
            using (CancellationTokenSource source = new CancellationTokenSource()) {
                CancellationToken token = source.Token;
                ObvezaLog.Print(LogMsgTypes.Details, "writeToOutputWithWaiting", "writeToOutputWithWaiting before task running: " + fileTo);
                Task<Result> task = Task.Factory.StartNew(() =>
                    writeToOutput(outputFilename => writeAction(outputFilename),
                    fileTo, timeout, token));

                task.Wait(timeout * 1000);
                source.Cancel();

                if (task.IsCompleted && task.Result.Code == Results.Success) {
                    return task.Result;
                }
                else if (task.IsCompleted && task.Result.Code == Results.UnknownError) {
                    return task.Result;
                }

                // When the task has not finished yet, reading task.Result waits for it to finish.
                return new Result(Results.Error, task.Result.Error, task.Result.Exception);
            }
        }

        /// <summary>
        /// Deletes an existing target, then runs the write. It returns the timeout Error if
        /// cancellation was requested after either step. Directory, access, IO and path-length
        /// exceptions map to Error, and any other exception maps to UnknownError. The message
        /// starts with a space so it can be appended to log text.
        /// </summary>
        private Result writeToOutput(Action<string> writeAction, string fileTo, int timeout, CancellationToken token)
        {
            try {
                ObvezaLog.Print(LogMsgTypes.Details, "writeToOutput", "writeToOutput delete: " + fileTo);
                _fileEraser.DeleteExistingFile(fileTo);
                if (token.IsCancellationRequested) {
                    return new Result(Results.Error, string.Format(Resource.TimeoutSendLimit, timeout));
                }
                
                writeAction(fileTo);
                if (token.IsCancellationRequested) {
                    return new Result(Results.Error, string.Format(Resource.TimeoutSendLimit, timeout));
                }

                return Result.Success;
            }
            catch (Exception e) when(e is DirectoryNotFoundException || e is UnauthorizedAccessException ||
                                     e is IOException || e is PathTooLongException) {
                return new Result(Results.Error, " " + e.Message, e);
            }
            catch (Exception e) {
                return new Result(Results.UnknownError, " " + e.Message, e);
            }
        }

        /// <summary>
        /// Outcome codes used by Result. Callers branch on these three values.
        /// </summary>
        enum Results
        {
            Success = 1,
            Error = 2,
            UnknownError = 3
        }

        class Result
        {
            /// <summary>
            /// One shared success instance with an empty error text.
            /// </summary>
            public static readonly Result Success = new Result(Results.Success, string.Empty);

            public Results Code { get; }
            public string Error { get; }
            public Exception Exception { get; }

            /// <summary>
            /// Adds the exception's stack trace to the error text when an exception is attached.
            /// </summary>
            public string LogErrorMessage => Exception == null? Error : Error + "\n" + Exception.StackTrace;

            public Result(Results code, string error, Exception exception = null)
            {
                Code = code;
                Error = error;
                Exception = exception;
            }

        }
    }
}
