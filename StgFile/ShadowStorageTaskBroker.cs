/*
 * Runs queued changes one at a time, in the order they were queued, on a single background task.
 * Each queued Task must be created unstarted, because the loop calls Start on it. A task stays at
 * the head of the queue until it finishes, so the next one never starts early. A failure inside a
 * task is logged, and the following task still runs.
 */
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Concurrent;

namespace beltatra.Stg.File
{
    public class ShadowStorageTaskBroker
    {
        private readonly Task _processingTask;
        private readonly CancellationTokenSource _cancellationSource;
        readonly ConcurrentQueue<Task> _changingQueue = new ConcurrentQueue<Task>();

        public ShadowStorageTaskBroker()
        {
            _cancellationSource = new System.Threading.CancellationTokenSource();
            _processingTask = new Task(processingThread);
        }

        public void Start()
        {
            _processingTask.Start();
        }

        public void Done()
        {
            // The loop checks for cancellation between tasks. Wait returns once the running task
            // finishes, and tasks still queued at that point are not started.
            using (_cancellationSource)
            {
                _cancellationSource.Cancel();
                _processingTask.Wait();
            }
        }

        public void DoChangingTask(Task changingTask)
        {
            _changingQueue.Enqueue(changingTask);
        }

        void processingThread()
        {
            while (!_cancellationSource.IsCancellationRequested)
            {
                bool taskDone = false;
                if (_changingQueue.TryPeek(out Task task))
                {
                    task.Start();

                    try
                    {
                        task.Wait();
                    }
                    catch (System.Exception ex)
                    {
                        obveza.Logs.ObvezaLog.Print(obveza.Logs.LogMsgTypes.Error, nameof(ShadowStorageTaskBroker) + "." + nameof(processingThread), ex.ToString());
                    }
                    // The task is removed only after it completes, so the head of the queue is
                    // always the task in progress.
                    _changingQueue.TryDequeue(out Task _);
                    taskDone = true;
                }

                if (!_cancellationSource.IsCancellationRequested && !taskDone)
                {
                    // Idle polling interval of 10 ms while the queue is empty.
                    Task.Delay(10).Wait();
                }
            }
        }
    }
}
