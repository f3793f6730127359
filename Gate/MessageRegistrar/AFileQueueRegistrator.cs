using System;
using System.IO;
using obveza.Logs;
using beltatra.Gate.ProcessingData;
using obveza.Tools;
using beltatra.Transport;

namespace beltatra.Gate.MessageRegistrar
{

	/// <summary>
	/// Базовый класс для реализации регистрирования входящих сообщений, 
	/// которые ставятся в очередь и обрабатываются в отдельном потоке.
	/// </summary>
	public abstract class AFileQueueRegistrator: AFileRegistrator
	{

		/// <summary>
		/// Конструктор.
		/// </summary>
		protected AFileQueueRegistrator()
		{
		}

		/// <summary>
		/// Makes up to 5 attempts 1 second apart. When all of them fail, the last error is logged
		/// and no exception is thrown.
		/// </summary>
		protected void deleteFile(string strFileName)
		{
            Exception        exception = null;

            const int maxAttempts = 5;
            const int pause		= 1000;
            for( int i = 0; i < maxAttempts; i++ )
			{
				try
				{
					File.Delete( strFileName );
					return;
				}
				catch( Exception exc )
				{
					exception	= exc;
				}

				// The pause also follows the final failed attempt, so a total failure takes about
				// 5 seconds.
				System.Threading.Thread.Sleep( pause );
			}

			ObvezaLog.PrintArgs( LogMsgTypes.Error, ApplicationState.Name, Properties.Resource.beltatraCommLogDeleteFileFromQueue, exception?.ToString() ?? "---" );
		}
	}
}
