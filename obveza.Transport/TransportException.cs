/*
 * General transport error with a message and optional inner exception; the private constructor
 * supports binary serialization, and the class is sealed against subclassing.
 */
using System;

namespace obveza.Transport
{
    [Serializable]
    public sealed class TransportException : Exception
    {
        public TransportException(string message) : base(message) { }
        public TransportException(string message, Exception inner_exception) : base(message, inner_exception) { }

        private TransportException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        { }
    }
}
