using System.Collections.Generic;
using System.Threading.Tasks;
using obveza.Transport.ResultTypes;

namespace obveza.Transport
{
    /// <summary>
    /// Базовый класс буферизованного приёмника сообщения
    /// </summary>
    public abstract class ABufferedMessageReceiver : ASource, IBufferedMessageReceiver
    {
        /// <summary>
        /// Собственно, сообщения
        /// </summary>
        protected MessageBuffer ReceivedItems;

        /// <summary>
        /// Проверяет в источнике наличие сообщений
        /// </summary>
        public abstract List<SourceItem> browse();
        /// <summary>
        /// Получает данные по элементу
        /// </summary>
        public abstract GetMessageDataResult getData(SourceItem item);

        /// <summary>
        /// Удаляет элемент
        /// </summary>
        public abstract void Delete(SourceItem item);

        /// <summary>
        /// В случае, если в конфигурационном файле требуется указать несколько механизмов (например, файловую систему и FTP) для приёма, то
        /// для того, чтобы приём происходил корректно, т.е. сначала с одного, потом с другого метода, нужно, чтобы метод piBrowse возвращал не всегда True, т.е.
        /// в некотором случае возвращал False - в этом случае будет использоваться второй метод приёма, указанный в конфиге.
        /// performAgain как раз и является методом, который говорит, что в следующий цикл приёма сообщений запрос к
        /// источнику нужно выполнить заново (или он не будет выполняться вовсе).
        /// </summary>
        public void performAgain()
        {
            // Only raises a flag: the next GetNextItem call browses the source again, even if the
            // current list has not been walked to the end.
            ReceivedItems.reload();
        }

        protected ABufferedMessageReceiver(string uri) : base(uri)
        {
            // The buffer calls back into this receiver's browse and getData, so those overrides
            // must be usable once the base constructor has run.
            ReceivedItems = new MessageBuffer(this);
        }

        /// <summary>
        /// Выбирает очередное сообщение, проверяя, что такие имеются (т.е. браузит источник сообщений). Если источник сообщений найден, то делает запрос его данных.
        /// </summary>
        /// <returns>Очередное сообщение или NULL</returns>
        public SourceItem GetNextItem(out GetMessageDataResult result)
        {
            // Returns null when the current list is exhausted; result.NoNextMessage is set only
            // when a fresh browse returned nothing.
            return ReceivedItems.GetNextItem(out result);
        }

        /// <summary>
        /// Асинхронный вариант получения следующего сообщения
        /// </summary>        
        public Task<ReceiveMessageResult> GetNextItemAsync()
        {            
            // Runs synchronously on the calling thread; the returned task is already completed.
            var item = GetNextItem(out var r);
            return Task.FromResult(
                new ReceiveMessageResult(r, item));
        }
    }
}
