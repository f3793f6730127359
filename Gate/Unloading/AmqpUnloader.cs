/*
 * Base for unloaders that send output to an AMQP queue. A constructor fixes the action name used
 * in logs, the queue name, and whether sending is enabled. Init closes any earlier sender and
 * creates a new one for that queue, and Put forwards data or a source file to it. Close releases
 * the sender, so Put relies on a successful Init having run first.
 */
using System;

using obveza.Logs;
using obveza.Tools;

using beltatra.Cfg.Constants;
using beltatra.Cfg.SectionMappers;
using beltatra.Transport;

namespace beltatra.Gate.Unloading
{
    using obveza.Transport;

    using Properties;

    internal abstract class AmqpUnloader
    {
        private readonly CasTransportMapper _casTransport;
        private IMessageSender _amqpSender;
        protected string ActionName { get; }
        protected string QueueName { get; }
        protected string Title { get; } = string.Empty;
        /// <summary>
        /// Stays true when the object is built from a queue name alone; the channel-parameter
        /// constructor copies OutEnabled instead.
        /// </summary>
        public bool IsEnabled { get; } = true;
        
        protected AmqpUnloader(string actionName, string title, CasTransportMapper casTransport, ICasOutputChannelParameters channelParameters)
        {
            ActionName = actionName;
            Title = title;
            _casTransport = casTransport;
            IsEnabled = channelParameters.OutEnabled;
            QueueName = channelParameters.OutAmqp;
        }

        protected AmqpUnloader(string actionName, CasTransportMapper casTransport, string queueName)
        {
            _casTransport = casTransport;
            ActionName = actionName;
            QueueName = queueName;
        }

        /// <summary>
        /// Returns true without creating a sender when output is disabled. Returns false when
        /// closing the old sender or creating the new one throws, after logging a warning and the
        /// full exception. If the close fails, the old sender is kept.
        /// </summary>
        public bool Init()
        {
            if (!IsEnabled)
            {
                return true;
            }

            try
            {
                _amqpSender?.Close();
                _amqpSender = null;
            }
            catch (Exception e)
            {
                ObvezaLog.Print(LogMsgTypes.Warning, ActionName, Resource.AmqpSenderCloseError + " : " + e.Message);
                ObvezaLog.Print(LogMsgTypes.AdditionallyDebug, ActionName, e.ToString());
                return false;
            }

            try
            {
                // The sender is always created as AMQP here, whatever interface type the
                // configuration names.
                _amqpSender = MessageSourceCreator.CreateCasSender(InterfaceType.eInterfaceAMQP, _casTransport, QueueName);

                WriteLogReport();

                return true;
            }
            catch (Exception e)
            {
                ObvezaLog.Print(LogMsgTypes.Warning, ActionName, Resource.AmqpSenderCreateError + " : " + e.Message);
                ObvezaLog.Print(LogMsgTypes.AdditionallyDebug, ActionName, e.ToString());
                return false;
            }
        }

        protected void Put(string filename, byte[] data)
        {
            _amqpSender.Put(filename, data);
        }

        protected void Put(string filename, string sourceFilename)
        {
            _amqpSender.Put(filename, sourceFilename);
        }

        /// <summary>
        /// Logs only when a title was given, so an object built by the queue-name constructor,
        /// which leaves Title empty, logs nothing here.
        /// </summary>
        private void WriteLogReport()
        {
            if(string.IsNullOrEmpty(Title))
            {
                return;
            }

            ObvezaLog.Print(LogMsgTypes.Information,
                ActionName,
                Title + QueueName + (IsEnabled ? Resource.Enabled : Resource.Disabled));
        }

        public void Close()
        {
            _amqpSender?.Close();
            _amqpSender = null;
        }
    }

}
