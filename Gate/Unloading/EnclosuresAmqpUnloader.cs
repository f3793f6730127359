/*
 * Sends enclosure output to an AMQP queue through the AmqpUnloader base. Text written through a
 * TextWriter or passed as a string is turned into UTF-16 bytes. All three Send overloads therefore
 * reach the byte overload, which wraps any send error in a GateSaxException that names the file
 * and the queue.
 */
using obveza.Logs;

namespace beltatra.Gate.Unloading
{
    using System;
    using System.IO;
    using System.Text;

    using Properties;

    using beltatra.Cfg.SectionMappers;

    internal class EnclosuresAmqpUnloader : AmqpUnloader, IAdditionalUnloader
    {
        public EnclosuresAmqpUnloader(string actionName, string title, CasTransportMapper casTransport, ICasOutputChannelParameters channelParameters) : 
            base(actionName, title, casTransport, channelParameters)
        {
        }

        public EnclosuresAmqpUnloader(string actionName, CasTransportMapper casTransport, string queueName) : 
            base(actionName, casTransport, queueName)
        {
        }
        
        /// <summary>
        /// The text is collected in memory and sent only after writeAction returns.
        /// </summary>
        public void Send(string filename, Action<TextWriter> writeAction)
        {
            using (var writer = new StringWriter())
            {
                writeAction(writer);
                writer.Flush();
                Send(filename, writer.ToString());
            }
        }

        public void Send(string filename, byte[] data)
        {
            try
            {
                Put(filename, data);
                ObvezaLog.PrintFileName(LogMsgTypes.Information, ActionName, filename, Resource.MessageUploadedToDestination, QueueName);
            }
            catch (Exception e)
            {
                throw new GateSaxException(string.Format(Resource.CopyFileError, filename, QueueName, e.Message), e);
            }
        }

        public void Send(string filename, string text)
        {
            // Encoding.Unicode is UTF-16 little-endian, two bytes per character, and GetBytes adds
            // no byte-order mark.
            Send(filename, Encoding.Unicode.GetBytes(text));
        }

        /// <summary>
        /// Only the enabled flag is checked. A disabled queue is logged as information and yields
        /// false.
        /// </summary>
        public bool CheckAndReport()
        {
            if (IsEnabled)
            {
                return true;
            }
            ObvezaLog.Print(LogMsgTypes.Information, ActionName, string.Format(Resource.ErrorOutputDisabled, QueueName));
            return false;
        }
    }
}
