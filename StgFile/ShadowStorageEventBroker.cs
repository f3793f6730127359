/*
 * Runs one background thread that keeps firing the events queued in Events until Done is called.
 * After a pass that fired nothing, the thread sleeps 100 ms. After a pass that fired something,
 * the next pass follows at once, so a backlog drains without pauses. Exceptions from a pass are
 * logged with their stack traces and the loop continues.
 */
namespace beltatra.Stg.File
{
    public class ShadowStorageEventBroker
    {
        public readonly StorageEvents Events = new StorageEvents();

        readonly string _nickName;
        readonly System.Threading.Thread _processingThread;

        private bool _terminate;
        private readonly object _terminateLock = new object();
        /// <summary>
        /// The stop flag is read and written under _terminateLock so that the value set by Done is
        /// seen by the processing thread.
        /// </summary>
        bool Terminate
        {
            get
            {
                lock (_terminateLock)
                {
                    return _terminate;
                }
            }

            set
            {
                lock (_terminateLock)
                {
                    _terminate = value;
                }
            }
        }

        public ShadowStorageEventBroker(string nickName)
        {
            _nickName = nickName;
            // The thread is only created here; no queued event is fired until Start is called.
            _processingThread = new System.Threading.Thread(processingThread);
        }

        public void Start()
        {
            _processingThread.Start();
        }

        public void Done()
        {
            Terminate = true;

            // Waits up to 1000 ms for the loop to see the flag and exit; only after that is the
            // thread aborted.
            if (!_processingThread.Join(1000))
            {
                _processingThread.Abort();
            }
        }

        void processingThread()
        {
            while (!Terminate)
            {
                bool anyEvent = false;
                try
                {
                    anyEvent = Events.FireEvents();
                }
                catch (System.Exception ex)
                {
                    string errorDescr = ex.Message + ex.StackTrace;
                    if (ex.InnerException != null)
                    {
                        errorDescr += ex.InnerException.Message + ex.InnerException.StackTrace;
                    }
                    obveza.Logs.ObvezaLog.PrintArgs(obveza.Logs.LogMsgTypes.Error, obveza.Tools.ApplicationState.Name, Properties.Resources.StorageFileprocStorageEventError, _nickName, errorDescr);
                }

                if (!(Terminate || anyEvent))
                {
                    System.Threading.Tasks.Task.Delay(100).Wait();
                }
            }
        }
    }
}
