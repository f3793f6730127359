using System.Collections.Concurrent;
using obveza.Logs;
using beltatra.Common.Tools;

namespace beltatra.Gate.QueueProcessing
{
    /// <summary>
    /// Класс для обработки получения сообщений в хранилище
    /// </summary>
    /// <typeparam name="TQueueItem"></typeparam>
    class QueueSaver<TQueueItem> : AQueueProcessor
        where TQueueItem: QueueItem
    {
        private readonly FileRegistratorGate _gate;
        private readonly ConcurrentQueue<TQueueItem> _queue;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="gate">Файловый шлюз</param>
        /// <param name="queue">Очередь сообщений</param>
        /// <param name="delay">Задержка обработки</param>
        public QueueSaver(FileRegistratorGate gate, ConcurrentQueue<TQueueItem> queue, AdaptiveDelay delay) : base(delay)
        {
            _gate = gate;
            _queue = queue;
        }

        /// <summary>
        /// Обработка элемента очереди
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
                    QueueItem item = qItem;
                    if(item != null)
                    {
                        // проверим не занят ли он другим обработчиком. Если занят - ждем
                        if(item.CurrentProcessor != this)
                            return false;

                        // сохраним документ в хранилище
                        if(item.ProcessedMessage == null || _gate.storeQueueItem(item))
                        {
                            // документ обработан, можно удалять его из очереди
                            _queue.TryDequeue(out _);
                            return true;
                        }

                        // при обработке возникла ошибка, документ будет обработан повторно
                        error = true;
                    }
                }
                return false;
            }
            catch(System.Exception exc)
            {
                ObvezaLog.Print(LogMsgTypes.Error, _gate.GateName, exc.Message + ", " + exc.StackTrace);
                error = true;
                return false;
            }
        }
    }
}
