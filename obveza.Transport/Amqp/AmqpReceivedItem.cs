/*
 * Received item that carries the AMQP message and disposes it, tolerating a missing message.
 */
using System;
using Amqp;

namespace obveza.Transport.Amqp
{
    public sealed class AmqpReceivedItem : SourceItem, IDisposable
    {
        public global::Amqp.Message Message { get; set; }

        public void Dispose()
        {
            Message?.Dispose();
        }
    }
}
