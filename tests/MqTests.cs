/*
 * Exercises MqConnection against a file-based stub queue manager. MQIC_ROOT points at a temporary
 * root: a client queue manager is a folder under "host(port)", each queue is a folder of message
 * files, and a BINDING queue manager sits directly under the root. The constructor creates QM1
 * with SVK.IN and SVK.OUT before any connection, and Dispose deletes the whole root. Parameters
 * gives a client connection whose input and output are both SVK.IN, so a put can be read back on
 * the same connection. Failures are checked through ReasonOf, which returns the reason code of the
 * thrown MqException.
 */
using System;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using obveza.Mq;
using obveza.MqTransport;
using Xunit;

namespace beltatra.Tests
{
    // MqConnection over stubs/mqic: queue managers are folders under $MQIC_ROOT/<host(port)>/.
    public class MqTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own empty root.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "mqtests-" + Guid.NewGuid().ToString("N"));
        private readonly string queue;

        public MqTests()
        {
            // The folder name must match Host and Port in Parameters; with port 1415 no folder
            // matches and the connection fails with MQRC_HOST_NOT_AVAILABLE.
            queue = Path.Combine(root, "127.0.0.1(1414)", "QM1", "SVK.IN");
            Directory.CreateDirectory(queue);
            Directory.CreateDirectory(Path.Combine(root, "127.0.0.1(1414)", "QM1", "SVK.OUT"));
            // The variable is process-wide, so it is set here before any MqConnection in the test
            // is created.
            Environment.SetEnvironmentVariable("MQIC_ROOT", root);
        }

        public void Dispose()
        {
            Directory.Delete(root, true);
        }

        /// <summary>
        /// The put test expects these report options to be stored as MQRO_EXCEPTION | MQRO_COA.
        /// </summary>
        private static MqConnectionParameters Parameters(string input = "SVK.IN", string output = "SVK.IN") =>
            new MqConnectionParameters
            {
                Host = "127.0.0.1", Port = 1414, ChannelName = "SVC.CHANNEL", QueueManager = "QM1",
                InputQueue = input, OutputQueue = output, ReplyQueue = "SVK.REPLY", ReplyQueueManager = "QM2",
                ReportType = MQ_REPORTING.REPORT_EXCEPTION | MqConstants.MQRO_COA,
                ConnectionType = MqConnectionType.ClientConnection
            };

        /// <summary>
        /// EnableAuthentication takes SecureString values, so plain test strings are copied in
        /// character by character.
        /// </summary>
        private static SecureString Secure(string text)
        {
            var s = new SecureString();
            foreach (var c in text) s.AppendChar(c);
            return s;
        }

        /// <summary>
        /// Assert.Throws needs exactly MqException, not a subclass; Result carries the reason code
        /// compared with MqConstants.
        /// </summary>
        private static int ReasonOf(Action call) => Assert.Throws<MqException>(call).Result.ReasonCode;

        [Fact]
        public void PutMessageIsReadBackWithItsIdAndReplyQueue()
        {
            var data = Encoding.UTF8.GetBytes("<ED101>платёж</ED101>");
            using (var connection = new MqConnection(Parameters()))
            {
                connection.check();
                var id = connection.putMessage("OLDESID", data);

                var header = connection.getMessages().Single();
                Assert.Equal(id, header.getIdString());
                // 48 characters is the hex form of a 24-byte message id.
                Assert.Equal(48, id.Length);
                Assert.Equal("OLDESID", header.Format.Trim());
                var message = connection.getMessage(header);
                Assert.Equal(data, message.Data);

                // The queue manager keeps the MQMD as put: report options and the reply queue with its manager.
                var stored = File.ReadAllBytes(Directory.GetFiles(queue).Single());
                // The stored file begins with the MQMD: the report field is an Int32 at offset 8,
                // and ReplyToQ and ReplyToQMgr are 48-byte blank-padded fields at offsets 100 and
                // 148.
                Assert.Equal(MqConstants.MQRO_EXCEPTION | MqConstants.MQRO_COA, BitConverter.ToInt32(stored, 8));
                Assert.Equal("SVK.REPLY", Encoding.ASCII.GetString(stored, 100, 48).Trim());
                Assert.Equal("QM2", Encoding.ASCII.GetString(stored, 148, 48).Trim());

                connection.deleteMessage(header);
                // Once the only message is deleted, getFirstMessage returns null rather than
                // throwing.
                Assert.Null(connection.getFirstMessage());
            }
        }

        [Fact]
        public void BrowsingLeavesMessagesInOrderUntilDeleted()
        {
            using (var connection = new MqConnection(Parameters()))
            {
                var first = connection.putMessage("MQSTR", new byte[] { 1 });
                var second = connection.putMessage("MQSTR", new byte[] { 2, 2 });

                // getMessages only browses: two calls both return the two messages in put order.
                Assert.Equal(new[] { first, second }, connection.getMessages().Select(h => h.getIdString()));
                Assert.Equal(new[] { 1, 2 }, connection.getMessages().Select(h => h.DataLength));
                // getFirstMessage also leaves the message in place, so two calls give the same id.
                Assert.Equal(first, MqMessage.GetIdHexString(connection.getFirstMessage().Id));
                Assert.Equal(first, MqMessage.GetIdHexString(connection.getFirstMessage().Id));

                // Delete picks its message by id, not the head of the queue.
                connection.deleteMessage(connection.getMessages()[1]);
                Assert.Equal(new[] { first }, connection.getMessages().Select(h => h.getIdString()));
                Assert.Equal(new byte[] { 1 }, connection.getFirstMessage().Data);
            }
        }

        [Fact]
        public void EmptyQueueGivesNoMessageAndReason2033ForAGoneMessage()
        {
            using (var connection = new MqConnection(Parameters()))
            {
                // An empty queue gives an empty list and null, not an exception; only a header
                // whose message is gone gives MQRC_NO_MSG_AVAILABLE (2033), for get and delete
                // alike.
                Assert.Empty(connection.getMessages());
                Assert.Null(connection.getFirstMessage());

                connection.putMessage("MQSTR", new byte[] { 7 });
                var header = connection.getMessages().Single();
                connection.deleteMessage(header);
                Assert.Equal(MqConstants.MQRC_NO_MSG_AVAILABLE, ReasonOf(() => connection.getMessage(header)));
                Assert.Equal(MqConstants.MQRC_NO_MSG_AVAILABLE, ReasonOf(() => connection.deleteMessage(header)));
            }
        }

        [Fact]
        public void LongMessageGrowsTheBufferButAShortHeaderGives2080()
        {
            // Bytes cycle through 0 to 255, so a truncated or shifted buffer would not match.
            var data = Enumerable.Range(0, 10000).Select(i => (byte)i).ToArray();
            using (var connection = new MqConnection(Parameters()))
            {
                connection.putMessage("MQSTR", data);
                Assert.Equal(data, connection.getFirstMessage().Data);
                var header = connection.getMessages().Single();
                Assert.Equal(data.Length, header.DataLength);

                // A header claiming 100 bytes for the same id gives a buffer too small, hence
                // MQRC_TRUNCATED_MSG_FAILED; the real header then still reads all 10000 bytes, so
                // the failed get leaves the message on the queue.
                var shortHeader = new MqMessageHeader(header.MessageId, header.Format, 100);
                Assert.Equal(MqConstants.MQRC_TRUNCATED_MSG_FAILED, ReasonOf(() => connection.getMessage(shortHeader)));
                Assert.Equal(data, connection.getMessage(header).Data);
            }
        }

        [Fact]
        public void RfhHeaderIsCutFromTheData()
        {
            // "RFH " plus a StrucLength of 36 in bytes 8 to 11 makes the whole 36-byte buffer the
            // header, so getFirstMessage returns only {5, 6}.
            var rfh = new byte[36];
            Encoding.ASCII.GetBytes("RFH ").CopyTo(rfh, 0);
            rfh[11] = 36;   // StrucLength, read big-endian
            using (var connection = new MqConnection(Parameters()))
            {
                connection.putMessage("MQHRF2", rfh.Concat(new byte[] { 5, 6 }).ToArray());
                Assert.Equal(new byte[] { 5, 6 }, connection.getFirstMessage().Data);
            }
        }

        [Fact]
        public void CredentialsPassThroughToTheQueueManager()
        {
            // Once this file exists, a connection without credentials and one with a wrong
            // password both get MQRC_NOT_AUTHORIZED.
            File.WriteAllText(Path.Combine(root, "127.0.0.1(1414)", "QM1", "users"), "svkuser s3cret\n");
            var parameters = Parameters();
            Assert.Equal(MqConstants.MQRC_NOT_AUTHORIZED, ReasonOf(() => new MqConnection(parameters)));

            // A second EnableAuthentication call on the same parameters replaces the pair given
            // before.
            parameters.EnableAuthentication(Secure("svkuser"), Secure("wrong"));
            Assert.Equal(MqConstants.MQRC_NOT_AUTHORIZED, ReasonOf(() => new MqConnection(parameters)));

            parameters.EnableAuthentication(Secure("svkuser"), Secure("s3cret"));
            using (var connection = new MqConnection(parameters))
                Assert.Empty(connection.getMessages());
        }

        // The reason codes MqConnectionChecker explains and SvkMqTransport switches hosts on.
        [Fact]
        public void ConnectionErrorsCarryTheirReasonCodes()
        {
            var parameters = Parameters();
            parameters.Port = 1415;
            Assert.Equal(MqConstants.MQRC_HOST_NOT_AVAILABLE, ReasonOf(() => new MqConnection(parameters)));
            parameters = Parameters();
            // QM9 has no folder under the host folder.
            parameters.QueueManager = "QM9";
            Assert.Equal(MqConstants.MQRC_Q_MGR_NAME_ERROR, ReasonOf(() => new MqConnection(parameters)));
            // The input SVK.IN exists but the output queue does not, so opening the output fails
            // with MQRC_UNKNOWN_OBJECT_NAME.
            Assert.Equal(MqConstants.MQRC_UNKNOWN_OBJECT_NAME, ReasonOf(() => new MqConnection(Parameters(output: "NO.SUCH.Q"))));
        }

        [Fact]
        public void ClosedConnectionIsReportedAndFailsItsCheck()
        {
            var connection = new MqConnection(Parameters());
            Assert.True(connection.Connected);
            // After close, Connected is false and check throws with a Result set; Dispose is still
            // called afterwards.
            connection.close();
            Assert.False(connection.Connected);
            Assert.NotNull(Assert.Throws<MqException>(() => connection.check()).Result);
            connection.Dispose();
        }

        // A writer opens only its output queue, a reader only its input queue.
        [Fact]
        public void ReaderAndWriterUseTheirOwnQueues()
        {
            // A null queue name leaves that side unopened: the writer cannot get and the reader
            // cannot put.
            using (var writer = new MqConnection(Parameters(input: null, output: "SVK.OUT")))
            using (var reader = new MqConnection(Parameters(input: "SVK.OUT", output: null)))
            {
                writer.putMessage("MQSTR", new byte[] { 9 });
                Assert.Throws<MqException>(() => writer.getFirstMessage());
                Assert.Throws<MqException>(() => reader.putMessage("MQSTR", new byte[] { 9 }));
                Assert.Equal(new byte[] { 9 }, reader.getFirstMessage().Data);
            }
        }

        // BINDING: the queue manager on this machine, without a client channel or host.
        [Fact]
        public void BindingConnectsToTheLocalQueueManager()
        {
            // A BINDING queue manager is a folder directly under the root, with no host(port)
            // level.
            Directory.CreateDirectory(Path.Combine(root, "QML", "LOCAL.Q"));
            var parameters = Parameters(input: "LOCAL.Q", output: "LOCAL.Q");
            parameters.QueueManager = "QML";
            parameters.ConnectionType = MqConnectionType.BINDING;
            // A host with no folder shows that BINDING does not use host or port.
            parameters.Host = "unknown.host";
            using (var connection = new MqConnection(parameters))
            {
                connection.putMessage("MQSTR", new byte[] { 3 });
                Assert.Equal(new byte[] { 3 }, connection.getFirstMessage().Data);
            }
        }
    }
}
