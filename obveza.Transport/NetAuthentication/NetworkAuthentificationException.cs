/*
 * A sealed exception that carries only a message; the private SerializationInfo constructor lets
 * serialization rebuild it.
 */
using System;
using System.Runtime.Serialization;

namespace obveza.Transport.NetAuthentication
{
    [Serializable]
    public sealed class NetworkAuthentificationException : Exception
    {
        public NetworkAuthentificationException(string message) : base(message){}
        
        private NetworkAuthentificationException(SerializationInfo info, StreamingContext context) : base(info, context){}
    }
}
