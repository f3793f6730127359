/*
 * Wraps a TcpClient as an authentication client. The constructor only stores the host, port and
 * timeout, Connect opens the socket and returns its network stream for reading and writing, and
 * Close releases it.
 */
using System.IO;
using System.Net.Sockets;

namespace obveza.Transport.NetAuthentication
{
    internal class TcpAuthenticationClient : IAuthenticationClient
    {
        private readonly TcpClient _client;
        public int Available => _client.Available;
        public string Host { get; }
        public int PortNumber { get; }
        public int Timeout { get; }

        public TcpAuthenticationClient(string host, int port, int timeout)
        {
            _client = new TcpClient();
            Host = host;
            PortNumber = port;
            Timeout = timeout;
        }

        public Stream Connect()
        {
            _client.Connect(Host, PortNumber);
            // The timeouts are set after connecting, so they limit reads and writes in
            // milliseconds, not the connect attempt.
            _client.SendTimeout = Timeout;
            _client.ReceiveTimeout = Timeout;
            return _client.GetStream();
        }

        public void Close()
        {
            _client.Close();
        }
    }
}
