/*
 * Runs signing, checking, encoding, decoding, hashing and certificate lookup on a remote crypto
 * server over one TCP connection. Every call goes through tryOperation, which holds a lock, opens
 * the socket if needed and retries the exchange. Each exchange has the same shape. The server
 * sends a prompt string ("command", "data", "oid", "sign"), and the client answers with a command
 * or a payload. The server then replies "ok" plus the result, or "error" plus a message.
 * Certificates arrive as a fixed sequence of strings read by readCertificate.
 */
using obveza.Vcpia2;
using System;
using System.IO;
using System.Net.Sockets;

namespace obveza.Sign
{
    public class CryptoServerProxy : ASignProxy, IHashProxy
    {
        public override int HashLength => 32;

        private readonly string _cryptoServerAddress;
        private readonly int _cryptoServerPortNumber;
        /// <summary>
        /// Replaced by open when it is null or not connected, and set to null by close. The initial
        /// unconnected client is only a placeholder until the first open.
        /// </summary>
        private TcpClient Connection = new TcpClient();
        /// <summary>
        /// _connectionLock guards swapping and closing Connection. _socketLock is held by
        /// tryOperation for a whole request/response exchange.
        /// </summary>
        private readonly object _connectionLock = new object();
        private readonly object _socketLock = new object();

        public CryptoServerProxy()
        {
            _cryptoServerAddress = Environment.GetEnvironmentVariable("CRYPTO_SERVER_ADDRESS");
            _cryptoServerPortNumber = 0;

            // TryParse leaves the port at 0 when the variable is missing or not a number. The
            // failure then shows up later, when open tries to connect.
            int.TryParse(Environment.GetEnvironmentVariable("CRYPTO_SERVER_PORT"), out _cryptoServerPortNumber);
        }

        public CryptoServerProxy(string host, int port)
        {
            _cryptoServerAddress = host;
            _cryptoServerPortNumber = port;
        }
        
        public override void Init(bool pkcs7)
        {
            open();

            tryOperation(() =>
            {
                // A new stream wrapper is made on each attempt, because a retry may run on a
                // different Connection object.
                NetworkClientStream stream = new NetworkClientStream(Connection);

                // Waits for the server's "command" prompt before sending the command name. An
                // unexpected string throws SignatureProxyException, which makes tryOperation
                // retry.
                getControlString(stream, "command");
                stream.sendString("certificate");

                string result = stream.receiveString();
                if (result != "ok")
                {
                    processNonSuccessfullResult(stream, result);
                }

                // _inited becomes true only after the whole certificate has been read. A failed
                // exchange therefore leaves it unchanged.
                userCertInfo = new CertInfo(readCertificate(stream));
                _inited = true;
            });

        }

        public override void Init(string profile, bool pkcs7)
        {
            open();
            // No exchange with the server takes place here. _inited only reports whether the
            // socket connected, and userCertInfo is not loaded.
            _inited = Connection != null && Connection.Connected;
        }

        /// <summary>
        /// The key and its PIN are held by the server, so there is no PIN to ask for here.
        /// </summary>
        public override void InitWithPin(bool pkcs7)
        {
            Init(pkcs7);
        }

        public void open()
        {
            lock (_connectionLock)
            {
                // A new client is created only when there is none or the old one has dropped. A
                // live connection is reused across calls.
                if (Connection == null || !Connection.Connected)
                {
                    Connection = new TcpClient();
                    Connection.Connect(_cryptoServerAddress, _cryptoServerPortNumber);

                    // The timeouts are set after Connect, so they limit sends and receives of 1000
                    // ms each, not the connect itself.
                    Connection.SendTimeout = 1000;
                    Connection.ReceiveTimeout = 1000;
                }
            }
        }

        public void close()
        {
            lock (_connectionLock)
            {
                if (Connection != null)
                {
                    Connection.Close();
                }
                // Setting it to null makes the next open build a new TcpClient instead of reusing
                // the closed one.
                Connection = null;
            }
        }

        /// <summary>
        /// Reads the certificate in this fixed order: "certificate_start" marker, subject, usage
        /// count then that many usage OIDs, private key end time in ticks, certificate end time in
        /// ticks, policy count then that many policy OIDs, key identifier, serial number,
        /// organization name, and the "certificate_end" marker. Any bad count, tick value or marker
        /// throws. NotBefore is not part of this stream.
        /// </summary>
        private Certificate readCertificate(NetworkClientStream stream)
        {
            getControlString(stream, "certificate_start");

            Certificate c = new Certificate();
            c.Subject = stream.receiveString();

            c.ExtendedKeyUsage = new ExtendedKeyUsageCollection();
            int count = 0;
            string str_count = stream.receiveString();
            if (!int.TryParse(str_count, out count))
            {
                throw new SignatureProxyException("Ошибка обмена с CryptoServerProxy. Ожидалось количество KeyUsage, получено '" + str_count + "'");
            }
            for (int i = 0; i < count; i++)
                c.ExtendedKeyUsage.Add(new ExtendedKeyUsage(stream.receiveString()));

            // Tick values are DateTime ticks (100 ns units). For example, "0" gives
            // DateTime.MinValue.
            long ticks = 0;
            str_count = stream.receiveString();
            if (!long.TryParse(str_count, out ticks))
            {
                throw new SignatureProxyException("Ошибка обмена с CryptoServerProxy. Ожидалось количество тиков, получено '" + str_count + "'");
            }
            c.NotAfterPrivate = new DateTime(ticks);
            str_count = stream.receiveString();
            if (!long.TryParse(str_count, out ticks))
            {
                throw new SignatureProxyException("Ошибка обмена с CryptoServerProxy. Ожидалось количество тиков, получено '" + str_count + "'");
            }
            c.NotAfter = new DateTime(ticks);

            int policies = 0;
            string str_policies = stream.receiveString();
            if (!int.TryParse(str_policies, out policies))
            {
                throw new SignatureProxyException("Ошибка обмена с CryptoServerProxy. Ожидалось количество Policy, получено '" + str_policies + "'");
            }
            for (int i = 0; i < policies; i++)
            {
                Policy p = new Policy();
                p.Oid = stream.receiveString();
                c.Policies.Add(p);
            }

            c.KeyIdentifier = stream.receiveString();
            c.SerialNumber = stream.receiveString();

            c.SubjectAlternativeName = new AlternativeName();
            c.SubjectAlternativeName.OrganizationName = stream.receiveString();

            // The closing marker confirms the stream is still in step after all the
            // variable-length lists.
            getControlString(stream, "certificate_end");

            return c;
        }

        public override void Done()
        {
            // Skips the exchange when there is no live socket, so calling Done without a
            // connection does nothing.
            if (Connection != null && Connection.Connected)
            {

                tryOperation(() =>
                {
                    NetworkClientStream stream = new NetworkClientStream(Connection);

                    getControlString(stream, "command");
                    stream.sendString("close");
                    // The socket is closed inside the locked action after sending "close".
                    // Connection is not set to null here, so a later open sees it as not connected
                    // and reconnects.
                    Connection.Close();

                });
            }
        }

        public override int findCert(string oid)
        {
            // Captured by the lambda. It is written only after the server's count parses, so a
            // failure before that leaves 0, but the exception still propagates.
            int count = 0;

            tryOperation(() =>
            {
                NetworkClientStream stream = new NetworkClientStream(Connection);

                getControlString(stream, "command");
                stream.sendString("find_cert");
                getControlString(stream, "oid");
                stream.sendString(oid);

                string result = stream.receiveString();
                if (result != "ok")
                {
                    processNonSuccessfullResult(stream, result);
                }

                string data = stream.receiveString();
                if (!int.TryParse(data, out count))
                {
                    throw new SignatureProxyException("Ошибка обмена с CryptoServerProxy. Ожидалось количество Oid, получено '" + data + "'");
                }
            });

            return count;
        }

        public override void Sign(byte[] data, out byte[] sign)
        {
            sign = null;
            // A local is needed because a lambda cannot capture an out parameter. The result is
            // copied into sign after tryOperation succeeds.
            byte[] signData=null;

            tryOperation(() =>
            {
                NetworkClientStream stream = new NetworkClientStream(Connection);

                getControlString(stream, "command");
                stream.sendString("sign");
                getControlString(stream, "data");
                stream.send(data);

                string result = stream.receiveString();
                if (result != "ok")
                {
                    processNonSuccessfullResult(stream, result);
                }

                signData = stream.receive();
            });

            sign = signData;
        }

        public override void Sign(string data_filename, string sign_filename)
        {

            // Loads the whole file into memory and writes the signature to a second file.
            byte[] sign_result;
            Sign(File.ReadAllBytes(data_filename), out sign_result);
            File.WriteAllBytes(sign_filename, sign_result);
        }

        /// <summary>
        /// Sends the signature first and the data second, each after its own prompt. On "ok", the
        /// server returns the signer's certificate, which becomes info.
        /// </summary>
        public override void Check(byte[] data, byte[] sign, out CertInfo info)
        {
            info = null;
            // Same reason as in Sign: the lambda fills this local, and it is copied to the out
            // parameter afterwards.
            CertInfo infoBlock = null;
            tryOperation(() =>
            {
                NetworkClientStream stream = new NetworkClientStream(Connection);

                getControlString(stream, "command");
                stream.sendString("check");
                getControlString(stream, "sign");
                stream.send(sign);
                getControlString(stream, "data");
                stream.send(data);

                string result = stream.receiveString();
                if (result != "ok")
                {
                    processNonSuccessfullResult(stream, result);
                }

                infoBlock = new CertInfo(readCertificate(stream));
            });

            info = infoBlock;
        }

        public override void Check(string data_filename, string sign_filename, out CertInfo info)
        {
            Check(File.ReadAllBytes(data_filename), File.ReadAllBytes(sign_filename), out info);
        }

        public override byte[] Encode(byte[] data)
        {
            // Uses the Oid value inherited from ASignProxy.
            return Encode(data, Oid);
        }

        public override byte[] Encode(byte[] data, string oid)
        {
            byte[] resultData = null;
            tryOperation(() =>
            {
                NetworkClientStream stream = new NetworkClientStream(Connection);

                getControlString(stream, "command");
                stream.sendString("encode");
                getControlString(stream, "data");
                stream.send(data);
                // The OID goes after the data, in answer to a separate "oid" prompt.
                getControlString(stream, "oid");
                stream.sendString(oid);

                string result = stream.receiveString();
                if (result != "ok")
                {
                    processNonSuccessfullResult(stream, result);
                }

                resultData = stream.receive();
            });

            return resultData;
        }

        public override void Encode(string data_filename, string encoded_filename)
        {
            Encode(data_filename, encoded_filename, Oid);
        }

        public override void Encode(string data_filename, string encoded_filename, string oid)
        {
            File.WriteAllBytes(encoded_filename, Encode(File.ReadAllBytes(data_filename), oid));
        }

        public override byte[] Decode(byte[] data)
        {
            byte[] resultData = null;
            tryOperation(() =>
            {
                NetworkClientStream stream = new NetworkClientStream(Connection);

                getControlString(stream, "command");
                stream.sendString("decode");
                getControlString(stream, "data");
                stream.send(data);

                string result = stream.receiveString();
                if (result != "ok")
                {
                    processNonSuccessfullResult(stream, result);
                }

                resultData = stream.receive();
            });

            return resultData;
        }

        public override void Decode(string encoded_filename, string data_filename)
        {
            File.WriteAllBytes(data_filename, Decode(File.ReadAllBytes(encoded_filename)));
        }

        /// <summary>
        /// Always throws. If the reply is "error", the next string is the server's message and
        /// becomes the exception text. Any other reply fails the protocol check instead.
        /// </summary>
        private void processNonSuccessfullResult(NetworkClientStream stream, string result)
        {
            checkReceivedString(result, "error");
            throw new SignatureProxyException(stream.receiveString());
        }

        private void getControlString(NetworkClientStream stream, string control_string)
        {
            checkReceivedString(stream.receiveString(), control_string);
        }

        /// <summary>
        /// Strings are compared exactly, with case and whitespace significant.
        /// </summary>
        private void checkReceivedString(string received_string, string control_string)
        {
            if (received_string != control_string)
            {
                throw new SignatureProxyException("Ошибка обмена с CryptoServerProxy. Ожидалась строка '" + control_string + "', получено '" + received_string + "'");
            }
        }

        /// <summary>
        /// Opens the connection and marks the proxy initialized when needed, so hashing works even
        /// if Init was never called.
        /// </summary>
        public byte[] HashMem(byte[] data)
        {
            open();
            if (!_inited)
            {
                _inited = Connection != null && Connection.Connected;
            }
            byte[] resultData = null;
            tryOperation(() =>
            {
                NetworkClientStream stream = new NetworkClientStream(Connection);

                getControlString(stream, "command");
                stream.sendString("hash");
                getControlString(stream, "data");
                stream.send(data);

                string result = stream.receiveString();
                if (result != "ok")
                {
                    processNonSuccessfullResult(stream, result);
                }

                resultData = stream.receive();
            });

            return resultData;
        }

        public byte[] HashFile(string filename)
        {
            return HashMem(File.ReadAllBytes(filename));
        }

        /// <summary>
        /// Asks BinaryReader for Length bytes starting at the stream's current position. ReadBytes
        /// returns fewer bytes if the stream ends first.
        /// </summary>
        public byte[] HashStream(Stream hashed_stream)
        {
            BinaryReader reader = new BinaryReader(hashed_stream);

            return HashMem(reader.ReadBytes((int)hashed_stream.Length));
        }

        /// <summary>
        /// Holds _socketLock so exchanges on the shared socket never interleave. The action runs up
        /// to 3 times: the first two failures are swallowed and the third is rethrown. Each retry
        /// restarts on a new connection from the "command" prompt.
        /// </summary>
        private void tryOperation(Action action)
        {
            lock (_socketLock)
            {
                for (int trying_count = 0; trying_count < 3; trying_count++)
                {
                    try
                    {
                        // On a retry, open reconnects, because the previous failure closed and
                        // cleared Connection.
                        open();
                        action();
                        return;
                    }
                    catch (Exception)
                    {
                        // Dropping the socket discards any half-read reply, so the next attempt
                        // does not start in the middle of an old exchange.
                        close();
                        if (trying_count + 1 == 3)
                        {
                            throw;
                        }
                    }
                }
            }
        }
    }
}
