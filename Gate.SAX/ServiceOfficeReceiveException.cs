/*
 * Exception that carries only a message; the private serialization constructor lets the sealed
 * type be deserialized.
 */
using System;
using System.Runtime.Serialization;

namespace beltatra.Gate.SAX;

[Serializable]
public sealed class ServiceOfficeReceiveException : Exception
{
    public ServiceOfficeReceiveException(string message) : base(message)
    {
    }

    private ServiceOfficeReceiveException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
}
