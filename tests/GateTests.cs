using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using beltatra.Cfg;
using beltatra.Cfg.ConfigMappers;
using beltatra.Cfg.Constants;
using beltatra.Cfg.EnumTypes;
using beltatra.Cfg.Helpers;
using beltatra.Common.Tools;
using beltatra.Gate;
using beltatra.Gate.MessageRegistrar;
using beltatra.Stg;
using obveza.Crypto;
using obveza.Logs;
using obveza.Sign;
using obveza.Transport;
using obveza.Transport.Amqp;
using obveza.Transport.Http;
using obveza.Transport.ResultTypes;
using obveza.Transport.SvkMqInteraction;
using obveza.Transport.SvkMqInteraction.Transport;
using obveza.Ufebs;
using obveza.Ufebs.Envelope;
using obveza.Ufebs.Enums;
using syvelio.Ufebs;
using syvelio.Ufebs.Serialization;
using Xunit;

namespace beltatra.Tests
{
    /// <summary>
    /// The gates as the start program runs them: RalneVan.Init and Start over a test install, files
    /// dropped into the client and transport folders, RalneVan.Done. RalneVan, the configuration,
    /// the storages, the signer and the logs are static, and a stopped RalneVan does not start
    /// again, so each test runs in an AppDomain of its own over the same temp Root.
    /// </summary>
    public class GateTests
    {
        // ---- jobs ----

        // A client's UFEBS document in Ufebs.In: checked, stored in Input, signed (LocalService wraps
        // the plain ED in a signature envelope), packed, encrypted for the bank and written to the
        // transport's Out folder in a SOAP envelope.
        [Fact]
        public void UfebsDocumentIsStoredSignedAndSent() => Isolated.Run(nameof(UfebsDocumentIsStoredSignedAndSentIn));

        private static void UfebsDocumentIsStoredSignedAndSentIn()
        {
            using (var host = new GateHost(() => beltatraCfg.Mode = WorkMode.LocalService))
            {
                host.Drop(beltatraCfg.Ufebs.In, "doc1.xml", host.Ed501("800000001"));

                var sent = GateHost.WaitFile(beltatraCfg.Transport.Out);
                var envelope = host.BankReads(sent, out byte[] ed, out byte[] ka);
                Assert.Equal(GateHost.ParticipantAddress, envelope.MessageInfo13.From);
                Assert.Equal(GateHost.BankAddress, envelope.MessageInfo13.To.Single());
                Assert.Equal("ED501", envelope.DocInfo13.DocType);
                Assert.Equal("800000001", ((ED501)new EDSerializer().Deserialize(new MemoryStream(ed))).EDNo);
                host.BankSigner.Check(ed, ka, out CertInfo signer);
                Assert.Equal(GateHost.Participant, signer.Uis);

                var input = GateHost.WaitRecord(BeltatraStg.Storages.Input, "800000001", DocState.EdSent);
                Assert.Equal(DocTypes.ED501, input.DocType);
                Assert.Empty(Directory.GetFiles(beltatraCfg.Ufebs.In));
            }
        }

        // A client's own-format file <receiver UIC><EDNo>.* in Own.In becomes an ED501 of the
        // operator's UIC and day with the file as its document and the file name as its attachment;
        // in BankPfr mode it is signed and sent.
        [Fact]
        public void OwnFormatFileIsSentAsEd501() => Isolated.Run(nameof(OwnFormatFileIsSentAsEd501In));

        private static void OwnFormatFileIsSentAsEd501In()
        {
            using (var host = new GateHost(() => beltatraCfg.Mode = WorkMode.BankPfr))
            {
                var content = Encoding.GetEncoding(1251).GetBytes("Платёжное поручение 1");
                host.Drop(beltatraCfg.Own.In, GateHost.Bank + "800000010.txt", content);

                host.BankReads(GateHost.WaitFile(beltatraCfg.Transport.Out), out byte[] ed, out _);
                var ed501 = (ED501)new EDSerializer().Deserialize(new MemoryStream(ed));
                Assert.Equal(new[] { "800000010", GateHost.Participant, host.Date, GateHost.Bank },
                    new[] { ed501.EDNo, ed501.EDAuthor, ed501.EDDate, ed501.ActualReceiver });
                Assert.Equal(content, Convert.FromBase64String(ed501.ProprietoryDocument));
                Assert.Equal(GateHost.Bank + "800000010.txt", Encoding.GetEncoding(1251).GetString(Convert.FromBase64String(ed501.ProprietoryAttachment)));
                GateHost.WaitRecord(BeltatraStg.Storages.Input, "800000010", DocState.EdSent);
            }
        }

        // SWIFT MT files in Swift.In are put into one ED503 per sender and receiver pair (BICs of
        // blocks 1 and 2 through the SWIFT dictionary), numbered, signed and, in DiskInOut mode,
        // sent; a bad last file of the batch goes to Error and the batch is sent without it.
        [Fact]
        public void SwiftMtFilesAreSentInOneEd503() => Isolated.Run(nameof(SwiftMtFilesAreSentInOneEd503In));

        private static void SwiftMtFilesAreSentInOneEd503In()
        {
            using (var host = new GateHost(() => beltatraCfg.Mode = WorkMode.DiskInOut))
            {
                host.Drop(beltatraCfg.Swift.In, "mt1.txt", GateHost.Mt103("0000000001", "PAY-1"));
                host.Drop(beltatraCfg.Swift.In, "mt2.txt", GateHost.Mt103("0000000002", "PAY-2"));
                host.Drop(beltatraCfg.Swift.In, "mt3.txt", Encoding.ASCII.GetBytes("not a SWIFT message"));

                host.BankReads(GateHost.WaitFile(beltatraCfg.Transport.Out), out byte[] ed, out _);
                var ed503 = (ED503)new EDSerializer().Deserialize(new MemoryStream(ed));
                Assert.Equal(new[] { GateHost.Participant, "AAAARUMMXXX", "BBBBRUMMXXX", GateHost.Bank, "2" },
                    new[] { ed503.EDAuthor, ed503.SenderSWIFTBIC, ed503.ReceiverSWIFTBIC, ed503.ActualReceiver, ed503.SWIFTContainerQuantity });
                Assert.Contains(":20:PAY-2", ed503.SWIFTContainer[1].SWIFTDocument);
                Assert.Equal("MT103", ed503.SWIFTContainer[0].FormatType);
                Assert.Empty(Directory.GetFiles(beltatraCfg.Swift.In));
                GateHost.WaitRecord(BeltatraStg.Storages.Input, ed503.EDNo, DocState.EdSent);
            }
        }

        // SWIFT MX files (ISO 20022 with the application header) in SwiftMx.In go base64 into one
        // ED514 per sender and receiver pair and, in FullExchange mode, are signed and sent; a bad
        // last file of the batch goes to Error and the batch is sent without it.
        [Fact]
        public void SwiftMxFilesAreSentInOneEd514() => Isolated.Run(nameof(SwiftMxFilesAreSentInOneEd514In));

        private static void SwiftMxFilesAreSentInOneEd514In()
        {
            using (var host = new GateHost(() => beltatraCfg.Mode = WorkMode.FullExchange))
            {
                host.Drop(beltatraCfg.SwiftMx.In, "mx1.xml", GateHost.Mx("MX-1"));
                host.Drop(beltatraCfg.SwiftMx.In, "mx2.xml", Encoding.ASCII.GetBytes("not an MX message"));

                host.BankReads(GateHost.WaitFile(beltatraCfg.Transport.Out), out byte[] ed, out _);
                var ed514 = (ED514)new EDSerializer().Deserialize(new MemoryStream(ed));
                Assert.Equal(new[] { GateHost.Participant, "AAAARUMMXXX", "BBBBRUMMXXX", GateHost.Bank, "1" },
                    new[] { ed514.EDAuthor, ed514.SenderSWIFTBIC, ed514.ReceiverSWIFTBIC, ed514.ActualReceiver, ed514.SWIFTContainerQuantity });
                Assert.Equal(GateHost.Mx("MX-1"), Convert.FromBase64String(ed514.SwiftMxContainer[0].SWIFTDocument));
                GateHost.WaitRecord(BeltatraStg.Storages.Input, ed514.EDNo, DocState.EdSent);
            }
        }

        // An isolated user's SOAP envelope in Agent.In (the user's UIC in the UIC matching guide) is
        // stored in Input and sent on as it is, from the participant's address with the user's
        // workplace number to the bank.
        [Fact]
        public void AgentEnvelopeIsSentOnFromTheParticipant() => Isolated.Run(nameof(AgentEnvelopeIsSentOnFromTheParticipantIn));

        private static void AgentEnvelopeIsSentOnFromTheParticipantIn()
        {
            using (var host = new GateHost(() =>
            {
                beltatraCfg.BeltatraWorkMode = BeltatraWorkMode.Agent;
                beltatraCfg.Mode = WorkMode.Agent;
                beltatraCfg.UicMatchingGuide.UicList = new[] { GateHost.Isolated + "#0042" };
            }))
            {
                var ed = GateHost.Xml(host.Header(new ED501 { ActualReceiver = GateHost.Bank, ProprietoryDocument = "QUJD" }, "800000020", GateHost.Isolated));
                host.Drop(beltatraCfg.Agent.In, "user.xml", host.Envelope(GateHost.IsolatedAddress, GateHost.ParticipantAddress, "ED501", "800000020", GateHost.Isolated, ed, new byte[] { 1, 2, 3 }));

                var sent = new SoapEnvelope { SigEnvelopeBody = new SigEnvelope() };
                using (var stream = File.OpenRead(GateHost.WaitFile(beltatraCfg.Transport.Out)))
                    sent.Read(stream);
                Assert.Equal(GateHost.ParticipantAddress + "0042", sent.MessageInfo13.From);
                Assert.Equal(GateHost.BankAddress, sent.MessageInfo13.To.Single());
                Assert.Equal(new byte[] { 1, 2, 3 }, sent.SigEnvelopeBody.KA);
                Assert.Equal(ed, ((MemoryStream)sent.SigEnvelopeBody.Object).ToArray());
                GateHost.WaitRecord(BeltatraStg.Storages.Input, "800000020", DocState.EdSent);
            }
        }

        // The service office's channels: a client's SWIFT MX file yyyyMMdd#SND#RCV#no.ED514 (BICs
        // matching its header, the sender a client of the office, the receiver in the office's
        // SWIFT dictionary) becomes an ED514 of that client and, in ServiceOffice mode, is signed
        // and sent; a client's own-format file <sender><receiver><no>.ED501 becomes its ED501 in
        // Input.
        [Fact]
        public void ServiceOfficeClientFilesAreRegisteredAndSent() => Isolated.Run(nameof(ServiceOfficeClientFilesAreRegisteredAndSentIn));

        private static void ServiceOfficeClientFilesAreRegisteredAndSentIn()
        {
            using (var host = new GateHost(GateHost.ServiceOffice))
            {
                var day = host.Day.ToString("yyyyMMdd");
                host.Drop(beltatraCfg.ServiceOffice.SwiftMx514In, $"{day}#CCCCRUMMXXX#BBBBRUMMXXX#800000031.ED514", GateHost.Mx("SO-1", "CCCCRUMMXXX"));
                host.Drop(beltatraCfg.ServiceOffice.OwnIn, GateHost.Client + GateHost.Bank + "800000030.ED501", Encoding.ASCII.GetBytes("own"));

                host.BankReads(GateHost.WaitFile(beltatraCfg.Transport.Out), out byte[] ed, out _);
                var ed514 = (ED514)new EDSerializer().Deserialize(new MemoryStream(ed));
                Assert.Equal(new[] { "800000031", GateHost.Client, "CCCCRUMMXXX", GateHost.Bank },
                    new[] { ed514.EDNo, ed514.EDAuthor, ed514.SenderSWIFTBIC, ed514.ActualReceiver });
                var input = GateHost.WaitRecord(BeltatraStg.Storages.Input, "800000030", DocState.Saved);
                Assert.Equal(new[] { GateHost.Client, "0007" }, new[] { input.EDAuthor, input.WorkplaceNumber });
            }
        }

        // A service-office client's SWIFT MT file yyyyMMdd#SND#RCV#no.ED503 becomes that client's
        // ED503 and, in ServiceOffice mode, is signed and sent.
        [Fact]
        public void ServiceOfficeClientMtIsSent() => Isolated.Run(nameof(ServiceOfficeClientMtIsSentIn));

        private static void ServiceOfficeClientMtIsSentIn()
        {
            using (var host = new GateHost(GateHost.ServiceOffice))
            {
                host.Drop(beltatraCfg.ServiceOffice.SwiftMtIn, $"{host.Day:yyyyMMdd}#CCCCRUMMXXX#BBBBRUMMXXX#800000032.ED503", Encoding.GetEncoding(1251).GetBytes(
                    "{1:F01CCCCRUMMAXXX0000000003}{2:I103BBBBRUMMXXXXN}{4:\r\n:20:SO-MT\r\n:32A:240305RUB1000,\r\n-}"));

                host.BankReads(GateHost.WaitFile(beltatraCfg.Transport.Out), out byte[] ed, out _);
                var ed503 = (ED503)new EDSerializer().Deserialize(new MemoryStream(ed));
                Assert.Equal(new[] { "800000032", GateHost.Client, GateHost.Bank }, new[] { ed503.EDNo, ed503.EDAuthor, ed503.ActualReceiver });
            }
        }

        // The bank's ED501 in a SOAP envelope in Transport.In: received, decrypted and unpacked, its
        // KA and ZK checked against the bank's certificate, validated, stored in Accept; its
        // signature envelope goes to Ufebs.Out and its document and attachment to Own.Out.
        [Fact]
        public void BankEd501IsCheckedAcceptedAndUnloaded() => Isolated.Run(nameof(BankEd501IsCheckedAcceptedAndUnloadedIn));

        private static void BankEd501IsCheckedAcceptedAndUnloadedIn()
        {
            using (var host = new GateHost())
            {
                var ed501 = host.Header(new ED501 { ActualReceiver = GateHost.Participant, ProprietoryDocument = "QUJD",
                    ProprietoryAttachment = Convert.ToBase64String(Encoding.ASCII.GetBytes("a.txt")) }, "123", GateHost.Bank);
                host.Drop(beltatraCfg.Transport.In, "answer.xml", host.BankSends(ed501, out byte[] signedEd));

                var unloaded = GateHost.WaitFile(beltatraCfg.Ufebs.Out);
                Assert.Equal("answer.xml", Path.GetFileName(unloaded));
                var sigEnvelope = Utils.ParseSigEnvelopeFile(unloaded, Path.Combine(Directories.Common.Tmp, "x"));
                Assert.Equal(signedEd, sigEnvelope.byteObject);
                host.BankSigner.Check(signedEd, sigEnvelope.KA, out _);
                var document = Path.Combine(beltatraCfg.Own.Out, $"{GateHost.Bank}-{host.Date}-123.Document");
                Assert.Equal("ABC", GateHost.WaitText(document, "ABC"));
                Assert.Equal("a.txt", File.ReadAllText(Path.Combine(beltatraCfg.Own.Out, $"{GateHost.Bank}-{host.Date}-123.Attachment")));
                GateHost.WaitRecord(BeltatraStg.Storages.Accept, "123", DocState.ACC_PROC_ERROR_REPEAT);
                Assert.Empty(Directory.GetFiles(beltatraCfg.Transport.In));
            }
        }

        // After a document is sent, the bank's transport ticket for its envelope (result 0000) marks
        // the sent message and the document Delivered, and the bank's answer that names the
        // document as its initial ED is put on the document by GateMon with the response line.
        [Fact]
        public void TicketAndResponseMarkTheSentDocument() => Isolated.Run(nameof(TicketAndResponseMarkTheSentDocumentIn));

        private static void TicketAndResponseMarkTheSentDocumentIn()
        {
            using (var host = new GateHost(() => beltatraCfg.Mode = WorkMode.LocalService))
            {
                host.Drop(beltatraCfg.Ufebs.In, "doc.xml", host.Ed501("800000040"));
                var sent = host.BankReads(GateHost.WaitFile(beltatraCfg.Transport.Out), out _, out _);
                GateHost.WaitRecord(BeltatraStg.Storages.Input, "800000040", DocState.EdSent);

                host.Drop(beltatraCfg.Transport.In, "ticket.xml", GateHost.Ticket(sent.MessageInfo13.MessageID, "0000"));
                var message = GateHost.WaitRecord(BeltatraStg.Storages.Send, "800000040", DocState.Delivered);
                Assert.Equal(sent.MessageInfo13.MessageID, message.MessageId);
                GateHost.WaitRecord(BeltatraStg.Storages.Input, "800000040", DocState.Delivered);

                var answer = host.Header(new ED501 { ActualReceiver = GateHost.Participant, ProprietoryDocument = "QUJD",
                    InitialED = new InitialED { EDNo = "800000040", EDDate = host.Date, EDAuthor = GateHost.Participant } }, "7", GateHost.Bank);
                host.Drop(beltatraCfg.Transport.In, "answer.xml", host.BankSends(answer, out _, sent.MessageInfo13.MessageID));
                var input = GateHost.WaitRecord(BeltatraStg.Storages.Input, "800000040", DocState.RBK_BANK);
                Assert.Contains("*501*7*" + host.Date + "*" + GateHost.Bank + "*", input.Response);
                GateHost.WaitRecord(BeltatraStg.Storages.Accept, "7", DocState.ACC_PROC_ERROR_REPEAT);
            }
        }

        // The bank's ED503 gives each of its MT messages to Swift.Out as <envelope><session>.txt; the
        // bank's ED508 on an ED503 the participant sent gives an MT F21 ticket per message with the
        // sent message's field 108.
        [Fact]
        public void BankSwiftMessagesAndTicketsGoToSwiftOut() => Isolated.Run(nameof(BankSwiftMessagesAndTicketsGoToSwiftOutIn));

        private static void BankSwiftMessagesAndTicketsGoToSwiftOutIn()
        {
            using (var host = new GateHost(() => beltatraCfg.Mode = WorkMode.DiskInOut))
            {
                host.Drop(beltatraCfg.Swift.In, "mt1.txt", GateHost.Mt103("0000000001", "PAY-1", "{3:{108:MYREF}}"));
                host.BankReads(GateHost.WaitFile(beltatraCfg.Transport.Out), out byte[] sentEd, out _);
                var sent = (ED503)new EDSerializer().Deserialize(new MemoryStream(sentEd));

                var ed508 = host.Header(new ED508 { SenderSWIFTBIC = "BBBBRUMMXXX", EDRefID = new EDRefID { EDNo = sent.EDNo, EDDate = sent.EDDate, EDAuthor = sent.EDAuthor } }, "8", GateHost.Bank);
                ed508.SWIFTDocCtrlInfo.Add(new SwiftDocCtrlInfo { TerminalSessionNum = "0000000001", SWIFTCtrlCode = "0" });
                host.Drop(beltatraCfg.Transport.In, "ed508.xml", host.BankSends(ed508, out _));
                var ticket = Path.Combine(beltatraCfg.Swift.Out, "ed5080000000001.txt");
                var text = GateHost.WaitText(ticket, "{1:F21");
                Assert.Contains("{451:1}", text);
                Assert.Contains("{108:MYREF}", text);

                var ed503 = host.Header(new ED503 { SenderSWIFTBIC = "BBBBRUMMXXX", ReceiverSWIFTBIC = "AAAARUMMXXX", ActualReceiver = GateHost.Participant, SWIFTContainerQuantity = "1" }, "9", GateHost.Bank);
                ed503.SWIFTContainer.Add(new SwiftContainer("0000000009", "MT103", "{1:F01BBBBRUMMAXXX0000000009}{2:O103AAAARUMMXXXXN}{4:\r\n:20:IN-1\r\n-}"));
                host.Drop(beltatraCfg.Transport.In, "in503.xml", host.BankSends(ed503, out _));
                var mt = Path.Combine(beltatraCfg.Swift.Out, "in5030000000009.txt");
                Assert.Contains(":20:IN-1", GateHost.WaitText(mt, "{1:F01"));
            }
        }

        // The automatic ED598 receipt on the bank's ED503 that asks for one gives the time it was
        // made in UTC, as its 'Z' says, also on a host in another zone.
        [Fact]
        public void Ed598ReceiptTimeIsInUtc()
        {
            var zone = Environment.GetEnvironmentVariable("TZ");
            Environment.SetEnvironmentVariable("TZ", "Europe/Moscow");
            try
            {
                Isolated.Run(nameof(Ed598ReceiptTimeIsInUtcIn));
            }
            finally
            {
                Environment.SetEnvironmentVariable("TZ", zone);
            }
        }

        private static void Ed598ReceiptTimeIsInUtcIn()
        {
            using (var host = new GateHost(() => { beltatraCfg.Mode = WorkMode.DiskInOut; beltatraCfg.Processing.IsEd598AutoSendEnabled = true; }))
            {
                var ed503 = host.Header(new ED503 { SenderSWIFTBIC = "BBBBRUMMXXX", ReceiverSWIFTBIC = "AAAARUMMXXX", ActualReceiver = GateHost.Participant, SWIFTContainerQuantity = "1",
                    IsNotice = "1", InitialED = new InitialED { EDNo = "5", EDDate = host.Date, EDAuthor = GateHost.Bank } }, "9", GateHost.Bank);
                ed503.SWIFTContainer.Add(new SwiftContainer("0000000009", "MT103", "{1:F01BBBBRUMMAXXX0000000009}{2:O103AAAARUMMXXXXN}{4:\r\n:20:IN-1\r\n-}"));
                host.Drop(beltatraCfg.Transport.In, "in503.xml", host.BankSends(ed503, out _));

                StorageAttributes receipt = null;
                GateHost.Wait(() => (receipt = GateHost.Records(BeltatraStg.Storages.Input).FirstOrDefault(a => a.DocType == DocTypes.ED598)) != null, "an ED598 in Input");
                Assert.True(BeltatraStg.Storages.Input.SelectData(receipt.RecId, out byte[] data));
                var made = DateTime.ParseExact(((ED598)Utils.ParseSigEnvelope(data)).ReceiptDateTime, "yyyy-MM-ddTHH:mm:ssZ", System.Globalization.CultureInfo.InvariantCulture,
                    System.Globalization.DateTimeStyles.AdjustToUniversal);
                Assert.InRange((DateTime.UtcNow - made).TotalMinutes, 0, 5);
            }
        }

        // With the SWIFT channel's AddSource on, the MT ticket for the bank's ED508 ends with the
        // sent message's blocks as the client wrote them.
        [Fact]
        public void SwiftTicketCarriesTheSentMessagesBlocks() => Isolated.Run(nameof(SwiftTicketCarriesTheSentMessagesBlocksIn));

        private static void SwiftTicketCarriesTheSentMessagesBlocksIn()
        {
            using (var host = new GateHost(() => { beltatraCfg.Mode = WorkMode.DiskInOut; beltatraCfg.Swift.AddSource = true; }))
            {
                host.Drop(beltatraCfg.Swift.In, "mt1.txt", GateHost.Mt103("0000000001", "PAY-1"));
                host.BankReads(GateHost.WaitFile(beltatraCfg.Transport.Out), out byte[] sentEd, out _);
                var sent = (ED503)new EDSerializer().Deserialize(new MemoryStream(sentEd));

                var ed508 = host.Header(new ED508 { SenderSWIFTBIC = "BBBBRUMMXXX", EDRefID = new EDRefID { EDNo = sent.EDNo, EDDate = sent.EDDate, EDAuthor = sent.EDAuthor } }, "8", GateHost.Bank);
                ed508.SWIFTDocCtrlInfo.Add(new SwiftDocCtrlInfo { TerminalSessionNum = "0000000001", SWIFTCtrlCode = "0" });
                host.Drop(beltatraCfg.Transport.In, "ed508.xml", host.BankSends(ed508, out _));
                var ticket = Path.Combine(beltatraCfg.Swift.Out, "ed5080000000001.txt");
                Assert.Contains("{1:F01AAAARUMMAXXX0000000001}{2:I103BBBBRUMMXXXXN}{4:", GateHost.WaitText(ticket, "{1:F21"));
            }
        }

        // The bank's ED574 (its SWIFT dictionary of participants) replaces the dictionary part it
        // names, so a member it adds is found by UIC and SWIFT BIC.
        [Fact]
        public void BankEd574UpdatesTheSwiftDictionary() => Isolated.Run(nameof(BankEd574UpdatesTheSwiftDictionaryIn));

        private static void BankEd574UpdatesTheSwiftDictionaryIn()
        {
            using (var host = new GateHost())
            {
                Assert.Null(SwiftBic.Instance.findUIS("4525123456"));
                var ed574 = host.Dictionary(GateHost.Participant, "AAAARUMMXXX", GateHost.Bank, "BBBBRUMMXXX", "4525123456", "DDDDRUMMXXX");
                ed574.EDNo = "574";
                host.Drop(beltatraCfg.Transport.In, "ed574.xml", host.BankSends(ed574, out _));

                GateHost.Wait(() => SwiftBic.Instance.findUIS("4525123456") != null, "the new member");
                Assert.Equal("4525123456", SwiftBic.Instance.findUIS("4525123456").UIS);
                GateHost.WaitRecord(BeltatraStg.Storages.Accept, "574", DocState.ACC_PROC_ERROR_REPEAT);
            }
        }

        // The same exchange over the SVK: the participant's envelope goes to the SVK (MQ queues of
        // stubs/mqic, or stubs/svkhttp's HTTP queues) and is marked SendOk; the bank's answer taken
        // from the SVK is checked, accepted and unloaded.
        [Theory]
        [InlineData("MQ")]
        [InlineData("HTTP")]
        public void ExchangeOverSvk(string protocol) => Isolated.Run(nameof(ExchangeOverSvkIn), protocol);

        private static void ExchangeOverSvkIn(string protocol)
        {
            using (var svk = new Svk(protocol == "HTTP"))
            using (var host = new GateHost(() =>
            {
                beltatraCfg.Mode = WorkMode.LocalService;
                beltatraCfg.Transport.OutEnabled = beltatraCfg.Transport.InEnabled = false;
                beltatraCfg.Transport.UseSvkSnd = beltatraCfg.Transport.UseSvkRcv = true;
                svk.Configure();
            }))
            {
                host.Drop(beltatraCfg.Ufebs.In, "doc.xml", host.Ed501("800000050"));
                GateHost.WaitRecord(BeltatraStg.Storages.Send, "800000050", DocState.SendOk);
                var item = svk.BankReceives();
                var sent = host.BankReads(item.Data, out byte[] ed, out _);
                Assert.Equal("800000050", ((ED501)new EDSerializer().Deserialize(new MemoryStream(ed))).EDNo);

                var answer = host.Header(new ED501 { ActualReceiver = GateHost.Participant, ProprietoryDocument = "QUJD" }, "51", GateHost.Bank);
                svk.BankSends("answer.xml", host.BankSends(answer, out _, sent.MessageInfo13.MessageID));
                GateHost.WaitFile(beltatraCfg.Ufebs.Out);
                GateHost.WaitRecord(BeltatraStg.Storages.Accept, "51", DocState.ACC_PROC_ERROR_REPEAT);
            }
        }

        // Client channels over AMQP (the broker on 127.0.0.1:5672): a client's document taken from
        // Ufebs' input queue is stored and sent; the bank's answer for the client is put into
        // Ufebs' output queue as its signature envelope.
        [Fact]
        public void ClientChannelsOverAmqp() => Isolated.Run(nameof(ClientChannelsOverAmqpIn));

        private static void ClientChannelsOverAmqpIn()
        {
            var queue = "gate-" + Guid.NewGuid().ToString("N");
            using (var host = new GateHost(() =>
            {
                GateHost.Amqp(WorkMode.LocalService);
                beltatraCfg.Ufebs.InAmqp = queue + ".in";
                beltatraCfg.Ufebs.OutAmqp = queue + ".out";
                beltatraCfg.Own.InAmqp = beltatraCfg.Own.OutAmqp = queue + ".own";
                beltatraCfg.Swift.InAmqp = beltatraCfg.Swift.OutAmqp = queue + ".swift";
                beltatraCfg.SwiftMx.InAmqp = beltatraCfg.SwiftMx.OutAmqp = queue + ".swiftmx";
            }))
            {
                var guest = new GetPropertyWrapper(() => "guest");
                var client = AmqpFactory.CreateMessageSender("amqp://127.0.0.1:5672/" + queue + ".in", false, false, false, guest, guest);
                Assert.True(client.Put("doc.xml", host.Ed501("800000060")).Processed);
                client.Close();
                host.BankReads(GateHost.WaitFile(beltatraCfg.Transport.Out), out byte[] ed, out _);
                Assert.Equal("800000060", ((ED501)new EDSerializer().Deserialize(new MemoryStream(ed))).EDNo);

                var answer = host.Header(new ED501 { ActualReceiver = GateHost.Participant, ProprietoryDocument = "QUJD" }, "61", GateHost.Bank);
                host.Drop(beltatraCfg.Transport.In, "answer.xml", host.BankSends(answer, out byte[] signedEd));
                var receiver = AmqpFactory.CreateMessageReceiver("amqp://127.0.0.1:5672/" + queue + ".out", false, false, guest, guest, 1);
                SourceItem item = null;
                GateHost.Wait(() => (item = receiver.GetNextItem(out var read)) != null && read.DataRead, "the answer in the client's queue");
                receiver.Delete(item);
                receiver.Close();
                Assert.Equal("answer.xml", item.Filename);
                var sigEnvelope = new SigEnvelope();
                sigEnvelope.Load(new MemoryStream(item.Data));
                Assert.Equal(signedEd, ((MemoryStream)sigEnvelope.Object).ToArray());
            }
        }

        // A client's MT message taken from SWIFT's input queue is accepted through the link that
        // received it while its ED503 is made, so the broker does not hand it on again: the next
        // message goes into an ED503 of its own and the first is sent only once.
        [Fact]
        public void ClientMtOverAmqpIsSentOnce() => Isolated.Run(nameof(ClientMtOverAmqpIsSentOnceIn));

        private static void ClientMtOverAmqpIsSentOnceIn()
        {
            var queue = "gate-" + Guid.NewGuid().ToString("N");
            using (var host = new GateHost(() =>
            {
                GateHost.Amqp(WorkMode.DiskInOut);
                beltatraCfg.Ufebs.InAmqp = beltatraCfg.Ufebs.OutAmqp = beltatraCfg.Own.InAmqp = beltatraCfg.Own.OutAmqp = queue + ".other";
                beltatraCfg.SwiftMx.InAmqp = beltatraCfg.SwiftMx.OutAmqp = beltatraCfg.Swift.OutAmqp = queue + ".other";
                beltatraCfg.Swift.InAmqp = queue + ".swift";
            }))
            {
                var guest = new GetPropertyWrapper(() => "guest");
                var client = AmqpFactory.CreateMessageSender("amqp://127.0.0.1:5672/" + queue + ".swift", false, false, false, guest, guest);
                Assert.True(client.Put("mt1.txt", GateHost.Mt103("0000000001", "PAY-1")).Processed);
                GateHost.WaitFile(beltatraCfg.Transport.Out);
                Assert.True(client.Put("mt2.txt", GateHost.Mt103("0000000002", "PAY-2")).Processed);
                client.Close();

                var sent = new List<string>();
                GateHost.Wait(() => (sent = Directory.GetFiles(beltatraCfg.Transport.Out).SelectMany(file =>
                {
                    host.BankReads(file, out byte[] ed, out _);
                    return ((ED503)new EDSerializer().Deserialize(new MemoryStream(ed))).SWIFTContainer.Select(c => c.SWIFTDocument);
                }).ToList()).Any(d => d.Contains(":20:PAY-2")), "PAY-2 in an ED503");
                Assert.Equal(2, sent.Count);
            }
        }

        // A document that fails logical control (another day, an author who is not a client) is
        // refused: its report <file>;0.rpt in Log names each fault, and the file goes to the Error
        // storage with the report; nothing is stored in Input or sent.
        [Fact]
        public void UfebsDocumentFailingControlIsRefusedWithReport() => Isolated.Run(nameof(UfebsDocumentFailingControlIsRefusedWithReportIn));

        private static void UfebsDocumentFailingControlIsRefusedWithReportIn()
        {
            using (var host = new GateHost(() => beltatraCfg.Mode = WorkMode.LocalService))
            {
                var ed = host.Header(new ED501 { ActualReceiver = GateHost.Bank, ProprietoryDocument = "QUJD" }, "800000002", "4525999999");
                ed.EDDate = host.Day.AddDays(-1).ToString("yyyy-MM-dd");
                host.Drop(beltatraCfg.Ufebs.In, "bad.xml", GateHost.Xml(ed));

                var error = GateHost.WaitRecord(BeltatraStg.Storages.Error, "800000002", DocState.InvalidFormat);
                var report = Path.Combine(Directories.Common.Log, "bad.xml;0.rpt");
                Assert.Equal(report, error.LogFileName);
                var lines = File.ReadAllLines(report, Encoding.GetEncoding(1251));
                Assert.Contains(lines, l => l.Contains("4525999999"));
                Assert.Contains(lines, l => l.Contains(ed.EDDate));
                Assert.Empty(GateHost.Records(BeltatraStg.Storages.Input));
                Assert.Empty(Directory.GetFiles(beltatraCfg.Transport.Out));
            }
        }
        // ---- rules ----

        // A client's document in a signature envelope is judged by the certificate of its KA: one
        // signed with a key whose certificate has the regulation's policy is taken, also when the
        // participant's own certificate has another policy.
        [Fact]
        public void ClientKaIsJudgedByItsSignersPolicy() => Isolated.Run(nameof(ClientKaIsJudgedByItsSignersPolicyIn));

        private static void ClientKaIsJudgedByItsSignersPolicyIn()
        {
            using (var host = new GateHost())
            {
                var validata = Path.Combine(Mono.Unix.Native.Syscall.getpwuid(Mono.Unix.Native.Syscall.getuid()).pw_dir, ".Validata");
                var own = Path.Combine(validata, "beltatra-gate-" + Process.GetCurrentProcess().Id);
                var other = own + "-other-policy";
                Directory.CreateDirectory(other);
                try
                {
                    File.Copy(Path.Combine(own, "local.gdbm"), Path.Combine(other, "local.gdbm"));
                    File.WriteAllText(Path.Combine(other, "local.pse"), File.ReadAllText(Path.Combine(own, "local.pse")).Replace("policy=1.3.6.1.4.1.3670.4.20.20", "policy=1.2.643.100.113.1"));
                    ObvezaSign.Done();
                    ObvezaSign.Init(true, new NamedProfile(Path.GetFileName(other)));

                    var ed = host.Ed501("800000130");
                    host.BankSigner.Sign(ed, out byte[] ka);
                    host.Drop(beltatraCfg.Ufebs.In, "signed.xml", Utils.MakeSigEnvelopeStream(new SigEnvelope { KA = ka, byteObject = ed }).ToArray());
                    GateHost.WaitRecord(BeltatraStg.Storages.Input, "800000130", DocState.Saved);
                }
                finally
                {
                    Directory.Delete(other, true);
                }
            }
        }

        private sealed class NamedProfile : SignProxy
        {
            private readonly string _profile;
            public NamedProfile(string profile) => _profile = profile;
            public override void Init(bool pkcs7) => Init(_profile, pkcs7);
        }

        // With the duplicate check on, a second document with the same author, date and number is
        // refused to the Error storage, and only the first is stored.
        [Fact]
        public void SecondDocumentWithTheSameNumberIsRefused() => Isolated.Run(nameof(SecondDocumentWithTheSameNumberIsRefusedIn));

        private static void SecondDocumentWithTheSameNumberIsRefusedIn()
        {
            using (var host = new GateHost())
            {
                host.Drop(beltatraCfg.Ufebs.In, "first.xml", host.Ed501("800000070"));
                GateHost.WaitRecord(BeltatraStg.Storages.Input, "800000070", DocState.Saved);
                host.Drop(beltatraCfg.Ufebs.In, "second.xml", host.Ed501("800000070"));

                var error = GateHost.WaitRecord(BeltatraStg.Storages.Error, "800000070", DocState.InvalidFormat);
                Assert.Equal("second.xml", error.FileName);
                Assert.Single(GateHost.Records(BeltatraStg.Storages.Input));
            }
        }

        // An isolated user's envelope without its document header is refused to the Error storage
        // with the reason that it lacks the required data.
        [Fact]
        public void AgentEnvelopeWithoutItsDocumentHeaderIsRefused() => Isolated.Run(nameof(AgentEnvelopeWithoutItsDocumentHeaderIsRefusedIn));

        private static void AgentEnvelopeWithoutItsDocumentHeaderIsRefusedIn()
        {
            using (var host = new GateHost(() => beltatraCfg.BeltatraWorkMode = BeltatraWorkMode.Agent))
            {
                var envelope = new SoapEnvelope(new MessageInfo13 { From = GateHost.IsolatedAddress, To = new List<string> { GateHost.ParticipantAddress },
                    MessageID = "guid:" + Guid.NewGuid().ToString("N"), MessageType = "1", Priority = "5" }, null, new SigEnvelope { KA = new byte[] { 1 }, byteObject = new byte[] { 1 } });
                var stream = new MemoryStream();
                envelope.Save(stream);
                host.Drop(beltatraCfg.Agent.In, "nohead.xml", stream.ToArray());

                GateHost.Wait(() => GateHost.Records(BeltatraStg.Storages.Error).Count == 1, "the refused envelope");
                Assert.Equal("Конверт не содержит обязательных данных. ", GateHost.Records(BeltatraStg.Storages.Error)[0].Reason);
            }
        }

        // An answer is accepted only when its KA verifies with the bank's certificate: a changed
        // byte of the KA, or a KA and ZK of another key than the bank's (the participant's own),
        // puts the envelope aside and nothing reaches Accept or the client's folder.
        [Fact]
        public void AnswerWithoutTheBanksSignatureIsRefused() => Isolated.Run(nameof(AnswerWithoutTheBanksSignatureIsRefusedIn));

        private static void AnswerWithoutTheBanksSignatureIsRefusedIn()
        {
            using (var host = new GateHost())
            {
                var ed = host.Header(new ED501 { ActualReceiver = GateHost.Participant, ProprietoryDocument = "QUJD" }, "80", GateHost.Bank);
                var envelope = new SoapEnvelope { SigEnvelopeBody = new SigEnvelope() };
                envelope.Read(new MemoryStream(host.BankSends(ed, out _)));
                envelope.SigEnvelopeBody.KA[10] ^= 1;
                var tampered = new MemoryStream();
                envelope.Save(tampered);
                host.Drop(beltatraCfg.Transport.In, "tampered.xml", tampered.ToArray());

                ed.EDNo = "81";
                host.Drop(beltatraCfg.Transport.In, "foreign.xml", host.BankSends(ed, out _, signer: ObvezaSign.Sign));

                GateHost.Wait(() => GateHost.Records(BeltatraStg.Storages.Error).Count == 2, "two refused answers");
                Assert.Empty(GateHost.Records(BeltatraStg.Storages.Accept));
                Assert.Empty(Directory.GetFiles(beltatraCfg.Ufebs.Out));
            }
        }

        // A transport ticket with another result code than 0000 marks the sent message
        // DeliverError, with the ticket's code in the document's response.
        [Fact]
        public void TicketWithAnErrorCodeMarksTheMessageNotDelivered() => Isolated.Run(nameof(TicketWithAnErrorCodeMarksTheMessageNotDeliveredIn));

        private static void TicketWithAnErrorCodeMarksTheMessageNotDeliveredIn()
        {
            using (var host = new GateHost(() => beltatraCfg.Mode = WorkMode.LocalService))
            {
                host.Drop(beltatraCfg.Ufebs.In, "doc.xml", host.Ed501("800000090"));
                var sent = host.BankReads(GateHost.WaitFile(beltatraCfg.Transport.Out), out _, out _);
                GateHost.WaitRecord(BeltatraStg.Storages.Input, "800000090", DocState.EdSent);

                host.Drop(beltatraCfg.Transport.In, "ticket.xml", GateHost.Ticket(sent.MessageInfo13.MessageID, "0101"));
                GateHost.WaitRecord(BeltatraStg.Storages.Send, "800000090", DocState.DeliverError);
                var input = GateHost.WaitRecord(BeltatraStg.Storages.Input, "800000090", DocState.DeliverError);
                Assert.Contains("*0101*ticket.xml", input.Response);
            }
        }

        // A document handed to the send gate that it cannot make into an envelope (its stored data
        // is no signature envelope) goes to the Error storage, and the client's next document is
        // still signed and sent.
        [Fact]
        public void DocumentTheSendGateRefusesDoesNotHoldUpTheNextOne() => Isolated.Run(nameof(DocumentTheSendGateRefusesDoesNotHoldUpTheNextOneIn));

        private static void DocumentTheSendGateRefusesDoesNotHoldUpTheNextOneIn()
        {
            using (var host = new GateHost(() => beltatraCfg.Mode = WorkMode.LocalService))
            {
                host.HandOver("800000110", "broken.xml", Encoding.ASCII.GetBytes("not an envelope"));
                GateHost.Wait(() => GateHost.Records(BeltatraStg.Storages.Error).Count == 1, "the refused document in Error");

                host.Drop(beltatraCfg.Ufebs.In, "next.xml", host.Ed501("800000111"));
                Assert.Equal("800000111", host.BankReads(GateHost.WaitFile(beltatraCfg.Transport.Out), out _, out _).DocInfo13.DocNo);
                GateHost.WaitRecord(BeltatraStg.Storages.Input, "800000111", DocState.EdSent);
            }
        }

        // A large document (its envelope over the 1 MB kept in memory) handed to the send gate
        // while the transport's Out folder is away is written there once the folder is back.
        [Fact]
        public void LargeDocumentIsSentOnceTheOutFolderIsBack() => Isolated.Run(nameof(LargeDocumentIsSentOnceTheOutFolderIsBackIn));

        private static void LargeDocumentIsSentOnceTheOutFolderIsBackIn()
        {
            using (var host = new GateHost(() => beltatraCfg.Mode = WorkMode.LocalService))
            {
                var ed = GateHost.Xml(host.Header(new ED501 { ActualReceiver = GateHost.Bank, ProprietoryDocument = Convert.ToBase64String(new byte[900000]) }, "800000120"));
                Directory.Delete(beltatraCfg.Transport.Out);
                host.HandOver("800000120", "large.xml", Utils.MakeSigEnvelopeStream(Utils.MakeSigEnvelope(ed)).ToArray());
                GateHost.Wait(() => File.Exists(Path.Combine(Directories.Common.Tmp, "large.xml")), "the envelope made");
                Thread.Sleep(2000);

                Directory.CreateDirectory(beltatraCfg.Transport.Out);
                host.BankReads(GateHost.WaitFile(beltatraCfg.Transport.Out), out byte[] sent, out _);
                Assert.Equal(ed, sent);
                GateHost.WaitRecord(BeltatraStg.Storages.Input, "800000120", DocState.EdSent);
            }
        }

        // A SWIFT envelope that cannot be stored while the Input storage's folder is away stays in
        // the store queue, and is stored and sent once the folder is back; the gate then counts no
        // work in progress.
        [Fact]
        public void SwiftEnvelopeIsStoredOnceTheInputFolderIsBack() => Isolated.Run(nameof(SwiftEnvelopeIsStoredOnceTheInputFolderIsBackIn));

        private static void SwiftEnvelopeIsStoredOnceTheInputFolderIsBackIn()
        {
            using (var host = new GateHost(() => beltatraCfg.Mode = WorkMode.DiskInOut))
            {
                var gate = RalneVan.Gates.OfType<beltatra.Gate.SAX.SwiftMtProcessing.GateEd503>().Single();
                var input = Path.GetDirectoryName(BeltatraStg.GateStorages.Input.GetDataFilename("1"));
                Directory.Delete(input, true);
                host.Drop(beltatraCfg.Swift.In, "mt1.txt", GateHost.Mt103("0000000001", "PAY-1"));
                GateHost.Wait(() => gate.Status.Bad > 0, "the envelope's failed store");

                Directory.CreateDirectory(input);
                host.BankReads(GateHost.WaitFile(beltatraCfg.Transport.Out), out byte[] ed, out _);
                GateHost.WaitRecord(BeltatraStg.Storages.Input, ((ED503)new EDSerializer().Deserialize(new MemoryStream(ed))).EDNo, DocState.EdSent);
                GateHost.Wait(() => Ui.Field<int>(gate, "_processingStateValue") == 0, "no work in progress");
            }
        }

        // At the next start the send gate queues again the documents handed over to it and not yet
        // sent (in Sending, as the operator's send leaves them), not the ones it has sent: only the
        // waiting one goes out.
        [Fact]
        public void OnlyTheDocumentNotYetSentIsSentAtTheNextStart()
        {
            Isolated.Run(nameof(OneSentAndOneHandedOverIn));
            Isolated.Run(nameof(TheNextStartIn));
        }

        private static void OneSentAndOneHandedOverIn()
        {
            using (var host = new GateHost(() => beltatraCfg.Mode = WorkMode.LocalService))
            {
                host.Drop(beltatraCfg.Ufebs.In, "sent.xml", host.Ed501("800000100"));
                GateHost.WaitRecord(BeltatraStg.Storages.Input, "800000100", DocState.EdSent);

                host.HandOver("800000101", "waiting.xml", Utils.MakeSigEnvelopeStream(Utils.MakeSigEnvelope(host.Ed501("800000101"))).ToArray(), register: false);
                GateHost.WaitRecord(BeltatraStg.Storages.Input, "800000101", DocState.Sending);
            }
        }

        private static void TheNextStartIn()
        {
            using (var host = new GateHost(() => beltatraCfg.Mode = WorkMode.LocalService, again: true))
            {
                Assert.Equal("800000101", host.BankReads(GateHost.WaitFile(beltatraCfg.Transport.Out), out _, out _).DocInfo13.DocNo);
                GateHost.WaitRecord(BeltatraStg.Storages.Input, "800000101", DocState.EdSent);
                Assert.Single(Directory.GetFiles(beltatraCfg.Transport.Out));
                Assert.Equal(DocState.EdSent, GateHost.Records(BeltatraStg.Storages.Input).Single(a => a.EDNo == "800000100").State);
            }
        }

        // ---- the registrar of a channel over AMQP ----

        // The registrar registers each message its receiver gives; a read that fails is logged and
        // tried again after the update interval, and the messages after it are still registered.
        [Fact]
        public void RegistrarGoesOnAfterAFailedRead()
        {
            var receiver = new QueueReceiver();
            var registered = new ConcurrentQueue<string>();
            var registrar = new MessageRegistrar<QueueFileInfo>("test", receiver, info => registered.Enqueue(info.Filename));
            foreach (var entry in new object[] { "a.xml", new IOException("connection lost"), "b.xml", "c.xml" })
                receiver.Entries.Enqueue(entry);
            try
            {
                Assert.Equal(RegistrarStatus.E_SUCCESS, registrar.Start("queue"));
                GateHost.Wait(() => registered.Count == 2, "two messages registered");
                Assert.Equal(new[] { "a.xml", "b.xml" }, registered.ToArray());
            }
            finally
            {
                registrar.Done();
            }
        }

        // A registrar stopped and started again reads with one loop: the loop of the first start
        // ends with the stop and does not go on reading beside the new one.
        [Fact]
        public void RegistrarStartedAgainReadsWithOneLoop()
        {
            var receiver = new QueueReceiver();
            var registrar = new MessageRegistrar<QueueFileInfo>("test", receiver, info => { });
            registrar.Start("queue");
            registrar.Done();
            registrar.Start("queue");
            try
            {
                Assert.Equal(2, receiver.Reads);
                receiver.Answer(0, "a.xml");
                receiver.Answer(1, "b.xml");
                GateHost.Wait(() => receiver.Reads >= 3, "the read ahead after a message");
                Thread.Sleep(1000);
                Assert.Equal(3, receiver.Reads);
            }
            finally
            {
                registrar.Done();
            }
        }

        /// <summary>
        /// A receiver whose reads take its entries in turn, or wait for an answer when there is
        /// none: a name is a message of that file name, an exception is thrown from the read.
        /// </summary>
        private sealed class QueueReceiver : IMessageReceiver
        {
            public readonly ConcurrentQueue<object> Entries = new ConcurrentQueue<object>();
            private readonly List<TaskCompletionSource<ReceiveMessageResult>> _reads = new List<TaskCompletionSource<ReceiveMessageResult>>();

            public int Reads { get { lock (_reads) return _reads.Count; } }

            public Task<ReceiveMessageResult> GetNextItemAsync()
            {
                var read = new TaskCompletionSource<ReceiveMessageResult>(TaskCreationOptions.RunContinuationsAsynchronously);
                lock (_reads) _reads.Add(read);
                if (Entries.TryDequeue(out var entry))
                    Answer(read, entry);
                return read.Task;
            }

            public void Answer(int read, object entry)
            {
                lock (_reads) Answer(_reads[read], entry);
            }

            private static void Answer(TaskCompletionSource<ReceiveMessageResult> read, object entry)
            {
                if (entry is Exception e)
                    read.SetException(e);
                else
                    read.SetResult(new ReceiveMessageResult(new SourceItem { Filename = (string)entry }) { DataRead = true });
            }

            public string UriSource => "queue";
            public bool CheckSource() => true;
            public Task CheckSourceUnsafeAsync() => Task.CompletedTask;
            public void Close() { }
            public Task CloseAsync() => Task.CompletedTask;
            public void Delete(SourceItem item) { }
            public SourceItem GetNextItem(out GetMessageDataResult result) => throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Runs a static method of the tests in a new AppDomain whose entry assembly is the test
    /// install's Bin\TestHost.exe, so that Directories.Root is the same temp Root; a failure comes
    /// back as its text.
    /// </summary>
    internal static class Isolated
    {
        // Each gate's queue processors hold a pool thread for as long as they run, and the pool
        // starts with one thread a core: on a two-core runner the gates' work then waited for the
        // pool to grow, over 30 s for the first SWIFT file in a full run.
        static Isolated() => ThreadPool.SetMinThreads(100, 100);

        public static void Run(string method, params object[] arguments) => Run(typeof(GateTests), method, arguments);

        /// <summary>
        /// Runs the static method of the type in a new domain whose entry assembly is the test
        /// Root's, so that the program's statics start afresh there.
        /// </summary>
        public static void Run(Type type, string method, params object[] arguments)
        {
            var root = CfgStgRoot.Ensure();
            // The run may make Root\Log afresh with a log list of its own (GateHost, the start test):
            // this domain's log, open there, is closed for the run and opened again in that list.
            var logs = ObvezaLog.MainLogsDirectory as HashedMainLogsDirectory;
            if (logs?.FolderName == Directories.Common.Log)
                ObvezaLog.Done();
            else
                logs = null;
            var domain = AppDomain.CreateDomain(method, null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory });
            try
            {
                domain.ExecuteAssembly(Path.Combine(root, "Bin", "TestHost.exe"));
                domain.SetData("type", type.AssemblyQualifiedName);
                domain.SetData("method", method);
                domain.SetData("arguments", arguments);
                domain.DoCallBack(RunInDomain);
                var error = (string)domain.GetData("error");
                Assert.True(error == null, error);
            }
            finally
            {
                AppDomain.Unload(domain);
                if (logs != null && File.Exists(MainLogsHashFile.FileName))
                    ObvezaLog.Init(logs, "Core", "beltatra");
            }
        }

        private static void RunInDomain()
        {
            var method = (string)AppDomain.CurrentDomain.GetData("method");
            try
            {
                Type.GetType((string)AppDomain.CurrentDomain.GetData("type")).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static)
                    .Invoke(null, (object[])AppDomain.CurrentDomain.GetData("arguments"));
            }
            catch (TargetInvocationException e)
            {
                AppDomain.CurrentDomain.SetData("error", e.InnerException.ToString());
            }
        }
    }

    /// <summary>
    /// The SVK for a test: queues of the MQ stand-in under the install (stubs/mqic), or
    /// stubs/svkhttp on a free port; the bank's end reads what the participant sends and sends
    /// back through the same transport classes the gates use.
    /// </summary>
    internal sealed class Svk : IDisposable
    {
        private readonly bool _http;
        private readonly Process _server;
        private readonly int _port;
        private readonly string _mq;
        private readonly GateParameters _bankSide;
        private static readonly string Repo = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", ".."));

        public Svk(bool http)
        {
            _http = http;
            var svk = new SvkConfig { Attempt = 1, TimeOut = 10 };
            if (http)
            {
                _server = Process.Start(new ProcessStartInfo("python3", Path.Combine(Repo, "stubs", "svkhttp", "svkhttp.py") + " --port 0")
                    { UseShellExecute = false, RedirectStandardOutput = true });
                _port = int.Parse(_server.StandardOutput.ReadLine().Split(' ')[1]);
            }
            else
            {
                _mq = Path.Combine(Path.GetTempPath(), "gate-mq-" + Guid.NewGuid().ToString("N"));
                Environment.SetEnvironmentVariable("MQIC_ROOT", _mq);
                foreach (var queue in new[] { "SVK.OUT", "SVK.IN", "SVK.REPLY" })
                    Directory.CreateDirectory(Path.Combine(_mq, "127.0.0.1(1414)", "QM1", queue));
            }
            _bankSide = new GateParameters(svk, new NotificationConfig(), "SVK");
        }

        private string To => _http ? $"svk-http://http://127.0.0.1:{_port}/svk/to" : "svk-mq://127.0.0.1:1414/CHAN/QM1/SVK.OUT/QM1/SVK.REPLY";
        private string From => _http ? $"svk-http://http://127.0.0.1:{_port}/svk/from" : "svk-mq://127.0.0.1:1414/CHAN/QM1/SVK.IN/QM1/SVK.REPLY";

        /// <summary>The participant's SVK settings: where it sends to and takes from.</summary>
        public void Configure()
        {
            var svk = beltatraCfg.GatePrm.SvkParameters;
            beltatraCfg.Transport.Protocol = _http ? Protocol.HTTP : Protocol.MQ;
            svk.Protocol = beltatraCfg.Transport.Protocol;
            svk.Attempt = 1;
            svk.TimeOut = 10;
            svk.httpServerTo = $"http://127.0.0.1:{_port}/svk/to";
            svk.httpServerFrom = $"http://127.0.0.1:{_port}/svk/from";
            svk.Server = "127.0.0.1";
            svk.Port = "1414";
            svk.Channel = "CHAN";
            svk.Manager = svk.ManagerReply = "QM1";
            svk.QueueTo = "SVK.OUT";
            svk.QueueReply = "SVK.REPLY";
            svk.QueueFrom = "SVK.IN";
        }

        public SourceItem BankReceives()
        {
            IMessageReceiver input = _http
                ? (IMessageReceiver)new SvkHttpInput(To, _bankSide, new SvkHttpReader(To, new HttpConnection(_bankSide.SvkParameters), null))
                : new SvkMqInput(To, _bankSide, new SvkMqReader(To, _bankSide.SvkParameters, null));
            SourceItem item = null;
            GateHost.Wait(() => (item = input.GetNextItem(out _)) != null, "a message from the participant over the SVK");
            input.Delete(item);
            input.Close();
            return item;
        }

        public void BankSends(string filename, byte[] data)
        {
            ASvkMessageSender output = _http
                ? (ASvkMessageSender)new SvkHttpOutput(From, _bankSide, new SvkHttpWriter(From, new HttpConnection(_bankSide.SvkParameters), null))
                : new SvkMqOutput(From, _bankSide, new SvkMqWriter(From, _bankSide.SvkParameters, null));
            var result = output.Put(new OutcomingMessage { Data = data, Filename = filename });
            Assert.True(result.Processed, result.Msg);
            output.Close();
        }

        public void Dispose()
        {
            if (_server != null && !_server.HasExited)
                _server.Kill();
            if (_mq != null)
                Directory.Delete(_mq, true);
        }
    }

    /// <summary>
    /// One start of the gates over the test install: the configuration's defaults with the
    /// participant's and the bank's addresses, encryption and packing on, the operator's day, the
    /// key profiles of both sides, the logs, the schemas, the storages from the shipped
    /// storage.desc, then RalneVan.Init and Start; Dispose stops them as the start program does on
    /// exit. Started again, it keeps the storages the last start left.
    /// </summary>
    internal sealed class GateHost : IDisposable
    {
        public const string Participant = "4525000000", Bank = "4583001999";
        public const string ParticipantAddress = "uic:" + Participant, BankAddress = "uic:" + Bank;
        public const string Isolated = "4525777777", IsolatedAddress = "uic:" + Isolated;
        public const string Client = "4525888888";
        public const string ParticipantOid = "1.2.643.6.3.9.1", BankOid = "1.2.643.6.3.9.2";
        // Named per process, so that two test runs on one machine do not share ~/.Validata profiles.
        private static readonly string ParticipantProfile = "beltatra-gate-" + Process.GetCurrentProcess().Id, BankProfile = ParticipantProfile + "-bank";
        private const string ParticipantKey = "1111111111111111111111111111111111111111111111111111111111111111";
        private const string BankKey = "2222222222222222222222222222222222222222222222222222222222222222";

        public static string Root => Directories.Root;
        public readonly DateTime Day = DateTime.Today;
        public string Date => Day.ToString("yyyy-MM-dd");

        /// <summary>The bank's side of the exchange: its key signs and decrypts.</summary>
        public readonly SignProxy BankSigner = new ProfileSignProxy(BankProfile);

        public GateHost(Action configure = null, bool again = false)
        {
            foreach (var folder in again ? new[] { "Exg", "Tmp", "Log" } : new[] { "Stg", "Exg", "Tmp", "Log" })
            {
                if (Directory.Exists(Path.Combine(Root, folder)))
                    Directory.Delete(Path.Combine(Root, folder), true);
            }
            Directory.CreateDirectory(Path.Combine(Root, "Log"));
            Directory.CreateDirectory(Directories.Common.Tmp);
            Directory.CreateDirectory(Directories.Common.Spr);
            Directory.CreateDirectory(Directories.Exchange.Snd);
            Directory.CreateDirectory(Directories.Exchange.Rcv);

            var logs = new HashedMainLogsDirectory(Path.Combine(Root, "Log"));
            ObvezaLog.initLogRecovery(logs);
            LogHash.IsMELNEMEXRecoveryState = false;
            ObvezaLog.Init(logs, "Core", "beltatra");

            WriteProfiles();
            ObvezaSign.Init(true, new ProfileSignProxy(ParticipantProfile));
            BankSigner.Init(true);

            Assert.True(beltatraCfg.Init(out var reason), reason);
            beltatraCfg.Init();
            beltatraCfg.Envelope.From = ParticipantAddress;
            beltatraCfg.Envelope.To = BankAddress;
            beltatraCfg.Envelope.UseCrypt = true;
            beltatraCfg.Envelope.UsePack = true;
            beltatraCfg.Signature.CryptOid = BankOid;
            beltatraCfg.Signature.KaSignOids = new string[0];
            beltatraCfg.Signature.KaCheckOids = new[] { BankOid };
            beltatraCfg.Signature.ZkCheckOids = new[] { BankOid };
            beltatraCfg.ClientInfo.Uic = Participant;
            beltatraCfg.ClientInfo.ClientList = new[] { Participant };
            beltatraCfg.Processing.UseDuplicateCheck = true;
            beltatraCfg.Ufebs.Validate = true;
            beltatraCfg.Transport.PauseBetweenFailureSend = "1";
            beltatraCfg.SwiftMx.InEnabled = beltatraCfg.SwiftMx.OutEnabled = true;
            configure?.Invoke();

            OperatorConfigMapper.CreateFile();
            OperatorConfigMapper.Instance.Init();
            OperatorConfigMapper.Processing.ProcessingDate = Day;
            OperatorConfigMapper.ClientInfo.Uic = Participant;

            foreach (var folder in new[] { beltatraCfg.Ufebs.In, beltatraCfg.Ufebs.Out, beltatraCfg.Own.In, beltatraCfg.Own.Out,
                         beltatraCfg.Swift.In, beltatraCfg.Swift.Out, beltatraCfg.SwiftMx.In, beltatraCfg.SwiftMx.Out,
                         beltatraCfg.Agent.In, beltatraCfg.Agent.Out, beltatraCfg.Transport.In, beltatraCfg.Transport.Out, beltatraCfg.Transport.Info })
                Directory.CreateDirectory(folder);

            CommonToolsInstall.Schemas(Root);

            SwiftBic.Instance.ProcessEd574(Dictionary(Participant, "AAAARUMMXXX", Bank, "BBBBRUMMXXX", Client, "CCCCRUMMXXX"));
            ServiceOfficeSwiftBic.Instance.ProcessEd574(Dictionary(Bank, "BBBBRUMMXXX"));

            AdminEnv.OpenStorages();

            RalneVan.Init();
            RalneVan.Start();
        }

        public void Dispose()
        {
            RalneVan.Done();
            BeltatraStg.Done(null);
            BankSigner.Done();
            ObvezaSign.Done();
            foreach (var profile in new[] { ParticipantProfile, BankProfile })
                Directory.Delete(Path.Combine(Validata, profile), true);
        }

        /// <summary>
        /// The client channels over AMQP on the local broker (guest, 1 s receive timeout), in the
        /// work mode given.
        /// </summary>
        public static void Amqp(WorkMode mode)
        {
            beltatraCfg.Mode = mode;
            beltatraCfg.CasTransport.InterfaceType = InterfaceType.AMQP;
            beltatraCfg.CasTransport.Amqp.Authority = "127.0.0.1:5672";
            beltatraCfg.CasTransport.Amqp.DecryptedUsername = beltatraCfg.CasTransport.Amqp.DecryptedPassword = "guest";
            beltatraCfg.CasTransport.Amqp.ReceiveTimeout = 1;
        }

        /// <summary>
        /// The participant's ED501 in Input in Sending, as the operator's send leaves it, with the
        /// data given; handed to the send gate when register is set.
        /// </summary>
        public void HandOver(string no, string fileName, byte[] data, bool register = true)
        {
            var attrs = BeltatraStg.Storages.Input.CreateAttributes();
            attrs.DocType = DocTypes.ED501;
            attrs.EDNo = no;
            attrs.EDDate = Date;
            attrs.EDAuthor = Participant;
            attrs.FileName = fileName;
            attrs.Source = DocSource.Input;
            attrs.State = DocState.Sending;
            var key = BeltatraStg.Storages.Input.Insert(data, attrs);
            if (register)
                RalneVan.InputRegistrator.registerMessage(new beltatra.Gate.ProcessingData.MessageProcessingData(fileName,
                    new DocInfo { docType = attrs.DocType, strNumber = no, strDate = attrs.EDDate, strAuthor = attrs.EDAuthor }, attrs.Source) { IdInStorage = key });
        }

        /// <summary>
        /// A service office with one client (workplace 0007, SWIFT BIC CCCCRUMMXXX) and its four
        /// client channels on.
        /// </summary>
        public static void ServiceOffice()
        {
            beltatraCfg.BeltatraWorkMode = BeltatraWorkMode.ServiceOffice;
            beltatraCfg.Mode = WorkMode.ServiceOffice;
            beltatraCfg.ServiceOfficeClients.UicList = new LinkedList<ServiceOfficeClientInfo>(new[] {
                new ServiceOfficeClientInfo(new[] { Client, "0007", "CCCCRUMMXXX", Path.Combine(Directories.Common.Exg, "so", Client) }) });
            beltatraCfg.ServiceOffice.OwnEnabled = beltatraCfg.ServiceOffice.SwiftMtEnabled = true;
            beltatraCfg.ServiceOffice.SwiftMx506Enabled = beltatraCfg.ServiceOffice.SwiftMx514Enabled = true;
            foreach (var folder in new[] { beltatraCfg.ServiceOffice.OwnIn, beltatraCfg.ServiceOffice.SwiftMtIn, beltatraCfg.ServiceOffice.SwiftMx506In, beltatraCfg.ServiceOffice.SwiftMx514In })
                Directory.CreateDirectory(folder);
        }

        // ---- documents ----

        public T Header<T>(T ed, string no, string author = Participant) where T : ED
        {
            ed.EDNo = no;
            ed.EDDate = Date;
            ed.EDAuthor = author;
            return ed;
        }

        public byte[] Ed501(string no, string author = Participant) =>
            Xml(Header(new ED501 { ActualReceiver = Bank, ProprietoryDocument = Convert.ToBase64String(Encoding.UTF8.GetBytes("Свободный текст")) }, no, author));

        public static byte[] Mt103(string session, string reference, string block3 = "") => Encoding.GetEncoding(1251).GetBytes(
            "{1:F01AAAARUMMAXXX" + session + "}{2:I103BBBBRUMMXXXXN}" + block3 + "{4:\r\n:20:" + reference + "\r\n:32A:240305RUB1000,\r\n-}");

        public static byte[] Mx(string id, string from = "AAAARUMMXXX", string to = "BBBBRUMMXXX") => Encoding.UTF8.GetBytes(
            "<?xml version=\"1.0\" encoding=\"utf-8\"?><Message><AppHdr xmlns=\"urn:iso:std:iso:20022:tech:xsd:head.001.001.02\">" +
            $"<Fr><FIId><FinInstnId><BICFI>{from}</BICFI></FinInstnId></FIId></Fr><To><FIId><FinInstnId><BICFI>{to}</BICFI></FinInstnId></FIId></To>" +
            $"<BizMsgIdr>{id}</BizMsgIdr><MsgDefIdr>pacs.008.001.08</MsgDefIdr><CreDt>2024-03-05T10:00:00Z</CreDt></AppHdr>" +
            $"<Document xmlns=\"urn:iso:std:iso:20022:tech:xsd:pacs.008.001.08\"><FIToFICstmrCdtTrf><GrpHdr><MsgId>{id}</MsgId></GrpHdr></FIToFICstmrCdtTrf></Document></Message>");

        /// <summary>The bank transport's acknowledgement of a message the participant sent.</summary>
        public static byte[] Ticket(string messageId, string resultCode)
        {
            var envelope = new SoapEnvelope(new AcknowledgementInfo13 { AcknowledgementType = 1, ResultCode = resultCode, ResultText = "Код " + resultCode })
            {
                MessageInfo13 = new MessageInfo13 { From = BankAddress, To = new List<string> { ParticipantAddress }, MessageID = "guid:" + Guid.NewGuid().ToString("N"),
                    CorrelationMessageID = messageId, MessageType = "2", Priority = "5" }
            };
            var stream = new MemoryStream();
            envelope.Save(stream);
            return stream.ToArray();
        }

        public static byte[] Xml(ED ed) => new EDSerializer().Serialize(ed).ToArray();

        public ED574 Dictionary(params string[] uisAndSwiftBic)
        {
            var ed574 = Header(new ED574 { DictionMode = "1", EDReceiver = Participant }, "1", Bank);
            for (var i = 0; i < uisAndSwiftBic.Length; i += 2)
                ed574.SyvelioCustomerInfo.Add(new SyvelioCustomerInfo { UIS = uisAndSwiftBic[i], SWIFTBIC = uisAndSwiftBic[i + 1], Name = "Клиент " + i });
            return ed574;
        }

        /// <summary>A SOAP envelope with its message and document info and a signature envelope as body.</summary>
        public byte[] Envelope(string from, string to, string docType, string no, string author, byte[] obj, byte[] ka,
            string messageId = null, string correlationId = null)
        {
            var envelope = new SoapEnvelope(
                new MessageInfo13 { From = from, To = new List<string> { to }, MessageID = messageId ?? "guid:" + Guid.NewGuid().ToString("N"),
                    CorrelationMessageID = correlationId, MessageType = "1", Priority = "5", CreateTime = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ") },
                new DocInfo13 { DocFormat = "1", DocType = docType, DocNo = no, DocDate = Date, DocAuthor = author },
                new SigEnvelope { KA = ka, byteObject = obj });
            var stream = new MemoryStream();
            envelope.Save(stream);
            return stream.ToArray();
        }

        // ---- the bank's side ----

        /// <summary>Opens a SOAP envelope the participant sent: the ED (decrypted, unpacked) and its KA.</summary>
        public SoapEnvelope BankReads(string file, out byte[] ed, out byte[] ka) => BankReads(File.ReadAllBytes(file), out ed, out ka);

        public SoapEnvelope BankReads(byte[] data, out byte[] ed, out byte[] ka)
        {
            var envelope = new SoapEnvelope();
            envelope.SigEnvelopeBody = new SigEnvelope();
            envelope.Read(new MemoryStream(data));
            ka = envelope.SigEnvelopeBody.KA;
            var body = ((MemoryStream)envelope.SigEnvelopeBody.Object).ToArray();
            ed = obveza.Tools.Package.Packman.UnpackMemory(BankSigner.Decode(body));
            return envelope;
        }

        /// <summary>
        /// The bank's answer as the participant receives it: the ED with the bank's protection code
        /// (dsig:SigValue over the document without it), the bank's KA over that ED, packed and
        /// encrypted for the participant, in a SOAP envelope from the bank.
        /// </summary>
        public byte[] BankSends(ED ed, out byte[] signedEd, string correlationId = null, ASignProxy signer = null)
        {
            signer = signer ?? BankSigner;
            var doc = new XmlDocument { PreserveWhitespace = true };
            doc.Load(new MemoryStream(Xml(ed)));
            var sigValue = doc.CreateElement("dsig", "SigValue", "urn:cbr-ru:dsig:v1.1");
            sigValue.InnerText = "AA==";
            doc.DocumentElement.PrependChild(sigValue);
            var canonical = new MemoryStream();
            beltatra.Common.Tools.Transformator.SAX.transform(new MemoryStream(Save(doc)), canonical);
            signer.Sign(canonical.ToArray(), out byte[] zk);
            sigValue.InnerText = Convert.ToBase64String(zk);
            signedEd = Save(doc);
            signer.Sign(signedEd, out byte[] ka);
            var body = BankSigner.Encode(obveza.Tools.Package.Packman.PackMemory(signedEd), ParticipantOid);
            return Envelope(BankAddress, ParticipantAddress, BaseDocType.GetTypeName(ed.edType), ed.EDNo, ed.EDAuthor, body, ka, null, correlationId);
        }

        private static byte[] Save(XmlDocument doc)
        {
            var stream = new MemoryStream();
            doc.Save(stream);
            return stream.ToArray();
        }

        // ---- folders and storages ----

        public void Drop(string folder, string name, byte[] data)
        {
            var temp = Path.Combine(Directories.Common.Tmp, name + ".part");
            File.WriteAllBytes(temp, data);
            File.Move(temp, Path.Combine(folder, name));
        }

        public static string WaitFile(string folder, string pattern = "*")
        {
            string[] files = null;
            Wait(() => (files = Directory.GetFiles(folder, pattern)).Length > 0, "a file in " + folder);
            Thread.Sleep(200);
            return files[0];
        }

        public static StorageAttributes WaitRecord(IStorageForGui storage, string edNo, DocState state)
        {
            StorageAttributes found = null;
            Wait(() => (found = Records(storage).FirstOrDefault(a => a.EDNo == edNo && a.State == state)) != null,
                $"{edNo} in state {state}; there are: " + string.Join(", ", Records(storage).Select(a => a.EDNo + "/" + a.State)));
            return found;
        }

        public static List<StorageAttributes> Records(IStorageForGui storage)
        {
            var list = new List<StorageAttributes>();
            foreach (var key in storage.Find(new FilterAttributes()))
            {
                storage.SelectAttributes(key, out var attributes);
                list.Add(attributes);
            }
            return list;
        }

        // Waits for the file's text, not its name: the gate creates a file before it writes it.
        public static string WaitText(string path, string start)
        {
            string text = null;
            Wait(() => { try { return (text = File.ReadAllText(path)).StartsWith(start); } catch (IOException) { return false; } },
                $"'{start}' in {path}");
            return text;
        }

        public static void Wait(Func<bool> condition, string what)
        {
            var met = condition();
            for (var i = 0; i < 300 && !met; i++)
            {
                Thread.Sleep(100);
                met = condition();
            }
            Assert.True(met, "waited for " + what);
        }

        // ---- keys ----

        /// <summary>
        /// The spki1 stand-in's profiles in ~/.Validata: each side has its own key and the other's
        /// certificate; the certificate's OU is the UIC that the gates compare with the envelope.
        /// </summary>
        private static void WriteProfiles()
        {
            string participant = Cert("CN=Участник,OU=" + Participant, "11", "PART01", ParticipantOid, ParticipantKey);
            string bank = Cert("CN=Банк,OU=" + Bank, "22", "BANK01", BankOid, BankKey);
            Write(ParticipantProfile, "local.pse", participant);
            Write(ParticipantProfile, "local.gdbm", bank);
            Write(BankProfile, "local.pse", bank);
            Write(BankProfile, "local.gdbm", participant);
        }

        private static string Cert(string subject, string serial, string keyid, string eku, string key) =>
            $"subject={subject}\nissuer=CN=Тестовый УЦ\nserial={serial}\nkeyid={keyid}\nnotbefore=2020-01-01\nnotafter=2099-12-31\n" +
            $"notbeforeprivate=2020-01-01\nnotafterprivate=2098-12-31\nkeyusage=3\neku={eku}\npolicy=1.3.6.1.4.1.3670.4.20.20\nkey={key}\n";

        private static readonly string Validata = Path.Combine(Mono.Unix.Native.Syscall.getpwuid(Mono.Unix.Native.Syscall.getuid()).pw_dir, ".Validata");

        private static void Write(string profile, string file, string text)
        {
            Directory.CreateDirectory(Path.Combine(Validata, profile));
            File.WriteAllText(Path.Combine(Validata, profile, file), text);
        }

        /// <summary>A signer that opens its profile without the profile and PIN dialogs.</summary>
        private sealed class ProfileSignProxy : SignProxy
        {
            private readonly string _profile;
            public ProfileSignProxy(string profile) => _profile = profile;
            public override void Init(bool pkcs7) => Init(_profile, pkcs7);
        }
    }
}
