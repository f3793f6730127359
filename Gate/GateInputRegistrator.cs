/*
 * Gathers outgoing messages into a bounded concurrent queue that subclass tasks consume. start
 * works only once: it loads stored messages, moves items that arrived during initialisation from
 * _startupQueue into _queue, and then runs the tasks. While _startup is true, registerMessage
 * sends items to the startup queue, and afterwards it applies back-pressure once _queue holds more
 * than 500 items.
 */
using obveza.Logs;
using obveza.Sign;
using obveza.Transport;
using beltatra.Common.Tools;
using beltatra.Gate.ProcessingData;
using beltatra.Gate.QueueProcessing;
using beltatra.Stg;
using System.Collections.Concurrent;
using System.Threading;
using beltatra.Gate.MessageRegistrar;

namespace beltatra.Gate
{
    public abstract class GateInputRegistrator
    {
        private const int MAX_QUEUE_COUNT = 500;

        private bool _isInited;
        private bool _processingStarted;
        protected CancellationToken _tasksCancellationToken;

        protected readonly ConcurrentQueue<RegistratorQueueItem> _queue = new ConcurrentQueue<RegistratorQueueItem>();
        protected readonly ConcurrentQueue<RegistratorQueueItem> _startupQueue = new ConcurrentQueue<RegistratorQueueItem>();

        private readonly object _startupLock = new object();

        private bool _startup = true;

        protected abstract void addMessagesFromStorage();

        protected abstract void runTasks();

        protected abstract void waitTasks();

        protected abstract RegistratorQueueItem createItem(MessageProcessingData messageData);
        
        protected void init()
        {
            _startup = true;
            addMessagesFromStorage();
            switchQueues();

            _isInited = true;
        }

        /// <summary>
        /// The first drain runs without the lock to move most items. The second runs under the lock
        /// and clears _startup inside that same lock, so an item that registerMessage adds while
        /// holding the lock cannot be stranded in _startupQueue.
        /// </summary>
        private void switchQueues()
        {
            while (_startupQueue.TryDequeue(out var queueItem))
            {
                _queue.Enqueue(queueItem);
            }

            lock (_startupLock)
            {
                while (_startupQueue.TryDequeue(out var queueItem))
                {
                    _queue.Enqueue(queueItem);
                }

                _startup = false;
            }
        }

        /// <summary>
        /// _processingStarted is set before init, so messages registered while init is running are
        /// accepted and go to the startup queue.
        /// </summary>
        public void start(CancellationToken processingCancellationToken)
        {
            if (_processingStarted)
                return;

            _processingStarted = true;
            _tasksCancellationToken = processingCancellationToken;

            init();
            runTasks();
        }

        public void stop()
        {
            waitTasks();
        }

        public void registerMessage(MessageProcessingData messageData)
        {
            // Messages arriving before start has been called are dropped, not queued.
            if (!_processingStarted) 
                return;

            var item = createItem(messageData);

            // The outer check avoids taking the lock after startup. The inner check catches a
            // switchQueues call that finished in between.
            if (_startup)
            {
                lock (_startupLock)
                {
                    if (_startup)
                    {
                        _startupQueue.Enqueue(item);
                        return;
                    }
                }
            }

            // The caller's thread sleeps in 100 ms steps while the queue holds more than 500
            // items. Because several callers can pass this check at once, the queue can briefly
            // exceed 501. After cancellation the item is still enqueued.
            while (_queue.Count > MAX_QUEUE_COUNT && !_tasksCancellationToken.IsCancellationRequested)
            {
                Thread.Sleep(100);
            }

            _queue.Enqueue(item);
        }
    }
}
