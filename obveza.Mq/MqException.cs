using System;
using System.Runtime.Serialization;

namespace obveza.Mq
{
    /// <summary>
    /// Exception that is thrown when MQ related exception occur.
    /// </summary>
    [Serializable]
    public sealed class MqException : Exception
    {
        /// <summary>
        /// Results that caused this exception.
        /// </summary>
        [NonSerialized]
        public readonly MqResult Result;

        /// <summary>
        /// Initializes a new instance of the <see cref="MqException"/> class 
        /// with a specified error message and result.
        /// </summary>
        /// <param name="message">The message that describes the exception.</param>
        public MqException(string message) : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MqException"/> class 
        /// with a specified error message and result.
        /// </summary>
        /// <param name="message">The message that describes the exception.</param>
        /// <param name="result">Results that caused this exception.</param>
        public MqException(string message, MqResult result) : base(message)
        {
            // Result is marked NonSerialized, so it is lost when the exception crosses a
            // serialization boundary and comes back as null. The one-argument constructor also
            // leaves it null, so callers must check it before reading codes.
            Result = result;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MqException"/> class 
        /// with a serialized data.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="StreamingContext"/> that contains contextual information about the source or destination.</param>
        private MqException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
