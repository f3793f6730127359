/*
 * Writes a file-name record and a body record to a memory stream with DimeWriter, then reads them
 * back with DimeReader, checking the first and last flags, id, type and bytes, and that a third
 * read hits the end.
 */
using System.IO;
using System.Text;
using obveza.Dime;
using Xunit;

namespace beltatra.Tests
{
    public class DimeTests
    {
        // Two records as the transports' DimeExtensions write them: the file name, then the body.
        [Fact]
        public void WrittenMessageIsReadBack()
        {
            // The Cyrillic text makes the byte count differ from the character count (31 bytes, 23
            // characters), so the write below uses body.Length.
            var body = Encoding.UTF8.GetBytes("<ED501>документ</ED501>");
            var stream = new MemoryStream();
            var writer = new DimeWriter(stream);
            var record = writer.NewRecord(1, "part_1", "appllication/dime");
            record.BodyStream.Write(Encoding.ASCII.GetBytes("a.xml"), 0, 5);
            record.Close();
            record = writer.LastRecord(1, "1", "appllication/dime");
            record.BodyStream.Write(body, 0, body.Length);
            record.Close();

            // Rewinds to the first record; without this the reader starts at the end of the
            // stream.
            stream.Position = 0;
            var reader = new DimeReader(stream);
            var first = reader.ReadRecord();
            Assert.True(first.FirstRecord);
            Assert.Equal("part_1", first.Id);
            Assert.Equal("a.xml", Encoding.ASCII.GetString(first.BodyStream.ToArray()));
            var last = reader.ReadRecord();
            Assert.True(last.LastRecord);
            Assert.Equal("appllication/dime", last.Type);
            Assert.Equal(body, last.BodyStream.ToArray());
            // Only two records were written, so a third read finds no more data.
            Assert.Throws<EndOfStreamException>(() => reader.ReadRecord());
        }
    }
}
