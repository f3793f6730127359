/*
 * Turns incoming SWIFT MT files into ED503 envelopes by grouping them per sender and receiver.
 * registerMessage puts each file on _swiftMtQueue, where SwiftMtProcessor handles the head item.
 * It parses the MT, optionally renumbers it, and adds it to an open bucket in _ed503Table keyed by
 * the two BIC codes. A bucket is flushed to _ed503Queue when the next message would break the size
 * or count limit, or when the last file of a batch arrives; the base stages then sign and store
 * it. StoreMessage saves the finished envelope and removes its source files.
 */
using System;
using System.Collections;
using System.IO;
using System.Collections.Concurrent;
using System.Threading;
using obveza.Logs;
using syvelio.Ufebs;
using syvelio.Ufebs.SWIFT;
using obveza.Ufebs.Enums;
using beltatra.Cfg;
using beltatra.Cfg.ConfigMappers;
using beltatra.Cfg.EnumTypes;
using beltatra.Cfg.SectionMappers;
using beltatra.Common.Tools.Helpers;
using beltatra.Common.Tools;
using beltatra.Gate.MessageRegistrar;
using beltatra.Gate.ProcessingData;
using beltatra.Gate.QueueProcessing;
using beltatra.Stg;
using ObvezaLog = obveza.Logs.ObvezaLog;
using GateResource = beltatra.Gate.SAX.Properties.Resource;
using LogResource = beltatra.Gate.Properties.Resource;

namespace beltatra.Gate.SAX.SwiftMtProcessing
{
    public class GateEd503 : AGateEd503
    {
        /// <summary>
        /// Backlog limit for envelopes waiting to be signed or stored; registerMessage blocks while
        /// the backlog is above it.
        /// </summary>
        private const int MAX_ED503_QUEUE_COUNT = 100;

        protected override bool IsGateEnabled => beltatraCfg.IsParticipantWorkMode();

        /// <summary>
        /// Replaced by a new empty table on each start, and null before the first start.
        /// </summary>
        private ED503Table _ed503Table;

        private readonly ConcurrentQueue<QueueItem> _swiftMtQueue = new ConcurrentQueue<QueueItem>();
        private readonly AQueueProcessor _makeEd503QueueProcessor;

        public GateEd503(IMessageRegistrarFactory registrarFactory)
            : base(GateResource.gateSwiftName, GateComponentType.MT, registrarFactory, beltatraCfg.CasTransport, beltatraCfg.Swift)
        {
            _makeEd503QueueProcessor = new SwiftMtProcessor<QueueItem>(this, _swiftMtQueue, new AdaptiveDelay(50, 2));
            // The stages in pipeline order: MT parsing, then signing, then storing.
            QueueProcessors = new AQueueProcessor[] { _makeEd503QueueProcessor, _makeKaQueueProcessor, _storeQueueProcessor };
        }

        public override bool initialize()
        {
            base.initialize();
            printLog(LogMsgTypes.Info, GateResource.gateSwiftMaxDocsAmount +
                (beltatraCfg.Swift.CountCheck ? GateResource.gateDoCheck : GateResource.gateDoNotCheck));
            if (beltatraCfg.Swift.CountCheck) { printLog(LogMsgTypes.Info, GateResource.gateSwiftMaxDocsAmount + beltatraCfg.Swift.Count); }
            printLog(LogMsgTypes.Info, GateResource.gateMaxSize + (beltatraCfg.Swift.SizeCheck ? GateResource.gateDoCheck : GateResource.gateDoNotCheck));
            if (beltatraCfg.Swift.SizeCheck) { printLog(LogMsgTypes.Info, GateResource.gateMaxSize + beltatraCfg.Swift.Size); }
            printLog(LogMsgTypes.Info, GateResource.gateSwiftRenum + (beltatraCfg.Swift.Renum
                ? GateResource.gateDoControl
                : GateResource.gateDoNotControl));
            return true;
        }

        protected override void registerMessage(GateMessage message)
        {
            // While more than 100 envelopes wait, intake pauses in 100 ms steps until the queue
            // drains or cancellation is requested. The constant serves as both the limit and the
            // sleep time.
            while (_ed503Queue.Count > MAX_ED503_QUEUE_COUNT && !_cancellationTokenSource.IsCancellationRequested)
            {
                Thread.Sleep(MAX_ED503_QUEUE_COUNT);
            }

            // Every file starts with the MT processor as its owner.
            _swiftMtQueue.Enqueue(new QueueItem(message, _makeEd503QueueProcessor));
        }

        protected override void performFatalError(string errorText, Exception exception)
        {
            done();
        }

        public override RegistrarStatus start()
        {
            _ed503Table = new ED503Table();
            _messageRegistrar.SetUpdateInterval(Convert.ToInt32(beltatraCfg.Swift.RefreshInterval));
            return base.start();
        }

        /// <summary>
        /// Aggregated envelope messages are not put to the error store here and yield false. Single
        /// files are put there and yield true.
        /// </summary>
        protected override bool performErrorExtension(Exception error, ASourceGateMessage message)
        {
            if (message is SwiftMTsGateMessage)
            {
                return false;
            }

            message.putMessageToErr(error);
            return true;
        }

        protected override GateMessage createIncomeGateMessage(QueueFileInfo queueFileInfo)
        {
            // Only listed files produce a message, and each carries the batch's last-file flag.
            // Any other info yields null.
            return queueFileInfo is ListedFileInfo listedFileInfo ? new SwiftMtGateMessage(GateName, queueFileInfo, listedFileInfo.IsLastFile) : null;
        }
        protected override void StoreMessage(RegistratorQueueItem queueItem)
        {
            // Only aggregated messages reach this stage, so the cast throws for anything else.
            var swiftMTsGateMessage = (SwiftMTsGateMessage)queueItem.SourceMessage;
            queueItem.ProcessedMessage.Save(BeltatraStg.GateStorages.Input);

            // Source MT files are removed only after the envelope is saved to input storage.
            foreach (var message in swiftMTsGateMessage.Messages)
            {
                Remove(message);
            }
            // In DiskInOut mode with an output path, the saved envelope is marked Formed and
            // passed on as an outgoing message.
            if (beltatraCfg.Mode == WorkMode.DiskInOut && !string.IsNullOrEmpty(_outPath))
            {
                if (queueItem.ProcessedMessage is ClientProcessedMessage clientProcessedMessage)
                {
                    clientProcessedMessage.UpdateStatus(BeltatraStg.GateStorages.Input, DocState.Formed);
                    InvokeOnOutMessage(clientProcessedMessage.ProcessingData);
                }
            }
        }

        protected void process(GateMessage sourceGateMessage)
        {
            SwiftMtGateMessage swiftMtMessage = sourceGateMessage as SwiftMtGateMessage;

            SwiftDocument sd = createSwiftDocument(swiftMtMessage);
            // The source is closed right after parsing; the MT text is kept in sd.
            swiftMtMessage.CloseSource();

            // With renumbering on, the current swift sequence value is applied to the text.
            // Otherwise the text is used as loaded.
            string sdSWIFT = beltatraCfg.Swift.Renum
                ? sd.GetRenumberedSwift(BeltatraSeq.GetCurrentNoWithShift(SequenceType.Swift, "swift"))
                : sd.Swift;

            var swiftContainer = new SwiftContainer(sd.H1.TerminalSessionNum, "MT" + sd.H2.MsgType, sdSWIFT);

            addToTable(swiftMtMessage, swiftContainer, sd);
        }

        /// <summary>
        /// There are three cases. A new key opens a bucket. A message that would push the bucket
        /// over the ED503 size or count limit first flushes that bucket and then opens a new one
        /// with itself. Otherwise the message joins the bucket. Example: a bucket of 3 MTs
        /// totalling 9000 characters plus a 2000-character MT is tested as size 11000 and count 4.
        /// </summary>
        private void addToTable(SwiftMtGateMessage swiftMtMessage, SwiftContainer swiftContainer, SwiftDocument sd)
        {
            var swiftSize = swiftContainer.SWIFTDocument.Length;

            // A single MT over the size limit is rejected outright, because it could not fit any
            // bucket.
            if (!AttachmentHelper.IsAttachmentsSizeCorrect(DocTypes.Ed503, swiftSize))
            {
                throw new GateSaxException(string.Format(GateResource.gateIncorrectFileSize,
                    swiftMtMessage.Filename, swiftSize, beltatraCfg.Swift.Size));
            }

            // The key is the receiver code followed by the sender code, so each direction between
            // two BICs gets its own bucket.
            var ltCode = sd.H2.LTCode11 + sd.H1.LTCode11;

            if (!_ed503Table.Contains(ltCode))
            {
                createNewEd503File(swiftMtMessage, swiftContainer, sd, ltCode);
                return;
            }

            var htElement = _ed503Table[ltCode];
            var attachmentSize = htElement.OriginAttachmentSize + swiftSize;

            if (!AttachmentHelper.IsAttachmentsSizeCorrect(DocTypes.Ed503, attachmentSize) ||
                !AttachmentHelper.IsAttachmentCountCorrect(DocTypes.Ed503, htElement.SwiftQuantity + 1))
            {
                var processedMessage = new Ed503GateProcessedMessage(GateName, htElement.Ed503);
                var queueItem = new QueueItem(htElement.createSwiftMTsMessage(GateName, processedMessage.SourceFilename), _makeKaQueueProcessor)
                {
                    ProcessedMessage = processedMessage
                };
                // The flushed bucket goes to the signing stage and is dropped from the table
                // before the new one is added, because ED503Table.Add throws on a key that is
                // already present.
                _ed503Queue.Enqueue(queueItem);
                _ed503Table.Remove(ltCode);

                createNewEd503File(swiftMtMessage, swiftContainer, sd, ltCode);
            }
            else
            {
                htElement.Add(swiftContainer, swiftMtMessage);
                ObvezaLog.PrintFileName(LogMsgTypes.Success, GateResource.gateSwiftName,
                    swiftMtMessage.Filename,
                    GateResource.gateSwiftMessageAdded, sd.H2.MsgType, swiftMtMessage.Filename, "заготовку ED503");
            }
        }

        private void createNewEd503File(SwiftMtGateMessage swiftMtMessage, SwiftContainer swiftContainer, SwiftDocument sd, string ltCode)
        {
            var htElement = createHTElement(sd, swiftContainer, swiftMtMessage);
            _ed503Table.Add(ltCode, htElement);

            ObvezaLog.PrintFileName(LogMsgTypes.Success, GateResource.gateSwiftName,
                swiftMtMessage.Filename,
                GateResource.gateSwiftMessageAdded, sd.H2.MsgType, swiftMtMessage.Filename, "заготовку ED503");
        }

        private HTElement createHTElement(SwiftDocument sd, SwiftContainer sc, SwiftMtGateMessage swiftMtMessage)
        {
            var htElement = new HTElement(createEd503(sd));
            htElement.Add(sc, swiftMtMessage);
            return htElement;
        }

        /// <summary>
        /// An ED503 under construction, together with the MT files whose content it holds. Add
        /// grows both lists in step.
        /// </summary>
        protected class HTElement
        {
            public const int headerSize = 300;
            public const int containerSize = 150;

            public int SwiftQuantity => Ed503.SWIFTContainer.Count;
            /// <summary>
            /// Sum of the SWIFT text lengths in characters, compared against the size limit before
            /// each addition.
            /// </summary>
            public long OriginAttachmentSize { get; private set; }
            public ED503 Ed503 { get; }

            private readonly System.Collections.Generic.List<SwiftMtGateMessage> _messages = new System.Collections.Generic.List<SwiftMtGateMessage>();

            public HTElement(ED503 ed503)
            {
                Ed503 = ed503;
            }

            public void Add(SwiftContainer container, SwiftMtGateMessage swiftMessage)
            {
                _messages.Add(swiftMessage);
                Ed503.SWIFTContainer.Add(container);
                // Keeps the quantity field equal to the container count.
                Ed503.SWIFTContainerQuantity = Ed503.SWIFTContainer.Count.ToString();
                OriginAttachmentSize += container.SWIFTDocument.Length;
            }

            /// <summary>
            /// Passes the bucket's own list, so the returned message refers to the same collection
            /// of source files.
            /// </summary>
            public SwiftMTsGateMessage createSwiftMTsMessage(string gateName, string filename) => new SwiftMTsGateMessage(gateName, filename, _messages);
        }


        /// <summary>
        /// Both sender and receiver must resolve to a UIS, or GateSaxException is thrown. The
        /// sender's UIS is used to assign the reference ID, and the receiver's becomes
        /// ActualReceiver.
        /// </summary>
        protected ED503 createEd503(SwiftDocument sd)
        {
            var swiftBic = SwiftBic.Instance;

            var uisSwift11 = getUisForSwitfBic(swiftBic, sd.H1);
            if (uisSwift11 == null)
            {
                throw new GateSaxException(string.Format(GateResource.gateSwiftSenderSWIFTBICNotFoundException,
                    sd.H1.LTCode11));
            }
            var ed503 = new ED503();

            try
            {
                BeltatraInput.EDRefID(ed503, uisSwift11);
            }
            catch (Exception ex)
            {
                throw new GateSaxException(GateResource.gateSwiftEDRefIDReceiveException, ex);
            }

            ed503.SenderSWIFTBIC = sd.H1.LTCode11;
            ed503.ReceiverSWIFTBIC = sd.H2.LTCode11;

            var uisSwift21 = getUisForSwitfBic(swiftBic, sd.H2);
            if (uisSwift21 == null)
            {
                throw new GateSaxException(string.Format(GateResource.gateSwiftReceiverSWIFTBICNotFoundException,
                    sd.H2.LTCode11));
            }
            ed503.ActualReceiver = uisSwift21;

            if (beltatraCfg.Swift.SendNotification)
            {
                // Notification is requested only when the configuration asks for it.
                ed503.IsNotice = "1";
            }

            return ed503;
        }

        /// <summary>
        /// Sends every bucket to the signing stage and empties the table. Exceptions are logged,
        /// not rethrown.
        /// </summary>
        private void clearTable()
        {
            try
            {
                // There is nothing to flush before start has created the table.
                if (_ed503Table == null)
                {
                    return;
                }

                foreach (string key in _ed503Table.Keys)
                {
                    var htElement = _ed503Table[key];
                    if (htElement != null)
                    {
                        var processedMessage = new Ed503GateProcessedMessage(GateName, htElement.Ed503);
                        var queueItem = new QueueItem(htElement.createSwiftMTsMessage(GateName, processedMessage.SourceFilename), _makeKaQueueProcessor)
                        {
                            ProcessedMessage = processedMessage

                        };
                        _ed503Queue.Enqueue(queueItem);
                    }
                }
                _ed503Table.Clear();
            }
            catch (Exception ex)
            {
                printLog(LogMsgTypes.Error, ex.ToString());
            }
        }

        /// <summary>
        /// The indexer returns null for a missing key instead of throwing. Add throws on a
        /// duplicate key, as the underlying hashtable does.
        /// </summary>
        protected class ED503Table : DictionaryBase
        {
            public HTElement this[string key] => Dictionary.Contains(key) ? (HTElement)Dictionary[key] : null;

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
        /// Returns false if the source cannot be opened. CheckMessageMaxSize runs before process
        /// inside processGateMessage.
        /// </summary>
        private bool processSwiftMt(QueueItem queueItem) => doProcessingStateArea(() =>
        {
            var openResult = openMessageSource((StoredSourceMessage)queueItem.Message);
            if (!openResult) { return false; }

            GateMessage swiftMtMessage = queueItem.Message;
            swiftMtMessage.MoveToErrorStgIfError = true;

            enter(swiftMtMessage);
            var processed = processGateMessage(swiftMtMessage, () =>
            {
                CheckMessageMaxSize(queueItem);
                process(swiftMtMessage);
            });
            // The last file of a batch flushes every open bucket, whether it parsed or failed, so
            // no envelope waits for files that will not come.
            if (((SwiftMtGateMessage)swiftMtMessage).IsLastFile)
            {
                clearTable();
            }
            return processed;
        });

        /// <summary>
        /// Handles one item at a time from the head of the queue, so files are taken in arrival
        /// order.
        /// </summary>
        protected class SwiftMtProcessor<TQueueItem> : AQueueProcessor
            where TQueueItem : QueueItem
        {
            private readonly GateEd503 _gate;
            private readonly ConcurrentQueue<TQueueItem> _queue;

            public SwiftMtProcessor(GateEd503 gate, ConcurrentQueue<TQueueItem> queue, AdaptiveDelay delay) : base(delay)
            {
                _gate = gate;
                _queue = queue;
            }

            protected override void process()
            {
                base.process();

                while (_queue.Count > 0)
                {
                    if (_queue.TryDequeue(out var queueItem))
                    {
                        queueItem.Message.CloseSource();
                    }
                }
            }

            protected override bool processIteration(out bool error)
            {
                error = false;

                try
                {
                    if (_queue.Count == 0) { return false; }
                    if (!_queue.TryPeek(out var queueItem)) { return false; }
                    // Acts only when the head item is owned by this processor.
                    if (queueItem.CurrentProcessor != this)
                    {
                        return false;
                    }

                    var processed = _gate.processSwiftMt(queueItem);
                    // Removes the head item, which is the one just processed, since new items are
                    // added at the tail.
                    _queue.TryDequeue(out queueItem);

                    if (processed) { return true; }
                    // A failed item goes to the tail, so it is retried after the other waiting
                    // files.
                    _queue.Enqueue(queueItem);
                }
                catch (Exception ex)
                {
                    // A missing file is dropped from the queue instead of being retried. Other
                    // exceptions leave the item at the head.
                    if (ex is FileNotFoundException)
                    {
                        _queue.TryDequeue(out var _);
                    }
                    logException(_gate.GateName, ex);
                }

                error = true;
                return false;
            }
        }

        /// <summary>
        /// In FileToFile mode signing is skipped, and the item counts as done and moves straight to
        /// storage. Otherwise the result of processGateMessage decides.
        /// </summary>
        protected override bool makeSigEnvelope(QueueItem item) => doProcessingStateArea(() =>
        {
            item.Message.MoveToErrorStgIfError = true;
            if (beltatraCfg.Mode == WorkMode.FileToFile)
            {
                return true;
            }

            if (!processGateMessage(item.Message, () =>
                {
                    if (item.ProcessedMessage is ClientProcessedMessage clientProcessedMessage)
                    {
                        clientProcessedMessage.MakeSigEnvelope();
                    }
                }))
            {
                return false;
            }

            return true;
        });
    }
}
