/*
 * Runs starter on a named thread that starts at construction. stop raises a lock-guarded
 * Terminating flag that the running code can poll, waits up to timeout milliseconds, and aborts
 * the thread if it is still alive.
 */
using System.Threading;

namespace beltatra.Gate
{
    public class GateThread
    {
        private readonly Thread Thread;

        public bool Terminating
        {
            get
            {
                lock (TerminatingLock)
                    return TerminatingFlag;
            }
            private set
            {
                lock (TerminatingLock)
                    TerminatingFlag = value;
            }
        }

        private bool TerminatingFlag;
        private readonly object TerminatingLock = new object();

        public GateThread(ThreadStart starter, string gate_name)
        {
            Thread = new Thread(starter);
            Thread.Name = gate_name;
            Thread.Start();
        }

        /// <summary>
        /// If the thread has already finished, it is neither joined nor aborted.
        /// </summary>
        public void stop(int timeout)
        {
            Terminating = true;

            if (Thread.IsAlive && !Thread.Join(timeout))
                Thread.Abort();
        }
    }
}
