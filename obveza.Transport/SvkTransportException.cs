/*
 * Error raised by СВК transport code for MQ and message-building failures; it carries only a
 * message and supports binary serialization.
 */
using System;

namespace obveza.Transport
{
    [Serializable]
    public sealed class SvkTransportException : Exception
    {
        public SvkTransportException(string message) : base(message) { }

        private SvkTransportException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        { }
    }
}
