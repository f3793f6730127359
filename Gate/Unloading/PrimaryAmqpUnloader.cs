/*
 * Sends primary output files to an AMQP queue. Copy hands the source file path to the sender and
 * logs the result. Move copies and then deletes the source file, so a failed send leaves the
 * source in place. Errors in either step become GateSaxException.
 */
using obveza.Logs;

namespace beltatra.Gate.Unloading
{
    using System;
    using System.IO;

    using Properties;

    using beltatra.Cfg.SectionMappers;

    internal class PrimaryAmqpUnloader : AmqpUnloader, IPrimaryUnloader
    {
        public PrimaryAmqpUnloader(string actionName, string title, CasTransportMapper casTransport, ICasOutputChannelParameters channelParameters) : 
            base(actionName, title, casTransport, channelParameters)
        {
        }

        public void Copy(string filename, string sourceFilename)
        {
            try
            {
                Put(filename, sourceFilename);
                ObvezaLog.PrintFileName(LogMsgTypes.Information, ActionName, filename, Resource.ralneVanLogMessInputFileRemovedTo, filename, QueueName);
            }
            catch (Exception e)
            {
                throw new GateSaxException(string.Format(Resource.CopyFileError, sourceFilename, QueueName, e.Message), e);
            }
        }

        /// <summary>
        /// The subfolder plays no part; the message goes to the same queue as the plain Copy.
        /// </summary>
        public void Copy(string filename, string subfolder, string sourceFilename)
        {
            Copy(filename, sourceFilename);
        }

        /// <summary>
        /// If the delete fails, the message has already been sent to the queue.
        /// </summary>
        public void Move(string filename, string sourceFilename)
        {
            Copy(filename, sourceFilename);

            try
            {
                File.Delete(sourceFilename);
            }
            catch(Exception e)
            {
                throw new GateSaxException(string.Format(Resource.ralneVanLogFileDeletingError, sourceFilename, e.Message), e);
            }
        }
    }

}
