/*
 * Batches incoming SWIFT MX files into ED514 messages, keeping one open draft per
 * receiver-and-sender BIC pair. Registered files enter a private queue that SwiftMxProcessor
 * handles one at a time through processSwiftMx, which parses each file and adds it to its pair's
 * draft in the ED514Table. A draft is flushed into the shared ED514 queue when the next file would
 * break a size or count limit, and all drafts are flushed after a listing's last file. Flushed
 * items are then signed through makeSigEnvelope and stored by StoreMessage. start must run first,
 * because it creates the table.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using syvelio.Ufebs;
using obveza.Logs;
using obveza.Ufebs;
using obveza.Ufebs.Enums;
using beltatra.Cfg.ConfigMappers;
using beltatra.Cfg.EnumTypes;
using beltatra.Common;
using beltatra.Common.Tools;
using beltatra.Common.Tools.Helpers;
using beltatra.Gate;
using beltatra.Gate.MessageRegistrar;
using beltatra.Gate.ProcessingData;
using beltatra.Gate.QueueProcessing;
using beltatra.Gate.SAX.Properties;
using beltatra.Stg;

namespace beltatra.Gate.SAX.SwiftMxProcessing
{
    public class GateEd514 : AGateEd514
    {
        /// <summary>
        /// Sets the back-pressure limit for the shared ED514 queue. registerMessage also uses this
        /// value as its sleep interval in milliseconds.
        /// </summary>
        private const int MAX_ED514_QUEUE_COUNT = 100;
        private readonly AQueueProcessor _makeEd514QueueProcessor;
        private readonly ConcurrentQueue<QueueItem> _swiftMxQueue = new ConcurrentQueue<QueueItem>();
        /// <summary>
        /// Created in start and null until then. clearTable tolerates null, but addToTable needs
        /// the table set.
        /// </summary>
        private ED514Table _ed514Table;

        protected override bool IsGateEnabled => beltatraCfg.IsParticipantWorkMode();

        public GateEd514(IMessageRegistrarFactory registrarFactory) :
            base(Resource.gateSwiftMxName, GateComponentType.SwiftMx, registrarFactory, beltatraCfg.SwiftMx)
        {
            _makeEd514QueueProcessor = new SwiftMxProcessor<QueueItem>(this, _swiftMxQueue, new AdaptiveDelay(50, 2));
            // Registers the three processors for this gate: parsing files into drafts, signing,
            // and saving.
            QueueProcessors = new AQueueProcessor[] {_makeEd514QueueProcessor, _makeKaQueueProcessor, _storeQueueProcessor};
        }

        public override bool initialize()
        {
            base.initialize();
            printLog(LogMsgTypes.Information, Resource.gateSwiftMaxDocsAmount + (beltatraCfg.SwiftMx.CountCheck ? Resource.gateDoCheck : Resource.gateDoNotCheck));

            if (beltatraCfg.SwiftMx.CountCheck)
            {
                printLog(LogMsgTypes.Information, Resource.gateSwiftMaxDocsAmount + beltatraCfg.SwiftMx.Count.ToString());
            }

            printLog(LogMsgTypes.Information, Resource.gateMaxSize + (beltatraCfg.SwiftMx.SizeCheck ? Resource.gateDoCheck : Resource.gateDoNotCheck));

            if (beltatraCfg.SwiftMx.SizeCheck)
            {
                printLog(LogMsgTypes.Information, Resource.gateMaxSize + beltatraCfg.SwiftMx.Size.ToString());
            }

            return true;
        }

        /// <summary>
        /// Blocks the caller while more than 100 items wait in the ED514 queue, checking every 100
        /// ms, unless cancellation is requested. The file is then queued for parsing whatever the
        /// queue length.
        /// </summary>
        protected override void registerMessage(GateMessage message)
        {
            while (_ed514Queue.Count > MAX_ED514_QUEUE_COUNT && !_cancellationTokenSource.IsCancellationRequested)
            {
                Thread.Sleep(MAX_ED514_QUEUE_COUNT);
            }

            _swiftMxQueue.Enqueue(new QueueItem(message, _makeEd514QueueProcessor));
        }

        /// <summary>
        /// Ignores its arguments; a fatal error just shuts the gate down through done.
        /// </summary>
        protected override void performFatalError(string errorText, Exception exception)
        {
            done();
        }

        /// <summary>
        /// Each start replaces the draft table, so drafts left from an earlier run are dropped
        /// without being flushed.
        /// </summary>
        public override RegistrarStatus start()
        {
            _ed514Table = new ED514Table();
            _messageRegistrar.SetUpdateInterval(Convert.ToInt32(beltatraCfg.SwiftMx.RefreshInterval));
            return base.start();
        }

        /// <summary>
        /// Combined messages built from drafts return false and are not moved to error storage
        /// here; any other message is moved there with the error, and true is returned.
        /// </summary>
        protected override bool performErrorExtension(Exception error, ASourceGateMessage message)
        {
            if (message is SwiftMxsGateMessage)
            {
                return false;
            }

            message.putMessageToErr(error);
            return true;
        }

        /// <summary>
        /// Only files from a listing produce a message, since IsLastFile is needed to flush drafts;
        /// any other file info yields null.
        /// </summary>
        protected override GateMessage createIncomeGateMessage(QueueFileInfo queueFileInfo) =>
            queueFileInfo is ListedFileInfo listedFileInfo
                ? new SwiftMxGateMessage(GateName, queueFileInfo, listedFileInfo.IsLastFile)
                : null;

        /// <summary>
        /// The source message is the bundle built by HTElement.createSwiftMxsMessage, so the loop
        /// removes every file merged into the stored ED514.
        /// </summary>
        protected override void StoreMessage(RegistratorQueueItem queueItem)
        {
            SwiftMxsGateMessage swiftMxsMessage = (SwiftMxsGateMessage) queueItem.SourceMessage;
            queueItem.ProcessedMessage.Save(BeltatraStg.GateStorages.Input);

            foreach (var swiftMxMessage in swiftMxsMessage.Messages)
            {
                Remove(swiftMxMessage);
            }

            // Export happens only in full exchange mode with an out path set, and only for client
            // messages, whose status first becomes waiting-for-export in input storage.
            if (beltatraCfg.Mode == WorkMode.FullExchange && !string.IsNullOrEmpty(_outPath))
            {
                ClientProcessedMessage clientMessage = queueItem.ProcessedMessage as ClientProcessedMessage;
                if (clientMessage != null)
                {
                    clientMessage.UpdateStatus(BeltatraStg.GateStorages.Input, DocState.DocExportingWaitCw);
                    InvokeOnOutMessage(clientMessage.ProcessingData);
                }
            }
        }

        protected void process(GateMessage sourceGateMessage)
        {
            SwiftMxGateMessage swiftMxMessage = sourceGateMessage as SwiftMxGateMessage;

            // The length is read before parsing because the source is closed right after, and
            // addToTable still needs it for its size checks.
            swiftMxMessage.FileLength = swiftMxMessage.InputStream.Length;
            SwiftMxDocument sd = createSwiftMxDocument(swiftMxMessage);

            swiftMxMessage.CloseSource();
            // The container keeps the business message id, the message definition id and the
            // Base64 document, so the stream is no longer needed.
            SwiftMxContainer sc = new SwiftMxContainer(sd.SwiftMxHeader.BizMsgIdr, sd.SwiftMxHeader.MsgDefIdr, sd.Base64Document);
            addToTable(swiftMxMessage, sc, sd);
        }

        private void addToTable(SwiftMxGateMessage swiftMxMessage, SwiftMxContainer sc, SwiftMxDocument swiftMxDocument)
        {
            long fileLength = swiftMxMessage.FileLength;
            // A single file that breaks the size limit on its own is rejected before any draft is
            // touched.
            if (!AttachmentHelper.IsAttachmentsSizeCorrect(DocTypes.ED514, fileLength))
            {
                throw new GateSaxException(
                    string.Format(Resource.gateIncorrectFileSize, swiftMxMessage.Filename, fileLength, beltatraCfg.SwiftMx.Size));
            }

            // For example, receiver "RRRRCCLLXXX" and sender "SSSSCCLLXXX" give the key
            // "RRRRCCLLXXXSSSSCCLLXXX". Later files for the same pair join that draft until a
            // limit check fails.
            String ltCode = swiftMxDocument.SwiftMxHeader.BicFiReceiver + swiftMxDocument.SwiftMxHeader.BicFiSender;
            if (!_ed514Table.Contains(ltCode))
            {
                createEd514File(swiftMxMessage, sc, swiftMxDocument, ltCode);
                return;
            }

            HTElement htElement = _ed514Table[ltCode];
            // Adds this file's raw length to the decoded bytes the draft already holds; a draft
            // with 3000 bytes and a 1000-byte file is checked at 4000.
            long ltAttachmentSize = htElement.OriginAttachmentSize + fileLength;
            // When either check fails, the draft is flushed without this file, and the file starts
            // a fresh draft under the same key.
            if (!AttachmentHelper.IsAttachmentsSizeCorrect(DocTypes.ED514, ltAttachmentSize) ||
                !AttachmentHelper.IsAttachmentCountCorrect(DocTypes.ED514, htElement.SwiftQuantity + 1))
            {
                Ed514GateProcessedMessage ed514GateMessage = new Ed514GateProcessedMessage(GateName, htElement.Ed514);
                // The item's message bundles every source file of the draft and takes its name
                // from the processed message. The item starts with the signing processor.
                QueueItem ed514QueueItem = new QueueItem(htElement.createSwiftMxsMessage(GateName, ed514GateMessage.SourceFilename), _makeKaQueueProcessor);
                ed514QueueItem.ProcessedMessage = ed514GateMessage;

                _ed514Queue.Enqueue(ed514QueueItem);
                // The key must be removed before createEd514File, because the table's Add throws
                // on an existing key.
                _ed514Table.Remove(ltCode);
                createEd514File(swiftMxMessage, sc, swiftMxDocument, ltCode);
            }
            else
            {
                // Within the limits, the file only joins the draft, and nothing is queued yet.
                htElement.Add(sc, swiftMxMessage);

                ObvezaLog.PrintFileName(
                    LogMsgTypes.Debug,
                    Resource.gateSwiftMxName,
                    swiftMxMessage.Filename,
                    Resource.gateSwiftMessageAdded,
                    swiftMxDocument.SwiftMxHeader.MsgDefIdr,
                    swiftMxMessage.Filename,
                    "заготовку ED514");
            }
        }

        /// <summary>
        /// Builds a draft seeded with this file and stores it under the key; callers ensure the key
        /// is absent.
        /// </summary>
        private void createEd514File(SwiftMxGateMessage swiftMtMessage, SwiftMxContainer sc, SwiftMxDocument swiftMxDocument, string ltCode)
        {
            HTElement htElement = createHTElement(swiftMxDocument, sc, swiftMtMessage);
            _ed514Table.Add(ltCode, htElement);

            ObvezaLog.PrintFileName(
                LogMsgTypes.Debug,
                Resource.gateSwiftMxName,
                swiftMtMessage.Filename,
                Resource.gateSwiftMessageAdded,
                swiftMxDocument.SwiftMxHeader.MsgDefIdr,
                swiftMtMessage.Filename,
                "заготовку ED514");
        }

        private HTElement createHTElement(SwiftMxDocument sd, SwiftMxContainer sc, SwiftMxGateMessage swiftMxMessage)
        {
            HTElement htElement = new HTElement(createEd514(sd));
            htElement.Add(sc, swiftMxMessage);
            return htElement;
        }

        /// <summary>
        /// Resolves the sender BIC first, because its UIS is needed to fill EDRefID. An unknown
        /// sender or receiver BIC, or a failure filling EDRefID, throws GateSaxException.
        /// </summary>
        protected ED514 createEd514(SwiftMxDocument sd)
        {
            SwiftBic swiftBic = SwiftBic.Instance;

            string senderUis = getUisForSwitfBic(swiftBic, sd.SwiftMxHeader.BicFiSender);
            if (senderUis == null)
            {
                throw new GateSaxException(string.Format(
                    Resource.gateSwiftSenderSWIFTBICNotFoundException, sd.SwiftMxHeader.BicFiSender));
            }

            ED514 ed514 = new ED514();
            try
            {
                BeltatraInput.EDRefID(ed514, senderUis);
            }
            catch (Exception ex)
            {
                throw new GateSaxException(Resource.gateSwiftMxEDRefIDReceiveException, ex);
            }

            // Оболочка готова, инициализируем тело
            ed514.SenderSWIFTBIC = sd.SwiftMxHeader.BicFiSender;
            ed514.ReceiverSWIFTBIC = sd.SwiftMxHeader.BicFiReceiver;

            string receiverUis = getUisForSwitfBic(swiftBic, sd.SwiftMxHeader.BicFiReceiver);
            if (receiverUis == null)
            {
                throw new GateSaxException(string.Format(
                    Resource.gateSwiftReceiverSWIFTBICNotFoundException, sd.SwiftMxHeader.BicFiReceiver));
            }

            // ActualReceiver carries the receiver's UIS, not its BIC.
            ed514.ActualReceiver = receiverUis;

            if (beltatraCfg.SwiftMx.SendNotification)
            {
                // When notifications are off, IsNotice stays unset rather than being set to "0".
                ed514.IsNotice = "1";
            }

            return ed514;
        }

        /// <summary>
        /// Flushes every open draft into the ED514 queue and empties the table. Errors are logged
        /// and swallowed, so the caller's result does not depend on the flush.
        /// </summary>
        private void clearTable()
        {
            try
            {
                if (_ed514Table == null)
                {
                    return;
                }

                foreach (string ltCode in _ed514Table.Keys)
                {
                    HTElement htElement = _ed514Table[ltCode];
                    // The indexer returns null for a missing key, and such keys are skipped.
                    if (htElement == null)
                    {
                        continue;
                    }

                    Ed514GateProcessedMessage ed514GateMessage = new Ed514GateProcessedMessage(GateName, htElement.Ed514);
                    QueueItem ed514QueueItem = new QueueItem(htElement.createSwiftMxsMessage(GateName, ed514GateMessage.SourceFilename), _makeKaQueueProcessor);
                    ed514QueueItem.ProcessedMessage = ed514GateMessage;

                    _ed514Queue.Enqueue(ed514QueueItem);
                }

                _ed514Table.Clear();
            }
            catch (Exception ex)
            {
                printLog(LogMsgTypes.Error, ex.ToString());
            }
        }

        /// <summary>
        /// Returns false without reading the file when its source cannot be opened, leaving the
        /// item for SwiftMxProcessor to requeue.
        /// </summary>
        private bool processSwiftMx(QueueItem queueItem)
        {
            return doProcessingStateArea(() =>
            {
                if (!openMessageSource(queueItem.Message))
                {
                    return false;
                }

                GateMessage swiftMxMessage = queueItem.Message;
                swiftMxMessage.MoveToErrorStgIfError = true;
                enter(swiftMxMessage);

                // The size check runs before parsing, so an oversized file never reaches the
                // drafts.
                bool isProcessed = processGateMessage(swiftMxMessage, () =>
                {
                    CheckMessageMaxSize(queueItem);
                    process(swiftMxMessage);
                });

                // The last file of a listing flushes all open drafts, whether it parsed or failed,
                // so nothing stays half-filled until the next batch.
                if (((SwiftMxGateMessage)swiftMxMessage).IsLastFile)
                {
                    clearTable();
                }
                return isProcessed;
            });

        }

        /// <summary>
        /// In MergeAutomat mode, signing is skipped and true is returned, so the item goes straight
        /// to saving. Otherwise, a ProcessedMessage that is not a ClientProcessedMessage turns the
        /// signing action into a no-op.
        /// </summary>
        protected override bool makeSigEnvelope(QueueItem item)
        {
            return doProcessingStateArea(() =>
            {
                item.Message.MoveToErrorStgIfError = true;
                return beltatraCfg.Mode == WorkMode.MergeAutomat ||
                       processGateMessage(item.Message, () => (item.ProcessedMessage as ClientProcessedMessage)?.MakeSigEnvelope());
            });
        }

        /// <summary>
        /// Typed wrapper over DictionaryBase that maps a BIC-pair key to its open draft.
        /// </summary>
        protected class ED514Table : DictionaryBase
        {
            public HTElement this[string key]
            {
                // Returns null for an unknown key instead of throwing.
                get
                {
                    if (!Dictionary.Contains(key))
                    {
                        return null;
                    }

                    return (HTElement) Dictionary[key];
                }
            }

            public ICollection Keys => Dictionary.Keys;

            public bool Contains(string key)
            {
                return Dictionary.Contains(key);
            }

            public void Add(string key, HTElement htElement)
            {
                Dictionary.Add(key, htElement);
            }

            public void Remove(string key)
            {
                Dictionary.Remove(key);
            }
        }

        /// <summary>
        /// An open ED514 draft. The body grows with each container, and the source messages are
        /// kept so they can be removed once the combined message is stored.
        /// </summary>
        protected class HTElement
        {
            private readonly List<SwiftMxGateMessage> _messages = new List<SwiftMxGateMessage>();

            public int SwiftQuantity => Ed514.SwiftMxContainer.Count;
            public long OriginAttachmentSize { get; private set; }
            public ED514 Ed514 { get; }

            public HTElement(ED514 ed514)
            {
                Ed514 = ed514;
            }

            /// <summary>
            /// Also rewrites SWIFTContainerQuantity as text and adds the decoded size; a
            /// 4000-character Base64 document without padding adds 3000 bytes.
            /// </summary>
            public void Add(SwiftMxContainer container, SwiftMxGateMessage swiftMessage)
            {
                _messages.Add(swiftMessage);
                Ed514.SwiftMxContainer.Add(container);
                Ed514.SWIFTContainerQuantity = Ed514.SwiftMxContainer.Count.ToString();
                OriginAttachmentSize += Convert.FromBase64String(container.SWIFTDocument).Length;
            }

            public SwiftMxsGateMessage createSwiftMxsMessage(string gateName, string filename)
            {
                return new SwiftMxsGateMessage(gateName, filename, _messages);
            }
        }

        /// <summary>
        /// Handles the parsing queue from its head, one item per iteration, so files reach the
        /// drafts in queue order.
        /// </summary>
        protected class SwiftMxProcessor<TQueueItem> : AQueueProcessor
            where TQueueItem : QueueItem
        {
            private readonly GateEd514 _gate;
            private readonly ConcurrentQueue<TQueueItem> _queue;

            public SwiftMxProcessor(GateEd514 gate, ConcurrentQueue<TQueueItem> queue, AdaptiveDelay delay) :
                base(delay)
            {
                _gate = gate;
                _queue = queue;
            }

            /// <summary>
            /// After the base loop returns, leftover items are dequeued and their sources are
            /// closed.
            /// </summary>
            protected override void process()
            {
                base.process();

                while (_queue.Count > 0)
                {
                    if (_queue.TryDequeue(out TQueueItem item))
                    {
                        item.Message.CloseSource();
                    }
                }
            }

            /// <summary>
            /// The head is only peeked during processing, so if processing throws any error other
            /// than a missing file, the item stays at the head for the next try.
            /// </summary>
            protected override bool processIteration(out bool error)
            {
                error = false;

                try
                {
                    if (_queue.Count == 0 || !_queue.TryPeek(out TQueueItem item))
                    {
                        return false;
                    }

                    // Reports no work while the head belongs to another processor.
                    if (item.CurrentProcessor != this)
                    {
                        return false;
                    }

                    bool isProcessed = _gate.processSwiftMx(item);
                    // The head is removed only after the attempt. A failed item goes back to the
                    // tail, so later files are tried before it again.
                    _queue.TryDequeue(out item);

                    if (isProcessed)
                    {
                        return true;
                    }

                    _queue.Enqueue(item);
                }
                catch (Exception exception)
                {
                    // A missing file can never succeed, so it is dropped instead of retried.
                    if (exception is FileNotFoundException)
                    {
                        _queue.TryDequeue(out TQueueItem _);
                    }

                    logException(_gate.GateName, exception);
                }

                // Reached both after a failed attempt and after an exception.
                error = true;
                return false;
            }
        }
    }
}
