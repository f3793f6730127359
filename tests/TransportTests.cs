using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Mono.Unix;
using obveza.Crypto;
using obveza.Mq;
using obveza.Transport;
using obveza.Transport.Amqp;
using obveza.Transport.ClientMqInteraction;
using obveza.Transport.FileInteraction;
using obveza.Transport.Http;
using obveza.Transport.SvkMqInteraction.Transport;
using Xunit;

namespace beltatra.Tests
{
    // The transports of 022 as 027's MessageSourceCreator and the gates join them: folders, client
    // MQ and SVK over MQ (stubs/mqic), SVK over HTTP (stubs/svkhttp), AMQP 1.0 (rabbitmq on
    // 127.0.0.1:5672, started by .ci/run), mail (aiosmtpd); and the two screens of 001's config pages.
    public class TransportTests : IDisposable
    {
        /// <summary>
        /// Two levels above the output folder is taken as the repository root, where stubs/ lives.
        /// </summary>
        private static readonly string Repo = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", ".."));
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own root and its own
        /// MQ tree.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "transporttests-" + Guid.NewGuid().ToString("N"));
        private Process server;

        public TransportTests()
        {
            Directory.CreateDirectory(root);
            // The MQ stub keeps its queues under MQIC_ROOT. The variable is process-wide, but
            // xUnit runs the tests of one class one after another, so each test's value holds for
            // its whole run.
            Environment.SetEnvironmentVariable("MQIC_ROOT", Path.Combine(root, "mq"));
        }

        public void Dispose()
        {
            // Only one server process is tracked per test; it is killed before its folder is
            // deleted.
            if (server != null && !server.HasExited)
                server.Kill();
            Directory.Delete(root, true);
        }

        private static byte[] Bytes(string text) => Encoding.UTF8.GetBytes(text);

        /// <summary>
        /// A queue exists as a folder below $MQIC_ROOT, and creating the folder is what makes the
        /// queue available.
        /// </summary>
        private string Queue(params string[] path)
        {
            var dir = Path.Combine(new[] { root, "mq" }.Concat(path).ToArray());
            Directory.CreateDirectory(dir);
            return dir;
        }

        private static GateParameters Gate(SvkConfig svk = null, NotificationConfig ntf = null) =>
            new GateParameters(svk ?? new SvkConfig { Attempt = 1 }, ntf ?? new NotificationConfig(), "SVK");

        /// <summary>
        /// Port 0 lets the system pick a free port, and stopping the listener frees it again. Tests
        /// also use the result as an address with nothing listening.
        /// </summary>
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Connecting succeeds only once a server accepts, which is how startup is awaited.
        /// </summary>
        private static bool Listening(int port)
        {
            try
            {
                using (new TcpClient("127.0.0.1", port))
                    return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        // stubs/svkhttp on a free port; returns the port.
        private int StartSvkHttp(string user = "svkuser", string password = "svkpass")
        {
            // The stub starts with the same credentials as HttpConfig's defaults.
            server = Process.Start(new ProcessStartInfo("python3",
                $"{Path.Combine(Repo, "stubs", "svkhttp", "svkhttp.py")} --port 0 --user {user} --password {password}")
                { UseShellExecute = false, RedirectStandardOutput = true });
            // The port is the second space-separated word of the stub's first output line. Reading
            // that line also waits until the stub is up.
            return int.Parse(server.StandardOutput.ReadLine().Split(' ')[1]);
        }

        private static SvkConfig HttpConfig(string user = "svkuser", string password = "svkpass")
        {
            var svk = new SvkConfig { Attempt = 1, TimeOut = 10, UseAppAuth = true };
            svk.DecryptedAppUser = user;
            svk.DecryptedAppPassword = password;
            return svk;
        }

        [Fact]
        public void FolderSenderAndReceiverPassAFile()
        {
            Directory.CreateDirectory(Path.Combine(root, "out"));
            // Sender and receiver take the folder as a file URI string.
            var sender = new FileSender(new Uri(Path.Combine(root, "out")).ToString());
            Assert.True(sender.Put("ed101.xml", Bytes("<ED101/>")).Processed);
            // An existing name is kept: the second file gets the next free name.
            var second = sender.Put("ed101.xml", Bytes("<ED102/>"));
            Assert.True(second.Processed);
            Assert.NotNull(second.Msg);
            // A name that leads out of the folder is refused with an exception.
            Assert.Throws<TransportException>(() => sender.Put("../outside.xml", Bytes("x")));

            var receiver = new FileReceiver(new Uri(Path.Combine(root, "out")).ToString());
            // The file written first is returned first, under its own name.
            var item = receiver.GetNextItem(out var result);
            Assert.True(result.DataRead);
            Assert.Equal("ed101.xml", item.Filename);
            Assert.Equal("<ED101/>", Encoding.UTF8.GetString(item.Data));
            receiver.Delete(item);
            // After Delete only the second file is left.
            Assert.Equal(new[] { "<ED102/>" }, Directory.GetFiles(Path.Combine(root, "out")).Select(File.ReadAllText));
        }

        [Fact]
        public void ClientMqPassesAMessageInDime()
        {
            // wmq:// connects in binding mode: $MQIC_ROOT/<QM>/<queue>.
            Queue("QM1", "CLIENT.IN");
            const string uri = "wmq://127.0.0.1:1414/CHAN/QM1/CLIENT.IN";
            var sender = new MqMessageSender(uri, true);
            Assert.True(sender.Put("report.xml", Bytes("<ED201/>")).Processed);
            sender.Close();

            var receiver = new BufferedMqReceiver(uri, true);
            var item = receiver.GetNextItem(out var result);
            Assert.True(result.DataRead);
            // The item comes back with the format "OLDESID" and the file name it was sent with.
            Assert.Equal("OLDESID", item.Format);
            Assert.Equal("report.xml", item.Filename);
            Assert.Equal("<ED201/>", Encoding.UTF8.GetString(item.Data));
            receiver.Delete(item);
            // performAgain comes before the next read. With the queue now empty, that read gives
            // null and NoNextMessage.
            receiver.performAgain();
            Assert.Null(receiver.GetNextItem(out result));
            Assert.True(result.NoNextMessage);
            receiver.Close();
        }

        // An empty message is taken off the queue and not handed on as read.
        [Fact]
        public void ClientMqDropsAnEmptyMessage()
        {
            Queue("QM1", "CLIENT.IN");
            const string uri = "wmq://127.0.0.1:1414/CHAN/QM1/CLIENT.IN";
            var sender = new MqMessageSender(uri, false);
            Assert.True(sender.Put("empty.xml", new byte[0]).Processed);
            sender.Close();

            var receiver = new BufferedMqReceiver(uri, true);
            // The empty message still comes back as an item, but with DataRead false. The next
            // read finds the queue empty, so the message was taken off.
            Assert.NotNull(receiver.GetNextItem(out var result));
            Assert.False(result.DataRead);
            receiver.performAgain();
            Assert.Null(receiver.GetNextItem(out result));
            receiver.Close();
        }

        [Fact]
        public void SvkOverMqSendsAnInfoMessageAndReceivesItsFileBack()
        {
            // svk-mq connects to a host, so its queues sit under a folder named host(port).
            Queue("127.0.0.1(1414)", "QM1", "SVK.OUT");
            const string uri = "svk-mq://127.0.0.1:1414/CHAN/QM1/SVK.OUT/QM2/SVK.REPLY";
            var gate = Gate();
            var output = new SvkMqOutput(uri, gate, new SvkMqWriter(uri, gate.SvkParameters, null));
            var info = new InfoToSvkMessage(new EnvelopeConfig { To = "uic:4525000000", From = "uic:4525999999" })
            {
                Data = Bytes("<env:Envelope xmlns:env=\"http://www.w3.org/2003/05/soap-envelope\"/>"),
                Filename = "info.xml", Format = "INFO"
            };
            var sent = output.Put(info);
            Assert.True(sent.Processed, sent.Msg);
            output.Close();

            // The reader uses the same URI, so it reads the message back from SVK.OUT.
            var input = new SvkMqInput(uri, gate, new SvkMqReader(uri, gate.SvkParameters, null));
            var item = input.GetNextItem(out var result);
            Assert.True(result.DataRead);
            Assert.Equal("INFO", item.Format);
            Assert.Equal("info.xml", item.Filename);
            Assert.Equal(info.Data, item.Data);
            input.Delete(item);
            // The direct input needs no performAgain to see that the queue is empty.
            Assert.Null(input.GetNextItem(out result));
            Assert.True(result.NoNextMessage);
            input.Close();
        }

        [Fact]
        public void SvkOverMqMovesToTheReserveHostWhenTheMainOneIsDown()
        {
            // Only the reserve host's folder exists, so the main host (1414) answers 2538.
            Queue("127.0.0.1(1415)", "QM1", "SVK.IN");
            const string uri = "svk-mq://127.0.0.1:1414/CHAN/QM1/SVK.IN";
            var hosts = new MqServerReserveList("127.0.0.1:1414", "127.0.0.1:1415");
            var gate = Gate();
            var output = new SvkMqOutput(uri, gate, new SvkMqWriter(uri, gate.SvkParameters, hosts));
            // The put succeeds through the reserve host, and the list stays on it afterwards.
            Assert.True(output.Put(new OutcomingMessage { Data = Bytes("<ED101/>"), Format = "XMLEPD" }).Processed);
            Assert.Equal("127.0.0.1:1415", hosts.GetCurrentHost());

            // A reader on the same list starts on the reserve host; the raw bytes stay as they came.
            var input = new BufferedSvkMqInput(uri, gate, new SvkMqReader(uri, gate.SvkParameters, hosts));
            var item = input.GetNextItem(out var result);
            Assert.True(result.DataRead);
            Assert.Equal("XMLEPD", item.Format);
            Assert.Equal("<ED101/>", Encoding.UTF8.GetString(item.Data));
            input.Close();

            // With every host down the error reaches the caller and the list is back on the main host.
            output.Close();
            // With the reserve folder gone, neither host has the queue.
            Directory.Delete(Path.Combine(root, "mq", "127.0.0.1(1415)"), true);
            var down = output.Put(new OutcomingMessage { Data = Bytes("<ED101/>"), Format = "XMLEPD" });
            Assert.False(down.Processed);
            Assert.Equal("127.0.0.1:1414", hosts.GetCurrentHost());
        }

        [Fact]
        public void SvkOverMqRefusedLoginDoesNotMoveToTheReserveHost()
        {
            Queue("127.0.0.1(1414)", "QM1", "SVK.IN");
            Queue("127.0.0.1(1415)", "QM1", "SVK.IN");
            // Only the main host has a users file; it knows svk with the password secret.
            File.WriteAllText(Path.Combine(root, "mq", "127.0.0.1(1414)", "QM1", "users"), "svk secret\n");
            const string uri = "svk-mq://127.0.0.1:1414/CHAN/QM1/SVK.IN";
            var hosts = new MqServerReserveList("127.0.0.1:1414", "127.0.0.1:1415");
            var svk = new SvkConfig { Attempt = 1, UseAppAuth = true };
            svk.DecryptedAppUser = "svk";
            svk.DecryptedAppPassword = "wrong";
            var reader = new SvkMqReader(uri, svk, hosts);
            // A refused login surfaces with reason 2035. The list stays on the main host instead
            // of moving to the reserve.
            Assert.Equal(2035, Assert.Throws<MqException>(() => reader.BrowseAll()).Result.ReasonCode);
            Assert.Equal("127.0.0.1:1414", hosts.GetCurrentHost());

            svk.DecryptedAppPassword = "secret";
            // With the right password the same host answers, with an empty queue.
            Assert.Empty(new SvkMqReader(uri, svk, hosts).BrowseAll());
        }

        [Fact]
        public void SvkOverHttpSendsAndReceivesThroughTheServer()
        {
            var port = StartSvkHttp();
            // The svk-http scheme wraps a complete HTTP URL.
            var uri = $"svk-http://http://127.0.0.1:{port}/svk/queue";
            var gate = Gate(HttpConfig());
            var output = new SvkHttpOutput(uri, gate, new SvkHttpWriter(uri, new HttpConnection(gate.SvkParameters), null));
            var sent = output.Put(new OutcomingMessage { Data = Bytes("<ED101/>"), Format = "XMLEPD", Filename = "ed.xml" });
            Assert.True(sent.Processed, sent.Msg);
            output.Close();

            var input = new BufferedSvkHttpInput(uri, gate, new SvkHttpReader(uri, new HttpConnection(gate.SvkParameters), null));
            var item = input.GetNextItem(out var result);
            Assert.True(result.DataRead);
            Assert.Equal("XMLEPD", item.Format);
            Assert.Equal("<ED101/>", Encoding.UTF8.GetString(item.Data));
            input.Delete(item);
            input.performAgain();
            Assert.Null(input.GetNextItem(out result));
            Assert.True(result.NoNextMessage);
            input.Close();
        }

        [Fact]
        public void SvkOverHttpRefusesAWrongLoginAndSkipsAnEmptyMessage()
        {
            var port = StartSvkHttp();
            var uri = $"svk-http://http://127.0.0.1:{port}/svk/queue";
            var wrong = Gate(HttpConfig(password: "wrong"));
            var refused = new SvkHttpOutput(uri, wrong, new SvkHttpWriter(uri, new HttpConnection(wrong.SvkParameters), null))
                .Put(new OutcomingMessage { Data = Bytes("<ED101/>"), Format = "XMLEPD" });
            Assert.False(refused.Processed);
            // The failure comes back in the result, not as an exception, with a message starting
            // "Authentication failed".
            Assert.StartsWith("Authentication failed", refused.Msg);

            // The direct reader removes an empty message and reports no message.
            var gate = Gate(HttpConfig());
            // The empty message is put straight through the writer, without SvkHttpOutput.
            var writer = new SvkHttpWriter(uri, new HttpConnection(gate.SvkParameters), null);
            writer.write(new OutcomingMessage { Data = new byte[0], Format = "XMLEPD" }, new SvkSendResult());
            var reader = new SvkHttpReader(uri, new HttpConnection(gate.SvkParameters), null);
            var input = new SvkHttpInput(uri, gate, reader);
            Assert.Null(input.GetNextItem(out var result));
            Assert.True(result.NoNextMessage);
            // BrowseAll is empty, so the reader removed the message from the server.
            Assert.Empty(reader.BrowseAll());
        }

        [Fact]
        public void SvkOverHttpMovesToTheReserveHostWhenTheMainOneIsDown()
        {
            var port = StartSvkHttp();
            // A port freed a moment ago has nothing listening, so it serves as the main host that
            // is down.
            var downPort = FreePort();
            var uri = $"svk-http://http://127.0.0.1:{downPort}/svk/queue";
            var hosts = new HttpUrlReserveList(HttpUrlReserveList.GetHostFromAddress($"http://127.0.0.1:{downPort}/svk/queue"), $"127.0.0.1:{port}");
            var gate = Gate(HttpConfig());
            var writer = new SvkHttpWriter(uri, new HttpConnection(gate.SvkParameters), hosts);
            Assert.True(writer.write(new OutcomingMessage { Data = Bytes("<ED101/>") }, new SvkSendResult()));
            Assert.Equal($"127.0.0.1:{port}", hosts.GetCurrentHost());
            // A reader on the same list reaches the reserve host and finds the one message.
            Assert.Single(new SvkHttpReader(uri, new HttpConnection(gate.SvkParameters), hosts).BrowseAll());
        }

        private static string AmqpUri(string queue) => "amqp://127.0.0.1:5672/" + queue;
        /// <summary>
        /// RabbitMQ accepts its default guest account from the loopback address.
        /// </summary>
        private static GetPropertyWrapper Guest => new GetPropertyWrapper(() => "guest");

        [Fact]
        public void AmqpPassesAFileWithItsNameInDime()
        {
            // A fresh queue name keeps messages from other runs out of the test.
            var uri = AmqpUri("tests-" + Guid.NewGuid().ToString("N"));
            var sender = AmqpFactory.CreateMessageSender(uri, false, true, false, Guest, Guest);
            Assert.True(sender.Put("ed101.xml", Bytes("<ED101/>")).Processed);
            sender.Close();

            var receiver = AmqpFactory.CreateMessageReceiver(uri, false, true, Guest, Guest, 10);
            var item = receiver.GetNextItem(out var result);
            Assert.True(result.DataRead);
            Assert.Equal("ed101.xml", item.Filename);
            Assert.Equal("<ED101/>", Encoding.UTF8.GetString(item.Data));
            receiver.Delete(item);
            receiver.Close();
        }

        [Fact]
        public void AmqpWithoutDimeKeepsTheNamePropertyAndTimesOutOnAnEmptyQueue()
        {
            var uri = AmqpUri("tests-" + Guid.NewGuid().ToString("N"));
            var sender = AmqpFactory.CreateMessageSender(uri, false, false, true, Guest, Guest);
            sender.Put("ed.xml", Bytes("<ED101/>"));
            sender.Close();

            // The last argument is 1 here against 10 above. With it, the read of the empty queue
            // ends without data.
            var receiver = AmqpFactory.CreateMessageReceiver(uri, false, false, Guest, Guest, 1);
            var item = receiver.GetNextItem(out var result);
            Assert.Equal("ed.xml", item.Filename);
            Assert.Equal("<ED101/>", Encoding.UTF8.GetString(item.Data));
            receiver.Delete(item);

            item = receiver.GetNextItem(out result);
            Assert.False(result.DataRead);
            // A read that ends without data still returns an item, with Data null.
            Assert.Null(item.Data);
            receiver.Close();

            var refused = AmqpFactory.CreateMessageSender(uri, false, false, false, Guest, new GetPropertyWrapper(() => "wrong"));
            // A wrong password shows only at Put, as an ObvezaException.
            Assert.Throws<obveza.Tools.ObvezaException>(() => refused.Put("ed.xml", Bytes("x")));
        }

        // Opens the form under Xvfb and pumps its messages until the check has ended.
        private static string RunCheck(CheckConnectionForm form)
        {
            using (form)
            {
                form.Show();
                // The start button stays disabled while a check runs. The loop ends when it is
                // enabled again, or after 60 seconds.
                var start = (Button)form.Controls.Find("_startButton", false)[0];
                var watch = Stopwatch.StartNew();
                do
                {
                    // The test thread owns the form, so its messages are pumped here. Without
                    // this, the check's updates to the form would not run.
                    Application.DoEvents();
                    Thread.Sleep(20);
                } while (!start.Enabled && watch.Elapsed < TimeSpan.FromSeconds(60));
                Assert.True(start.Enabled);
                return form.Controls.Find("_messagesTextbox", false)[0].Text;
            }
        }

        [Fact]
        public void CheckConnectionFormChecksHttpMqAndAmqp()
        {
            var port = StartSvkHttp();
            var url = $"http://127.0.0.1:{port}/svk/queue";
            var http = new HttpCheckParameters { Url = url, Host = HttpUrlReserveList.GetHostFromAddress(url), Timeout = 10, Login = "svkuser", Password = "svkpass" };
            // The second argument names a host with nothing listening. It yields "Connection
            // Failed" beside the successful login to the main URL.
            var text = RunCheck(new CheckConnectionForm(http, $"127.0.0.1:{FreePort()}"));
            Assert.Contains("Авторизация успешна", text);
            Assert.Contains("Connection Failed", text);
            http.Password = "wrong";
            // An empty second argument adds no extra host.
            Assert.Contains("username and password combination not found", RunCheck(new CheckConnectionForm(http, "")));
            http.Login = "";
            Assert.Contains("username required", RunCheck(new CheckConnectionForm(http, "")));

            Queue("127.0.0.1(1414)", "QM1", "SVK.IN");
            var mq = new MqConnectionParameters { Host = "127.0.0.1", Port = 1414, ChannelName = "CHAN", QueueManager = "QM1", InputQueue = "SVK.IN", OutputQueue = "SVK.IN" };
            // The folder for port 1416 is missing, so that host is reported as not found. The main
            // host shows an empty queue.
            text = RunCheck(new CheckConnectionForm(mq, "127.0.0.1:1416"));
            Assert.Contains("Глубина очереди: 0", text);
            Assert.Contains("Success", text);
            Assert.Contains("Не удалось обнаружить сервер", text);
            mq.QueueManager = "QM9";
            Assert.Contains("Неверное имя менеджера очередей", RunCheck(new CheckConnectionForm(mq, "")));

            Assert.Contains("127.0.0.1:5672\" host server is available", RunCheck(new CheckConnectionForm("127.0.0.1:5672", false, "guest", "guest")));
            Assert.Contains("is unavailable", RunCheck(new CheckConnectionForm("127.0.0.1:5672", false, "guest", "wrong")));
        }

        [Fact]
        public void ReservedHostsFormAddsMovesEditsAndRemovesHosts()
        {
            // Hosts are separated by semicolons.
            using (var form = new ReservedHostsForm("mq1:1414;mq2:1414"))
            {
                form.Show();
                Control Find(string name) => form.Controls.Find(name, true)[0];
                var list = (ListBox)Find("reservedServersListBox");

                Find("serverAddressTextBox").Text = "mq3:1415";
                ((Button)Find("btnAddServer")).PerformClick();
                // The new host is appended at index 2 and selected. Moving it up gives mq1,
                // mq3:1415, mq2.
                Assert.Equal(2, list.SelectedIndex);
                ((Button)Find("btnUp")).PerformClick();

                list.SelectedIndex = 0;
                ((Button)Find("btnEdit")).PerformClick();
                // The edit gives "mq0" with no port. Removing index 2 then drops mq2, leaving
                // "mq0;mq3:1415".
                Find("tbEdit").Text = "mq0";
                ((Button)Find("btnAccept")).PerformClick();

                list.SelectedIndex = 2;
                ((Button)Find("btnRemoveServer")).PerformClick();
                ((Button)Find("btnSave")).PerformClick();

                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.Equal("mq0;mq3:1415", form.HostString);
            }
        }

        // Debian's python3-aiosmtpd (it belongs to /usr/bin/python3), keeping mails in a maildir.
        private string StartSmtp(out int port)
        {
            port = FreePort();
            var maildir = Path.Combine(root, "mail");
            // The Mailbox handler stores each mail as a file in the maildir's new/ folder. server
            // holds this process so that Dispose kills it.
            server = Process.Start(new ProcessStartInfo("/usr/bin/python3", $"-m aiosmtpd -n -l 127.0.0.1:{port} -c aiosmtpd.handlers.Mailbox {maildir}") { UseShellExecute = false });
            var watch = Stopwatch.StartNew();
            // Waits up to 20 seconds for the port to accept. The result is not checked; a late
            // start shows in the mail count.
            while (!Listening(port) && watch.Elapsed < TimeSpan.FromSeconds(20))
                Thread.Sleep(100);
            return maildir;
        }

        /// <summary>
        /// Polls new/ until count mails are there or 40 seconds pass. It returns what it found, so
        /// the caller's assertion reports any shortfall.
        /// </summary>
        private static string[] Mails(string maildir, int count)
        {
            var watch = Stopwatch.StartNew();
            string[] mails;
            do
            {
                Thread.Sleep(200);
                mails = Directory.GetFiles(Path.Combine(maildir, "new")).Select(File.ReadAllText).ToArray();
            } while (mails.Length < count && watch.Elapsed < TimeSpan.FromSeconds(40));
            return mails;
        }

        [Fact]
        public void SvkSourceMailsOnceWhenTheConnectionIsLostAndOnceWhenItIsBack()
        {
            var maildir = StartSmtp(out var port);
            // The name appears in the subject, as "beltatra: Connection lost".
            MailSender.ApplicationName = "beltatra";
            var ntf = new NotificationConfig { bMsgOnMail = true, host = $"127.0.0.1:{port}", from = "gate@bank.test", addrConnectionTo = "admin@bank.test" };
            const string uri = "svk-mq://127.0.0.1:1414/CHAN/QM1/SVK.OUT";
            var gate = Gate(ntf: ntf);
            var output = new SvkMqOutput(uri, gate, new SvkMqWriter(uri, gate.SvkParameters, null));
            var message = new OutcomingMessage { Data = Bytes("<ED101/>"), Format = "XMLEPD" };
            // No queue folder exists yet, so both puts fail, and only one mail must follow.
            Assert.False(output.Put(message).Processed);
            Assert.False(output.Put(message).Processed);
            var lost = Assert.Single(Mails(maildir, 1));
            Assert.Contains("Subject: beltatra: Connection lost", lost);
            Assert.Contains("To: admin@bank.test", lost);
            Assert.Contains("2538", lost);

            // Creating the queue brings the connection back: two good puts add exactly one mail.
            Queue("127.0.0.1(1414)", "QM1", "SVK.OUT");
            Assert.True(output.Put(message).Processed);
            Assert.True(output.Put(message).Processed);
            Assert.Equal(2, Mails(maildir, 2).Length);
            // The second count after a pause catches a mail that arrives late.
            Thread.Sleep(1000);
            Assert.Equal(2, Mails(maildir, 2).Length);
        }

        [Fact]
        public void MailSenderDeliversTwoErrorNoticesSentAtTheSameMoment()
        {
            var maildir = StartSmtp(out var port);
            var sender = new MailSender(new NotificationConfig { host = $"127.0.0.1:{port}", from = "gate@bank.test" }, "gate");
            // Both notices are sent at the same moment, and both must arrive.
            sender.SendErrorMessage("admin@bank.test", "first error", "one");
            sender.SendErrorMessage("admin@bank.test", "second error", "two");
            var mails = Mails(maildir, 2);
            Assert.Contains(mails, mail => mail.Contains("Subject: first error"));
            Assert.Contains(mails, mail => mail.Contains("Subject: second error"));
        }

        [Fact]
        public void FileIoPatchedMovesASymlinkAsALinkToTheSameFile()
        {
            var from = Directory.CreateDirectory(Path.Combine(root, "from")).FullName;
            var to = Directory.CreateDirectory(Path.Combine(root, "to")).FullName;
            File.WriteAllText(Path.Combine(from, "ed.xml"), "<ED101/>");
            // The link target is relative, and to/ has no ed.xml. Reading the content through the
            // moved link therefore shows that it still leads to from/ed.xml.
            new UnixSymbolicLinkInfo(Path.Combine(from, "link.xml")).CreateSymbolicLinkTo("ed.xml");

            FileIoPatched.Move(Path.Combine(from, "link.xml"), Path.Combine(to, "link.xml"));
            Assert.False(File.Exists(Path.Combine(from, "link.xml")));
            Assert.True(new UnixSymbolicLinkInfo(Path.Combine(to, "link.xml")).IsSymbolicLink);
            Assert.Equal("<ED101/>", File.ReadAllText(Path.Combine(to, "link.xml")));

            // Overwrite is false, and copy.xml does not exist yet.
            FileIoPatched.Copy(Path.Combine(from, "ed.xml"), Path.Combine(to, "copy.xml"), false);
            Assert.Equal("<ED101/>", File.ReadAllText(Path.Combine(to, "copy.xml")));
        }
    }
}
