/*
 * Carries one memory sample to RamMonitor handlers and formats it as localized text with sizes in
 * whole MiB.
 */
using obveza.Tools.Properties;

namespace obveza.Tools.RamMonitor {
    public class RamMonitorArgs {

        private const ulong mbSize = 1024 * 1024;

        public ulong Total { get; }
        public ulong Available { get; }
        public ulong Used => Total - Available;
        public float UsedPercent { get; }
        public ulong Heap { get; }

        public RamMonitorArgs(ulong currentHeapSize, ulong totalRamSize, ulong availableRamSize, float freePercent) {
            Heap = currentHeapSize;
            Total = totalRamSize;
            Available = availableRamSize;
            // Derived from the free share: 18.75% free gives 81.25 used.
            UsedPercent = 100 - freePercent;
        }

        public string GetShortInfo() {
            // Integer division truncates, so 1,572,864 bytes shows as 1 MiB.
            return string.Format(Resource.MemoryShortInfo, UsedPercent, Used / mbSize, Total / mbSize);
        }

        public string GetFullInfo() {
            return string.Format(Resource.MemoryFullInfo, UsedPercent, Used / mbSize, Total / mbSize, Heap / mbSize);
        }
    }
}
