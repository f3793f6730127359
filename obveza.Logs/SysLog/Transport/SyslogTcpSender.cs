/*
 * Sends serialized syslog messages over a TCP stream with one of two framings: a decimal
 * byte-count prefix or a trailing byte. The connection is opened in the constructor unless
 * auto-connect is off. Reconnect tears the connection down and opens a new one, and Send requires
 * an open stream.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using obveza.Logs.Properties;
using obveza.Logs.SysLog.Serialization;

namespace obveza.Logs.SysLog.Transport
{
    internal class SyslogTcpSender : ISyslogMessageSender
    {
        #region Fields

        protected string _hostname;
        protected int _port;
        protected TcpClient _tcpClient;
        protected Stream _transportStream;

        #endregion Fields

        #region Constructors

        public SyslogTcpSender(
            string parHostname,
            int parPort,
            bool parShouldAutoConnect = true)
        {
            _hostname = parHostname;
            _port = parPort;

            if (parShouldAutoConnect)
                Connect();

            // The default framing is octet counting. The trailer 10 is the ASCII line feed that
            // ends each message under non-transparent framing.
            this.messageTransfer = MessageTransfer.OctetCounting;
            this.trailer = (byte)10;
        }

        #endregion Constructors

        #region Properties

        public virtual MessageTransfer messageTransfer { get; set; }

        public byte trailer { get; set; }
        #endregion Properties

        #region Methods

        /// <summary>
        /// On failure the message goes to the console, Disconnect releases any half-made client,
        /// and the original exception is rethrown with both fields left null.
        /// </summary>
        public void Connect()
        {
            try
            {
                _tcpClient = new TcpClient(_hostname, _port);
                _transportStream = _tcpClient.GetStream();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                Disconnect();
                throw;
            }
        }

        public virtual void Reconnect()
        {
            Disconnect();
            Connect();
        }

        /// <summary>
        /// Can be called repeatedly, since each resource is closed once and then nulled. The null
        /// stream is what lets Send detect the disconnected state.
        /// </summary>
        public void Disconnect()
        {
            if (_transportStream != null)
            {
                _transportStream.Close();
                _transportStream = null;
            }

            if (_tcpClient != null)
            {
                _tcpClient.Close();
                _tcpClient = null;
            }
        }

        public void Send(
            SyslogMessage parMessage,
            ISyslogMessageSerializer parSerializer)
        {
            this.Send(parMessage, parSerializer, true);
        }

        protected void Send(
            SyslogMessage parMessage,
            ISyslogMessageSerializer parSerializer,
            bool parFlush)
        {
            // Disconnect and a failed Connect both set this to null, so sending after a failed
            // reconnect throws IOException.
            if (_transportStream == null)
            {
                throw new IOException(Resources.obvezaLogTransportThreadRequiredException);
            }
            using (var messageStream = new MemoryStream())
            {
                var serialized = parSerializer.Serialize(parMessage);

                if (this.messageTransfer.Equals(MessageTransfer.OctetCounting))
                {
                    // Octet counting prefixes the decimal byte length and a space. Example: a
                    // 57-byte message is written as "57 " followed by the 57 bytes.
                    byte[] length = Encoding.ASCII.GetBytes(serialized.Length.ToString());
                    messageStream.Write(length, 0, length.Length);
                    messageStream.WriteByte((byte)' ');
                }

                messageStream.Write(serialized, 0, serialized.Length);
                if (this.messageTransfer.Equals(MessageTransfer.NonTransparentFraming))
                {
                    messageStream.WriteByte(this.trailer);
                }
                // GetBuffer exposes the internal array, which can be larger than the content, so
                // only Length bytes are written. Prefix, body and trailer go out in one write.
                _transportStream.Write(
                    messageStream.GetBuffer(),
                    0,
                    (int)messageStream.Length);
            }

            // Flush is skipped for a NetworkStream. Other stream types are flushed only when
            // parFlush is set.
            if (parFlush && !(_transportStream is NetworkStream))
            {
                _transportStream.Flush();
            }
        }

        public void Send(
            System.Collections.Generic.IEnumerable<SyslogMessage> parMessages,
            ISyslogMessageSerializer parSerializer)
        {
            // Messages are written without a flush, and the stream is flushed once after the
            // batch. A failure partway through leaves the earlier messages already written.
            foreach (var message in parMessages)
            {
                this.Send(message, parSerializer, false);
            }

            if (!(_transportStream is NetworkStream))
            {
                _transportStream.Flush();
            }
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
                Disconnect();
            }
        }
        #endregion Methods
    }
}
