using System.Collections.Generic;

namespace beltatra.Common.Tools
{
    /// <summary>Помощник логического контроля ED</summary>
    public abstract class LogicControlHelper
    {
        public delegate void MessagePerformer(string message);

        private readonly string _edTypeWithNumber;
        /// <summary>
        /// Created on the first message only; null and empty both mean no errors.
        /// </summary>
        private List<string> _messages;

        /// <param name="edTypeTemplate">Шаблон для имени типа ЭС. Например "ED501". Без каких-нибудь "-" и других заменителей номера ЭС.</param>
        /// <param name="edNumber">Номер ЭС, к имени типа будет добавлен как " # 123456"</param>
        protected LogicControlHelper(string edTypeTemplate, string edNumber)
        {
            // The name is fixed at construction, e.g. "ED506" and "123456" give "ED506 # 123456".
            _edTypeWithNumber = edTypeTemplate + " # " + edNumber;
        }

        /// <summary>Выполняет логический контроль ЭС</summary>
        /// <returns>true - ошибок не найдено</returns>
        public bool LogicalControl()
        {
            // Messages from earlier runs are not cleared here, so a second call also reports them
            // unless they were logged in between.
            LogicalControlCore();
            return !HasErrors();
        }

        /// <summary>Протоколирует результаты выполнения <see cref="LogicalControl"/> по режиму фиксации контроля</summary>
        /// <param name="messagePerformer">Регистратор по режиму фиксации контроля</param>
        public void LogControlMessages(MessagePerformer messagePerformer)
        {
            if (_messages == null)
            {
                return;
            }
            foreach (var message in _messages)
            {
                messagePerformer(message);
            }
            // Logged messages are dropped so the same errors are not reported twice.
            _messages.Clear();
        }

        private protected bool HasErrors() => _messages != null && _messages.Count != 0;

        public string GetEdNameString() => _edTypeWithNumber;

        /// <summary>Выполняет, собственно, логический контроль ЭС.</summary>
        protected abstract void LogicalControlCore();

        protected void AddMessage(string message)
        {
            if (_messages == null)
            {
                _messages = new List<string>();
            }
            _messages.Add(message);
        }
    }
}
