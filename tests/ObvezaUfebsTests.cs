/*
 * Checks the Ufebs envelope and document classes by round trips: a document or envelope is saved
 * to a memory stream, BaseDocInquirer tells its type and encoding, and it is read back and
 * compared field by field. Data finds fixture files placed beside the test assembly, and Header
 * builds the message header the envelope tests share. Each written stream is rewound before it is
 * inquired or read, because the inquirer reads from the current position. The last test checks
 * that the name and description lookups give the same entries for the other spellings of DocTypes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using obveza.Ufebs;
using obveza.Ufebs.Enums;
using obveza.Ufebs.Envelope;
using obveza.Ufebs.Serialization;
using Xunit;

namespace beltatra.Tests
{
    public class ObvezaUfebsTests
    {
        /// <summary>
        /// Fixtures are found under data/ufebs in the test run's base directory, so they have to be
        /// copied to the output folder.
        /// </summary>
        internal static string Data(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "ufebs", name);
        }

        private static MessageInfo13 Header()
        {
            var info = new MessageInfo13 { From = "uic:4525000000", MessageID = "guid-1", MessageType = "1", Priority = "5", AckRequest = false };
            // Both receivers are given in one string separated by "; ". The round trip below
            // expects To to come back as a list of two and To_asString to rejoin them with the
            // same separator.
            info.To_fromString("uic:4583001999; uic:4583002999");
            return info;
        }

        // A signed document in a SOAP envelope, as the send gate builds it, read back as the
        // receive gate reads it.
        [Fact]
        public void SoapEnvelopeWithSignedBodyIsReadBack()
        {
            var edBytes = File.ReadAllBytes(Data("ed501.xml"));
            // The body wraps the fixture's raw bytes. After reading, its Object is a MemoryStream
            // that must hold exactly these bytes.
            var body = new SigEnvelope(new MemoryStream(edBytes)) { KA = new byte[] { 1, 2, 3 } };
            var doc = new DocInfo13 { DocFormat = "1", DocType = "ED501", DocNo = "125", DocDate = "2024-03-05", DocAuthor = "4525000000" };
            var stream = new MemoryStream();
            new SoapEnvelope(Header(), doc, body).Save(stream);

            // Save leaves the position at the end, and the inquirer and Read both start from the
            // current position.
            stream.Position = 0;
            Assert.Equal(DocTypes.SoapEnvelope, BaseDocInquirer.GetStreamType(stream));
            // An envelope this code writes is expected in code page 1251. The received fixture
            // below is expected in 65001.
            Assert.Equal(1251, BaseDocInquirer.GetStreamEncoding(stream).CodePage);

            var read = new SoapEnvelope();
            read.Read(stream);
            Assert.Equal(new List<string> { "uic:4583001999", "uic:4583002999" }, read.MessageInfo13.To);
            Assert.Equal("uic:4583001999; uic:4583002999", read.MessageInfo13.To_asString);
            Assert.Equal("guid-1", read.MessageInfo13.MessageID);
            Assert.False(read.MessageInfo13.AckRequest);
            // An envelope that carries a signed body has no acknowledgement part.
            Assert.Null(read.AcknowledgementInfo13);
            Assert.Equal("ED501", read.DocInfo13.DocType);
            Assert.Equal("125", read.DocInfo13.DocNo);
            Assert.Equal("4525000000", read.DocInfo13.DocAuthor);
            Assert.Equal(new byte[] { 1, 2, 3 }, read.SigEnvelopeBody.KA);
            Assert.Equal(edBytes, ((MemoryStream)read.SigEnvelopeBody.Object).ToArray());
        }

        [Fact]
        public void ReceivedEnvelopeFileIsRead()
        {
            var read = new SoapEnvelope();
            using (var file = File.OpenRead(Data("envelope.xml")))
                read.Read(file);
            // The encoding comes from the file as read, not from the 1251 default of written
            // envelopes.
            Assert.Equal(65001, read.encoding.CodePage);
            Assert.True(read.MessageInfo13.AckRequest);
            Assert.Equal("2024-03-05T10:00:00Z", read.MessageInfo13.CreateTime);
            Assert.Equal("KA-SIGNATURE", Encoding.ASCII.GetString(read.SigEnvelopeBody.KA));
            Assert.Equal(File.ReadAllBytes(Data("ed501.xml")), ((MemoryStream)read.SigEnvelopeBody.Object).ToArray());

            // Header only: the body is left alone.
            var headerOnly = new SoapEnvelope();
            // Passing false reads only the header parts, so SigEnvelopeBody stays null.
            using (var file = File.OpenRead(Data("envelope.xml")))
                headerOnly.Read(file, false);
            Assert.Equal("guid-0001", headerOnly.MessageInfo13.MessageID);
            Assert.Null(headerOnly.SigEnvelopeBody);
        }

        // A receipt envelope carries AcknowledgementInfo instead of a body; its type comes from
        // AcknowledgementType.
        [Theory]
        [InlineData(1, DocTypes.TckSnd)]
        [InlineData(2, DocTypes.TckRcv)]
        [InlineData(3, DocTypes.TckAcp)]
        [InlineData(7, DocTypes.SoapEnvelope)]
        public void ReceiptEnvelopeTypeComesFromAcknowledgementType(int ackType, DocTypes expected)
        {
            var stream = new MemoryStream();
            var ack = new AcknowledgementInfo13 { AcknowledgementType = ackType, ResultCode = "0000", ResultText = "OK" };
            // The acknowledgement constructor sets no body. MessageInfo13 still has to be set, or
            // Save refuses the envelope.
            new SoapEnvelope(ack) { MessageInfo13 = Header() }.Save(stream);

            stream.Position = 0;
            Assert.Equal(expected, BaseDocInquirer.GetStreamType(stream));
            var read = new SoapEnvelope();
            read.Read(stream);
            Assert.Equal(ackType, read.AcknowledgementInfo13.AcknowledgementType);
            Assert.Equal("0000", read.AcknowledgementInfo13.ResultCode);
            Assert.Null(read.SigEnvelopeBody);
        }

        [Fact]
        public void IncompleteEnvelopeIsNotWritten()
        {
            var body = new SigEnvelope { byteObject = new byte[] { 1 } };
            var ack = new AcknowledgementInfo13 { AcknowledgementType = 1, ResultCode = "0000" };
            // The three refusals are a body with no header or document info, a header with neither
            // body nor acknowledgement, and both an acknowledgement and a body at once.
            Assert.Throws<ObvezaUfebsException>(() => new SoapEnvelope(null, null, body).Save(new MemoryStream()));
            Assert.Throws<ObvezaUfebsException>(() => new SoapEnvelope { MessageInfo13 = Header() }.Save(new MemoryStream()));
            Assert.Throws<ObvezaUfebsException>(() => new SoapEnvelope(ack) { MessageInfo13 = Header(), SigEnvelopeBody = body }.Save(new MemoryStream()));
        }

        // A part written with an end tag, as other senders may write it, leaves the elements after
        // it to be read; a reference keeps its receiver.
        [Fact]
        public void PartWithEndTagLeavesTheFollowingElements()
        {
            const string xml = "<ED541 xmlns=\"urn:cbr-ru:ed:v2.0\" EDNo=\"1\" EDDate=\"2024-03-05\" EDAuthor=\"4525000000\">"
                + "<PartInfo PartNo=\"1\" PartQuantity=\"2\" PartAggregateID=\"A1\"></PartInfo>"
                + "<EDRefID EDNo=\"7\" EDDate=\"2024-03-04\" EDAuthor=\"4525000000\" EDReceiver=\"4583001999\"/></ED541>";
            // The syvelio serializer is used here. The PartInfo end tag must not swallow the
            // EDRefID sibling, whose EDReceiver is checked as well.
            var ed = (syvelio.Ufebs.ED541)new syvelio.Ufebs.Serialization.EDSerializer().Deserialize(new MemoryStream(Encoding.UTF8.GetBytes(xml)));
            Assert.Equal(2, ed.PartInfo.PartQuantity);
            Assert.Equal("7", ed.EDRefID.EDNo);
            Assert.Equal("4583001999", ed.EDRefID.EDReceiver);
        }

        [Fact]
        public void SignatureEnvelopeIsReadBack()
        {
            var stream = new MemoryStream();
            new SigEnvelope { KA = new byte[] { 5, 6 }, byteObject = Encoding.ASCII.GetBytes("<ed/>") }.Save(stream);

            stream.Position = 0;
            Assert.Equal(DocTypes.SigEnvelope, BaseDocInquirer.GetStreamType(stream));
            var objectStream = new MemoryStream();
            // Load writes the decoded object into the stream handed to the constructor instead of
            // keeping it in byteObject.
            var read = new SigEnvelope(objectStream);
            read.Load(stream);
            Assert.Equal(new byte[] { 5, 6 }, read.KA);
            Assert.Equal("<ed/>", Encoding.ASCII.GetString(objectStream.ToArray()));
        }

        [Fact]
        public void SignatureEnvelopeWithBadBase64IsRefused()
        {
            // "@@@" is not valid base64, so decoding the Object element fails. The failure
            // surfaces as ESerializerException.
            const string xml = "<sen:SigEnvelope xmlns:sen=\"urn:cbr-ru:dsig:env:v1.1\"><sen:Object>@@@</sen:Object></sen:SigEnvelope>";
            var read = new SigEnvelope();
            Assert.Throws<ESerializerException>(() => read.Load(new MemoryStream(Encoding.ASCII.GetBytes(xml))));
        }

        [Theory]
        [InlineData("ed501.xml", DocTypes.ED501, 1251)]
        [InlineData("envelope.xml", DocTypes.SoapEnvelope, 65001)]
        [InlineData("sigenvelope.xml", DocTypes.SigEnvelope, 1251)]
        [InlineData("notxml.bin", DocTypes.Unknown, 65001)]
        public void FileTypeAndEncodingAreTold(string file, DocTypes type, int codePage)
        {
            Assert.Equal(type, BaseDocInquirer.GetFileType(Data(file)));
            Assert.Equal(codePage, BaseDocInquirer.GetFileEncoding(Data(file)).CodePage);
        }

        [Fact]
        public void StreamTypeKeepsThePosition()
        {
            var stream = new MemoryStream(File.ReadAllBytes(Data("ed501.xml")));
            // Starting three bytes in, the inquirer no longer sees the document's start, so the
            // type is Unknown. The position is expected to be restored to 3 afterwards.
            stream.Position = 3;
            Assert.Equal(DocTypes.Unknown, BaseDocInquirer.GetStreamType(stream));
            Assert.Equal(3, stream.Position);
        }

        // Other parts spell document types their own way; the name and description lookups
        // still find the table entries.
        [Fact]
        public void OtherSpellingsGiveTheCanonicalNames()
        {
            // Esid_501, _514, Rzn3003 and Nsi are other members that lead to the ED501, ED514,
            // Envelope and ED574 table entries.
            Assert.Equal("ED501", BaseDocType.GetDocumentName(DocTypes.Esid_501));
            Assert.Equal("ED514", BaseDocType.GetDocumentName(DocTypes._514));
            Assert.Equal("Envelope", BaseDocType.GetDocumentName(DocTypes.Rzn3003));
            Assert.Equal(BaseDocType.GetDocumentDescription(DocTypes.ED574), BaseDocType.GetDocumentDescription(DocTypes.Nsi));
            Assert.Equal("Платёжное поручение", BaseDocType.GetDocumentDescription(DocTypes.ED101));
            // Statement has no entry and gives the name "Unknown".
            Assert.Equal("Unknown", BaseDocType.GetDocumentName(DocTypes.Statement));
            Assert.Equal(DocTypes.SoapEnvelope, BaseDocType.GetElementType("Envelope"));
            // GetElementType matches the element name as written, so the lowercase "ed501" is not
            // recognised.
            Assert.Equal(DocTypes.Unknown, BaseDocType.GetElementType("ed501"));
        }
    }
}
