/*
 * Accepts files from the configured incoming directory through the FileRegistratorGate base,
 * registers each one as a received SOAP envelope and hands the stored result to GateChkNext.
 * registerMessage feeds a bounded ConcurrentQueue. The QueueProcessor drains the items it owns in
 * parallel through process and, on success, gives each item to _queueCleaner by switching
 * CurrentProcessor. Failed items stay with the processor and are retried on later passes, and the
 * ProcessedMessage kept on an item lets a retry skip registration.
 */
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using obveza.Common;
using obveza.Logs;
using obveza.Tools;
using beltatra.Cfg.ConfigMappers;
using beltatra.Cfg.EnumTypes;
using beltatra.Cfg.Helpers;
using beltatra.Common.Tools;
using beltatra.Gate.MessageRegistrar;
using beltatra.Gate.ProcessingData;
using beltatra.Gate.QueueProcessing;
using beltatra.Gate.SAX.Properties;
using beltatra.Stg;
using Exception = System.Exception;

namespace beltatra.Gate.SAX
{
    /// <summary>
    /// Шлюз приёмки сообщений от пользователей ФЭБС РКЦ
    /// </summary>
    public sealed class GateRcvFileNext : FileRegistratorGate
    {
        /// <summary>
        /// Only items whose CurrentProcessor is this instance are handled, so ownership, not queue
        /// position, decides which worker touches an item.
        /// </summary>
        private class QueueProcessor(GateRcvFileNext gate, ConcurrentQueue<QueueItem> queue, AdaptiveDelay delay) : AQueueProcessor(delay)
        {
            /// <summary>
            /// Returns whether any item was handled in this pass, and sets error when one failed or
            /// the pass threw.
            /// </summary>
            protected override bool processIteration(out bool error)
            {
                error = false;

                try
                {
                    if (queue.Count == 0)
                    {
                        return false;
                    }

                    // Both flags are only ever set to true, so concurrent writes from the parallel
                    // bodies cannot disagree.
                    bool hadError = false, processed = false;

                    // Enumerating a ConcurrentQueue gives a snapshot, so items enqueued during the
                    // pass wait for the next one.
                    Parallel.ForEach(queue, (item, state) =>
                    {
                        // Break stops later iterations from starting; this body still runs on for
                        // its item.
                        if (_cancellationToken.IsCancellationRequested)
                        {
                            state.Break();
                        }

                        if (item.CurrentProcessor != this)
                        {
                            return;
                        }

                        if (gate.process(item))
                        {
                            // Ownership moves to the cleaner only on success; a failure keeps the
                            // item here for a retry.
                            item.CurrentProcessor = gate._queueCleaner;
                        }
                        else
                        {
                            hadError = true;
                        }

                        processed = true;
                    });

                    error = hadError;

                    return processed;
                }
                catch (Exception e)
                {
                    // Any exception, including one gathered by Parallel.ForEach, ends the pass as
                    // a failure with nothing reported as processed.
                    logException(gate.GateName, e);
                    error = true;
                    return false;
                }

            }
        }

        /// <summary>
        /// Formatted with an empty argument and shared by the base constructor and the static
        /// message processor.
        /// </summary>
        private static readonly string _gateName = string.Format(Resource.gateEDRcvName, "");
        /// <summary>
        /// Static, so every instance of this gate registers through the same processor.
        /// </summary>
        private static readonly ReceivedMessageProcessorNext _messageProcessor = new(_gateName);
        private readonly ConcurrentQueue<QueueItem> _queue = new();
        private readonly AQueueProcessor _queueProcessor;
        private readonly AQueueProcessor _queueCleaner;
        private readonly GateChkNext _gateChk;

        protected override bool IsGateEnabled => true;
        protected override bool UseLog => true;
        
        public GateRcvFileNext(GateChkNext gateChk) : base(_gateName, GateComponentType.GateRcvFile, new IntervalCheckingFileQueueFactory())
        {
            _gateChk = gateChk;

            _incDir = beltatraCfg.Transport.In;
            IsInEnabled = beltatraCfg.Transport.InEnabled;
            _outPath = Directories.Exchange.Rcv;
            _messageRegistrar = _messageRegistrarFactory.Create(GateName, null, RegisterMessageContext);
            _queueProcessor = new QueueProcessor(this, _queue, new AdaptiveDelay(100, 5));
            _queueCleaner = new QueueCleaner<QueueItem>(GateName, _queue, new AdaptiveDelay(50, 4));

            // Both workers run from QueueProcessors, and the cleaner receives the items the
            // processor finishes.
            QueueProcessors = [_queueProcessor, _queueCleaner];
        }

        /// <summary>
        /// Регистрирует сообщение
        /// </summary>
        /// <param name="message"></param>
        protected override void registerMessage(GateMessage message)
        {
            // Acts as back-pressure: the registering thread waits in 100 ms steps while more than
            // 500 items are queued. Once cancellation is requested, it stops waiting and enqueues
            // anyway.
            while (_queue.Count > 500 && !_cancellationTokenSource.IsCancellationRequested)
            {
                Thread.Sleep(100);
            }

            // New items start owned by _queueProcessor, which is what its ownership check looks
            // for.
            _queue.Enqueue(new QueueItem(message, _queueProcessor));
        }

        #region Инициализация.

        /// <summary>
        /// Only logs the input and output paths, and always reports success.
        /// </summary>
        public override bool initialize()
        {
            printLog(LogMsgTypes.LogDebug, Resource.gateInputDir + _incDir + (beltatraCfg.Transport.InEnabled ? Resource.gateDirectoryEnabled : Resource.gateDirectoryDisabled));
            printLog(LogMsgTypes.LogDebug, Properties.Resource.OutputResource + _outPath);

            return true;
        }

        /// <summary>
        /// Starting needs both the InEnabled switch and an existing incoming directory, and each
        /// refusal logs its reason.
        /// </summary>
        public override bool IsStartEnabled()
        {
            if (beltatraCfg.Transport.InEnabled)
            {
                if (Directory.Exists(_incDir))
                {
                    return true;
                }

                printLog(LogMsgTypes.LogError, Resource.gateDirectoryUnaviable + _incDir);
            }
            else
            {
                printLog(LogMsgTypes.LogDebug, Resource.gateStartNotAllowed);
            }

            return false;
        }

        #endregion Инициализация.

        protected override GateMessage createIncomeGateMessage(QueueFileInfo queueFileInfo)
        {
            return new UfebsGateMessage(GateName, queueFileInfo, UseLog);
        }

        /// <summary>
        /// Tickets and envelopes go to separate storages, the same split passToCheck uses to find
        /// the data file.
        /// </summary>
        protected override void StoreMessage(RegistratorQueueItem queueItem)
        {
            if (queueItem.ProcessedMessage is RcvGateProcessedMessage processedMessage)
            {
                if (processedMessage.IsTicket)
                {
                    processedMessage.storeTicket(BeltatraStg.GateStorages.Ticket);
                }
                else
                {
                    processedMessage.storeSoapEnvelope(BeltatraStg.GateStorages.Receive);
                }
            }

            // Sources are cleared even when the item holds no RcvGateProcessedMessage.
            queueItem.SourceMessage.ClearSources();
        }

        /// <summary>
        /// Обработка элемента очереди
        /// </summary>
        /// <param name="item">Элемент очереди</param>
        /// <returns>Обработался ли элемент очереди без ошибок</returns>
        private bool process(QueueItem item)
        {
            // With the check gate stopped, the item is reported as fatal and left with the
            // processor, so it is tried again on later passes.
            if (_gateChk.IsStopped)
            {
                HandleFatalException(item.SourceMessage, new Exception(string.Format(Resource.NotRunning, _gateChk.GateName)));
                return false;
            }

            return doProcessingStateArea(() =>
            {
                try
                {
                    // An item that already has a result is not registered again; only the hand-over
                    // to the check gate is repeated.
                    if (item.ProcessedMessage != null)
                    {
                        // A result of another type counts as done.
                        return item.ProcessedMessage is not RcvGateProcessedMessage registered || passToCheck(registered);
                    }

                    RcvGateProcessedMessage processedMessage = null;

                    // A source that cannot be opened fails this pass and stays queued for a retry.
                    if (!openMessageSource((StoredSourceMessage)item.Message))
                    {
                        return false;
                    }

                    enter((ASourceGateMessage)item.Message);

                    if (!processGateMessage((ASourceGateMessage)item.Message, () =>
                    {
                        // The result is stored on the item before the source is removed. If the
                        // hand-over below fails, a retry takes the early branch above instead of
                        // registering again.
                        processedMessage = _messageProcessor.RegisterSoapEnvelope(item.Message);
                        item.ProcessedMessage = processedMessage;
                        ((ASourceGateMessage)item.Message).ClearSources();

                        Remove((ASourceGateMessage)item.Message);
                        leave((ASourceGateMessage)item.Message, true);
                    }))
                    {
                        return false;
                    }

                    // No result after a successful pass means there is nothing to hand over, so
                    // the item is treated as finished.
                    if (processedMessage == null)
                    {
                        return true;
                    }

                    return passToCheck(processedMessage);
                }
                catch (NotEnoughSpaceException e)
                {
                    HandleFatalException(item.SourceMessage, e);
                    return false;
                }
            });
        }

        /// <summary>
        /// The check gate gets the data file of the entry keyed by IdInStorage, from Ticket storage
        /// for tickets and from Receive storage otherwise. Its return value decides whether the
        /// item moves to the cleaner.
        /// </summary>
        private bool passToCheck(RcvGateProcessedMessage processedMessage)
        {
            var key = processedMessage.IdInStorage;
            return processedMessage.IsTicket ? _gateChk.processTicketMessage(BeltatraStg.GateStorages.Ticket.GetDataFilename(key), processedMessage.Attributes) : _gateChk.processEncodedMessage(BeltatraStg.GateStorages.Receive.GetDataFilename(key), processedMessage.Attributes);
        }
    }
}
