/*
 * Runs the static ObvezaLog logger against a hashed log folder and a loopback syslog listener,
 * then reads the written file back and checks its hashes; the last two tests drive the syslog
 * queue and message format directly over UDP. The first test covers the logger's whole life in
 * order: recovery init, Init, syslog start, three prints, new log, Done, read-back, tampering, and
 * a second Init after Done. The second throws from an OnPrint handler and waits for a later record
 * to still arrive. Because the logger is static state, each test ends with Done.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using obveza.Logs;
using obveza.Logs.SysLog;
using obveza.Tools;
using Xunit;

namespace beltatra.Tests
{
    public class LogsTests
    {
        // The start's joins: Init on the log folder, initSystemLogs with the config's syslog, Print*, Done.
        // ObvezaLog is one static logger, so its whole life, and a second one after Done, is this one test.
        [Fact]
        public void AuditLogIsWrittenSentToSyslogReadBackAndAChangedByteFound()
        {
            var dir = new HashedMainLogsDirectory(ToolsTests.NewFolder());
            ObvezaLog.initLogRecovery(dir);  // first start: makes log.hash, as a start with "loginit" does
            LogHash.IsMELNEMEXRecoveryState = false;
            // Init's result is asserted null; any other value fails the test here.
            Assert.Null(ObvezaLog.Init(dir, "Core", "beltatra"));
            // Kept now because startNewLog further down moves LogFileName to another file.
            var written = ObvezaLog.LogFileName;

            // Port 0 lets the system pick a free port, which is then read back from LocalEndpoint
            // for the syslog config.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var syslog = Task.Run(() => {
                using (var client = listener.AcceptTcpClient())
                using (var reader = new StreamReader(client.GetStream(), Encoding.UTF8)) {
                    string line;
                    // Earlier records, such as the first two prints and anything Init wrote, are
                    // skipped until the line of the third print, whose newline arrives removed. If
                    // the stream ends first, line is null and the match below fails.
                    while ((line = reader.ReadLine()) != null && !line.Contains("line1line2")) { }
                    return line;
                }
            });
            ObvezaLog.initSystemLogs(new ObvezaLogsConfig {
                UseSysLog = true, SysLogHost = "127.0.0.1", SysLogPort = ((IPEndPoint)listener.LocalEndpoint).Port.ToString(),
                SysLogProtocol = "tcp", SysLogSource = "AWS-S", SysLogSdIdPrefix = "arms"
            });
            ObvezaLog.PrintArgs(LogMsgTypes.Information, "Gate", "{0} принят", "платеж");
            ObvezaLog.PrintFileName(LogMsgTypes.Warning, "Gate", "a.xml", "file {0}", "a.xml");
            ObvezaLog.Print(LogMsgTypes.Sys_Error, "Gate", "line1\nline2");
            // The wait is bounded to 30 s, so a sender that never delivers fails the test instead
            // of hanging it.
            Assert.True(syslog.Wait(30000));
            listener.Stop();
            // PRI 11 = user-level facility (1) * 8 + error (3); the action parameter carries the
            // prog name "Gate".
            Assert.Matches(@"^<11>1 \S+ \S+ AWS-S - - \[armsSDID@32474 .*action=""Gate"".*\] line1line2$", syslog.Result);
            // Switches writing to a new file before Done, so the file in written is a closed log
            // when it is read back.
            ObvezaLog.startNewLog();
            ObvezaLog.Done();

            // Only the Gate records are kept, because the same file also holds what Init itself
            // wrote.
            var records = LogWriter.ReadLog(written, 0, true).Where(r => r.Prog == "Gate").ToList();
            // The types read back as written, except that Information comes back as Info and
            // Sys_Error as Error.
            Assert.Equal(new[] { LogMsgTypes.Info, LogMsgTypes.Warning, LogMsgTypes.Error }, records.Select(r => r.Type).ToArray());
            Assert.Equal(new[] { "платеж принят", "file a.xml", "line1\nline2" }, records.Select(r => r.Text));
            Assert.Equal(obveza.Tools.UserTools.UserTools.CurrentUserName, records[0].User);
            Assert.Equal(3, dir.GetDateRecordCounters().Single().Value);
            dir.CheckHashAllLogs();

            var bytes = File.ReadAllBytes(written);
            // Code page 1251 is single-byte, so the character index in the decoded string is also
            // the byte offset in the file.
            var at = Encoding.GetEncoding(1251).GetString(bytes).IndexOf("принят");
            // Flipping the lowest bit changes one byte of the text, which both the read-back and
            // the folder check must detect.
            bytes[at] ^= 1;
            File.WriteAllBytes(written, bytes);
            Assert.Throws<FileLogException>(() => LogWriter.ReadLog(written, 0, true));
            Assert.Throws<FileLogException>(() => dir.CheckHashAllLogs());
            File.Delete(written);
            // A log file that has been deleted also fails the folder check.
            Assert.Throws<FileLogException>(() => dir.CheckHashAllLogs());

            // Opened again after Done (its syslog sender stopped), the log keeps writing and closes again.
            var again = new HashedMainLogsDirectory(ToolsTests.NewFolder());
            ObvezaLog.initLogRecovery(again);
            LogHash.IsMELNEMEXRecoveryState = false;
            Assert.Null(ObvezaLog.Init(again, "Core", "beltatra"));
            System.Threading.Thread.Sleep(1000);   // the writer has written what Init queued
            ObvezaLog.Print(LogMsgTypes.Info, "Gate", "снова");
            ObvezaLog.Done();
            Assert.Contains(LogWriter.ReadLog(ObvezaLog.LogFileName, 0, true), r => r.Text == "снова");
        }

        // A subscriber that follows the log through OnPrint and fails on a record does not end the
        // process: the records after it still reach the subscriber.
        [Fact]
        public void ASubscriberThatFailsDoesNotStopTheLog()
        {
            var dir = new HashedMainLogsDirectory(ToolsTests.NewFolder());
            ObvezaLog.initLogRecovery(dir);
            LogHash.IsMELNEMEXRecoveryState = false;
            Assert.Null(ObvezaLog.Init(dir, "Core", "beltatra"));
            var failed = new ManualResetEventSlim();
            var later = new ManualResetEventSlim();
            ObvezaLog.PrintRecordHandler subscriber = (s, e) => {
                // "later" is checked before the throwing branch, so a batch that holds both
                // records still sets later.
                if (e.Records.Any(r => r.Text == "later")) later.Set();
                if (e.Records.Any(r => r.Text == "fails")) { failed.Set(); throw new InvalidOperationException("fails"); }
            };
            ObvezaLog.OnPrint += subscriber;
            try {
                ObvezaLog.Print(LogMsgTypes.Info, "Gate", "fails");
                Assert.True(failed.Wait(10000));
                ObvezaLog.Print(LogMsgTypes.Info, "Gate", "later");
                Assert.True(later.Wait(10000));
            } finally {
                // Removed in finally, so the handler does not stay on the static event for the
                // tests that follow.
                ObvezaLog.OnPrint -= subscriber;
                ObvezaLog.Done();
            }
        }

        // The syslog queue's Clean drops every record waiting in it: once started, the queue sends
        // only what was pushed after.
        [Fact]
        public void CleanedRecordsAreNotSentToSyslog()
        {
            using (var udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0))) {
                udp.Client.ReceiveTimeout = 10000;
                var queue = new SysLogQueue(new SysLogSettings("127.0.0.1", ((IPEndPoint)udp.Client.LocalEndPoint).Port, SysLogTransport.UDP, Facility.LocalUse0), "AWS-S");
                LogRecord Record(string text) => new LogRecord(LogMsgTypes.Info, "01.02.2024 10:00:00.000", "PC1", "ivanov", "Gate", text);
                foreach (var text in new[] { "old1", "old2", "old3", "old4" })
                    queue.Push(Record(text));
                // The queue has not been started yet, so the four old records are still waiting
                // when Clean drops them.
                queue.Clean();
                queue.Push(Record("new"));
                queue.Start();
                IPEndPoint from = null;
                // The first datagram received must be "new"; an old record that survived Clean
                // would arrive before it.
                Assert.EndsWith("<Gate>: new", Encoding.UTF8.GetString(udp.Receive(ref from)));
                queue.Stop();
                queue.WaitUntilStopped(10000);
            }
        }

        /// <summary>
        /// Builds one SyslogMessage from a record and checks its RFC 5424 form: a timestamp with
        /// six fractional digits and a UTC offset, the record's computer as host, the source as app
        /// name, and the structured data.
        /// </summary>
        [Fact]
        public void RecordIsSentToSyslogOverUdpInRfc5424()
        {
            using (var udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0))) {
                udp.Client.ReceiveTimeout = 10000;
                // SdIdPrefix is static, and it gives the "armsSDID@32474" id expected below.
                StructuredDataElement.SdIdPrefix = "arms";
                var record = new LogRecord(LogMsgTypes.Warning, "01.02.2024 10:00:00.000", "PC1", "ivanov", "Gate \"A\" [1]", "не отправлен");
                var message = new SyslogMessage(new SyslogMessage.SyslogMessageData(record, Facility.LocalUse0, "AWS-S", record.Text));
                using (var sender = new SyslogSender(SysLogSettingsTransport.UDP, "127.0.0.1", ((IPEndPoint)udp.Client.LocalEndPoint).Port))
                    Syslog.Send(message, sender);
                IPEndPoint from = null;
                var text = Encoding.UTF8.GetString(udp.Receive(ref from));
                // PRI 132 = local0 (16) * 8 + warning (4)
                Assert.Matches(@"^<132>1 \d{4}-\d\d-\d\dT\d\d:\d\d:\d\d\.\d{6}[+-]\d\d:\d\d PC1 AWS-S - - \[armsSDID@32474 ", text);
                Assert.Contains(@" time=""01.02.2024 10:00:00.000""", text);
                // Inside a structured data value, a quote and a closing bracket are
                // backslash-escaped, while an opening bracket is left as it is.
                Assert.Contains(@" action=""Gate \""A\"" [1\]""", text);
                // The record text follows the structured data, sent as UTF-8.
                Assert.EndsWith("] не отправлен", text);
            }
        }
    }
}
