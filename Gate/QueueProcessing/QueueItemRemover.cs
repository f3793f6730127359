using System.Collections.Concurrent;
using obveza.Logs;
using beltatra.Common.Tools;

namespace beltatra.Gate.QueueProcessing
{
    /// <summary>
    /// Класс, реализующий удаление элемента из очереди обработанных сообщений
    /// </summary>
    /// <typeparam name="TQueueItem">Тип элемента очереди</typeparam>
    class QueueItemRemover<TQueueItem> : AQueueProcessor
        where TQueueItem : RegistratorQueueItem
    {
        private readonly string _gateName;
        private readonly ConcurrentQueue<TQueueItem> _queue;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="gateName">Имя шлюза</param>
        /// <param name="queue">Очередь сообщений</param>
        /// <param name="delay">Задержка обработки</param>
        public QueueItemRemover(string gateName, ConcurrentQueue<TQueueItem> queue, AdaptiveDelay delay) : base(delay)
        {
            _gateName = gateName;
            _queue = queue;
        }

        /// <summary>
        /// Обработка одного элемента очереди
        /// </summary>
        /// <param name="error">Параметр, указывающий была ли обнаружена ошибка в процессе обработки</param>
        /// <returns></returns>
        protected override bool processIteration(out bool error)
        {
            error = false;
            try
            {
                // посмотрим первый элемент в очереди
                if((_queue.Count > 0) && _queue.TryPeek(out TQueueItem qItem))
                {
                    RegistratorQueueItem item = qItem;
                    // A null head is never dequeued, so it stays at the front and blocks the
                    // queue.
                    if(item != null)
                    {
                        // проверим не занят ли он другим обработчиком. Если занят - ждем
                        if(item.CurrentProcessor != this)
                            return false;

                        // удаляем элемент из очереди
                        _queue.TryDequeue(out _);

                        return true;
                    }
                }
                return false;
            }
            catch(System.Exception exc)
            {
                ObvezaLog.Print(LogMsgTypes.Error, _gateName, exc.Message + ", " + exc.StackTrace);
                error = true;
                return false;
            }
        }
    }
}
