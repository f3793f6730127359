/*
 * Send record store that keeps side lists of transmitted and send-error record ids, and indexes
 * records by MessageID and by AppMessageId. Add events from _records place a new record in the
 * list for its state, delete events remove it from both lists, and state changes made through this
 * class update them. The lookups address the two indexes by position, so the order in which the
 * constructor creates them matters.
 */
using System;
using System.Collections.Generic;
using syvelio.Ufebs;

namespace beltatra.Stg.File
{
    public class SendStorageFile:StorageFile,ISendStorageAdapterForGates
    {
        private readonly Object _transmittedKeysLock = new Object();
        private readonly List<string> _transmittedKeys = new List<String>();
        private readonly Object _sendErrorKeysLock = new Object();
        private readonly List<string> _sendErrorKeys = new List<String>();

        public SendStorageFile(StorageDescription sd) : 
            base(sd)
        {
            _records.OnAddRecord += OnAddRecord;
            _records.OnDeleteRecord +=OnDeleteRecord;

            // SelectByMessageId uses index 0 and SelectByAppMessageId uses index 1, matching this
            // creation order; reordering these two lines would swap the lookups.
            CreateIndex(new []{StorageAttribute.MessageID});
            CreateIndex(new []{StorageAttribute.AppMessageId});
        }

        protected void OnAddRecord(StorageAttributes insertedRecordAttributes)
        {
            // Only the Transmitted and SendError states are tracked when a record is added.
            if (insertedRecordAttributes.State == DocState.Transmitted)
            {
                lock (_transmittedKeysLock)
                {
                    _transmittedKeys.Add(insertedRecordAttributes.RecId);
                }
            }

            if (insertedRecordAttributes.State == DocState.SendError)
            {
                lock (_sendErrorKeysLock)
                {
                    _sendErrorKeys.Add(insertedRecordAttributes.RecId);
                }
            }
        }

        /// <summary>
        /// Removes the id from both lists, whatever state the record had.
        /// </summary>
        protected void OnDeleteRecord(StorageAttributes deletedRecordAttributes)
        {
            var recordId = deletedRecordAttributes.RecId;
            RemoveFromTransmitted(recordId);
            RemoveFromSendErrors(recordId);
        }


        /// <summary>
        /// Returns a copy taken under the list's own lock.
        /// </summary>
        public String[] FindTransmitted()
        {
            lock (_transmittedKeysLock)
            {
                return _transmittedKeys.ToArray();
            }
        }

        public String[] FindSendErrors()
        {
            lock (_sendErrorKeysLock)
            {
                return _sendErrorKeys.ToArray();
            }
        }

        public override void Update(string recordId, byte[] data, StorageAttributes attributes)
        {
            base.Update(recordId, data, attributes);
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
            // The lists are touched only when the base reports that the state changed.
            var hasChanged = base.UpdateState(recordId, state);
            if (!hasChanged) return false;
            RegisterStateUpdating(recordId, state);
            return true;
        }

        public List<StorageAttributes> SelectByMessageId(string messageId)
        {
            lock(_lockThis)
            {
                CheckInit();

                var filterAttributes = new StorageAttributes();
                filterAttributes.MessageId = messageId;
                var outStorageAttributes = new List<StorageAttributes>();
                // Each matching id is turned into its attribute set by selectAttributes, which
                // relies on _lockThis already being held here.
                foreach (var recId in _records.FindByIndex(0, filterAttributes))
                {
                    outStorageAttributes.Add(selectAttributes(recId));
                }
                return outStorageAttributes;
            }
        }

        public List<StorageAttributes> SelectByAppMessageId(String appMessageId)
        {
            lock(_lockThis)
            {
                CheckInit();
        
                var filterAttributes = new StorageAttributes();
                filterAttributes.AppMessageId = appMessageId;
                var outStorageAttributes = new List<StorageAttributes>();
                // Index 1 is the AppMessageId index, the second one created in the constructor.
                foreach (var recId in _records.FindByIndex(1, filterAttributes))
                {
                    outStorageAttributes.Add(selectAttributes(recId));
                }
                return outStorageAttributes;
            }
        }

        internal override IUniversalStorage CreateShadowedStorage() =>
            new ShadowedSendStorage(this);

        /// <summary>
        /// SendError adds the id to the error list and any other state removes it from there. Every
        /// state change also drops the id from the transmitted list, so an update to Transmitted
        /// removes it, and only a record added as Transmitted appears in that list.
        /// </summary>
        private void RegisterStateUpdating(string recordId, DocState state)
        {
            if (state == DocState.SendError)
            {
                lock (_sendErrorKeysLock)
                {
                    if (!_sendErrorKeys.Contains(recordId))
                        _sendErrorKeys.Add(recordId);
                }
            }
            else
            {
                RemoveFromSendErrors(recordId);
            }
            RemoveFromTransmitted(recordId);
        }

        private void RemoveFromSendErrors(string recordId)
        {
            lock (_sendErrorKeysLock)
            {
                if (_sendErrorKeys.Contains(recordId))
                    _sendErrorKeys.Remove(recordId);
            }
        }

        private void RemoveFromTransmitted(string recordId)
        {
            lock (_transmittedKeysLock)
            {
                if (_transmittedKeys.Contains(recordId))
                    _transmittedKeys.Remove(recordId);
            }
        }
    }
}
