/*
 * Input record store that keeps two side lists of record ids, one for records in InputError state
 * and one for records in Sent state, so gates can fetch them without scanning. The add and delete
 * events of _records fill the lists, and every state change made through this class keeps them in
 * step. Each list has its own lock, separate from _lockThis, and FindInputErrors and FindSent
 * return copies taken under that lock. An index on ED author, date and number answers lookups by
 * reference.
 */
using System;
using System.Collections.Generic;
using syvelio.Ufebs;

namespace beltatra.Stg.File
{
    public class InputStorageFile: StorageFile, IInputStorageAdapterForGates
    {
        public const Int32 ED_REF_ID_INDEX = 0;
        /// <summary>
        /// Separate locks let the list updates run outside _lockThis, as UpdateStateForced does
        /// after releasing it.
        /// </summary>
        private readonly Object _inputErrorsLock = new Object();
        private readonly Object _inputSentLock = new Object();
        private readonly List<string> _inputErrorKeys = new List<String>();
        private readonly List<string> _inputSentKeys = new List<String>();

        protected InputStorageFile(string nickName) :
            base(nickName)
        {
        }

        public InputStorageFile(StorageDescription sd) :
            base(sd)
        {
            // Records that _records reports as added or deleted update the two lists through these
            // handlers.
            _records.OnAddRecord += OnAddRecord;
            _records.OnDeleteRecord += OnDeleteRecord;

            // Index ED_REF_ID_INDEX (0), the lookup of ExistsEdRefId and SelectByEdRefId.
            CreateIndex(StorageAttribute.EDAuthor, StorageAttribute.EDDate, StorageAttribute.EDNo);
        }

        public virtual Boolean ExistsEdRefId(String edAuthor, String edDate, String edNo)
        {
            lock(_lockThis)
            {
                CheckInit();
                var filterAttributes= new StorageAttributes
                {
                    EDAuthor = edAuthor,
                    EDDate = edDate,
                    EDNo = edNo
                };
                // Index 0 is ED_REF_ID_INDEX; the result is true when the lookup returns any
                // record id.
                return _records.FindByIndex(0, filterAttributes).Length>0;
            }
        }

        /// <summary>
        /// Only the InputError and Sent states are tracked; a record added in any other state
        /// enters neither list.
        /// </summary>
        protected void OnAddRecord(StorageAttributes attr)
        {
            if (attr.State == DocState.InputError)
            {
                lock (_inputErrorsLock)
                {
                    _inputErrorKeys.Add(attr.RecId);
                }
            }
           
            if (attr.State == DocState.Sent)
            {
                lock (_inputSentLock)
                {
                    _inputSentKeys.Add(attr.RecId);
                }
            }
        }

        /// <summary>
        /// Removes the id from both lists, whatever state the deleted record had.
        /// </summary>
        protected void OnDeleteRecord(StorageAttributes attr)
        {
            string recId = attr.RecId;
            lock (_inputErrorsLock)
            {
                if (_inputErrorKeys.Contains(recId)) _inputErrorKeys.Remove(recId);
            }

            lock (_inputSentLock)
            {
                if (_inputSentKeys.Contains(recId)) _inputSentKeys.Remove(recId);
           }
       }


        public List<StorageAttributes> SelectByEdRefId(String edAuthor, String edDate, String edNo)
        {
            var filterAttributes= new StorageAttributes
            {
                EDAuthor = edAuthor,
                EDDate = edDate,
                EDNo = edNo
            };

            return this.FindByIndex(filterAttributes, ED_REF_ID_INDEX);
        }

        public override void Update(string recordId, byte[] data, StorageAttributes attributes)
        {
            base.Update(recordId, data, attributes);
            // State bookkeeping runs only when the caller's attributes include State; updates of
            // other fields leave the lists unchanged.
            if (attributes.Contains(StorageAttribute.State))
            {
                registerStateUpdating(recordId, attributes.State);
            }
        }

        public override void UpdateAttributes(string recordId, StorageAttributes attributes)
        {
            base.UpdateAttributes(recordId, attributes);
            if (attributes.Contains(StorageAttribute.State))
            {
                registerStateUpdating(recordId, attributes.State);
            }
        }

        /// <summary>
        /// Writes state and response in one call to _records, updates the lists and queues an
        /// update event, all under _lockThis.
        /// </summary>
        public void UpdateState(String recordId, DocState state, String response)
        {
            lock (_lockThis)
            {
                CheckInit();
                _records.UpdateStateAndResponse(recordId, state, response);
                registerStateUpdating(recordId, state);
                _events.AddUpdateEvent(recordId);
            }
        }

        public override Boolean UpdateState(String recordId, DocState state)
        {
            // When the base reports no change, the lists are left as they were.
            if (!base.UpdateState(recordId, state)) return false;
            registerStateUpdating(recordId, state);
            return true;
        }

        public void UpdateStateForced(String recordId, DocState state)
        {
            lock (_lockThis)
            {
                CheckInit();
                // Calls _records.UpdateState with its third argument true and, unlike the response
                // overload, queues no update event.
                _records.UpdateState(recordId, state, true);
            }
            // Runs after the lock is released; the lists are protected by their own locks.
            registerStateUpdating(recordId, state);
        }

        /// <summary>
        /// Each state puts an id in at most one list: InputError adds it to the error list and
        /// removes it from the sent list, Sent does the reverse, and any other state removes it
        /// from both.
        /// </summary>
        private void registerStateUpdating(String recordId, DocState state)
        {
            if(state == DocState.InputError) setInputErrorState(recordId);
            else removeInputErrorState(recordId);
            if (state == DocState.Sent) setSentState(recordId);
            else removeSentState(recordId);
        }

        private void setInputErrorState(string recordId)
        {
            lock (_inputErrorsLock)
            {
                if(!_inputErrorKeys.Contains(recordId))
                    _inputErrorKeys.Add(recordId);
            }
        }
        
        private void removeInputErrorState(string recordId)
        {
            lock (_inputErrorsLock)
            {
                if (_inputErrorKeys.Contains(recordId))
                    _inputErrorKeys.Remove(recordId);
            }
        }

        /// <summary>
        /// Returns a copy, so callers can iterate over it while the list keeps changing.
        /// </summary>
        public String[] FindInputErrors()
        {
            lock (_inputErrorsLock)
            {
                return _inputErrorKeys.ToArray();
            }
        }

        private void setSentState(string recordId)
        {
            lock (_inputSentLock)
            {
                if(!_inputSentKeys.Contains(recordId))
                    _inputSentKeys.Add(recordId);
            }
        }
        
        private void removeSentState(string recordId)
        {
            lock (_inputSentLock)
            {
                if (_inputSentKeys.Contains(recordId))
                    _inputSentKeys.Remove(recordId);
            }
        }

        public String[] FindSent()
        {
            lock (_inputSentLock)
            {
                return _inputSentKeys.ToArray();
            }
        }

        internal override IUniversalStorage CreateShadowedStorage() =>
            new ShadowedInputStorage(this);
    }
}
