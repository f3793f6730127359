using System.IO;
using obveza.Dime;
using obveza.Ufebs.Envelope;

namespace obveza.Transport.Helpers
{
    /// <summary>
    /// Turns outgoing messages into bytes and incoming SVK bytes into an item's data and name.
    /// </summary>
    public static class DataParsers
    {
        /// <summary>
        /// With DataInFile the bytes are read from the file whose path is in Id, else Data is used.
        /// </summary>
        public static byte[] GetBytesData(AOutcomingMessage item)
        {
            return item.DataInFile ? File.ReadAllBytes(item.Id) : item.Data;
        }

        /// <summary>
        /// Unwraps the DIME package that SvkMqWriter.writeInfo builds: a SOAP envelope whose
        /// LegacyTransportFileName names the file, then the payload as the last record. Bytes in
        /// any other form are kept as they came.
        /// </summary>
        public static void ParseData(SourceItem item, byte[] data)
        {
            item.Data = data;
            try
            {
                var reader = new DimeReader(new MemoryStream(data));
                var envelopeRecord = reader.ReadRecord();
                var envelope = new SoapEnvelope();
                envelope.Read(envelopeRecord.BodyStream, false);
                var payloadRecord = reader.ReadRecord();
                if (envelope.MessageInfo13 == null || payloadRecord == null)
                    return;

                item.Data = payloadRecord.BodyStream.ToArray();
                if (!string.IsNullOrEmpty(envelope.MessageInfo13.LegacyTransportFileName))
                    item.Filename = envelope.MessageInfo13.LegacyTransportFileName;
            }
            catch
            {
                // not a DIME package with an envelope: the raw bytes stay
            }
        }
    }
}
