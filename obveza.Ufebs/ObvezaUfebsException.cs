/*
 * Exception type for errors met while parsing electronic documents; each constructor only passes
 * its arguments on to Exception.
 */
using System;
using System.Runtime.Serialization;

namespace obveza.Ufebs
{
  // обработка исключений при разборе документов электронных
  [Serializable]
	public class ObvezaUfebsException : Exception
	{
    public ObvezaUfebsException()
    {
    }

    public ObvezaUfebsException( string message ) : base( message )
    {
    }

    public ObvezaUfebsException( string message, Exception innerException )
      : base( message, innerException )
    {
    }

    /// <summary>
    /// Rebuilds the exception from serialized data, the constructor that deserializing a
    /// Serializable exception calls.
    /// </summary>
    protected ObvezaUfebsException( SerializationInfo parInfo, StreamingContext parContext ) : base( parInfo, parContext )
    {
    }
  }
}
