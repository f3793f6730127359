/*
 * Creates a message registrar for a named gate that hands each queued file to the given callback.
 */
using System;
using obveza.Transport;
using beltatra.Common.Tools;

namespace beltatra.Gate.MessageRegistrar
{
    public interface IMessageRegistrarFactory
    {
        IMessageRegistrar Create(string gateName, IMessageReceiver messageReceiver, Action<QueueFileInfo> registerMessage);
    }
}
