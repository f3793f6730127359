using System;
using System.Runtime.Serialization;

namespace obveza.Logs.SysLog
{

	/// <summary>
	/// Класс для описания исключения, связанного с работой Syslog.
	/// </summary>
	[Serializable]
	public class SyslogException : Exception
	{
		#region Constructors

		/// <summary>
		/// Конструктор класса.
		/// </summary>
		public SyslogException()
		{
		}

		/// <summary>
		/// Конструктор класса.
		/// </summary>
		/// <param name="parMessage">Сообщение для исключения.</param>
		public SyslogException(string parMessage)
			: base(parMessage)
		{
		}

		/// <summary>
		/// Конструктор класса.
		/// </summary>
		/// <param name="parMessage">Сообщение для исключения.</param>
		/// <param name="parInnerException">Внутреннее исключение.</param>
		public SyslogException(string parMessage, Exception parInnerException)
			: base(parMessage, parInnerException)
		{
		}

		/// <summary>
		/// Конструктор класса.
		/// </summary>
		protected SyslogException(SerializationInfo parInfo, StreamingContext parContext)
			: base(parInfo, parContext)
		{
		}

		#endregion Constructors
	}
}
