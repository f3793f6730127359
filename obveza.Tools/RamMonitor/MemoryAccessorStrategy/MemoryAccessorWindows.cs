/*
 * Reports total and available physical memory in bytes from one ComputerInfo instance, which is
 * queried again on each property read.
 */
using System;
using Microsoft.VisualBasic.Devices;

namespace obveza.Tools.RamMonitor.MemoryAccessorStrategy {
    public class MemoryAccessorWindows : IMemoryAccessor {
        private readonly ComputerInfo _computerInfo;

        public MemoryAccessorWindows() {
            _computerInfo = new ComputerInfo();
        }

        public UInt64 Available => _computerInfo.AvailablePhysicalMemory;
        public UInt64 Total => _computerInfo.TotalPhysicalMemory;
    }
}
