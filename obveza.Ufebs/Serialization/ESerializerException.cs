using System;
using System.Runtime.Serialization;
using obveza.Ufebs.Properties;

namespace obveza.Ufebs.Serialization
{
  /// <summary>
  /// Исключительная ситуация, возникающая при попытке
  /// вызова сериализатора для инициализации ему не свойственно объекта
  /// </summary>
  [Serializable]
  public class ESerializerException : ApplicationException
  {
    /// <summary>
    /// The message is built in the culture active in Resources.Culture when the exception is
    /// constructed, not when it is displayed.
    /// </summary>
    public ESerializerException( string edType )
      : base( string.Format( Resources.obvezaUFEBSIncorrectEDCallException,
        edType ) )
    {
    }

    /// <summary>
    /// For wrapping a lower-level failure with a custom message.
    /// </summary>
    public ESerializerException( string msg, Exception inner_exception ) : base( msg, inner_exception )
    {
    }

    /// <summary>
    /// Required for deserialising the [Serializable] exception.
    /// </summary>
    protected ESerializerException( SerializationInfo info, StreamingContext context ) : base( info, context )
    {
    }
  }
}
