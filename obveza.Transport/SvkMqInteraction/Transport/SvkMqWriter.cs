/*
 * Produces the bytes that SvkMqWriter puts on the queue. Plain messages go as their raw data,
 * loaded from the file named by item.Id when DataInFile is set. An InfoToSvkMessage is packed as a
 * DIME stream with two records: a SOAP envelope whose MessageInfo13 header carries addresses,
 * type, a fresh guid id, file name, priority, UTC times and the ack flag, followed by the message
 * data itself. Any failure while building the package surfaces as SvkTransportException.
 */
using System;
using System.IO;
using obveza.Dime;
using obveza.Transport.SvkMqInteraction;
using Properties=obveza.Transport.Properties;
using obveza.Ufebs.Envelope;
using obveza.Logs;
using obveza.Transport.Helpers;

namespace obveza.Transport.SvkMqInteraction.Transport
{
    public class SvkMqWriter : ASvkMqWriter
    {
        public SvkMqWriter(string uri, SvkConfig svkPrm, AHostReserveList host_reserve_list) :
            base(uri, svkPrm, host_reserve_list)
        {
            // Without a connector, callMethodWithConnection would have nothing to open connections
            // with.
            Connector = new MqConnector();
        }

        protected override byte[] makeData(AOutcomingMessage item)
        {
            // The info check comes first, so an InfoToSvkMessage is always wrapped in DIME even
            // when its data lives in a file.
            if (item is InfoToSvkMessage)
            {
                return writeInfo((InfoToSvkMessage)item);
            }

            if (item.DataInFile)
            {
                // item.Id is used as the file path, and the loaded bytes replace item.Data on the
                // message itself.
                item.Data = File.ReadAllBytes(item.Id);
            }

            return item.Data;
        }
        
        protected internal static byte[] writeInfo(InfoToSvkMessage item)
        {
            SoapEnvelope soapEnvelope = new SoapEnvelope();
            soapEnvelope.MessageInfo13 = new MessageInfo13();
            soapEnvelope.MessageInfo13.To_fromString(item.AddrTo);
            soapEnvelope.MessageInfo13.From = item.AddrFrom;
            soapEnvelope.MessageInfo13.MessageType = "2";
            // Format "N" gives 32 hex digits without hyphens, so the id looks like "guid:"
            // followed by those digits; the second DIME record reuses it with a "part_" prefix.
            soapEnvelope.MessageInfo13.MessageID = "guid:" + Guid.NewGuid().ToString("N");
            soapEnvelope.MessageInfo13.LegacyTransportFileName = item.Filename;
            soapEnvelope.MessageInfo13.Priority = item.Priority;
            // Both times are taken in UTC and formatted with a literal Z; they come from two
            // separate clock reads, so they can differ slightly.
            soapEnvelope.MessageInfo13.CreateTime = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ");
            soapEnvelope.MessageInfo13.SendTime = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ");
            soapEnvelope.MessageInfo13.AckRequest = item.AckRequest;
            // The envelope's body is the signed envelope inside the message (closed below).
            soapEnvelope.StreamBody = new MemoryStream(item.Data);

            ObvezaLog.PrintArgs(LogMsgTypes.Sys_Debug, "SvkMqWriter", Properties.Resources.CreateSoapEnvelope, item.Filename);
            ObvezaLog.PrintArgs(LogMsgTypes.Sys_Debug, "SvkMqWriter", Properties.Resources.CreateSigEnvelope, item.Filename);
            try
            {
                using (MemoryStream dataStream = new MemoryStream())
                {
                    DimeWriter dw = new DimeWriter(dataStream);
                    // The first record holds the serialized SOAP envelope and is closed before the
                    // next record is started.
                    DimeRecord dimeRecord = dw.NewRecord(0x01, soapEnvelope.MessageInfo13.MessageID,
                                                        "appllication/dime");
                    soapEnvelope.Save(dimeRecord.BodyStream);
                    dimeRecord.Close();

                    // LastRecord marks the final record of the DIME message; it carries item.Data
                    // as is.
                    dimeRecord = dw.LastRecord(0x01, "part_" + soapEnvelope.MessageInfo13.MessageID,
                                                 "appllication/dime");
                    dimeRecord.BodyStream.Write(item.Data, 0, item.Data.Length);

                    dimeRecord.Close();
                    dw.Close();

                    // GetBuffer returns the whole underlying array, which can be longer than the
                    // written data, so only the first Length bytes are copied out.
                    byte[] buffer = new byte[dataStream.Length];
                    Array.Copy(dataStream.GetBuffer(), buffer, dataStream.Length);
                    return buffer;
                }
            }
            catch (Exception ex)
            {
                // Only the message text is kept in the wrapping SvkTransportException.
                throw new SvkTransportException(ex.Message);
            }
            finally
            {
                // Runs on success and failure alike, so the body stream opened over item.Data is
                // always released.
                if (soapEnvelope.StreamBody != null)
                    soapEnvelope.StreamBody.Close();
            }
        }
    }
}
