/*
 * Shadow copy of an input storage that adds an ED author, date and number index, so that checks by
 * ED reference can run against the shadow. It can also store a response together with a new state.
 */
using System;
using syvelio.Ufebs;

namespace beltatra.Stg.File
{
    internal class InputShadowStorage : ShadowStorage
    {
        public InputShadowStorage(StorageDescription masterStorageDescription, ShadowStorageEventBroker eventBroker)
            : base(masterStorageDescription, eventBroker)
        {
            // Index 0, the same key as InputStorageFile's ED_REF_ID_INDEX.
            _records.AddIndex(new StorageIndex(StorageAttribute.EDAuthor, StorageAttribute.EDDate, StorageAttribute.EDNo));
        }

        public Boolean ExistsEdRefId(String edAuthor, String edDate, String edNo)
        {
            var filterAttributes= new StorageAttributes{
                EDAuthor = edAuthor,
                EDDate = edDate,
                EDNo = edNo
            };
            // True when the lookup returns at least one record id for the reference.
            return _records.FindByIndex(0, filterAttributes).Length > 0;
        }

        public void UpdateState(String recordId, DocState state, String response)
        {
            lock (_lockThis)
            {
                _records.UpdateStateAndResponse(recordId, state, response);
                // The update event is queued under the same lock, after the record has changed.
                _eventBroker.Events.AddUpdateEvent(recordId);
            }
        }
    }
}
