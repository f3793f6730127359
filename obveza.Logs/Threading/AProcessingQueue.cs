/*
 * Base for a worker that processes items one at a time: Push enqueues an item and releases one
 * semaphore count, and each _threadIteration waits for a count, dequeues, and passes the item to
 * _queueProcess. Stop pushes null to wake a waiting iteration, and null items are never processed.
 */
using System.Threading;
using System.Collections.Concurrent;

namespace obveza.Logs.Threading {
    public abstract class AProcessingQueue<T> : AThreadable where T : class {
        private readonly Semaphore _queueSemaphore;
        /// <summary>
        /// Named in full so the System queue is used, not the class of the same name in this
        /// namespace.
        /// </summary>
        private readonly System.Collections.Concurrent.ConcurrentQueue<T> _queue = new System.Collections.Concurrent.ConcurrentQueue<T>( );
        private readonly AutoResetEvent _emptyEvent;

        protected AProcessingQueue(string parThreadName = "AProcessingQueue<T>") : base(parThreadName) {
            _queueSemaphore = new Semaphore(0, int.MaxValue);
            _emptyEvent = new AutoResetEvent(false);
        }

        protected abstract void _queueProcess(T parObject);

        protected override bool _threadIteration() {
            // _emptyEvent is set when an iteration finds nothing queued; WaitUntilNotEmpty waits
            // on that event.
            if (_queue.Count == 0)
                _emptyEvent.Set();
           if (_queueSemaphore.WaitOne()) {
                _emptyEvent.Reset();
                T currObject;
                if (_queue.TryDequeue(out currObject) && currObject != null)
                    _queueProcess(currObject);
                return true;
            } else
                return true;
        }

        public bool WaitUntilNotEmpty(int parTimeout = Timeout.Infinite) {
            return _emptyEvent.WaitOne(parTimeout);
        }

        public void Push(T parObject) {
            _queue.Enqueue(parObject);
            _queueSemaphore.Release();
        }

        public void Clean() {
            // Takes one semaphore count for each removed item, so counts and items stay equal.
            for (int I = 0, count = _queue.Count; I < count; ++I) {
                _queueSemaphore.WaitOne();
                T buffer;
                _queue.TryDequeue(out buffer);
            }
        }

        public override void Stop() {
            base.Stop();
            Push(null);
        }
    }
}
