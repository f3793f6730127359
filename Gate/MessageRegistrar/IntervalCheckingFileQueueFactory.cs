/*
 * Builds a directory-polling IntervalCheckingFileQueue, named after the gate, that passes each
 * file it finds to the given registration callback.
 */
using obveza.Transport;
using beltatra.Common.Tools;

namespace beltatra.Gate.MessageRegistrar
{
    public class IntervalCheckingFileQueueFactory : IMessageRegistrarFactory
    {
        public IMessageRegistrar Create(string gateName, IMessageReceiver messageReceiver, System.Action<QueueFileInfo> registerMessage)
        {
            return new IntervalCheckingFileQueue(gateName, registerMessage);
        }
    }
}
