/*
 * Sends each serialized syslog message as one UDP datagram to the host and port given at
 * construction. The UdpClient's default remote endpoint is set when it is created. Reconnect
 * closes that client and builds a new one for the same endpoint.
 */
using System;
using System.Net.Sockets;
using obveza.Logs.Properties;
using obveza.Logs.SysLog.Serialization;

namespace obveza.Logs.SysLog.Transport
{
    class SyslogUdpSender:ISyslogMessageSender
    {
        #region Fields

        private UdpClient _udpClient;

        private readonly string _host;

        private readonly int _portNumber;

        #endregion Fields

        #region Constructors

        public SyslogUdpSender(string parHost, int parPort)
        {
            _host = parHost;
            _portNumber = parPort;
            _udpClient = new UdpClient(parHost, parPort);
        }

        #endregion Constructors

        #region Methods

        public void Reconnect()
        {
            _udpClient.Close();
            _udpClient = new UdpClient(_host, _portNumber);
        }

        /// <summary>
        /// There is no batching: each message is a separate datagram, and an exception stops the
        /// remaining ones.
        /// </summary>
        public void Send(System.Collections.Generic.IEnumerable<SyslogMessage> parMessages,
                         ISyslogMessageSerializer parSerializer)
        {
            foreach (SyslogMessage message in parMessages)
            {
                Send(message, parSerializer);
            }
        }

        public void Send(SyslogMessage parMessage, ISyslogMessageSerializer parSerializer)
        {
            // The socket is checked first, so a null socket gives a SyslogException before
            // serialization.
            if (_udpClient.Client == null)
                throw new SyslogException(Resources.sysLogMessSendNoConnection);
            
            var serialized = parSerializer.Serialize(parMessage);
            _udpClient.Send(serialized, serialized.Length);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _udpClient.Close();
            }
        }

        #endregion Methods
    }
}
