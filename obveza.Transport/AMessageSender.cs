/*
 * Base for message senders: both convenience Put overloads wrap their arguments in an
 * OutcomingMessage and hand it to the abstract Put that each subclass implements.
 */
namespace obveza.Transport
{
    public abstract class AMessageSender : ASource, IMessageSender
    {
        /// <summary>
        /// Передать сообщение
        /// </summary>
        public abstract ASendResult Put(AOutcomingMessage item);

        /// <summary>
        /// Не проверенный метод
        /// </summary>
        public ASendResult Put(string filename, byte[] data)
        {
            // The data travels in memory, so DataInFile is false and Data holds the bytes.
            return Put(new OutcomingMessage { DataInFile = false, Data = data, Filename = filename });
        }

        /// <summary>
        /// Не проверенный метод
        /// </summary>        
        public ASendResult Put(string filename, string sourceFilename)
        {
            // The content stays on disk: DataInFile is true and the source path goes into Id
            // instead of Data.
            return Put(new OutcomingMessage { DataInFile = true, Id = sourceFilename, Filename = filename });
        }

        protected AMessageSender(string uri) : base(uri)
        {
        }
    }
}
