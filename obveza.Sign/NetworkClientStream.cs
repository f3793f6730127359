/*
 * Wraps a connected TcpClient's stream in a reader and writer so callers exchange whole blocks.
 * Every send writes a length and then the bytes, and every receive reads a length and then keeps
 * reading until that many bytes arrive or the stream ends. Strings are turned into bytes and go
 * through the same block path. The remote host is recorded once, when the object is built.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace obveza.Sign
{
    /// <summary>
    /// Framing: a 4-byte little-endian length from BinaryWriter, then the bytes. Strings travel as
    /// UTF-16LE.
    /// </summary>
    public class NetworkClientStream
    {
        public string RemoteAddress { get; private set; }

        private readonly BinaryWriter _writer;
        private readonly BinaryReader _reader;

        public NetworkClientStream(TcpClient client)
        {
            NetworkStream stream = client.GetStream();
            RemoteAddress = extractHost(client.Client.RemoteEndPoint.ToString());
            _reader = new BinaryReader(stream);
            _writer = new BinaryWriter(stream);
        }

        private string extractHost(string client_endpoint)
        {
            // An endpoint such as "host:4000" splits into two parts and gives "host"; a string
            // with more or fewer colons, such as an IPv6 endpoint, is returned whole.
            string[] end_point_splitted = client_endpoint.Split(':');
            if (end_point_splitted.Length != 2)
            {
                return client_endpoint;
            }
            else
            {
                return end_point_splitted[0];
            }
        }

        public void send(byte[] data)
        {
            _writer.Write(data.Length);
            _writer.Write(data, 0, data.Length);
        }

        public byte[] receive()
        {
            int length = _reader.ReadInt32();
            if (length < 0)
            {
                throw new InvalidDataException("Negative frame length.");
            }
            // Length 0 yields an empty array, so an empty string round-trips.
            if (length != 0)
            {
                return readFrame(length);
            }
            else
            {
                return new byte[0];
            }
        }

        private byte[] readFrame(int length)
        {
            using (MemoryStream buffer = new MemoryStream())
            {
                while (buffer.Length < length)
                {
                    // Reads at most 81920 bytes per call, so a length of 200000 is read as 81920,
                    // 81920 and 36160.
                    byte[] chunk = _reader.ReadBytes((int)Math.Min(length - buffer.Length, 81920));
                    if (chunk.Length == 0)
                    {
                        // An empty chunk means the stream has ended, so the buffer can come back
                        // shorter than the length.
                        break;
                    }
                    buffer.Write(chunk, 0, chunk.Length);
                }
                return buffer.ToArray();
            }
        }

        public void sendString(string text)
        {
            // "ok" encodes to 4 bytes, so its frame carries the length 4.
            byte[] data = Encoding.Unicode.GetBytes(text);

            send(data);
        }

        public string receiveString()
        {
            byte[] data = receive();

            return Encoding.Unicode.GetString(data);
        }
    }
}
