/*
 * Reads incoming messages into a queue and moves each one through three processors that share it.
 * The SOAP processor validates and envelopes the message, then marks it for the saver. If the
 * source file is missing, it marks it for the remover instead. Registration blocks while more than
 * 500 items are queued. With duplicate checking on, an EdRefId is registered in process and
 * released on failure there or after StoreMessage saves. In Agent mode with an out path, a stored
 * message is marked Accepted and forwarded.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using syvelio.Ufebs;
using obveza.Logs;
using beltatra.Cfg;
using beltatra.Cfg.ConfigMappers;
using ConfigMappers = beltatra.Cfg.ConfigMappers;
using Helpers = beltatra.Cfg.Helpers;
using beltatra.Cfg.EnumTypes;
using beltatra.Common.Tools;
using beltatra.Gate.MessageRegistrar;
using beltatra.Gate.ProcessingData;
using beltatra.Gate.QueueProcessing;
using beltatra.Gate.SAX.Properties;
using beltatra.Stg;

namespace beltatra.Gate.SAX.Agent
{
    public class GateAgent : FileRegistratorGate
    {
        /// <summary>
        /// Items stay in this queue for their whole life. Reassigning QueueItem.CurrentProcessor is
        /// what hands an item from one processor to the next.
        /// </summary>
        readonly ConcurrentQueue<QueueItem> _queue = new ConcurrentQueue<QueueItem>();
        /// <summary>
        /// Tracks EdRefIds of messages between process and StoreMessage, so a second message with
        /// the same id is rejected while the first is in flight.
        /// </summary>
        readonly EdRefIdDuplicatesChecker _edRefIdDuplicatesChecker = new EdRefIdDuplicatesChecker();
        private bool _useLog;
        readonly AQueueProcessor _performSoapQueueProcessor;
        readonly AQueueProcessor _removeItemQueueProcessor;
        readonly AQueueProcessor _storeQueueProcessor;

        protected override bool UseLog => _useLog;

        protected override bool IsGateEnabled => beltatraCfg.IsAgentWorkMode();

        public GateAgent(IMessageRegistrarFactory registrarFactory)
            : base(Resource.gateAgentName, GateComponentType.Agent, registrarFactory, beltatraCfg.CasTransport, beltatraCfg.Agent)
        {
            _outPath = Helpers.Directories.Exchange.Snd;

            _performSoapQueueProcessor = new AgentQueueProcessor(this, _queue, new AdaptiveDelay(100, 5));
            _removeItemQueueProcessor = new QueueItemRemover<QueueItem>(GateName, _queue, new AdaptiveDelay(50, 4));
            _storeQueueProcessor = new QueueSaver<QueueItem>(this, _queue, new AdaptiveDelay(50, 4));

            QueueProcessors = new AQueueProcessor[]
            {
                _performSoapQueueProcessor, _removeItemQueueProcessor, _storeQueueProcessor
            };
        }

        protected override void registerMessage(GateMessage message)
        {
            // Back-pressure: the reader sleeps in 100 ms steps while more than 500 items wait.
            // Cancellation ends the wait, but the message is still enqueued.
            while (_queue.Count > 500 && !_cancellationTokenSource.IsCancellationRequested)
                Thread.Sleep(100);

            // Every new item starts out owned by the SOAP processor.
            _queue.Enqueue(new QueueItem(message, _performSoapQueueProcessor));
        }

        public override bool initialize()
        {
            _isNeedValidation = beltatraCfg.Agent.Validate;
            _useLog = _isNeedValidation;

            PrintInputSourceParameters();
            PrintOutResourceParameters();
            printLog(LogMsgTypes.Information, Resource.gateAgentValidation + (beltatraCfg.Agent.Validate ? Resource.gateDoControl : Resource.gateDoNotControl));

            return true;
        }

        protected override GateMessage createIncomeGateMessage(QueueFileInfo queueFileInfo)
        {
            return new UfebsGateMessage(GateName, queueFileInfo, UseLog, true);
        }

        protected override void StoreMessage(RegistratorQueueItem queueItem)
        {
            // The as-cast yields null for other processed-message types. Then the EdRefId release
            // and the Accepted/out-message steps below are skipped.
            ClientProcessedMessage agentQueueItem = queueItem.ProcessedMessage as ClientProcessedMessage;

            try
            {
                queueItem.ProcessedMessage.Save(BeltatraStg.GateStorages.Input);
                // Clearing the flag once the message is saved stops performErrorExtension from
                // also copying it to error storage.
                queueItem.SourceMessage.MoveToErrorStgIfError = false;
                queueItem.SourceMessage.ClearSources(true);
                Remove(queueItem.SourceMessage);
            }
            finally
            {
                // This sits in finally so the EdRefId is released whether or not saving threw. A
                // message that failed to store can then be registered again.
                if (beltatraCfg.Processing.UseDuplicateCheck)
                {
                    if (agentQueueItem?.ProcessingData?.EdRefId != null)
                        _edRefIdDuplicatesChecker.Unregister(agentQueueItem.ProcessingData.EdRefId);
                }
            }

            if (ConfigMappers.beltatraCfg.Mode == WorkMode.Agent && !string.IsNullOrEmpty(_outPath) && agentQueueItem != null)
            {
                agentQueueItem.UpdateStatus(BeltatraStg.GateStorages.Input, DocState.Accepted);
                InvokeOnOutMessage(agentQueueItem.ProcessingData);
            }
        }

        protected override bool performErrorExtension(Exception error, ASourceGateMessage message)
        {
            // The flag is set in processQueueItem once the source is opened and cleared in
            // StoreMessage after saving. So only messages that failed between those points go to
            // error storage.
            if (message.MoveToErrorStgIfError)
                message.putMessageToErr(error);
            return true;
        }

        /// <summary>
        /// On success, the item is handed to the saver and true is returned. On any other failure,
        /// CurrentProcessor is unchanged, so the SOAP processor meets the item again on its next
        /// pass.
        /// </summary>
        internal bool processQueueItem(QueueItem item)
        {
            try
            {
                if (doProcessingStateArea(delegate
                {
                    if (!openMessageSource(item.Message))
                        return false;

                    item.Message.MoveToErrorStgIfError = true;
                    enter(item.Message);

                    return processGateMessage(item.Message, delegate
                    {
                        CheckMessageMaxSize(item);

                        item.ProcessedMessage = process(item.Message);
                    });
                }))
                {
                    item.CurrentProcessor = _storeQueueProcessor;
                    return true;
                }
            }
            catch (FileNotFoundException exception)
            {
                // The source file is gone, so the item is sent to the remover. It still returns
                // false and counts as an error.
                item.CurrentProcessor = _removeItemQueueProcessor;
                printLog(LogMsgTypes.Exclamation, exception.Message);
                printLog(LogMsgTypes.Error, exception.ToString());
            }

            return false;
        }

        /// <summary>
        /// Checks for duplicates twice: first against ids currently in flight, then against
        /// messages already in Input storage. Only then does it build the envelope for the
        /// configured recipient.
        /// </summary>
        protected AProcessedMessage process(GateMessage sourceGateMessage)
        {
            if (sourceGateMessage is UfebsGateMessage ufebsGateMessage)
                Validate(ufebsGateMessage.FullFilename, ufebsGateMessage.LogFilename);

            var envelope = new IsolatedUserSoapEnvelopeHelper.IsolatedUserSoapEnvelopeFromUser(sourceGateMessage.InputStream, true);

            var msgProcessingData = new AgentMessageProcessingData(sourceGateMessage.Filename, new IsolatedUserSoapEnvelopeHelper(envelope));
            var edRefId = envelope.RefID;
            var resultMessage = new AgentGateProcessedMessage(sourceGateMessage.GateName, msgProcessingData);

            if (beltatraCfg.Processing.UseDuplicateCheck)
                if (!_edRefIdDuplicatesChecker.Register(edRefId))
                    throw new GateSaxException(Resource.gateDuplicateCheckFailedException);

            try
            {
                if (beltatraCfg.Processing.UseDuplicateCheck && resultMessage.EnvelopeHelper.existsInStorage(BeltatraStg.GateStorages.Input))
                    throw new GateSaxException(Resource.gateDuplicateCheckFailedException);

                resultMessage.EnvelopeHelper.performEnvelope(beltatraCfg.Envelope.To, GateName);

                return resultMessage;
            }
            catch (Exception) when (beltatraCfg.Processing.UseDuplicateCheck)
            {
                _edRefIdDuplicatesChecker.Unregister(edRefId);
                throw;
            }
        }
    }
}
