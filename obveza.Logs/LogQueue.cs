/*
 * Thread-safe FIFO of log records passed from Print callers to the writer thread, built on a
 * synchronized Queue.
 */
using System;
using System.Collections;

namespace obveza.Logs {
    internal class LogQueue {
        private readonly Queue queLog;

        public int Count {
            get { return queLog.Count; }
        }

        internal LogQueue() {
            queLog = Queue.Synchronized(new Queue(50));
        }
        internal bool IsEmpty
        {
            get { return queLog.Count == 0; }
        }

        internal void Poke(LogRecord r) {
            queLog.Enqueue(r);
        }

        /// <summary>
        /// Despite its name this removes the record from the queue, and it returns null when the
        /// queue is empty.
        /// </summary>
        internal LogRecord Peek() {
            return queLog.Count <= 0 ? null : (LogRecord)queLog.Dequeue();
        }
    }
}
