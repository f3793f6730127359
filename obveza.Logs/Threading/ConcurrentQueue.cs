/*
 * Queue<T> with every access under one lock, so Enqueue, TryDequeue and Count can be called from
 * several threads.
 */
using System.Collections.Generic;

namespace obveza.Logs.Threading
{
    internal class ConcurrentQueue<T> where T : class
    {
        private readonly Queue<T> Queue = new Queue<T>( );
        private readonly object QueueLock = new object( );

        public int Count
        {
            get
            {
                lock (QueueLock)
                    return Queue.Count;
            }
        }

        /// <summary>
        /// On an empty queue Dequeue throws, the catch turns that into false, and currentObject
        /// stays null.
        /// </summary>
        public bool TryDequeue(out T currentObject)
        {
            currentObject = default(T);
            lock (QueueLock)
            {
                try
                {
                    currentObject = Queue.Dequeue( );
                    return true;
                } catch
                {
                    return false;
                }
            }
        }

        public void Enqueue(T item)
        {
            lock (QueueLock)
                Queue.Enqueue(item);
        }
    }
}
