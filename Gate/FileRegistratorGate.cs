/*
 * Abstract gate that receives incoming messages through a message registrar, either from a
 * file-system directory or from the InAmqp source, and passes each one to the subclass as a
 * GateMessage. The transport constructor builds the receiver and registrar only when input is
 * enabled. start launches the registrar and any configured queue processors. done cancels the
 * shared token, stops the registrar, waits for the processors and marks the status stopped.
 * Outgoing messages are announced through OnOutMessage, which the registrator subscribes to.
 */
using obveza.Logs;
using obveza.Transport;
using beltatra.Cfg.ConfigMappers;
using beltatra.Cfg.Constants;
using beltatra.Cfg.SectionMappers;
using beltatra.Common.Tools;
using beltatra.Gate.MessageRegistrar;
using beltatra.Gate.ProcessingData;
using beltatra.Gate.Properties;
using beltatra.Gate.QueueProcessing;
using beltatra.Transport;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace beltatra.Gate
{
    public abstract class FileRegistratorGate: ParallelMessageProcessor, IGateMessageProducer
    {
        protected AQueueProcessor.QueueProcessors _queueProcessors;
        protected AQueueProcessor[] QueueProcessors;
        protected IMessageRegistrar _messageRegistrar;

        private protected readonly IMessageRegistrarFactory _messageRegistrarFactory;
        private readonly CasTransportMapper _casTransport;
        private readonly ICasInputChannelParameters _gateParameters;
        private IMessageReceiver _messageReceiver;

        protected abstract bool IsGateEnabled { get; }
        protected abstract void registerMessage(GateMessage message);
        protected abstract void StoreMessage(RegistratorQueueItem queueItem);

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, the source counts as available if the receiver
        /// reports its source is usable, or if the _incDir directory exists.
        /// </summary>
        private bool IsSourceAvailable => _messageReceiver != null && _messageReceiver.CheckSource() || Directory.Exists(_incDir);
        protected bool IsFileRegistrar => _casTransport?.InterfaceType == InterfaceType.FileSystem;
        protected bool IsInEnabled { get; set; }

        public event OutMessageEventHandler OnOutMessage;

        protected void InvokeOnOutMessage(MessageProcessingData messageData)
        {
            OnOutMessage?.Invoke(messageData);
        }

        protected virtual bool UseLog => false;

        /// <summary>
        /// This source is cancelled first in done, before the registrar and the queue processors
        /// are stopped.
        /// </summary>
        protected readonly CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();

        protected FileRegistratorGate(string name, GateComponentType type, IMessageRegistrarFactory messageRegistrarFactory)
            : base(name, type)
        {
            _messageRegistrarFactory = messageRegistrarFactory;
        }

        /// <summary>
        /// Both casTransport and gateParameters are dereferenced here, so they must not be null.
        /// _incDir is In for file-system transport and InAmqp otherwise.
        /// </summary>
        protected FileRegistratorGate(string name, GateComponentType type, IMessageRegistrarFactory messageRegistrarFactory, CasTransportMapper casTransport,
                                      ICasInputChannelParameters gateParameters) : this(name, type, messageRegistrarFactory)
        {
            _casTransport = casTransport;
            _gateParameters = gateParameters;
            IsInEnabled = _gateParameters.InEnabled;

            _incDir = _casTransport.InterfaceType == InterfaceType.FileSystem ? gateParameters.In : gateParameters.InAmqp;
            InitRegistrar();
        }

        /// <summary>
        /// When input is disabled, _messageReceiver and _messageRegistrar stay null.
        /// IsSourceAvailable then depends only on the directory, and start skips the registrar.
        /// </summary>
        private void InitRegistrar()
        {
            if (!_gateParameters.InEnabled)
                return;

            _messageReceiver = MessageSourceCreator.CreateCasReceiver(_casTransport.InterfaceType, _casTransport, _gateParameters);

            _messageRegistrar = _messageRegistrarFactory.Create(GateName, _messageReceiver, RegisterMessageContext);
        }

        /// <summary>
        /// The registrar calls this for each received item. For file-system transport,
        /// checkInputFile can reject the item before any GateMessage is built. Registration runs
        /// inside doProcessingStateArea.
        /// </summary>
        private protected void RegisterMessageContext(QueueFileInfo queueFileInfo)
        {
            if (IsFileRegistrar && !checkInputFile(queueFileInfo))
                return;

            doProcessingStateArea(() =>
            {
                registerMessage(createIncomeGateMessage(queueFileInfo));
                return true;
            });
        }

        internal bool storeQueueItem(QueueItem item)
        {
            return StoreMessageTask(item, StoreMessage);
        }

        protected virtual GateMessage createIncomeGateMessage(QueueFileInfo queueFileInfo)
        {
            return new GateMessage(GateName, queueFileInfo);
        }

        /// <summary>
        /// All three of these must hold: the gate is enabled, input is enabled and the source is
        /// available. If only the source is missing, an error naming the resource is logged.
        /// </summary>
        public override bool IsStartEnabled()
        {
            if (!IsGateEnabled || !IsInEnabled)
                return false;

            if (IsSourceAvailable)
                return true;

            PrintInputSourceUnavailable();
            return false;
        }

        /// <summary>
        /// The returned status reflects only the registrar, and is E_SUCCESS when there is none.
        /// The queue processors are started even if the registrar failed to start.
        /// </summary>
        public override RegistrarStatus start()
        {
            var status = RegistrarStatus.E_SUCCESS;

            if (_messageRegistrar != null)
            {
                status = _messageRegistrar.Start(_incDir);
                if (RegistrarStatus.E_SUCCESS == status)
                    printLog(LogMsgTypes.Debug, Resource.ralneVanStarted);
                else
                    printLog(LogMsgTypes.Error, string.Format(Resource.ralneVanLogMessLaunchError, _messageRegistrar.ErrorText));
            }

            if (QueueProcessors != null)
            {
                _queueProcessors = AQueueProcessor.CreateQueueProcessors(QueueProcessors);
                _queueProcessors.Start();
            }

            return status;
        }

        /// <summary>
        /// Exceptions from shutdown are logged at debug level and not rethrown. The processors get
        /// at most 5000 ms to stop, after which only a warning is written.
        /// </summary>
        public override void done()
        {
            try
            {
                _cancellationTokenSource.Cancel();

                _messageRegistrar?.Done();

                if (_queueProcessors != null)
                    if (!_queueProcessors.Stop(5000))
                        printLog(LogMsgTypes.Warning, "FileRegistratorGate's tasks are not stopped.");

                if (Status.Inited)
                {
                    Status.stop();
                    UpdateStatus(UpdateStatusReason.Activate);
                    printLog(LogMsgTypes.Debug, Resource.gateEnd);
                }
            }
            catch (Exception ex)
            {
                printLog(LogMsgTypes.Debug, Resource.gateEndError, ex.ToString());
            }
        }

        protected override void Remove(ASourceGateMessage sourceMessage)
        {
            _messageRegistrar.Remove(sourceMessage, GateName);
        }

        protected void PrintInputSourceParameters()
        {
            var resource = IsFileRegistrar ? _incDir : _gateParameters?.InAmqp;
            printLog(LogMsgTypes.Debug, Resource.InputResource + resource + (IsInEnabled ? Resource.Enabled : Resource.Disabled));
        }

        protected void PrintOutResourceParameters()
        {
            printLog(LogMsgTypes.Debug, string.Format(Resource.OutputResource, _outPath));
        }

        private void PrintInputSourceUnavailable()
        {
            var resource = IsFileRegistrar ? _incDir : _gateParameters?.InAmqp;
            printLog(LogMsgTypes.Error, Resource.ResourceUnaviable + resource);
        }

        /// <summary>
        /// The limit is 10485760 bytes, which is 10 × 1048576. For example, a 15,000,000-byte
        /// stream throws and reports 14 (integer division) against the limit of 10.
        /// </summary>
        protected void CheckMessageMaxSize(QueueItem item)
        {
            if (item.Message.InputStream.Length > 10485760L)
                throw new obveza.Tools.ObvezaApplicationException(string.Format(Resource.MaxMessageSizeExceed, item.SourceMessage.Filename, item.Message.InputStream.Length / 1048576L,
                    10L));
        }
    }
}
