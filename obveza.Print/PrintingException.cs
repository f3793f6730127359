/*
 * Exception with a message and an optional inner exception, plus a private constructor used to
 * rebuild it during serialization.
 */
using System;
using System.Runtime.Serialization;


namespace obveza.Print
{
  [Serializable]
  public sealed class PrintingException : Exception
  {
    public PrintingException(string message)
      : base(message)
    {
    }

    public PrintingException(string message, Exception inner_exception)
      : base(message, inner_exception)
    {
    }

    PrintingException(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }
  }
}
