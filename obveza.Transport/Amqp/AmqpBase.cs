/*
 * Holds one AMQP connection and one session for the single queue named by the URI, and derived
 * readers and writers open them lazily. The constructor validates the URI and builds the broker
 * address. InitAsync then creates or recreates the connection and session under a one-slot
 * semaphore and subscribes logging handlers to their Closed events. Close and CloseAsync shut the
 * session before the connection. IsHostAvailableUnsafeAsync races InitAsync against a 15-second
 * timer, and IsHostAvailableAsync turns that outcome into a bool.
 */
using Amqp;
using Amqp.Framing;
using obveza.Crypto;
using obveza.Logs;
using obveza.Transport.Helpers;
using obveza.Transport.ResultTypes;
using System;
using System.Collections.Generic;
using System.Net.Sockets;

using System.Threading.Tasks;

namespace obveza.Transport.Amqp
{
    public abstract class AmqpBase
    {
        public const string AMQP_SCHEME = "amqp";
        public const string AMQP_SSL_SCHEME = "amqps";
        protected const string AMQP_FILENAME_PROPERTY_NAME = "CamelFileName";
        protected const string FILE_SEND = "File send. LinkName '{0}', QueueName '{1}', Filename '{2}', FileId '{3}'";

        protected const string LINKNAME_QUEUENAME = "LinkName '{0}', QueueName '{1}' {2}";

        public const int QUEUE_SEGMENT_NUMBER = 1;
        public const int AMQP_URI_SEGMENT_QUANTITY = 2;
        
        private const string CLOSED = "closed";
        private const string CREATED = "created";

        /// <summary>
        /// Value is in milliseconds: 15000 is the 15-second limit that IsHostAvailableUnsafeAsync
        /// gives InitAsync.
        /// </summary>
        protected const int CONNECTION_TIMEOUT = 15000;
        
        private const string CONNECTION_INITIALIZED = "connection initialized";

        private const string SESSION_INITIALIZED = "session initialized";

        private const string SESSION_CLOSED = "session closed";

        private const string CONNECTION_CLOSED = "connection closed";

        private static readonly HashSet<string> _validProtocolScheme = new() { AMQP_SCHEME, AMQP_SSL_SCHEME };

        /// <summary>
        /// This one-slot gate lets only one caller at a time create the connection or session, so
        /// concurrent InitAsync callers wait here instead of opening duplicates.
        /// </summary>
        private readonly System.Threading.SemaphoreSlim _initConnectionSemaphoreSlim = new System.Threading.SemaphoreSlim(1, 1);

        private readonly IConnectionFactory _connectionFactory;

        protected readonly string _queueName;

        protected readonly string _linkName;

        private readonly Address _amqpAddress;

        protected ISession _session;

        private IConnection _connection;

        protected AmqpBase(Uri uri,
            GetPropertyWrapper userNameGetter,
            GetPropertyWrapper passwordGetter,
            IConnectionFactory connectionFactory,
            string linkName)
        {
            if (!_validProtocolScheme.Contains(uri.Scheme.ToLowerInvariant()) || uri.Segments.Length != AMQP_URI_SEGMENT_QUANTITY)
            {
                throw new TransportException(String.Format(Properties.Resources.trnsWrongUriUsageException, uri));
            }

            _connectionFactory = connectionFactory;
            _linkName = linkName;
            // Segment 1 is the text after the leading slash, such as orders in the example above,
            // and it serves as the queue name in log lines.
            _queueName = uri.Segments[QUEUE_SEGMENT_NUMBER];
            // The broker address takes the URI host, port and scheme, the credentials from the two
            // getters and a fixed root path; the queue name is not part of it.
            _amqpAddress = new Address(uri.Host, uri.Port, userNameGetter.Get, passwordGetter.Get, path: "/", scheme: uri.Scheme);
            ObvezaLog.PrintArgs(LogMsgTypes.Info, "AmqpBase.InitReceiver", LINKNAME_QUEUENAME, _linkName, _queueName, CREATED);
        }

        public virtual void Close()
        {
            // The session goes down before the connection that owns it. Either may still be null
            // if InitAsync never ran or failed before creating it.
            _session?.Close();
            _connection?.Close();
            ObvezaLog.PrintArgs(LogMsgTypes.Info, "AmqpBase.Close", LINKNAME_QUEUENAME, _linkName, _queueName, CLOSED);
        }
        
        public virtual async Task CloseAsync()
        {
            if (_session != null)
            {
                await _session.CloseAsync();
            }

            if (_connection != null)
            {
                await _connection.CloseAsync();
            }
            ObvezaLog.PrintArgs(LogMsgTypes.Info, "AmqpBase.Close", LINKNAME_QUEUENAME, _linkName, _queueName, CLOSED);
        }

        protected virtual void Init()
        {
            // Blocking wrapper for callers without async; the calling thread waits until InitAsync
            // finishes or throws.
            InitAsync().GetAwaiter().GetResult();
        }
        
        protected virtual async Task InitAsync()
        {
            // This fast path skips the semaphore: when both objects exist and are open, there is
            // nothing to create.
            if (_connection is not null && !_connection.IsClosed && _session is not null && !_session.IsClosed)
            {
                return;
            }

            await _initConnectionSemaphoreSlim.WaitAsync().ConfigureAwait(false);

            try
            {
                // After the semaphore is taken, each object is rechecked on its own, so a caller
                // that waited while another finished initialization finds both open and creates
                // nothing.
                bool isConnectionObjectCreate = _connection == null;
                if (isConnectionObjectCreate || _connection.IsClosed)
                {
                    if(!isConnectionObjectCreate)
                    {
                        // The closed connection is about to be replaced, so its handler is
                        // detached first to leave no subscription on the dead object.
                        _connection.Closed -= OnConnectionClosed;
                    }
                    _connection = await _connectionFactory.CreateAsync(_amqpAddress);
                    _connection.Closed += OnConnectionClosed;
                    ObvezaLog.PrintArgs(LogMsgTypes.Info, "AmqpBase.Init", LINKNAME_QUEUENAME, _linkName, _queueName, CONNECTION_INITIALIZED);
                }

                bool isSessionObjectCreate = _session == null;
                if (isSessionObjectCreate || _session.IsClosed)
                {
                    if(!isSessionObjectCreate)
                    {
                        _session.Closed -= OnSessionClosed;
                    }
                    // The new session is created from the current connection, which the block
                    // above has either kept because it was not closed or has just replaced.
                    _session = _connection.CreateSession();
                    _session.Closed += OnSessionClosed;
                    ObvezaLog.PrintArgs(LogMsgTypes.Info, "AmqpBase.Init", LINKNAME_QUEUENAME, _linkName, _queueName, SESSION_INITIALIZED);
                }
            }
            catch
            {
                // On any failure the partly built objects are closed and the exception is
                // rethrown. The fields keep the closed objects, so the next InitAsync sees them as
                // closed and builds new ones.
                await CloseAsync();

                ObvezaLog.PrintArgs(LogMsgTypes.Info, "AmqpBase.Close", LINKNAME_QUEUENAME, _linkName, _queueName, CLOSED);
                throw;
            }
            finally
            {
                // Releasing in finally keeps a failed attempt from leaving the gate taken for
                // later callers.
                _initConnectionSemaphoreSlim.Release();
            }
        }

        /// <summary>
        /// When the peer sent an error, it is logged as an Error entry; the closure itself is
        /// always logged as Info.
        /// </summary>
        private void OnSessionClosed(IAmqpObject sender, Error error)
        {
            if (error != null)
            {
                ObvezaLog.Print(LogMsgTypes.Error, "AmqpBase.OnSessionClosed", error.ToString());
            }

            ObvezaLog.PrintArgs(LogMsgTypes.Info, "AmqpBase.OnSessionClosed", LINKNAME_QUEUENAME, _linkName, _queueName, SESSION_CLOSED);
        }

        private void OnConnectionClosed(IAmqpObject sender, Error error)
        {
            if (error != null)
            {
                ObvezaLog.Print(LogMsgTypes.Error, "AmqpBase.OnConnectionClosed", error.ToString());
            }

            ObvezaLog.PrintArgs(LogMsgTypes.Info, "AmqpBase.OnConnectionClosed", LINKNAME_QUEUENAME, _linkName, _queueName, CONNECTION_CLOSED);
        }

        public async Task<bool> IsHostAvailableAsync()
        {
            // Any exception from the check, including the timeout, maps to false.
            bool result;
            try
            {
                await IsHostAvailableUnsafeAsync().ConfigureAwait(continueOnCapturedContext: false);
                result = true;
            }
            catch
            {
                result = false;
            }

            return result;
        }

        public async Task IsHostAvailableUnsafeAsync()
        {
            // InitAsync runs on the thread pool so that the timer below can be raced against it.
            var connectionTask = Task.Run(async () =>
            {
                await InitAsync();
            });
            
            Task delayTask = Task.Delay(CONNECTION_TIMEOUT);

            await Task.WhenAny(connectionTask, delayTask).ConfigureAwait(continueOnCapturedContext: false);
            
            // A timeout is reported whenever the 15000 ms delay has finished by the time WhenAny
            // returns, even if InitAsync completed at about the same moment. A canceled init task
            // is treated the same way.
            if (delayTask.IsCompleted || connectionTask.IsCanceled)
            {
                throw new System.TimeoutException();
            }

            if (connectionTask.Exception != null)
            {
                // A faulted init task rethrows its first inner exception rather than the
                // AggregateException wrapper. A successful one falls through, and the method
                // completes normally.
                throw connectionTask.Exception.InnerException ?? connectionTask.Exception;
            }
        }
    }
}
