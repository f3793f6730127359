/*
 * Keeps a main host plus an optional ';'-separated list of reserve hosts and tracks which one is
 * current. Index -1 means the main host, 0 and up index the reserves. Every switch raises
 * HostChangedEvent with the new address, so SvkMqTransport can reapply host and port. All index
 * reads and writes go through HostIndexLock.
 */
using System;

namespace obveza.Transport.SvkMqInteraction {
    public abstract class AHostReserveList {

        protected readonly object HostIndexLock = new object();

        public event Action<string> HostChangedEvent;

        public readonly string MainAddress;

        protected readonly string[] ReservedAddresses = new string[0];
        protected int ReservedHostIndex = -1;

        public int Length {
            // Counts the main host too: "a;b" as reserves gives 3.
            get { return ReservedAddresses.Length+1; }
        }

        protected AHostReserveList(string main_address, string reserved_addresses) {
            MainAddress = main_address;
            if (!string.IsNullOrEmpty(reserved_addresses?.Trim())) {
                // Split is not trimmed, so "a; b" yields the entry " b" with a leading space.
                ReservedAddresses = reserved_addresses.Split(';');
            }
        }

        public string GetCurrentHost() {
            lock (HostIndexLock) {
                return (ReservedHostIndex == -1) ? MainAddress : ReservedAddresses[ReservedHostIndex];
            }
        }

        /// <summary>
        /// Cycles main → reserves → main: with "a;b" the index goes -1, 0, 1, then back to -1. The
        /// event fires while the lock is held.
        /// </summary>
        public string ChooseNextHost() {
            lock (HostIndexLock) {
                ReservedHostIndex++;
                if (ReservedHostIndex >= ReservedAddresses.Length) {
                    ReservedHostIndex = -1;
                }

                hostChanged();
            }

            return GetCurrentHost();
        }

        public string ChooseMainHost() {
            lock (HostIndexLock) {
                ReservedHostIndex = -1;
                HostChangedEvent?.Invoke(MainAddress);
                return MainAddress;
            }
        }

        protected void hostChanged() {
            HostChangedEvent?.Invoke(GetCurrentHost());
        }
    }
}
