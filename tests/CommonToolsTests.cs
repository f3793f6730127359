using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.Schema;
using beltatra.Common.Tools;
using beltatra.Common.Tools.Helpers;
using beltatra.Common.Tools.XmlValidation;
using beltatra.Stg;
using beltatra.Usr;
using obveza.Tools;
using obveza.Tools.UserTools;
using obveza.Ufebs;
using obveza.Ufebs.Enums;
using syvelio.Ufebs;
using syvelio.Ufebs.Serialization;
using Xunit;

namespace beltatra.Tests
{
    /// <summary>
    /// The install 003 works in: the test Root of CfgStgRoot with the built schemas in Xsd, Tmp and
    /// Spr, and Bin/arms.hash made by the build's ArmsHash tool; the validators loaded from it as
    /// the start loads them.
    /// </summary>
    internal static class CommonToolsInstall
    {
        private static string _root;

        public static string Ensure()
        {
            if (_root != null)
                return _root;
            var root = CfgStgRoot.Ensure();
            Directory.CreateDirectory(Path.Combine(root, "Tmp"));
            Directory.CreateDirectory(Path.Combine(root, "Spr"));
            Schemas(root);
            return _root = root;
        }

        /// <summary>
        /// The built schemas copied into Root/Xsd, Bin/arms.hash written by the build's ArmsHash
        /// tool unless Root has it already, and the validators loaded from them (also in the gate
        /// tests' own domains).
        /// </summary>
        public static void Schemas(string root)
        {
            var outDir = Path.GetDirectoryName(Path.GetDirectoryName(typeof(CommonToolsInstall).Assembly.Location));
            var xsd = Path.Combine(outDir, "Xsd");
            foreach (var file in Directory.GetFiles(xsd, "*.xsd", SearchOption.AllDirectories))
            {
                var target = Path.Combine(root, "Xsd", file.Substring(xsd.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target, true);
            }
            if (!File.Exists(Path.Combine(root, "Bin", "arms.hash")))
            {
                using (var armsHash = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(outDir, "Tools", "ArmsHash.exe") + "\" \"" + root + "\"") { UseShellExecute = false, RedirectStandardOutput = true }))
                {
                    armsHash.WaitForExit();
                    Assert.Equal(0, armsHash.ExitCode);
                }
            }
            XmlValidators.InitUfebsValidator();
            XmlValidators.InitIsoValidator();
            XmlValidators.InitTslcValidator();
        }

        public static string Data(string name) =>
            Path.Combine(Path.GetDirectoryName(typeof(CommonToolsInstall).Assembly.Location), "data", "ctools", name);

        public static string Base64(string name) => Convert.ToBase64String(File.ReadAllBytes(Data(name)));
    }

    public class CommonToolsTests
    {
        private static readonly Encoding Cp1251 = Encoding.GetEncoding(1251);

        public CommonToolsTests() => CommonToolsInstall.Ensure();

        private static string Data(string name) => CommonToolsInstall.Data(name);

        private static T Fill<T>(T ed, string no) where T : Esid
        {
            ed.EDNo = no;
            ed.EDDate = "2025-03-14";
            ed.EDAuthor = "4583001999";
            return ed;
        }

        private static ED506 Ed506(string formatType) => Fill(new ED506
        {
            ActualReceiver = "4525000000",
            ISOContainerQuantity = "1",
            ISOContainer = { new IsoContainer("PACS-0001", formatType, CommonToolsInstall.Base64("pacs008.xml")) }
        }, "506");

        private static ED514 Ed514(string senderBic) => Fill(new ED514
        {
            SenderSWIFTBIC = senderBic,
            ActualReceiver = "4525000000",
            ReceiverSWIFTBIC = "CBRFRUMMXXX",
            SWIFTContainerQuantity = "1",
            SwiftMxContainer = new List<SwiftMxContainer> { new SwiftMxContainer("MX-0001", "pacs.008.001.08", CommonToolsInstall.Base64("mx.xml")) }
        }, "514");

        private static ED504 Ed504(string tslcDocument) => Fill(new ED504
        {
            ActualReceiver = "4525000000",
            TSLCContainerQuantity = "1",
            TSLCContainer = { new TslcContainer("TSLC-0001", "TslcReq", Convert.ToBase64String(Encoding.UTF8.GetBytes(tslcDocument))) }
        }, "504");

        private static XDocument Report(ED ed, bool table)
        {
            var file = Path.Combine(ToolsTests.NewFolder(), "report.xml");
            using (var stream = new EDSerializer().Serialize(ed))
                GenerateReports.TransformStream(stream, file, table);
            return XDocument.Load(file);
        }

        private static string ReportId(XDocument report) => report.Descendants("reportId").Single().Value;

        private static List<string> LoggedMessages(LogicControlHelper helper)
        {
            var messages = new List<string>();
            helper.LogControlMessages(messages.Add);
            return messages;
        }

        private static string TempFile(string text, Encoding encoding = null)
        {
            var file = Path.Combine(ToolsTests.NewFolder(), "doc.xml");
            File.WriteAllText(file, text, encoding ?? new UTF8Encoding(false));
            return file;
        }

        // --- Reports -------------------------------------------------------------------------

        // A document's report as the document browser makes it: the envelope in its own fragment,
        // then each attached document formatted in a fragment named by its format; the table
        // layout keeps only the envelope, under the table report id.
        [Fact]
        public void ReportOfAnEnvelopeGivesEachAttachmentAFragmentAndTheTableOnlyTheEnvelope()
        {
            var text = Report(Ed506("pacs.008.001.08"), false);
            Assert.Equal("ED506", ReportId(text));
            var fragments = text.Descendants("fragment").ToList();
            Assert.Equal(new[] { "506", "pacs.008.001.08" }, fragments.Select(f => (string)f.Attribute("id")));
            Assert.Contains("PACS-0001", fragments[0].Value);
            Assert.Contains("<MsgId>PACS-0001</MsgId>", fragments[1].Value);

            var table = Report(Ed506("pacs.008.001.08"), true);
            Assert.Equal("ED506_T", ReportId(table));
            Assert.Empty(table.Descendants("fragment"));
            Assert.Contains("PACS-0001", table.Descendants("data").Single().Value);
        }

        // The in-memory report the operator's screens show: the text of each fragment as lines,
        // the title and anything outside a fragment left out.
        [Fact]
        public void ListedReportOfAnEd574HoldsItsCustomersLines()
        {
            var report = new ListedReport();
            using (var stream = File.OpenRead(Data("ed574.xml")))
                GenerateReports.TransformStream(stream, DocTypes.ED574, new ListedReportWriter(report));

            var fragment = Assert.Single(report.Fragments);
            Assert.Contains("UID: 4583001999", fragment.Lines);
            Assert.Contains("Full name (in russian): Bank Two", fragment.Lines);
            Assert.Contains(fragment.Lines, line => line.StartsWith("    SWIFT MX") || line.StartsWith("UID: 4583003999"));
            Assert.DoesNotContain(fragment.Lines, line => line.Contains("<reportId>"));
            Assert.Equal(fragment.Lines.Max(line => line.Length), fragment.MaxLength);
        }

        // A signature envelope is reported by the document it signs; a SOAP envelope by its
        // header; a type with no report gets one fragment that names it.
        [Fact]
        public void EnvelopesAreReportedByTheirContentAndAnUnknownTypeByName()
        {
            var file = Path.Combine(ToolsTests.NewFolder(), "report.xml");
            using (var stream = File.OpenRead(Data("sig501.xml")))
                GenerateReports.TransformStream(stream, file, false);
            var signed = XDocument.Load(file);
            Assert.Equal("SigEnvelope", ReportId(signed));
            Assert.Contains("4583001999", signed.Descendants("data").Single().Value);

            using (var stream = File.OpenRead(Data("soap501.xml")))
                GenerateReports.TransformStream(stream, file, false);
            var soap = XDocument.Load(file).Descendants("data").Single().Value;
            Assert.Contains("uic:4583001999", soap);
            Assert.Contains("guid-0501", soap);

            var report = new ListedReport();
            using (var stream = File.OpenRead(Data("pacs008.xml")))
                GenerateReports.TransformStream(stream, DocTypes.Unknown, new ListedReportWriter(report));
            Assert.Contains(report.Fragments.Single().Lines, line => line.StartsWith("AddTransData: ") && line.ToUpper().Contains("UNKNOWN"));
        }

        // A value is printed as it is, braces and all, as in the free text of an ED819.
        [Fact]
        public void ReportPrintsAValueWithBracesAsItIs()
        {
            var text = Report(Fill(new ED819 { FreeText = "Ref {1} of {date}" }, "819"), false);
            Assert.Contains("Ref {1} of {date}", text.Descendants("data").Single().Value);
        }

        // The blank lines of a report stay in the in-memory report as empty lines.
        [Fact]
        public void ListedReportKeepsTheReportsBlankLines()
        {
            var report = new ListedReport();
            using (var stream = new EDSerializer().Serialize(Fill(new ED819 { FreeText = "text" }, "819")))
                GenerateReports.TransformStream(stream, DocTypes.ED819, new ListedReportWriter(report));
            Assert.Contains(string.Empty, report.Fragments.Single().Lines);
        }

        // --- Validation ------------------------------------------------------------------------

        // A UFEBS document against the Xsd schemas; an invalid one is refused and its error log
        // gives the schema error with its line (severity 1).
        [Fact]
        public void UfebsDocumentIsValidatedAndAnInvalidOneRefusedWithItsErrorLog()
        {
            XmlValidators.UfebsValidator.ValidateFile(Data("ed501zk.xml"), true);

            var bad = TempFile(File.ReadAllText(Data("ed501zk.xml")).Replace("EDAuthor=\"4583001999\"", "EDAuthor=\"45830\""));
            var log = bad + ".log";
            Assert.Throws<ObvezaApplicationException>(() => XmlValidators.UfebsValidator.ValidateFile(bad, false, log));
            var line = Assert.Single(File.ReadAllLines(log, Cp1251));
            Assert.StartsWith("1#2#", line);
            Assert.Contains("EDAuthor", line);
        }

        // Strict mode also refuses comments and instance attributes that the lenient mode lets
        // through, and namespaces that no loaded schema defines.
        [Fact]
        public void StrictUfebsValidationRefusesWhatTheLenientModeAccepts()
        {
            var text = File.ReadAllText(Data("ed501zk.xml"));
            var comment = TempFile(text.Replace("<ed:ProprietoryDocument>", "<!-- note --><ed:ProprietoryDocument>"));
            XmlValidators.UfebsValidator.ValidateFile(comment, false);
            Assert.Throws<ObvezaApplicationException>(() => XmlValidators.UfebsValidator.ValidateFile(comment, true));

            var foreign = TempFile(text.Replace("ActualReceiver=", "xmlns:x=\"urn:unknown\" ActualReceiver="));
            XmlValidators.UfebsValidator.ValidateFile(foreign, false);
            var ex = Assert.Throws<ObvezaApplicationException>(() => XmlValidators.UfebsValidator.ValidateFile(foreign, true));
            Assert.Contains("urn:unknown", ex.Message);

            var noDeclaration = TempFile(text.Substring(text.IndexOf('\n') + 1));
            Assert.Throws<XmlSchemaException>(() => XmlValidators.UfebsValidator.ValidateFile(noDeclaration, false));
        }

        // ISO 20022 and TSLC documents each against their own folder's schemas; an ISO file read
        // for an ED506 gives its format, identifier and content.
        [Fact]
        public void IsoAndTslcDocumentsAreValidatedByTheirOwnSchemas()
        {
            var pacs = File.ReadAllText(Data("pacs008.xml"));
            XmlValidators.IsoValidator.ValidateString(pacs);
            Assert.ThrowsAny<XmlSchemaException>(() => XmlValidators.IsoValidator.ValidateString(pacs.Replace("<MsgId>PACS-0001</MsgId>", "")));
            Assert.True(XmlValidators.IsoValidator.HasSchema("urn:iso:std:iso:20022:tech:xsd:pacs.008.001.08"));
            Assert.False(XmlValidators.TslcValidator.HasSchema("urn:iso:std:iso:20022:tech:xsd:pacs.008.001.08"));
            var parsed = IsoDocument.Parse(new Ed506IsoAttributesParser(), Data("pacs008.xml"));
            Assert.Equal(("pacs.008.001.08", "PACS-0001", CommonToolsInstall.Base64("pacs008.xml")), (parsed.formatType, parsed.terminalSessionNum, parsed.docISO));

            var tslc = File.ReadAllText(Data("tslc.xml"));
            var log = Path.Combine(ToolsTests.NewFolder(), "tslc.log");
            XmlValidators.TslcValidator.ValidateStream(new MemoryStream(Encoding.UTF8.GetBytes(tslc)), true, log);
            Assert.False(File.Exists(log));
            Assert.Throws<ObvezaApplicationException>(() =>
                XmlValidators.TslcValidator.ValidateStream(new MemoryStream(Encoding.UTF8.GetBytes(tslc.Replace("TslcReq", "TslcAck"))), true, log));
            Assert.StartsWith("1#", File.ReadAllLines(log, Cp1251).First());
        }

        // --- Logical control ---------------------------------------------------------------------

        // The gate's logical control of an ED506: each attached document's own format must be the
        // one its container declares; the messages are handed to the log once.
        [Fact]
        public void LogicalControlComparesEachIsoDocumentsFormatWithItsContainer()
        {
            Assert.True(EDHelper.Create(Ed506("pacs.008.001.08")).LogicalControl());

            var helper = EDHelper.Create(Ed506("pacs.008.001.09"));
            Assert.False(helper.LogicalControl());
            var message = Assert.Single(LoggedMessages(helper));
            Assert.Contains("pacs.008.001.08", message);
            Assert.Contains("pacs.008.001.09", message);
            Assert.Empty(LoggedMessages(helper));
            Assert.Null(EDHelper.Create(new ED501()));
        }

        // An ED514's SWIFT MX header must name the envelope's sender and receiver BICs, the
        // container's session number and a definition within its format.
        [Fact]
        public void LogicalControlOfAnEd514ChecksTheMxHeaderAgainstTheEnvelope()
        {
            Assert.True(EDHelper.Create(Ed514("BANKRUMMXXX")).LogicalControl());

            var ed514 = Ed514("BANKRUM2XXX");
            ed514.SwiftMxContainer[0].TerminalSessionNum = "MX-0002";
            ed514.SwiftMxContainer[0].FormatType = "pacs.009.001.08";
            var helper = EDHelper.Create(ed514);
            Assert.False(helper.LogicalControl());
            var messages = LoggedMessages(helper);
            Assert.Equal(3, messages.Count);
            Assert.Contains(messages, m => m.Contains("BANKRUMMXXX") && m.Contains("BANKRUM2XXX"));
            Assert.Contains(messages, m => m.Contains("MX-0001") && m.Contains("MX-0002"));
            Assert.Contains(messages, m => m.Contains("pacs.009.001.08"));
        }

        // The SWIFT MX status report the check gate writes for an ED514 answered by an ED201: each
        // container rejected, with its sender as the instructing and its receiver as the instructed agent.
        [Fact]
        public void SwiftMxStatusReportNamesTheSenderAndTheReceiverAgents()
        {
            var text = new StringWriter();
            SwiftMxTicketMaker.MakeTicket(text, Ed514("BANKRUMMXXX"), Fill(new ED201 { Annotation = "Отказ" }, "201"));
            var status = XDocument.Parse(text.ToString()).Descendants("TxInfAndSts").Single();
            Assert.Equal(("RJCT", "BANKRUMMXXX", "CBRFRUMMXXX"),
                (status.Element("TxSts").Value, status.Element("InstgAgt")?.Value, status.Element("InstdAgt")?.Value));
        }

        // Each container of an ED504/509/513/514 checked against its schemas: valid ones pass, an
        // invalid one is refused with the schema error in the message's log.
        [Fact]
        public void ContainersAreValidatedAgainstTheirSchemas()
        {
            var log = Path.Combine(ToolsTests.NewFolder(), "ed.log");
            var ed509 = Fill(new ED509 { ISOContainer = { new ED509IsoContainer("TSIN-0001", "tsin.001.001.01", CommonToolsInstall.Base64("tsin001.xml")) } }, "509");
            var ed513 = Fill(new ED513 { ISOContainer = new List<ED513IsoContainer> { new ED513IsoContainer("AUTH-0001", "auth.018.001.02", CommonToolsInstall.Base64("auth018.xml")) } }, "513");
            foreach (var ed in new ED[] { Ed504(File.ReadAllText(Data("tslc.xml"))), ed509, ed513, Ed514("BANKRUMMXXX") })
            {
                var helper = EDHelper.Create(ed);
                Assert.True(((IContainerValidator)helper).ValidateContainers(log, true), helper.GetEdNameString());
                Assert.True(helper.LogicalControl(), helper.GetEdNameString());
            }
            Assert.False(File.Exists(log));

            var invalid = EDHelper.Create(Ed504(File.ReadAllText(Data("tslc.xml")).Replace("<Id>TSLC-0001</Id>", "")));
            Assert.Throws<ObvezaApplicationException>(() => ((IContainerValidator)invalid).ValidateContainers(log, false));
            Assert.StartsWith("1#", File.ReadAllLines(log, Cp1251).First());
        }

        // The gates' limits on attachments, from the configuration: the decoded size of an
        // ED506's documents against its own limit while the check is on, the count of an ED514's
        // containers against SwiftMx, and no limit on types that have none.
        [Fact]
        public void AttachmentsAreCheckedAgainstTheConfiguredLimits()
        {
            var ufebs = beltatra.Cfg.ConfigMappers.beltatraCfg.Ufebs;
            var swiftMx = beltatra.Cfg.ConfigMappers.beltatraCfg.SwiftMx;
            var saved = (ufebs.IsEd506MaxSizeEnabled, ufebs.Ed506MaxSize, swiftMx.CountCheck, swiftMx.Count);
            try
            {
                var size = File.ReadAllBytes(Data("pacs008.xml")).Length;
                ufebs.Ed506MaxSize = size - 1;
                ufebs.IsEd506MaxSizeEnabled = false;
                Assert.True(AttachmentHelper.IsAttachmentsSizeCorrect(Ed506("pacs.008.001.08"), out var measured));
                Assert.Equal(size, measured);
                ufebs.IsEd506MaxSizeEnabled = true;
                Assert.False(AttachmentHelper.IsAttachmentsSizeCorrect(Ed506("pacs.008.001.08"), out measured));
                ufebs.Ed506MaxSize = size;
                Assert.True(AttachmentHelper.IsAttachmentsSizeCorrect(DocTypes.DT_506, size));

                swiftMx.CountCheck = true;
                swiftMx.Count = 1;
                Assert.True(AttachmentHelper.IsAttachmentCountCorrect(DocTypes.ED514, 1));
                Assert.False(AttachmentHelper.IsAttachmentCountCorrect(DocTypes.ED514, 2));
                Assert.True(AttachmentHelper.IsAttachmentCountCorrect(DocTypes.ED506, 1000));
            }
            finally
            {
                (ufebs.IsEd506MaxSizeEnabled, ufebs.Ed506MaxSize, swiftMx.CountCheck, swiftMx.Count) = saved;
            }
        }

        // --- SWIFT BIC dictionaries ------------------------------------------------------------

        private static ED574 Ed574(string dictionMode, params SyvelioCustomerInfo[] customers)
        {
            ED574 ed574;
            using (var stream = File.OpenRead(Data("ed574.xml")))
                ed574 = (ED574)new EDSerializer().Deserialize(stream);
            ed574.DictionMode = dictionMode;
            if (customers.Length > 0)
                ed574.SyvelioCustomerInfo = customers.ToList();
            return ed574;
        }

        private static SyvelioCustomerInfo Customer(string uis, string swiftBic, string servicesCode) => new SyvelioCustomerInfo
        {
            UIS = uis, SWIFTBIC = swiftBic, Name = "Bank " + uis,
            ESExchangeInfo = { new ESExchangeInfo { ServicesCode = servicesCode, BeginDate = "2025-01-01" } }
        };

        // The dictionary that a regulation ED574 fills: each participant found by any of its BICs
        // and by its UIS; a BIC nobody has finds nothing.
        [Fact]
        public void SwiftBicDictionaryFromAnEd574FindsParticipantsByBic()
        {
            Assert.Equal(2, SwiftBic.Instance.ProcessEd574(Ed574("1")));

            Assert.Equal("4583002999", SwiftBic.Instance.find("BANKRUM2AAA").UIS);
            Assert.Equal("Bank One", SwiftBic.Instance.find("BANKRUMMXXX").Name);
            Assert.Equal("BANKRUM2XXX", SwiftBic.Instance.findUIS("4583002999").FirstSwiftBicOrDefault);
            Assert.Null(SwiftBic.Instance.find("NOBANKXXXXX"));
            Assert.Equal("57", SwiftBic.Instance.headerInfo.RefID.EDNo);
        }

        // Other dictionary modes add to what the regulation part holds: new BICs join the
        // participant, the service flags only switch on, and swift.nsi lists the merged lines.
        [Fact]
        public void OtherDictionaryModesMergeIntoTheParticipantsAndSwiftNsiListsThem()
        {
            SwiftBic.Instance.ProcessEd574(Ed574("1", Customer("4583011999", "BANKRU11XXX", "1")));
            Assert.Equal(1, SwiftBic.Instance.ProcessEd574(Ed574("2", Customer("4583011999", "BANKRU11AAA", "2"))));
            Assert.Equal(0, SwiftBic.Instance.ProcessEd574(Ed574("2", Customer("4583011999", "BANKRU11AAA", "2"))));

            Assert.Equal("4583011999", SwiftBic.Instance.find("BANKRU11AAA").UIS);
            var lines = File.ReadAllLines(Path.Combine(CommonToolsInstall.Ensure(), "Spr", "swift.nsi"));
            Assert.Contains("4583011999#BANKRU11XXX,BANKRU11AAA###Bank 4583011999#1#1", lines);
            Assert.Contains("4583011999#BANKRU11AAA###Bank 4583011999#1#0", File.ReadAllLines(Path.Combine(CommonToolsInstall.Ensure(), "Spr", "swift.nsi.2")));
        }

        // A BIC that is part of a longer BIC of the same participant is a BIC of its own.
        [Fact]
        public void ShorterBicOfAParticipantIsFoundByItself()
        {
            SwiftBic.Instance.ProcessEd574(Ed574("1", Customer("4583012999", "BANKRU12XXX", "1")));
            SwiftBic.Instance.ProcessEd574(Ed574("2", Customer("4583012999", "BANKRU12", "2")));
            Assert.Equal("4583012999", SwiftBic.Instance.find("BANKRU12").UIS);
        }

        // The service office dictionary also takes the senders listed under each participant's
        // exchange, each found by its own BIC.
        [Fact]
        public void ServiceOfficeDictionaryFindsTheSendersOfEachExchange()
        {
            Assert.Equal(3, ServiceOfficeSwiftBic.Instance.ProcessEd574(Ed574("2")));

            Assert.Equal("4583003999", ServiceOfficeSwiftBic.Instance.find("BANKRUM3XXX").UIS);
            Assert.Equal("4583002999", ServiceOfficeSwiftBic.Instance.find("BANKRUM2AAA").UIS);
            Assert.Null(ServiceOfficeSwiftBic.Instance.findUIS("4583099999"));
        }

        // --- Storage backup, software check, unloading, open day, zip, user ----------------------

        private static void StartStorages()
        {
            var root = CommonToolsInstall.Ensure();
            if (Directory.Exists(Path.Combine(root, "Stg")))
                Directory.Delete(Path.Combine(root, "Stg"), true);
            AdminEnv.OpenStorages();
        }

        private static string Insert(IStorageForGui storage, string no, string date, string data) =>
            Insert(storage, no, date, Encoding.UTF8.GetBytes(data), DocTypes.ED501);

        private static string Insert(IStorageForGui storage, string no, string date, byte[] data, DocTypes docType)
        {
            var attributes = storage.CreateAttributes();
            attributes.EDNo = no;
            attributes.EDDate = date;
            attributes.EDAuthor = "4583001999";
            attributes.DocType = docType;
            var id = storage.Insert(data, attributes);
            WaitFor(() => storage.DoesExist(id));
            return id;
        }

        private static void WaitFor(Func<bool> condition)
        {
            for (var i = 0; i < 100 && !condition(); i++)
                Thread.Sleep(100);
            Assert.True(condition());
        }

        private static string[] EdNumbers(IStorageForGui storage) => storage.Find(null).Select(key =>
        {
            storage.SelectAttributes(key, out var attributes);
            return attributes.EDNo;
        }).OrderBy(no => no).ToArray();

        // A storage backed up to a zip as the storage screen does, and the archive restored into the
        // cleared backup storage as the backup screen does: the documents come back with their data
        // and attributes, and the archive describes the storage it came from.
        [Fact]
        public void StorageIsBackedUpClearedAndRestored()
        {
            StartStorages();
            try
            {
                var storage = BeltatraStg.Storages.Error;
                Insert(storage, "1", "2025-03-10", "<first/>");
                Insert(storage, "2", "2025-03-14", "<second/>");
                var zip = Path.Combine(ToolsTests.NewFolder(), "error.zip");
                StorageBackup.BackupStorage(storage, zip);

                var backup = BeltatraStg.Storages.Backup;
                Insert(backup, "9", "2025-03-01", "<old/>");
                StorageBackup.ClearStorage(backup, 2, DateTime.Today);
                Assert.Empty(backup.Find(null));
                StorageBackup.RestoreStorage(backup, zip, (text, caption, buttons, icon) => DialogResult.No);

                Assert.Equal(new[] { "1", "2" }, EdNumbers(backup));
                var second = backup.Find(null).Single(key => { backup.SelectAttributes(key, out var a); return a.EDNo == "2"; });
                Assert.True(backup.Select(second, out var data, out var attributes));
                Assert.Equal("<second/>", Encoding.UTF8.GetString(data));
                Assert.Equal("2025-03-14", attributes.EDDate);
                var description = StorageBackup.GetBackupDescription(zip).Split(new[] { Environment.NewLine }, StringSplitOptions.None);
                Assert.Equal(new[] { storage.NickName, storage.Name }, description.Take(2));
                Assert.Equal("2", description[3]);
                backup.Clear();
            }
            finally
            {
                BeltatraStg.Done(null);
            }
        }

        // Clearing by date: mode 0 removes that day's documents, mode 1 those before it.
        [Fact]
        public void ClearingByDateRemovesThatDayOrTheDaysBefore()
        {
            StartStorages();
            try
            {
                var storage = BeltatraStg.Storages.Error;
                Insert(storage, "1", "2025-03-10", "<a/>");
                Insert(storage, "2", "2025-03-12", "<b/>");
                Insert(storage, "3", "2025-03-14", "<c/>");

                StorageBackup.ClearStorage(storage, 0, new DateTime(2025, 3, 12));
                WaitFor(() => EdNumbers(storage).SequenceEqual(new[] { "1", "3" }));
                StorageBackup.ClearStorage(storage, 1, new DateTime(2025, 3, 14));
                WaitFor(() => EdNumbers(storage).SequenceEqual(new[] { "3" }));
            }
            finally
            {
                BeltatraStg.Done(null);
            }
        }

        // The integrity check of the installed files against arms.hash: a changed schema is
        // damaged, a missing one not found; the report form names every file.
        [Fact]
        public void InstalledFilesAreCheckedAgainstArmsHash()
        {
            var root = CommonToolsInstall.Ensure();
            SoftwareCheck.Check(false);

            var tslc = Path.Combine(root, "Xsd", "iso20022", "tslc", "tslc.xsd");
            var sen = Path.Combine(root, "Xsd", "sen.xsd");
            var original = File.ReadAllBytes(tslc);
            try
            {
                File.AppendAllText(tslc, " ");
                File.Move(sen, sen + ".moved");
                Assert.Contains("sen.xsd", Assert.Throws<ObvezaApplicationException>(() => SoftwareCheck.Check(false)).Message);
                SoftwareCheck.Check(true);

                var results = new Dictionary<string, string>();
                SoftwareCheck.Check((file, result) => results[file] = result);
                Assert.Equal("", results["ed.xsd"]);
                Assert.NotEqual("", results["tslc.xsd"]);
                Assert.NotEqual("", results[sen]);
                Assert.Contains("TestHost.exe", results.Keys);
            }
            finally
            {
                File.WriteAllBytes(tslc, original);
                if (File.Exists(sen + ".moved"))
                    File.Move(sen + ".moved", sen);
            }
        }

        // Unloading a received SOAP envelope: the document alone, the document with its
        // authentication code beside it, and the document without its protection code with the
        // code beside it.
        [Fact]
        public void ReceivedDocumentIsUnloadedWithItsSignatures()
        {
            var folder = ToolsTests.NewFolder();
            var unl = new UnlDoc();
            using (var stream = File.OpenRead(Data("soap501.xml")))
            {
                Assert.Null(unl.Preparse(stream));
                Assert.Equal("125", unl.DocInfo.strNumber);
                Assert.Equal(22, unl.DocInfo.KALength);
                Assert.Equal(18, unl.DocInfo.ZKLength);

                unl.Save(Path.Combine(folder, "ed.xml"));
                unl.SaveKA(Path.Combine(folder, "ka.xml"));
                unl.SaveZK(Path.Combine(folder, "zk.xml"));
            }
            using (var stream = File.OpenRead(Path.Combine(folder, "ed.xml")))
                Assert.Null(((ED)new EDSerializer().Deserialize(stream)).ZK);
            Assert.Equal(File.ReadAllBytes(Data("ed501zk.xml")), File.ReadAllBytes(Path.Combine(folder, "ka.xml")));
            Assert.Equal("KA-AUTHENTICATION-CODE", Encoding.ASCII.GetString(File.ReadAllBytes(Path.Combine(folder, "ka.xml.ka.p7s"))));
            Assert.Equal("ZK-PROTECTION-CODE", Encoding.ASCII.GetString(File.ReadAllBytes(Path.Combine(folder, "zk.xml.zk.p7s"))));
            var unsigned = File.ReadAllText(Path.Combine(folder, "zk.xml"));
            Assert.DoesNotContain("SigValue", unsigned);
            Assert.Contains("<ed:ProprietoryDocument>UGF5bWVudCBvcmRlciBpbiBmcmVlIGZvcm1hdA==</ed:ProprietoryDocument>", unsigned);
        }

        // A plain document has no authentication code to unload, and one that is no document is
        // reported and kept as it came.
        [Fact]
        public void UnloadingRefusesWhatTheDocumentDoesNotCarry()
        {
            var folder = ToolsTests.NewFolder();
            var plain = new UnlDoc();
            using (var stream = File.OpenRead(Data("ed501zk.xml")))
            {
                Assert.Null(plain.Preparse(stream));
                Assert.Equal(0, plain.DocInfo.KALength);
                Assert.Throws<ObvezaApplicationException>(() => plain.SaveKA(Path.Combine(folder, "ka.xml")));
            }

            var broken = new UnlDoc();
            using (var stream = new MemoryStream(Encoding.ASCII.GetBytes("not a document")))
            {
                Assert.NotNull(broken.Preparse(stream));
                broken.Save(Path.Combine(folder, "raw.bin"));
            }
            Assert.Equal("not a document", File.ReadAllText(Path.Combine(folder, "raw.bin")));
        }

        // Opening a day: errors left in the error storage on that day are found, those of another
        // day are not.
        [Fact]
        public void ErrorsLeftOnTheDayAreFound()
        {
            StartStorages();
            try
            {
                Insert(BeltatraStg.Storages.Error, "1", "2025-03-14", "<a/>");
                Assert.True(OpenDayUtils.CheckErrorsInDay(new DateTime(2025, 3, 14)));
                Assert.False(OpenDayUtils.CheckErrorsInDay(new DateTime(2025, 3, 13)));
            }
            finally
            {
                BeltatraStg.Done(null);
            }
        }

        // Log files packed into a zip as key_name parts; a missing file is skipped, a busy one
        // refused.
        [Fact]
        public void LogFilesAreZipped()
        {
            var folder = ToolsTests.NewFolder();
            var log = Path.Combine(folder, "arms.log");
            File.WriteAllText(log, "record 1");
            var zip = Path.Combine(folder, "logs.zip");
            using (var archive = new UarmZip(zip))
            {
                archive.WriteFile(log, "20250314", "");
                archive.WriteFile(Path.Combine(folder, "missing.log"), "20250314", "");
                using (File.Open(log, FileMode.Open, FileAccess.Read, FileShare.None))
                    Assert.Throws<ObvezaApplicationException>(() => archive.WriteFile(log, "20250315", ""));
            }
            using (var package = Package.Open(zip, FileMode.Open, FileAccess.Read))
            {
                var part = Assert.Single(package.GetParts());
                Assert.Equal("/20250314_arms.log", part.Uri.ToString());
                using (var reader = new StreamReader(part.GetStream()))
                    Assert.Equal("record 1", reader.ReadToEnd());
            }
        }

        // The current user's options kept between sessions, and the list of users with the role
        // the current user has in it.
        [Fact]
        public void CurrentUsersOptionsAndTheUserListAreKept()
        {
            var folder = ToolsTests.NewFolder();
            BeltatraUsr.Init(folder, "kbraib");
            Assert.True(BeltatraUsr.AddUser(new UserInfo { UserName = "kbraib", FullName = "Security officer", Role = UserRole.MELNEMEX }));
            Assert.True(BeltatraUsr.AddUser(new UserInfo { UserName = "kbroper", Role = UserRole.Operator }));
            Assert.False(BeltatraUsr.AddUser(new UserInfo { UserName = "KBROPER" }));
            BeltatraUsr.Options.Set("DocBrowser", "TableView", "true");
            BeltatraUsr.Done();

            BeltatraUsr.Init(folder, "KbrAib");
            Assert.Equal("true", BeltatraUsr.Options.Get("DocBrowser", "TableView", "false"));
            Assert.True(BeltatraUsr.IsCurrent("kbraib"));
            Assert.False(BeltatraUsr.IsCurrent("kbroper"));
            Assert.Equal(UserRole.MELNEMEX, BeltatraUsr.Role);
            var operatorUser = BeltatraUsr.GetUser("kbroper");
            operatorUser.Role = UserRole.Viewer;
            BeltatraUsr.UpdUser(operatorUser);
            Assert.Equal(UserRole.Viewer, BeltatraUsr.GetUser("KBROPER").Role);
            BeltatraUsr.DelUser("kbroper");
            Assert.Equal(new[] { "kbraib" }, BeltatraUsr.GetUsersWithOptions().Select(user => user.UserName));
            BeltatraUsr.Options.Set("DocBrowser", "TableView", "false");
        }

        // Stored documents are reported in the layout the user chose in the document browser.
        [Fact]
        public void StoredDocumentsAreReportedInTheUsersLayout()
        {
            StartStorages();
            try
            {
                var storage = BeltatraStg.Storages.Error;
                var key = Insert(storage, "506", "2025-03-14", new EDSerializer().Serialize(Ed506("pacs.008.001.08")).ToArray(), DocTypes.ED506);
                var file = Path.Combine(ToolsTests.NewFolder(), "report.xml");
                BeltatraUsr.Options.Set("DocBrowser", "TableView", "true");
                Assert.True(GenerateReports.GenRepSelectDoc(new[] { key }, storage, file));
                Assert.Equal("ED506_T", ReportId(XDocument.Load(file)));
                BeltatraUsr.Options.Set("DocBrowser", "TableView", "false");
                Assert.True(GenerateReports.GenRepSelectDoc(new[] { key }, storage, file));
                Assert.Equal(2, XDocument.Load(file).Descendants("fragment").Count());
                Assert.False(GenerateReports.GenRepSelectDoc(new[] { "no such key" }, storage, file));
            }
            finally
            {
                BeltatraStg.Done(null);
            }
        }
    }
}
