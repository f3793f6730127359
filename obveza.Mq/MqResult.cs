using System;

namespace obveza.Mq
{
    /// <summary>
    /// Результаты операции с очередями.
    /// </summary>
    public class MqResult
    {
        /// <summary>
        /// The fields hold the codes directly, so the constructor can set them without the property
        /// setters that change Successful.
        /// </summary>
        int _CompletionCode;
        int _ReasonCode;
        Exception _Exception;

        /// <summary>
        /// Успешно ли была выполнена операция.
        /// </summary>
        public bool Successful { get; set; }

        /// <summary>
        /// Код окончания операции.
        /// </summary>
        public int CompletionCode
        {
            get { return _CompletionCode; }
            internal set
            {
                _CompletionCode = value;
                // Success is recomputed from the completion code alone, which can set it back to
                // true. When setting both codes, the reason code must be set afterwards.
                Successful = value == MqConstants.MQCC_OK;
            }
        }

        /// <summary>
        /// Код причины окончания операции.
        /// </summary>
        public int ReasonCode
        {
            get { return _ReasonCode; }
            internal set
            {
                _ReasonCode = value;

                // A zero reason code leaves Successful unchanged; only a nonzero one forces it to
                // false.
                if (value != MqConstants.MQRC_NONE)
                    Successful = false;
            }
        }

        /// <summary>
        /// Причина возникновения исключения(необработанный исключений со стороны драйвера).
        /// </summary>
        public Exception Exception
        {
            get { return _Exception; }
            internal set
            {
                _Exception = value;
                // Any assigned exception, including null, marks the result as failed.
                Successful = false;
            }
        }

        /// <summary>
        /// Создает пустой результат операции.
        /// Результат считается безуспешным.
        /// </summary>
        public MqResult()
        {
            // Successful is not set here, so it stays false even though both codes mean success.
            _CompletionCode = MqConstants.MQCC_OK;
            _ReasonCode = MqConstants.MQRC_NONE;
        }

        /// <summary>
        /// Создает новый результат для операции.
        /// </summary>
        /// <param name="completion_code">Код завершения последней операции.</param>
        /// <param name="reason_code">Код причины завершения/незавершения последней операции.</param>
        public MqResult(int completion_code, int reason_code)
        {
            // Order matters: the completion code sets Successful first, and a nonzero reason code
            // may then clear it. For example, (0, 2033) gives Successful false.
            CompletionCode = completion_code;
            ReasonCode = reason_code;
        }
    }
}
