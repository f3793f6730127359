/*
 * Base for file-based registrars: it holds a fixed status-to-text table, the last status and text
 * that subclasses set, and abstract Start and Done. Removing a message deletes its source file
 * through a static helper. The helper acts only on a GateMessage that allows deletion and has a
 * file name. It closes the source, then tries to delete up to three times, 3 seconds apart. A
 * missing file counts as success. If every attempt fails, it throws GateSaxException holding the
 * last error.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using obveza.Logs;
using obveza.Tools;
using beltatra.Gate.ProcessingData;
using beltatra.Gate.Properties;
using beltatra.Transport;

namespace beltatra.Gate.MessageRegistrar
{

    /// <summary>
    /// Базовый класс для файловых регистраторов
    /// </summary>
    public abstract class AFileRegistrator: IMessageRegistrar
	{
		/// <summary>
		/// Wrapped read-only so that no caller can change the shared table. Only the seven listed
		/// statuses have text.
		/// </summary>
		public static readonly IReadOnlyDictionary<RegistrarStatus, string> aErrorText = new ReadOnlyDictionary<RegistrarStatus, string>(new Dictionary<RegistrarStatus, string> 
		{
			{RegistrarStatus.E_SUCCESS, Resource.beltatraCommErrOK}, 
			{RegistrarStatus.E_EXTERNAL, Resource.beltatraCommErrExternalError}, 
			{RegistrarStatus.E_WRONG_DIR, Resource.beltatraCommErrInvalidFolder}, 
			{RegistrarStatus.E_QUEUE_EMPTY, Resource.beltatraCommErrEmptyQueue}, 
			{RegistrarStatus.E_FILE_NOT_EXISTS, Resource.beltatraCommErrFileDeleted},
			{RegistrarStatus.E_EMPTY_DELEGAT, Resource.beltatraCommErrDelegateNotSpecified},
			{RegistrarStatus.E_HOST_UNAVAILABLE, Resource.HostUnAvailable},
		});

		/// <summary>
		/// Результат выполнения последней операции
		/// </summary>
		public RegistrarStatus ErrorCode	{ get; protected set; }

		/// <summary>
		/// Текст ошибки
		/// </summary>
		public string ErrorText	{ get; protected set; }

		public abstract void Done();
		public abstract RegistrarStatus Start(string folderPath);

        /// <summary>
        /// Удалить исходный файл
        /// </summary>
        /// <param name="sourceMessage">Сообщения</param>
        /// <param name="gateName">Имя шлюза</param>
        /// <exception cref="GateSaxException">Ошибка при удалении файла</exception>
        public void Remove( ASourceGateMessage sourceMessage, string gateName)
        {
            // Delegates to the static helper, so an instance method and a direct static call
            // behave the same.
            DeleteSourceFile(sourceMessage, gateName);
        }

        /// <summary>
        /// Устанавливает интервл обновления
        /// </summary>
        /// <param name="seconds">Интервал обновления в секундах</param>
        public virtual void SetUpdateInterval(int seconds)
        {
            
        }

        public static void DeleteSourceFile( ASourceGateMessage gateMessage, string gateName)
        {
            // Other ASourceGateMessage subtypes are skipped silently, with no deletion and no
            // error.
            var message = gateMessage as GateMessage;
            if(message == null)
                return;

            if(!message.CanDeleteSource || string.IsNullOrEmpty(message.FullFilename))
                return;

            var errDescr = string.Empty;
            Exception ex = null;

            // The message's source is closed before the first delete attempt.
            message.CloseSource();

            const int delayBetweenRetries = 3000;
            // The delay runs only before the second and third attempts, so attempts start at about
            // 0, 3 and 6 seconds. In the worst case about 6 seconds are spent waiting.
            for( int i = 0; i < 3; i++ )
            {
                if( i > 0 )
                    Task.Delay(delayBetweenRetries).Wait();
                try
                {
                    System.IO.File.Delete( message.FullFilename );
                }
                catch(System.IO.FileNotFoundException)
                {
                }
                catch(Exception exc)
                {
                    ex = exc;
                    errDescr = string.Format(Resource.ralneVanLogFileDeletingError, message.FullFilename, exc.Message);
                    ObvezaLog.Print( LogMsgTypes.Warning, gateName, errDescr + "\n" + exc.StackTrace );

                    // Skips the reset below, so the error is kept for the next attempt or for the
                    // final throw.
                    continue;
                }

                // Reached on success or file-not-found, so any earlier failure is cleared.
                errDescr = string.Empty;
                ex = null;
                break;
            }

            // Raises GateSaxException carrying the last error only when every attempt
            // failed.
            if( errDescr.Length > 0 )
                throw new GateSaxException(errDescr, ex);
        }

    }
}
