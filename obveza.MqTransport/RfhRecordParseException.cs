/*
 * Exception thrown by MqRfh2Record when an RFH header reports a length below the fixed minimum or
 * beyond the message. The private serialization constructor lets it be rebuilt during
 * deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace obveza.MqTransport
{
    /// <summary>
    /// Ошибка, связанная с работой с RFH-записями
    /// </summary>
    [Serializable]
    public sealed class RfhRecordParseException : ApplicationException
    {
        public RfhRecordParseException(string message)
            : base(message)
        {
        }

        public RfhRecordParseException(string message, Exception inner_exception)
            : base(message, inner_exception)
        {
        }

        private RfhRecordParseException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
