/*
 * Holds the application's exception types. ObvezaApplicationException derives from
 * ApplicationException; the other two derive from Exception. Each type has a protected
 * serialization constructor, so it can be rebuilt from serialized data.
 */
using System;
using System.Runtime.Serialization;
using obveza.Tools.Properties;

namespace obveza.Tools
{
	/// <summary>
	/// Ошибка, сообщение которой показывается пользователю.
	/// </summary>
	[Serializable]
	public class ObvezaApplicationException : ApplicationException
	{
		public ObvezaApplicationException( string message ) : base( message ) { }
		public ObvezaApplicationException( string message, Exception innerException ) : base( message, innerException ) { }
		protected ObvezaApplicationException( SerializationInfo info, StreamingContext context ) : base( info, context ) { }
	}

	[Serializable]
	public class ObvezaException : Exception
	{
		public ObvezaException( string message ) : base( message ) { }
		public ObvezaException( string message, Exception innerException ) : base( message, innerException ) { }
		protected ObvezaException( SerializationInfo info, StreamingContext context ) : base( info, context ) { }
	}

	/// <summary>
	/// Запись не удалась, потому что на диске нет места.
	/// </summary>
	[Serializable]
	public class NotEnoughSpaceException : ObvezaException
	{
		/// <summary>
		/// The message is always the NotEnoughSpace resource text, and the underlying write error
		/// is kept only as InnerException.
		/// </summary>
		public NotEnoughSpaceException( Exception innerException ) : base( Resource.NotEnoughSpace, innerException ) { }
		protected NotEnoughSpaceException( SerializationInfo info, StreamingContext context ) : base( info, context ) { }
	}
}
