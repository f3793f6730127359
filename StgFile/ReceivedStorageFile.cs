/*
 * Received record store that keeps two side lists of record ids, one for records in Received state
 * and one for records in Decoded state. Add events from _records put a new record into the list
 * for its state, delete events take it out of both, and every state change made through this class
 * updates the lists. A record enters the received list only when it is added; any later state
 * change removes it, and a change to Decoded puts it in the decoded list instead.
 */
using System;
using System.Collections.Generic;
using System.IO;
using syvelio.Ufebs;

namespace beltatra.Stg.File
{
    public class ReceivedStorageFile: StorageFile, IReceivedStorageAdapterForGates
    {
        private readonly Object _receivedKeysLock = new Object();
        private readonly List<string> _receivedKeys = new List<String>();
        private readonly Object _decodedKeysLock = new Object();
        private readonly List<string> _decodedKeys = new List<String>();

        public ReceivedStorageFile(StorageDescription sd) : 
            base(sd)
        {
            _records.OnAddRecord += OnAddRecord;
            _records.OnDeleteRecord +=OnDeleteRecord;
        }

        protected void OnAddRecord(StorageAttributes insertedRecordAttributes)
        {
            var state = insertedRecordAttributes.State;
            var recordId = insertedRecordAttributes.RecId;
            // Only the Received and Decoded states are tracked; a record added in any other state
            // enters neither list.
            if (state == DocState.Received)
            {
                lock (_receivedKeysLock)
                {
                    _receivedKeys.Add(recordId);
                }
            }

            if (state == DocState.Decoded)
       {
                lock (_decodedKeysLock)
                {
                    _decodedKeys.Add(recordId);
                }
            }
        }

        protected void OnDeleteRecord(StorageAttributes deletedRecordAttributes)
        {
            var recordId = deletedRecordAttributes.RecId;
            RemoveFromReceived(recordId);
            RemoveFromDecoded(recordId);
        }

        /// <summary>
        /// The data comes from a file the caller names. It must exist; FileMode.Open throws
        /// otherwise, before the attributes are updated.
        /// </summary>
        public void Update(string recordId, string filename, StorageAttributes attributes)
        {
            lock (_lockThis)
            {
                CheckInit();
                // Attributes and data are written while the source file is held open for reading,
                // and the update event follows under the same lock.
                using (var fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    _records.UpdateRecord(recordId, attributes);
                    WriteData(recordId, fileStream);
                }

                _events.AddUpdateEvent(recordId);
            }
            // List bookkeeping runs after _lockThis is released, and only when the new attributes
            // include State.
            if (attributes.Contains(StorageAttribute.State))
        {
                RegisterStateUpdating(recordId, attributes.State);
            }
        }

        public override void UpdateAttributes(string recordId, StorageAttributes attributes)
        {
            base.UpdateAttributes(recordId, attributes);
            if (attributes.Contains(StorageAttribute.State))
            {
                RegisterStateUpdating(recordId, attributes.State);
            }
        }

        public override bool UpdateState(string recordId, DocState state)
        {
            // A call that changes nothing leaves the lists untouched.
            if (!base.UpdateState(recordId, state)) return false;
            RegisterStateUpdating(recordId, state);
            return true;
        }

        /// <summary>
        /// Returns a copy taken under the list's own lock.
        /// </summary>
        public String[] FindReceived()
        {
            lock (_receivedKeysLock)
            {
                return _receivedKeys.ToArray();
            }
        }

        public String[] FindDecoded()
       {
            lock (_decodedKeysLock)
            {
                return _decodedKeys.ToArray();
            }
        }

        internal override IUniversalStorage CreateShadowedStorage() =>
            new ShadowedReceiveStorage(this);

        /// <summary>
        /// Decoded moves the id from the received list to the decoded list; any other state,
        /// Received included, takes it out of both lists, so a record set back to Received through
        /// an update is not listed.
        /// </summary>
        private void RegisterStateUpdating(string recordId, DocState state)
        {
            if (state == DocState.Decoded)
            {
                SetDecodedState(recordId);
            }
            else
            {
                RemoveFromDecoded(recordId);
                RemoveFromReceived(recordId);
            }
        }

        private void SetDecodedState(string recordId)
        {
            lock (_decodedKeysLock)
            {
                if (!_decodedKeys.Contains(recordId))
                    _decodedKeys.Add(recordId);
            }
            RemoveFromReceived(recordId);
        }

        private void RemoveFromDecoded(string recordId)
        {
            lock (_decodedKeysLock)
            {
                if (_decodedKeys.Contains(recordId))
                    _decodedKeys.Remove(recordId);
            }
        }

        private void RemoveFromReceived(string recordId)
        {
            lock (_receivedKeysLock)
            {
                if (_receivedKeys.Contains(recordId))
                    _receivedKeys.Remove(recordId);
            }
        }
    }
}
