using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using beltatra.Stg.Properties;

namespace beltatra.Stg
{
    /// <summary>
    /// Исключение object storage.
    /// </summary>
    [Serializable()]
    public class StorageException : Exception
    {
    	/// <summary>
    	/// Коды ошибок Storage'а.
    	/// </summary>
    	public enum ErrorCode
    	{
    		/// <summary>
    		/// Операция успешно выполнена.
    		/// </summary>
    		Success = 0,
    		/// <summary>
    		/// Операция не поддерживается.
    		/// </summary>
    		Unsupported = 1,
    		/// <summary>
    		/// Неверное употребление аргументов.
    		/// </summary>
    		WrongPrm = 2,
    		/// <summary>
    		/// Очередь пуста.
    		/// </summary>
    		QueueIsEmpty = 3,
    		/// <summary>
    		/// Указанный объект не найден.
    		/// </summary>
    		RecordNotFound = 4,
    		/// <summary>
    		/// Указанный объект нарушает уникальность ключа.
    		/// </summary>
    		KeyViolation = 5,
    		/// <summary>
    		/// Не удалось выбрать объект из storage'а.
    		/// </summary>
    		SelectError = 6,
    		/// <summary>
    		/// Не удалось вставить объект в storage.
    		/// </summary>
    		InsertError = 7,
    		/// <summary>
    		/// Не удалось обновить объект в storage.
    		/// </summary>
    		UpdateError = 8,
    		/// <summary>
    		/// Не удалось удалить объект из storageа.
    		/// </summary>
    		DeleteError = 9,
    		/// <summary>
    		/// Ошибка обработки внутреннего события.
    		/// </summary>
    		HandlerError = 10,
    		/// <summary>
    		/// Подписка на изменения не работает из-за остановки механизма проверки версий.
    		/// </summary>
    		RefreshError = 11,
    		/// <summary>
    		/// Неверная последовательность вызова механизма событий.
    		/// </summary>
    		SequenceError = 12,
			/// <summary>
			/// Недопустимое выполнение действия для данной СУБД.
			/// </summary>
    		DbmsError = 13,
    		e_recordNotFound = RecordNotFound
    	}

    	/// <summary>
    	/// Keys must cover every ErrorCode value; a code left out falls back to the generic
    	/// unknown-error text.
    	/// </summary>
    	private static readonly Dictionary<ErrorCode, string> _errorTexts =
			new Dictionary<ErrorCode, string>
    		{
    			{ErrorCode.Success, Resources.TStorageErrorText0},
				{ErrorCode.Unsupported, Resources.TStorageErrorText1},
				{ErrorCode.WrongPrm, Resources.TStorageErrorText2},
				{ErrorCode.QueueIsEmpty, Resources.TStorageErrorText3},
				{ErrorCode.RecordNotFound, Resources.TStorageErrorText4},
				{ErrorCode.KeyViolation, Resources.TStorageErrorText5},
				{ErrorCode.SelectError, Resources.TStorageErrorText6},
				{ErrorCode.InsertError, Resources.TStorageErrorText7},
				{ErrorCode.UpdateError, Resources.TStorageErrorText8},
				{ErrorCode.DeleteError, Resources.TStorageErrorText9},
				{ErrorCode.HandlerError, Resources.TStorageErrorText10},
				{ErrorCode.RefreshError, Resources.TStorageErrorText11},
				{ErrorCode.SequenceError, Resources.TStorageErrorText12},
				{ErrorCode.DbmsError, Resources.TStorageErrorText13},
    		};

    	/// <summary>
    	/// Исключительная ситуация с кодом ошибки.
    	/// </summary>
    	/// <param name="code"> Код исключительной ситуации. </param>
    	internal StorageException(ErrorCode code) : base(GetErrorText(code)){}

    	/// <summary>
    	/// Исключительная ситуация с кодом ошибки и внутренней ошибкой.
    	/// </summary>
    	/// <param name="code"> Код исключительной ситуации. </param>
    	/// <param name="innerException"> Внутренние исключительные ситуации - то, что было заявлено в теле (try) вызвавшем данную ошибку. </param>
    	internal StorageException(ErrorCode code, Exception innerException) : base(GetErrorText(code), innerException){}

    	/// <summary>
    	/// Исключительная ситуация без кода. Зарезервировано для внутренних исключительных ситуаций рантайма.
    	/// </summary>
    	/// <param name="message"> Сообщение. </param>
    	/// <param name="innerException"> Внутренняя ошибка. </param>
    	internal StorageException(String message, Exception innerException) : base(message, innerException){}

    	/// <summary>
    	/// Исключительная ситуация без кода. Зарезервировано для ошибок этого рантайма.
    	/// </summary>
    	/// <param name="message"> Сообщение. </param>
    	internal StorageException(String message) : base(message){}

    	/// <summary>
		/// Serialization constructor.
		/// </summary>
    	protected StorageException(SerializationInfo info, StreamingContext context) : base(info, context) { }

		/// <summary>
		/// Получить текст для ошибки с кодом <paramref name="errorCode"/>.
		/// </summary>
		/// <param name="errorCode">Код ошибки.</param>
		/// <returns>Текст ошибки.</returns>
    	internal static String GetErrorText(ErrorCode errorCode)
		{
			String result;
			if (_errorTexts.TryGetValue(errorCode, out result))
				return result;

    		// The code is formatted by its enum name, or by its number when it has no named
    		// member.
    		return String.Format(Resources.TStorageUnknownError, errorCode);
		}
    }
}
