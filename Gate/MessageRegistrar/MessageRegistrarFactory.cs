/*
 * Builds a MessageRegistrar<T> for a gate, so the type argument chooses which QueueFileInfo type
 * wraps each received message.
 */
using obveza.Transport;
using beltatra.Common.Tools;

namespace beltatra.Gate.MessageRegistrar
{
    public class MessageRegistrarFactory<T> : IMessageRegistrarFactory where T : QueueFileInfo, new()
    {
        public IMessageRegistrar Create(string gateName, IMessageReceiver messageReceiver, System.Action<QueueFileInfo> registerMessage)
        {
            return new MessageRegistrar<T>(gateName, messageReceiver, registerMessage);
        }
    }
}
