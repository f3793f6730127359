/*
 * Exception the user storage classes raise for failed file and XML work, carrying a
 * resource-formatted message and, where given, the cause as inner exception.
 */
using System;
using System.Runtime.Serialization;

namespace obveza.Tools.UserStorage
{
    [Serializable]
    public class UsrStorageException : Exception
    {
        public UsrStorageException(string strMsg) : base(strMsg)
        { }

        public UsrStorageException(string strMsg, Exception sourceException)
            : base(strMsg, sourceException)
        { }

        protected UsrStorageException(SerializationInfo info, StreamingContext context) : base(info, context)
        { }
    }
}
