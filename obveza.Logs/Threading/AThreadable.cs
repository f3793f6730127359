using System;
using System.Linq;
using System.Threading;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;
using obveza.Logs.Properties;

namespace obveza.Logs.Threading
{

    /// <summary>
    /// Класс для работы с потоками.
    /// </summary>
    public abstract class AThreadable : IDisposable
    {
        #region Fields

        /// <summary>
        /// Поток, выполняющий данную операцию.
        /// </summary>
        private readonly Thread _thread;

        /// <summary>
        /// Флаг, свидетельствующий, что нужно завершить
        /// работу потока. 
        /// Только из Stop()
        /// </summary>
        private bool _exit;

        /// <summary>
        /// Событие, свидетельствующее, что можно продолжить выполнение.
        /// </summary>
        private readonly ManualResetEvent _pauseEvent;

        /// <summary>
        /// Событие, свидетельствующее, что операция запущена и выполняется.
        /// </summary>
        private readonly ManualResetEvent _startEvent;

        /// <summary>
        /// Событие, свидетельствующее, что операция остановлена (была остановлена).
        /// </summary>
        private readonly ManualResetEvent _stopEvent;

        /// <summary>
        /// Runs on the worker thread once per loop pass while not paused. Returning false ends the
        /// loop and sets the stop event, just as the exit flag does.
        /// </summary>
        protected abstract bool _threadIteration();

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Конструктор класса.
        /// </summary>
        /// <param name="parThreadName">Имя операции.</param>
        protected AThreadable(string parThreadName = "AThreadable Thread")
        {
            // The thread is created once per instance. Thread.Start on a thread that has already
            // run throws, so each instance can be started only once.
            _thread = new Thread(_threadProcess);
            _thread.Name = parThreadName;
            _startEvent = new ManualResetEvent(false);
            _stopEvent = new ManualResetEvent(false);

            // == сначало установим событие, чтобы в начале 
            // можно было выполнять операции ожидания
            _pauseEvent = new ManualResetEvent(false);
            // The pause event starts signalled so the first pass runs without a Resume.
            _pauseEvent.Set();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Each pass first waits on the pause event and then runs one iteration. The exit flag is
        /// read only before that wait, so a Stop takes effect once the current iteration returns.
        /// </summary>
        private void _threadProcess()
        {
            // == сигнализируем о запуске потока
            _startEvent.Set();

            // == пока не пора выходить…
            while (!_exit)
            {
                // == если можно работать (не пауза)…
                _pauseEvent.WaitOne();

                if (!_threadIteration())
                {
                    break;
                };
            }

            // == сигнализируем об остановке потока
            _stopEvent.Set();
        }

        /// <summary>
        /// Метод для запуска операции.
        /// </summary>
        public virtual void Start()
        {
            if (_thread.ThreadState == ThreadState.Running)
            {
                throw new ThreadingException(Resources.StillRunningException);
            }

            // == запускаем поток
            _thread.Start();

            // Registered only after Thread.Start succeeded, so StopAllThreads sees only started
            // instances.
            _threads.Add(this);
        }

        /// <summary>
        /// Метод для остановки операции.
        /// </summary>
        public virtual void Stop()
        {
            // Running or WaitSleepJoin (blocked on the pause event or sleeping inside an
            // iteration) are both accepted. Unstarted and finished threads throw. This only sets
            // the flag; WaitUntilStopped waits for the thread to end.
            switch (_thread.ThreadState)
            {
                case ThreadState.Running:
                case ThreadState.WaitSleepJoin:
                    _exit = true;
                    _threads.Remove(this);
                    break;

                default: {
                    throw new ThreadingException(Resources.NotRunningException);
                }
            }
        }

        /// <summary>
        /// Ставим на паузу
        /// </summary>
        public virtual void Pause()
        {
            // Reset returns false only if the event could not be reset. The worker finishes its
            // current iteration and then blocks before the next one.
            if (!_pauseEvent.Reset())
            {
                throw new ThreadingException(Resources.CantResetPauseEvent);
            }
        }

        /// <summary>
        /// Снимаем с паузы.
        /// </summary>
        public virtual void Resume()
        {
            if (!_pauseEvent.Set())
            {
                throw new ThreadingException(Resources.CantSetPauseEvent);
            }
        }

        /// <summary>
        /// Returns true once the worker has entered its thread procedure and false on timeout. -1
        /// waits without limit.
        /// </summary>
        public bool WaitUntilStarted(int parTimeout = -1)
        {
            return _startEvent.WaitOne(parTimeout);
        }

        /// <summary>
        /// Ждем, пока не остановимся
        /// при этом операция должна быть запущена
        /// </summary>
        public void WaitUntilStopped(int parTimeout = -1)
        {
            // parTimeout bounds only the wait for the stop event. After it, Join allows 5 more
            // seconds before the thread is aborted.
            _stopEvent.WaitOne(parTimeout);

            if (!_thread.Join(TimeSpan.FromSeconds(5)))
            {
                _thread.Abort();
            }
        }

        /// <summary>
        /// Проверка запущенности потока
        /// </summary>
        /// <returns>True - запущен</returns>
        public virtual bool IsRunning()
        {
            return _thread.ThreadState == ThreadState.Running
                || _thread.ThreadState == ThreadState.WaitSleepJoin;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposing calls Stop, so it has the same precondition on the thread state.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                Stop();
            }
        }

        /// <summary>
        /// Stop removes each instance from _threads, so every pass shortens the list and the loop
        /// ends when it is empty. Instances are stopped and waited for one at a time.
        /// </summary>
        public static void StopAllThreads()
        {
            while (_threads.Count != 0)
            {
                var cTh = _threads.First();
                cTh.Stop();
                cTh.Resume();
                cTh.WaitUntilStopped();
            }
        }

        #endregion Methods

        #region Private Fields

        /// <summary>
        /// Shared by all instances. It holds those started and not yet stopped, and only Start and
        /// Stop change it.
        /// </summary>
        private static List<AThreadable> _threads = new List<AThreadable>();

        #endregion Private Fields
    }




    [Serializable]
    public class ThreadingException : Exception
    {
        #region Constructors

        /// <summary>
        /// The caller attributes are filled in at the call site, so they record the member, file
        /// and line that threw, not this constructor.
        /// </summary>
        public ThreadingException(
            string parMessage,
            [CallerMemberName] string parCallerMemberName = "",
            [CallerFilePath] string parCallerFilePath = "",
            [CallerLineNumber] int parCallerLineNumber = 0)
            : base(parMessage)
        {
            CallerMemberName = parCallerMemberName;
            CallerFilePath = parCallerFilePath;
            CallerLineNumber = parCallerLineNumber;
        }

        public ThreadingException(
            string parMessage,
            Exception parInnerException,
            [CallerMemberName] string parCallerMemberName = "",
            [CallerFilePath] string parCallerFilePath = "",
            [CallerLineNumber] int parCallerLineNumber = 0)
            : base(parMessage, parInnerException)
        {
            CallerMemberName = parCallerMemberName;
            CallerFilePath = parCallerFilePath;
            CallerLineNumber = parCallerLineNumber;
        }

        protected ThreadingException(SerializationInfo parInfo, StreamingContext parContext)
            : base(parInfo, parContext) { }

        #endregion Constructors

        #region Properties

        public string CallerMemberName { get; set; }

        public string CallerFilePath { get; set; }

        public int CallerLineNumber { get; set; }

        #endregion Properties
    }
}
