/*
 * Shared base for the MQ reader and writer. It turns a URI into connection parameters and runs
 * every queue operation under one lock, after asking the connector to make the connection. An
 * MqException closes and clears the connection before being rethrown. Derived constructors must
 * assign the connector and the input or output queue, because the base leaves them unset.
 */
using obveza.Logs;
using obveza.Mq;
using System.Collections.Generic;

namespace obveza.Transport.ClientMqInteraction.Transport
{
    public class MqTransport
    {
        protected delegate void ConnectionCall();
        protected IMqConnection Connection;

        protected MqParameters UriParameters;                               // параметры из URI
        protected AMqConnector Connector { get; set; }

        /// <summary>
        /// Guards Connection for both the calls and close. The C# lock is reentrant, so close can
        /// run inside callMethodWithConnection while this lock is held.
        /// </summary>
        protected readonly object ConnectionLock = new object();

        public MqConnectionParameters ConnectionParameters { get; protected set; } // параметры задаются снаружи
        public string UriSource { get { return ConnectionParameters.ConnectionName; } }

        protected MqTransport(string uri)
        {
            UriParameters = new MqParameters(uri);
            FillConnectionParameters();
        }

        /// <summary>
        /// Метод обеспечивает вызов в метод коннекции в рамках управления подключением.
        /// </summary>
        protected void callMethodWithConnection(ConnectionCall connection_call_method)
        {
            lock (ConnectionLock)
            {
                try
                {
                    // The connection is passed by ref, so the connector can create or replace the
                    // stored connection before the call uses it.
                    Connector.makeConnection(ConnectionParameters, ref Connection);

                    connection_call_method();
                }
                catch (MqException)
                {
                    close();
                    throw;
                }
            }
        }

        public void close()
        {
            lock (ConnectionLock)
            {
                if (Connection != null)
                {
                    IMqConnection conn = Connection;
                    // The field is cleared before disposal, so that calls made afterwards under
                    // the lock never see the disposed connection.
                    Connection = null;

                    conn.Dispose();
                }
            }
        }

        private void FillConnectionParameters()
        {
            // Host, channel, queue manager and queue must be non-empty; the port and the reply
            // values are copied without checks.
            if (string.IsNullOrEmpty(UriParameters.Host) || string.IsNullOrEmpty(UriParameters.Channel) || string.IsNullOrEmpty(UriParameters.QM) || string.IsNullOrEmpty(UriParameters.Queue))
            {
                throw new TransportException(Properties.Resources.trnsWrongWMQParamsException);
            }


            // Input and output queues start null and are filled in by the derived constructors.
            // The report type and the binding connection type are the same for every transport.
            ConnectionParameters = new MqConnectionParameters()
            {
                Host = UriParameters.Host,
                Port = UriParameters.Port,
                ChannelName = UriParameters.Channel,
                QueueManager = UriParameters.QM,
                ReplyQueueManager = UriParameters.QMReply,
                ReplyQueue = UriParameters.QueueReply,
                ReportType = MQ_REPORTING.REPORT_EXCEPTION,
                InputQueue = null,
                OutputQueue = null,
                ConnectionType = MqConnectionType.BINDING,
            };
        }
    }
}
