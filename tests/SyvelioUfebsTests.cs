/*
 * Tests for the UFEBS document library. EDSerializer round trips for several ED types use code
 * page 1251, and unknown elements and bad Base64 must be refused. DocInquirer must report the same
 * information for a file, a stream and an object. Further tests cover the DocType range checks,
 * lookups of source and state descriptions in both directions, reading and writing the
 * star-separated monitor line, and SwiftDocument parsing and renumbering. Header and Initial build
 * the shared header fields and the initial ED reference that most tests use, and every test
 * creates its own serializer, so no state is shared between tests.
 */
using System;
using System.IO;
using System.Text;
using obveza.Ufebs;
using obveza.Ufebs.Enums;
using obveza.Ufebs.Serialization;
using syvelio.Ufebs;
using syvelio.Ufebs.Serialization;
using syvelio.Ufebs.SWIFT;
using Xunit;

namespace beltatra.Tests
{
    public class SyvelioUfebsTests
    {
        /// <summary>
        /// Sets the three header fields on the instance it is given and returns that same instance,
        /// so it can wrap an object initializer in place; any header values set in that initializer
        /// are overwritten here.
        /// </summary>
        private static T Header<T>(T ed) where T : Esid
        {
            ed.EDNo = "17";
            ed.EDDate = "2024-03-05";
            ed.EDAuthor = "4525000000";
            return ed;
        }

        /// <summary>
        /// Each call returns a new InitialED, so no two documents share one reference object.
        /// </summary>
        private static InitialED Initial()
        {
            return new InitialED { EDNo = "3", EDDate = "2024-03-04", EDAuthor = "4583001999" };
        }

        // Writes the document with EDSerializer, reads it back and writes it again: both texts must
        // be the same, so every field the document holds survived the trip.
        private static T RoundTrip<T>(T ed, string expectedRoot) where T : ED
        {
            // The serializer's output bytes are decoded as code page 1251, so the Cyrillic text in
            // the documents is compared as characters rather than as bytes.
            string first = Encoding.GetEncoding(1251).GetString(new EDSerializer().Serialize(ed).ToArray());
            // The trailing space means the root must carry the ed prefix and have attributes after
            // its name; a root such as ED5010 would not match ED501.
            Assert.Contains("<ed:" + expectedRoot + " ", first);
            // The text is encoded back to 1251, so the reader gets exactly the bytes the writer
            // produced.
            var read = new EDSerializer().Deserialize(new MemoryStream(Encoding.GetEncoding(1251).GetBytes(first)));
            // IsType demands the exact class, not a subclass, and returns the document already
            // cast to it.
            var typed = Assert.IsType<T>(read);
            string second = Encoding.GetEncoding(1251).GetString(new EDSerializer().Serialize(typed).ToArray());
            // The second text is compared with the first and not with a fixed sample: any field
            // the reader drops would be missing from the second text and fail this check.
            Assert.Equal(first, second);
            return typed;
        }

        [Fact]
        public void Ed501WithProprietaryDocumentIsReadBack()
        {
            // InitialED is a nested element; checking its author after the trip shows the nested
            // reader ran.
            var ed = Header(new ED501 { ActualReceiver = "4525111111", ProprietoryDocument = "Свободный текст", ProprietoryAttachment = "QUJD", InitialED = Initial() });
            var read = RoundTrip(ed, "ED501");
            Assert.Equal("Свободный текст", read.ProprietoryDocument);
            Assert.Equal("4583001999", read.InitialED.EDAuthor);
            // edType is never set by the test, so this checks that it follows from the class that
            // was read.
            Assert.Equal(DocTypes.ED501, read.edType);
        }

        [Fact]
        public void Ed501WritesItsDocumentStreamAsBase64()
        {
            // Only the stream is given; ProprietoryDocument itself is left unset.
            var ed = Header(new ED501 { ActualReceiver = "4525111111", ProprietoryDocumentStream = new MemoryStream(new byte[] { 1, 2, 3 }) });
            // Unlike RoundTrip, the serializer's result is handed straight to Deserialize, without
            // the 1251 text step.
            var read = (ED501)new EDSerializer().Deserialize(new EDSerializer().Serialize(ed));
            // On reading, the stream's bytes come back as Base64 text in ProprietoryDocument, not
            // as a stream.
            Assert.Equal("AQID", read.ProprietoryDocument);
        }

        [Fact]
        public void Ed503CarriesSwiftTextThroughCodePage1251()
        {
            var ed = Header(new ED503 { SenderSWIFTBIC = "AAAABBCCXXX", ActualReceiver = "4525111111", ReceiverSWIFTBIC = "DDDDEEFFXXX", SWIFTContainerQuantity = "1", InitialED = Initial() });
            // The SWIFT text holds CRLF line breaks and Cyrillic, and the check below needs both
            // to survive unchanged.
            ed.SWIFTContainer.Add(new SwiftContainer("0000000001", "MT", "{1:F01AAAABBCCXXXX0000000000}{4:\r\n:20:Ссылка\r\n-}"));
            var read = RoundTrip(ed, "ED503");
            Assert.Equal("{1:F01AAAABBCCXXXX0000000000}{4:\r\n:20:Ссылка\r\n-}", read.SWIFTContainer[0].SWIFTDocument);
            // IsNotice was never set, so it must still be null after reading; ED514 below sets it
            // and expects it back.
            Assert.Null(read.IsNotice);
        }

        [Fact]
        public void ContainerDocumentsAreReadBack()
        {
            // The quantity fields are strings that the test sets by hand; they are not counted
            // from the containers.
            var ed504 = Header(new ED504 { ActualReceiver = "4525111111", TSLCContainerQuantity = "1" });
            ed504.TSLCContainer.Add(new TslcContainer("1", "TSLC", "PERvYz4="));
            Assert.Equal("PERvYz4=", RoundTrip(ed504, "ED504").TSLCContainer[0].TSLCDocument);

            // With two containers, reading index 1 back as pacs.009 shows that their order was
            // kept.
            var ed506 = Header(new ED506 { ActualReceiver = "4525111111", ISOContainerQuantity = "2", InitialED = Initial() });
            ed506.ISOContainer.Add(new IsoContainer("1", "pacs.008", "QQ=="));
            ed506.ISOContainer.Add(new IsoContainer("2", "pacs.009", "Qg=="));
            Assert.Equal("pacs.009", RoundTrip(ed506, "ED506").ISOContainer[1].FormatType);

            var ed509 = Header(new ED509 { ActualReceiver = "4525111111", ISOContainerQuantity = "1", SenderSWIFTBIC = "AAAABBCCXXX" });
            // ED509 and ED513 use their own container classes, filled by properties or by
            // constructor arguments.
            ed509.ISOContainer.Add(new ED509IsoContainer { TerminalSessionNum = "1", FormatType = "camt.053", ISODocument = "Qw==" });
            Assert.Equal("Qw==", RoundTrip(ed509, "ED509").ISOContainer[0].ISODocument);

            var ed513 = Header(new ED513 { ActualReceiver = "4525111111", ISOContainerQuantity = "1", ReceiverSWIFTBIC = "DDDDEEFFXXX", InitialED = Initial() });
            ed513.ISOContainer.Add(new ED513IsoContainer("1", "camt.054", "RA=="));
            Assert.Equal("RA==", RoundTrip(ed513, "ED513").ISOContainer[0].ISODocument);

            // ED514 keeps its containers in SwiftMxContainer, although its count field is
            // SWIFTContainerQuantity.
            var ed514 = Header(new ED514 { SenderSWIFTBIC = "AAAABBCCXXX", ActualReceiver = "4525111111", ReceiverSWIFTBIC = "DDDDEEFFXXX", SWIFTContainerQuantity = "1", IsNotice = "1" });
            ed514.SwiftMxContainer.Add(new SwiftMxContainer { TerminalSessionNum = "1", FormatType = "MX", SWIFTDocument = "RQ==" });
            var read514 = RoundTrip(ed514, "ED514");
            Assert.Equal("RQ==", read514.SwiftMxContainer[0].SWIFTDocument);
            Assert.Equal("1", read514.IsNotice);
        }

        [Fact]
        public void ServiceDocumentsAreReadBack()
        {
            var ed540 = Header(new ED540 { ExchangeTypeCode = "1", EDTypeNo = "574", InquiryDate = "2024-03-05", ARMNo = "01" });
            Assert.Equal("574", RoundTrip(ed540, "ED540").EDTypeNo);

            var ed574 = Header(new ED574 { DictionMode = "1", EDReceiver = "4525111111", InitialED = Initial() });
            var customer = new SyvelioCustomerInfo { UIS = "4525111111", BIC = "044525111", SWIFTBIC = "AAAABBCCXXX", Name = "Банк", EnglishName = "Bank" };
            customer.ESExchangeInfo.Add(new ESExchangeInfo { ServicesCode = "1", BeginDate = "2024-01-01", EndDate = "2024-12-31" });
            ed574.SyvelioCustomerInfo.Add(customer);
            var read574 = RoundTrip(ed574, "ED574");
            Assert.Equal("Банк", read574.SyvelioCustomerInfo[0].Name);
            Assert.Equal("2024-12-31", read574.SyvelioCustomerInfo[0].ESExchangeInfo[0].EndDate);

            // EDRefID is a nested reference just like InitialED; its EDNo is checked after the
            // trip.
            var ed201 = Header(new ED201 { CtrlCode = "2999", CtrlTime = "12:00:00", Annotation = "Отказ", MsgID = "m1", EDRefID = new EDRefID { EDNo = "3", EDDate = "2024-03-04", EDAuthor = "4583001999" } });
            var read201 = RoundTrip(ed201, "ED201");
            Assert.Equal("2999", read201.CtrlCode);
            Assert.Equal("3", read201.EDRefID.EDNo);
        }

        [Fact]
        public void SignatureValueIsReadBack()
        {
            var ed = Header(new ED540 { ExchangeTypeCode = "1" });
            // The signature value is a byte array; xUnit compares it element by element.
            ed.ZK = new byte[] { 9, 8, 7 };
            Assert.Equal(new byte[] { 9, 8, 7 }, RoundTrip(ed, "ED540").ZK);
        }

        /// <summary>
        /// The two inputs fail in different ways: an unknown element name inside the ED namespace,
        /// and a known name inside a foreign namespace.
        /// </summary>
        [Theory]
        [InlineData("<ed:ED999 xmlns:ed=\"urn:cbr-ru:ed:v2.0\" EDNo=\"1\" EDDate=\"2024-03-05\" EDAuthor=\"4525000000\"/>")]
        [InlineData("<ED501 xmlns=\"urn:other\" EDNo=\"1\" EDDate=\"2024-03-05\" EDAuthor=\"4525000000\"/>")]
        public void UnknownElementIsRefused(string xml)
        {
            var ex = Assert.Throws<ESerializerException>(() => new EDSerializer().Deserialize(new StringReader(xml)));
            // For these inputs the inner exception is again the library's own
            // ESerializerException, not an XML parser error.
            Assert.IsType<ESerializerException>(ex.InnerException);
        }

        [Fact]
        public void MalformedContainerBase64IsRefused()
        {
            // The SWIFTDocument content is not valid Base64.
            const string xml = "<ed:ED503 xmlns:ed=\"urn:cbr-ru:ed:v2.0\" EDNo=\"1\"><ed:SWIFTContainer FormatType=\"MT\"><ed:SWIFTDocument>@@</ed:SWIFTDocument></ed:SWIFTContainer></ed:ED503>";
            var ex = Assert.Throws<ESerializerException>(() => new EDSerializer().Deserialize(new StringReader(xml)));
            // Here the wrapped cause is a FormatException from the Base64 decoding, which tells
            // this case apart from the unknown-element case above.
            Assert.IsType<FormatException>(ex.InnerException);
        }

        /// <summary>
        /// The envelope files have no ED number, author or receiver, so these fields come back
        /// null.
        /// </summary>
        [Theory]
        [InlineData("ed501.xml", DocTypes.ED501, "ED501", "125", "4525000000", "4583001999")]
        [InlineData("envelope.xml", DocTypes.SoapEnvelope, "Envelope", null, null, null)]
        [InlineData("sigenvelope.xml", DocTypes.SigEnvelope, "SigEnvelope", null, null, null)]
        public void FileInfoIsTold(string file, DocTypes type, string name, string number, string author, string actualReceiver)
        {
            var info = DocInquirer.GetFileInfo(ObvezaUfebsTests.Data(file));
            Assert.Equal(type, info.docType);
            Assert.Equal(name, info.strName);
            Assert.Equal(BaseDocType.GetDocumentDescription(type), info.strDesc);
            Assert.Equal(number, info.strNumber);
            Assert.Equal(author, info.strAuthor);
            Assert.Equal(actualReceiver, info.strActualReceiver);
        }

        [Fact]
        public void NonXmlFileInfoCarriesTheParseError()
        {
            // A file that is not XML still returns an info object instead of throwing.
            var info = DocInquirer.GetFileInfo(ObvezaUfebsTests.Data("notxml.bin"));
            Assert.Equal(DocTypes.Unknown, info.docType);
            // strNumber is the empty string here, whereas it is null for the envelopes above.
            Assert.Equal("", info.strNumber);
            // strDesc differs from the Unknown type's own description, so it carries some other
            // text instead.
            Assert.NotEqual(BaseDocType.GetDocumentDescription(DocTypes.Unknown), info.strDesc);
        }

        [Fact]
        public void StreamAndObjectInfoAgreeWithTheFile()
        {
            var bytes = File.ReadAllBytes(ObvezaUfebsTests.Data("ed501.xml"));
            var stream = new MemoryStream(bytes);
            var fromStream = DocInquirer.GetStreamInfo(stream);
            // Reading the info must leave the stream at position 0, because the same stream is
            // deserialized on the next line.
            Assert.Equal(0, stream.Position);
            var ed = (ED501)new EDSerializer().Deserialize(stream);
            Assert.Equal("Сообщение в свободном формате", ed.ProprietoryDocument);
            var fromObject = DocInquirer.GetObjectInfo(ed);
            Assert.Equal(fromStream.docType, fromObject.docType);
            Assert.Equal(fromStream.strName, fromObject.strName);
            Assert.Equal(fromStream.strNumber, fromObject.strNumber);
            // An object that is not a document gives Unknown rather than an exception.
            Assert.Equal(DocTypes.Unknown, DocInquirer.GetObjectInfo("not a document").docType);
        }

        // Range rules the gates, reports and screens rely on, under the spellings they use.
        [Fact]
        public void DocTypeKindsFollowTheRanges()
        {
            Assert.True(DocType.IsESID(DocTypes.Ed503));
            Assert.True(DocType.IsESID(DocTypes.ED530));
            Assert.True(DocType.IsESID(DocTypes.ED819));
            Assert.True(DocType.IsESID(DocTypes.Esid));
            // ED201 and ED663 must fall outside the ESID check.
            Assert.False(DocType.IsESID(DocTypes.ED201));
            Assert.False(DocType.IsESID(DocTypes.ED663));
            Assert.True(DocType.IsSOAP(DocTypes.TckAcp));
            Assert.True(DocType.IsSOAP(DocTypes.Gateway));
            Assert.False(DocType.IsSOAP(DocTypes.Signature));
            Assert.False(DocType.IsSOAP(DocTypes.Statement));
            Assert.True(DocType.IsNSI(DocTypes.ED574));
            Assert.True(DocType.IsTicket(DocTypes.ED814));
            Assert.False(DocType.IsTicket(DocTypes.ED501));
        }

        [Fact]
        public void SourceAndStateDescriptionsAreLookedUpBothWays()
        {
            // The description of ImNative, looked up in reverse, returns Import, so the two
            // sources share one description and the reverse lookup settles on Import.
            string import = DocInquirer.GetSourceDescription(DocSource.ImNative);
            Assert.Equal("Document source: with ImportedDoc", import);
            Assert.True(DocInquirer.TryFindDocSourceDescriptionValue(import, out var source));
            Assert.Equal(DocSource.Import, source);
            // A source with no description yields the placeholder "???".
            Assert.Equal("???", DocInquirer.GetSourceDescription(DocSource.FromSenddir));
            Assert.False(DocInquirer.TryFindDocSourceDescriptionValue("nothing", out source));
            // A failed reverse lookup still sets the out value, to None.
            Assert.Equal(DocSource.None, source);

            Assert.Equal("MonFinish", DocInquirer.GetDocStateDescription(DocState.MonFinish));
            // Kill and Cancelled share one description.
            Assert.Equal(DocInquirer.GetDocStateDescription(DocState.Kill), DocInquirer.GetDocStateDescription(DocState.Cancelled));
            Assert.True(DocInquirer.TryFindDocStateDescriptionValue("IsSended", out var state));
            Assert.Equal(DocState.EdSent, state);
            Assert.Equal("???", DocInquirer.GetDocStateDescription(DocState.Blocked));
            // The list holds 28 descriptions, so adding or removing a state description changes
            // this count.
            Assert.Equal(28, DocInquirer.GetDocStateDescriptionList().Count);
        }

        // The monitor line the gates write (acceptance storage, rsStgFile) reads back as the
        // storage the monitor window opens (AckStg); a composed receipt reads back as its own.
        [Fact]
        public void MonitorResponseLineIsReadBack()
        {
            // The fields are joined with '*', leaving three empty fields between edNo and insTime.
            // rsStgFile is written as 0 and the type as 501.
            var written = new ResponseStr { stgName = RespStgName.rsStgFile, key = "K1", edType = DocTypes.Ed501, edNo = "7", insTime = "05.03.2024 14:07:09", state = "04", fileName = "f.xml" };
            Assert.Equal("0*K1*501*7***05.03.2024 14:07:09*04*f.xml", written.Response);
            var read = new ResponseStr { Response = written.Response };
            // Reading 0 back gives AckStg rather than rsStgFile, and 501 gives the ED501 spelling.
            Assert.Equal(RespStgName.AckStg, read.stgName);
            Assert.Equal(DocTypes.ED501, read.edType);
            Assert.Equal("f.xml", read.fileName);
            // A first field of 2 selects UfebsReplyCompose.
            Assert.Equal(RespStgName.UfebsReplyCompose, new ResponseStr { Response = "2*K*574*1*****" }.stgName);
            // A line with too few fields throws while it is being split instead of leaving the
            // rest unset.
            Assert.Throws<IndexOutOfRangeException>(() => new ResponseStr { Response = "1*K*501" });
            // An empty line resets the object: stgName becomes DocResponse and key becomes null.
            var reset = new ResponseStr { Response = "" };
            Assert.Equal(RespStgName.DocResponse, reset.stgName);
            Assert.Null(reset.key);
        }

        [Fact]
        public void SwiftMessageIsParsedAndRenumbered()
        {
            var swift = new SwiftDocument();
            using (var file = File.OpenRead(ObvezaUfebsTests.Data("mt103.txt")))
                Assert.True(swift.Load(file));
            Assert.True(swift.H1.IsCorrect);
            Assert.Equal("0000012345", swift.H1.TerminalSessionNum);
            Assert.Equal("AAAABBCCXXX", swift.H1.LTCode11);
            Assert.True(swift.H2.IsCorrect);
            Assert.Equal("103", swift.H2.MsgType);
            Assert.Equal("DDDDEEFF", swift.H2.LTCode8);
            // F108 is read out of the message's fields.
            Assert.Equal("REF-2024-0001", swift.F108);

            // The file is read as 1251 text so that it matches the encoding of the renumbered
            // text.
            string original = File.ReadAllText(ObvezaUfebsTests.Data("mt103.txt"), Encoding.GetEncoding(1251));
            string renumbered = swift.GetRenumberedSwift(42);
            // Renumbering with 42 pads it to ten digits and replaces only the terminal session
            // number; the rest of the text stays the same.
            Assert.Equal(original.Replace("0000012345", "0000000042"), renumbered);
        }

        /// <summary>
        /// Each malformed text is paired with a fragment of the error it must cause.
        /// </summary>
        [Theory]
        [InlineData("no blocks", "First Bracket not found")]
        [InlineData("{1:F01AAAABBCCAXXX0000012345}{2:I103DDDDEEFFXXXXN", "Second Bracket not found")]
        [InlineData("{2:I103DDDDEEFFXXXXN}", "Elements have not any first part")]
        [InlineData("{1:F01AAAABBCCAXXX0000012345}{2:I103DDDDEEFFXXXXN}{1:F01AAAABBCCAXXX0000012345}", "not ordered")]
        [InlineData("{1:F01AAAABBCCAXXX0000012345}{4:\r\n-}", "wrong order")]
        [InlineData("{1:F01AAAABBCCAXXX0000012345}x{2:I103DDDDEEFFXXXXN}", "Wrong document structure")]
        public void MalformedSwiftMessageIsRefused(string text, string error)
        {
            var swift = new SwiftDocument();
            // Load(string) reports failure by returning false and filling ErrorMsg instead of
            // throwing.
            Assert.False(swift.Load(text));
            Assert.Contains(error, swift.ErrorMsg);
        }
    }
}
