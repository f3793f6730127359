/*
 * Turns a polled directory into a queue of file paths that are handed one by one to a registration
 * callback. A FileRegistrator enqueues the full path of each new file into a concurrent queue. Two
 * timers drive the work: one rescans the directory, and the other drains the queue through the
 * callback. Each timer handler stops its own timer while it runs and starts it again afterwards.
 * Done stops both timers and cancels the shared token, which the handlers and the scan check so
 * they can stop early.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Timers;

using obveza.Logs;

using beltatra.Common.Tools;

namespace beltatra.Gate.MessageRegistrar
{
    using Timer = System.Timers.Timer;

    public sealed class IntervalCheckingFileQueue : AFileQueueRegistrator
    {
        /// <summary>
        /// Every 1000th item of a drain pass is flagged to flush, and so is the last item of the
        /// pass.
        /// </summary>
        private const int MAX_BUFFERED_FILES_QUANTITY = 1000;
        private const int DEFAULT_SOURCE_CHECK_INTERVAL_MILLISECONDS = 1000;
        private const int DEFAULT_SOURCE_CHECK_INTERVAL_SECONDS = 1;

        private readonly ConcurrentQueue<string> _filesToProcess = new ConcurrentQueue<string>();

        /// <summary>
        /// Both timers start at one second; SetUpdateInterval rescales them.
        /// </summary>
        private readonly Timer _findNewFilesTimer = new Timer(DEFAULT_SOURCE_CHECK_INTERVAL_MILLISECONDS);
        private readonly Timer _handleNewFilesTimer = new Timer(DEFAULT_SOURCE_CHECK_INTERVAL_MILLISECONDS);

        private readonly CancellationTokenSource _cancellationSource;
        private readonly Action<QueueFileInfo> _messageHandlingContextRegistrar;

        private readonly string _ownerName;

        private readonly FileRegistrator _filesRegistrar;

        public IntervalCheckingFileQueue(string ownerName, Action<QueueFileInfo> messageHandlingContextRegistrar)
        {
            _ownerName = ownerName;
            _messageHandlingContextRegistrar = messageHandlingContextRegistrar;
            _cancellationSource = new CancellationTokenSource();
            _findNewFilesTimer.Elapsed += OnFindNewFilesTimerEvent;
            _handleNewFilesTimer.Elapsed += OnHandleNewFilesTimerEvent;
            // The scanner's callback only enqueues, so a scan never waits for registration.
            _filesRegistrar = new FileRegistrator(filename => _filesToProcess.Enqueue(filename));
        }

        /// <summary>
        /// Intervals below one second are raised to one. For example, 5 gives 5000 ms on both
        /// timers. Both timers are started here whether or not Start has run.
        /// </summary>
        public override void SetUpdateInterval(int seconds)
        {
            if (seconds < DEFAULT_SOURCE_CHECK_INTERVAL_SECONDS)
                seconds = DEFAULT_SOURCE_CHECK_INTERVAL_SECONDS;
            // stop old timers
            _findNewFilesTimer.Stop();
            _handleNewFilesTimer.Stop();

            // setup new intervals
            _findNewFilesTimer.Interval = DEFAULT_SOURCE_CHECK_INTERVAL_MILLISECONDS * seconds;
            _handleNewFilesTimer.Interval = DEFAULT_SOURCE_CHECK_INTERVAL_MILLISECONDS * seconds;
            
            // start with new intervals
            _findNewFilesTimer.Start();
            _handleNewFilesTimer.Start();
        }
        public override RegistrarStatus Start(string folderPath)
        {
            // FileRegistrator.Start already scans once, so files present at start are queued
            // before the timers run. The timers start only when that call reports success.
            RegistrarStatus localStatus = _filesRegistrar.Start(folderPath);
            if (localStatus == RegistrarStatus.E_SUCCESS)
            {
                return StartTimers();
            }
            {
                // On failure, the scanner's code and text are copied here so callers can read them
                // from this object.
                ErrorCode = _filesRegistrar.ErrorCode;
                ErrorText = _filesRegistrar.ErrorText;
            }
            return ErrorCode;
        }

        private RegistrarStatus StartTimers()
        {
            // Without a callback, E_EMPTY_DELEGAT is returned and the timers never start, although
            // the folder has already been scanned and queued.
            if(_messageHandlingContextRegistrar == null)
            {
                ErrorCode = RegistrarStatus.E_EMPTY_DELEGAT;
                ErrorText = AFileRegistrator.aErrorText[ErrorCode];
                return ErrorCode;
            }
            _findNewFilesTimer.Start();
            _handleNewFilesTimer.Start();
            
            return RegistrarStatus.E_SUCCESS;
        }

        public override void Done()
        {
            _findNewFilesTimer.Stop();
            _handleNewFilesTimer.Stop();
            // The source is cancelled first and then disposed when the using block ends.
            using (_cancellationSource)
            {
                _cancellationSource.Cancel();
            }
        }

        /// <summary>
        /// Once cancellation is requested, this skips the scan and leaves the timer stopped.
        /// </summary>
        private void OnFindNewFilesTimerEvent(Object source, ElapsedEventArgs e)
        {
            var timer = source as Timer;
            timer?.Stop();

            if (_cancellationSource.IsCancellationRequested)
            {
                return;
            }
            _filesRegistrar.checkFiles(_cancellationSource.Token);
            timer?.Start();
        }
        
        private void OnHandleNewFilesTimerEvent(Object source, ElapsedEventArgs e)
        {
            var timer = source as Timer;
            timer?.Stop();
            
            // Repeats drain passes until one reports the queue empty, then restarts the timer. If
            // cancellation comes first, the loop ends and the timer stays stopped.
            while(!_cancellationSource.IsCancellationRequested)
            {
                if(HandleNewFiles())
                {
                    if(!_cancellationSource.IsCancellationRequested)
                    {
                        timer?.Start();
                    }

                    break;
                }
            }
        }
        
        /// <summary>
        /// An exception from the callback is logged and counts as a finished pass. The item that
        /// threw was never dequeued, so it is peeked again on the next tick.
        /// </summary>
        private bool HandleNewFiles()
        {
            try
            {
                return ProcessQueue();
            }
            catch(Exception e)
            {
                ObvezaLog.Print(LogMsgTypes.Error, _ownerName, $"{e.Message}, {e.StackTrace}");
                return true;
            }
        }
        
        /// <summary>
        /// Handles as many items as the queue held when the pass began. Each item is peeked, given
        /// to the callback, and dequeued only after the callback returns. Example: with 3 items
        /// queued, indexes 0 and 1 get flush false, and index 2 is the last, so it gets flush true
        /// and ends the loop. Returns true only if nothing was queued in the meantime.
        /// </summary>
        private bool ProcessQueue()
        {
            var queueLength = _filesToProcess.Count;
            if (queueLength == 0)
            {
                return true;
            }

            var buffered = 0;
            var isCanceled = false;
            var index = 0;
            while (!isCanceled)
            {
                // The flag also marks the last item of the pass. When cancellation is requested,
                // the current item is still handled before the loop ends.
                isCanceled = index == queueLength - 1 || _cancellationSource.IsCancellationRequested;
                buffered++;
                var flushBuffer = isCanceled || buffered >= MAX_BUFFERED_FILES_QUANTITY;
                if(flushBuffer)
                {
                    // Restarts the count, so in a long pass items 1000 and 2000 are the ones
                    // flagged.
                    buffered = 0;
                }

                var message = PeekItem(flushBuffer);
                _messageHandlingContextRegistrar(message);
                
                _filesToProcess.TryDequeue(out var _);
                index++;
            }

            return _filesToProcess.Count == 0;
        }

        private ListedFileInfo PeekItem(bool flushBuffer)
        {
            if (!_filesToProcess.TryPeek(out var filePath))
            {
                filePath = string.Empty;
            }

            return new ListedFileInfo(filePath, flushBuffer);
        }
    }
}
