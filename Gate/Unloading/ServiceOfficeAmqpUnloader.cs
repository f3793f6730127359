/*
 * Sends service office output to the AMQP queue named at construction. Text is encoded as UTF-16
 * bytes, so every Send ends in the byte overload, which turns send errors into GateSaxException.
 * CheckAndReport always returns true, and IsEnabled stays true because this constructor takes no
 * channel parameters.
 */
using obveza.Logs;

namespace beltatra.Gate.Unloading
{
    using System;
    using System.IO;
    using System.Text;

    using Properties;

    using beltatra.Cfg.SectionMappers;

    internal class ServiceOfficeAmqpUnloader : AmqpUnloader, IAdditionalUnloader
    {
        /// <summary>
        /// Holds the same value as the base ActionName.
        /// </summary>
        private readonly string _actionName;

        public ServiceOfficeAmqpUnloader(string actionName, CasTransportMapper casTransport, string queueName) :
            base(actionName, casTransport, queueName)
        {
            _actionName = actionName;
        }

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
                ObvezaLog.PrintFileName(LogMsgTypes.Information, _actionName, filename, Resource.MessageUploadedToDestination, QueueName);
            }
            catch (Exception e)
            {
                throw new GateSaxException(string.Format(Resource.CopyFileError, filename, QueueName, e.Message), e);
            }
        }

        public void Send(string filename, string text)
        {
            // Encoding.Unicode yields UTF-16 little-endian bytes, two per character.
            Send(filename, Encoding.Unicode.GetBytes(text));
        }

        public bool CheckAndReport() => true;
    }
}
