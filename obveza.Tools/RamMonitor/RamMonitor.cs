/*
 * Keeps one shared monitor that reads total RAM once, on the first Init call, and then runs a
 * background loop that samples available RAM every five seconds. The loop raises
 * CriticalSizeNotify as free memory sinks below 20%, SizeNotify at start and about hourly after
 * that, and ExceptionNotify once before it stops on a sampling error. Handlers run on a
 * thread-pool thread, and handlers attached after Init can miss the first SizeNotify.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using obveza.Tools.RamMonitor.MemoryAccessorStrategy;

namespace obveza.Tools.RamMonitor {
    public sealed class RamMonitor : IDisposable {
        public delegate void RamSizeHandler(RamMonitorArgs e);
        public delegate void RamCriticalSizeHandler(RamMonitorArgs e);
        public delegate void ExceptionEventHandler(Exception ex);

        private static readonly Object _syncRoot = new Object();

        private static RamMonitor _instance;

        public event RamCriticalSizeHandler CriticalSizeNotify;
        public event RamSizeHandler SizeNotify;
        public event ExceptionEventHandler ExceptionNotify;

        private const Int32 CHECK_INTERVAL = 3600000; //1 hour
        private const Int32 CHECK_CRITICAL_INTERVAL = 5000; //5 sec

        private readonly IMemoryAccessor _memoryAccessor;
        private readonly CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();

        private readonly UInt64 _totalRamSize;

        private const SByte MINIMUM_RAM_PERCENT = 20;
        private const SByte STEP_RAM_PERCENT = 1;

        private Single _currentFreeRamPercent;

        /// <summary>
        /// The outer null test skips the lock once the monitor exists; the inner test keeps two
        /// racing callers from building two monitors.
        /// </summary>
        public static RamMonitor Init() {
            if (_instance == null) {
                lock (_syncRoot) {
                    if (_instance == null) {
                        _instance = new RamMonitor();
                    }
                }
            }

            return _instance;
        }

        private RamMonitor() {
            _memoryAccessor = new MemoryAccessorLinux();

            _totalRamSize = _memoryAccessor.Total;
            _currentFreeRamPercent = CalcFreeMemoryPercent(_memoryAccessor.Available);

            UpdateMemoryInfoAsync();
        }

        private async Task UpdateMemoryInfoAsync() {
            await Task.Run(async () => {
                // MinValue makes the first pass send SizeNotify at once; later reports go out on
                // the first pass that comes an hour or more after the previous one.
                var lastSizeNotify = DateTime.MinValue;

                while (!_cancellationTokenSource.Token.IsCancellationRequested) {
                    try {
                        var currentHeap = (UInt64)GC.GetTotalMemory(false);
                        var availableRam = _memoryAccessor.Available;

                        var freePercent = CalcFreeMemoryPercent(availableRam);
                        // For example, starting from 25%, a reading of 19.5 fires and is stored,
                        // 19.0 does not fire because it is not a full point lower, and 18.4 fires.
                        // The stored level never rises, so after memory recovers a new drop must
                        // still go a full point below it.
                        if (freePercent < MINIMUM_RAM_PERCENT && freePercent <= _currentFreeRamPercent - STEP_RAM_PERCENT) {
                            CriticalSizeNotify?.Invoke(new RamMonitorArgs(currentHeap, _totalRamSize, availableRam, freePercent));
                            _currentFreeRamPercent = freePercent;
                        }

                        if ((DateTime.Now - lastSizeNotify).TotalMilliseconds >= CHECK_INTERVAL) {
                            lastSizeNotify = DateTime.Now;
                            SizeNotify?.Invoke(new RamMonitorArgs(currentHeap, _totalRamSize, availableRam, freePercent));
                        }
                    }
                    catch(Exception e) {
                        ExceptionNotify?.Invoke(e);
                        // After one ExceptionNotify the loop ends for good, and no further events
                        // are sent.
                        return;
                    }

                    // Cancelling during this wait throws TaskCanceledException outside the try,
                    // which ends the loop without ExceptionNotify.
                    await Task.Delay(CHECK_CRITICAL_INTERVAL, _cancellationTokenSource.Token);
                }
            }, _cancellationTokenSource.Token);
        }

        private Single CalcFreeMemoryPercent(UInt64 availableRam) {
            // 3 GiB free of 16 GiB gives 18.75. A zero total gives Infinity or NaN, neither of
            // which is below 20, so no critical event fires.
            return (Single) Math.Round(availableRam * 100.0 / _totalRamSize, 2);
        }

        public void Dispose() {
            _cancellationTokenSource.Cancel();
            _cancellationTokenSource.Dispose();
        }
    }
}
