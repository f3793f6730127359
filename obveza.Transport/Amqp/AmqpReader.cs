/*
 * Receives messages from an AMQP queue, turns each one into an AmqpReceivedItem and settles it
 * when asked. Every public read or delete first runs Init. Init lets the base class prepare the
 * session, then creates a receiver link on that session if no open link exists, so a closed link
 * is rebuilt on the next call. ReadFirst and ReadFirstAsync time the receive and record whether
 * data arrived. Delete accepts the message the item holds, and Close and CloseAsync shut the link
 * before the base.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using obveza.Crypto;
using obveza.Logs;
using obveza.Tools;
using obveza.Transport.Properties;
using obveza.Transport.ResultTypes;
using Amqp;

namespace obveza.Transport.Amqp
{
    public sealed class AmqpReader : AmqpBase, IAmqpReader
    {
        /// <summary>
        /// Link credit granted in InitReceiver: the broker may deliver up to this many messages
        /// ahead of Receive calls.
        /// </summary>
        public const int MESSAGE_CREDIT_COUNT_CREDIT = 1000;

        private const string RECEIVER_INITIALIZED = "receiver initialized";
        /// <summary>
        /// These format strings take the link name, queue name, filename and message id in that
        /// order.
        /// </summary>
        private const string MESSAGE_DELETED = "AMQP message deleted. LinkName '{0}', QueueName '{1}', Filename '{2}', FileId '{3}'";
        private const string AMQP_MESSAGE_CREATED_ID = "AMQP message created.  LinkName '{0}', QueueName '{1}', Filename '{2}', FileId '{3}'";
        private const string RECEIVER_CLOSED = "receiver closed";

        /// <summary>
        /// Null until the first Init; after a close it is kept and then replaced by InitReceiver.
        /// </summary>
        private IReceiverLink _receiver;
        /// <summary>
        /// Built from seconds passed to the constructor; a negative value becomes
        /// TimeSpan.MaxValue.
        /// </summary>
        private readonly TimeSpan _receiveTimeout;
        /// <summary>
        /// Guards only the slow path of InitReceiver, so two threads cannot both create a link.
        /// </summary>
        private readonly object _initReaderLocker = new object();

        /// <summary>
        /// Each reader gets its own link name, receiver-link- followed by a new Guid in N format
        /// (32 hex digits).
        /// </summary>
        public AmqpReader(
            Uri uri,
            GetPropertyWrapper userNameGetter,
            GetPropertyWrapper passwordGetter,
            IConnectionFactory connectionFactory,
            int receiveTimeout)
            : base(
                uri,
                userNameGetter,
                passwordGetter,
                connectionFactory,
                string.Format("receiver-link-{0:N}", Guid.NewGuid()))
        {
            // Example: 30 gives a 30-second receive wait, 0 gives TimeSpan.Zero and -1 gives
            // TimeSpan.MaxValue.
            _receiveTimeout = receiveTimeout >= 0
                ? TimeSpan.FromSeconds(receiveTimeout)
                : TimeSpan.MaxValue;
        }

        public bool Delete(SourceItem item)
        {
            try
            {
                Init();
                var amqpItem = item as AmqpReceivedItem;
                // Accept settles the delivery as accepted, so the broker drops it from the queue;
                // the using block then disposes the message.
                using (var message = amqpItem.Message)
                {
                    _receiver.Accept(message);
                    ObvezaLog.PrintArgs(LogMsgTypes.Info, "Delete.AmqpReader",
                        MESSAGE_DELETED, _linkName, _queueName, item.Filename, item.Id);
                }
                // Any failure, including an item that is not an AmqpReceivedItem, is logged and
                // reported as false rather than thrown.
                return true;
            }
            catch (Exception exc)
            {
                ObvezaLog.Print(LogMsgTypes.Exception, "Delete", exc.Message);
                return false;
            }
        }

        public SourceItem ReadFirst(GetMessageDataResult result)
        {
            var stopwatch = Stopwatch.StartNew();
            try
            {
                Init();
                // The library returns null when nothing arrives within _receiveTimeout.
                var message = _receiver.Receive(_receiveTimeout);
                // Elapsed is read right after the receive, so it covers Init and the wait but not
                // building the item.
                result.TimeOfOperation = stopwatch.Elapsed;
                result.DataRead = message != null;
                // A null message still yields an empty item, so result.DataRead, not a null
                // return, tells whether a message came.
                return CreateSourceItem(message);
            }
            catch (Exception exc)
            {
                // Every failure, Init included, surfaces as ObvezaException with the original
                // exception inside.
                throw new ObvezaException(Resources.AmqpConnectionFailed, exc);
            }
        }

        public async Task<ReceiveMessageResult> ReadFirstAsync()
        {
            var stopwatch = Stopwatch.StartNew();
            try
            {
                await InitAsync();
                var message = await _receiver.ReceiveAsync(_receiveTimeout);
                // The item is built before the initializer runs, so here TimeOfOperation also
                // includes CreateSourceItem.
                return new ReceiveMessageResult(CreateSourceItem(message))
                {
                    TimeOfOperation = stopwatch.Elapsed,
                    DataRead = message != null
                };
            }
            catch (Exception exc)
            {
                throw new ObvezaException(Resources.AmqpConnectionFailed, exc);
            }
        }

        private SourceItem CreateSourceItem(Message message)
        {
            var item = new AmqpReceivedItem();
            // With no message the item is empty and nothing is logged.
            if (message == null)
            {
                return item;
            }

            item.Message = message;
            item.Id = message.Properties?.MessageId;
            // Data is set only when the body is a byte array, as AmqpWriter's binary Data section
            // arrives; any other body leaves it null.
            item.Data = message.Body as byte[];

            object value = null;
            // The nullable result is null when there are no application properties; Filename is
            // set only if the key exists and holds a string.
            var canReadValue = (message.ApplicationProperties as global::Amqp.Types.DescribedMap)?.Map.TryGetValue(AMQP_FILENAME_PROPERTY_NAME, out value);
            if (canReadValue.HasValue && canReadValue.Value)
            {
                if (value is string stringValue)
                {
                    item.Filename = stringValue;
                }
            }
            ObvezaLog.PrintArgs(LogMsgTypes.Info, "CreateSourceItem.AmqpReader",
                AMQP_MESSAGE_CREATED_ID, _linkName, _queueName, item.Filename, item.Id);
            return item;
        }

        public override void Close()
        {
            // The link was created on the base's _session, so it is closed before base.Close.
            _receiver?.Close();
            base.Close();
            ObvezaLog.PrintArgs(LogMsgTypes.Info, "Close.AmqpReader", LINKNAME_QUEUENAME, _linkName, _queueName, RECEIVER_CLOSED);
        }

        public override async Task CloseAsync()
        {
            if (_receiver != null)
            {
                await _receiver.CloseAsync();
            }
            await base.CloseAsync();
            ObvezaLog.PrintArgs(LogMsgTypes.Info, "Close.AmqpReader", LINKNAME_QUEUENAME, _linkName, _queueName, RECEIVER_CLOSED);
        }

        protected override void Init()
        {
            // Base first, because InitReceiver creates the link on _session.
            base.Init();
            InitReceiver();
        }

        protected override async Task InitAsync()
        {
            await base.InitAsync();
            InitReceiver();
        }

        private void InitReceiver()
        {
            // Lock-free fast path; the check is repeated inside the lock because another thread
            // may have created a link meanwhile.
            if ((_receiver != null) && !_receiver.IsClosed)
            {
                return;
            }
            lock (_initReaderLocker)
            {
                var isReceiverExists = _receiver != null;
                if (isReceiverExists && !_receiver.IsClosed)
                {
                    return;
                }
                if (isReceiverExists)
                {
                    // Detaches the handler from the old closed link before the field points to the
                    // new one.
                    _receiver.Closed -= OnReceiverClosed;
                }
                _receiver = _session.CreateReceiver(_linkName, _queueName);
                _receiver.Closed += OnReceiverClosed;
                // The true flag has the library top the credit back up as deliveries are handled,
                // keeping up to 1000 available.
                _receiver.SetCredit(MESSAGE_CREDIT_COUNT_CREDIT, true);
                ObvezaLog.PrintArgs(LogMsgTypes.Info, "AmqpReader.InitReceiver",
                    LINKNAME_QUEUENAME, _linkName, _queueName, RECEIVER_INITIALIZED);
            }
        }

        /// <summary>
        /// A non-null error is logged as an exception before the usual close entry.
        /// </summary>
        private void OnReceiverClosed(IAmqpObject sender, global::Amqp.Framing.Error error)
        {
            if (error != null)
            {
                ObvezaLog.Print(LogMsgTypes.Exception, "AmqpReader.OnReceiverClosed", error.ToString());
            }
            ObvezaLog.PrintArgs(LogMsgTypes.Info, "AmqpReader.OnReceiverClosed",
                LINKNAME_QUEUENAME, _linkName, _queueName, RECEIVER_CLOSED);
        }
    }
}
