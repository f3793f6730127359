/*
 * Keeps a second copy of a storage's record table, built from the master storage's description and
 * loaded from its table file on Init. Each change updates the records under _lockThis and queues a
 * matching insert, update or delete event on the shared event broker, whose own thread fires those
 * events. Unlike the master storage, a failed load here is logged and not rethrown, so Init
 * returns normally.
 */
namespace beltatra.Stg.File
{
    public class ShadowStorage : AFileStorage
    {
        protected readonly ShadowStorageEventBroker _eventBroker;

        public ShadowStorage(StorageDescription masterStorageDescription, ShadowStorageEventBroker eventBroker) : base(masterStorageDescription)
        {
            _eventBroker = eventBroker;
        }


        public void Init()
        {
            try
            {
                // With no table file there is nothing to load, and the record set is left as it
                // is.
                if (System.IO.File.Exists(GetTableFileName()))
                {
                    lock (_lockThis)
                    {
                        _records.Load(GetTableFileName());
                    }
                }
            }
            catch (System.Exception ex)
            {
                obveza.Logs.ObvezaLog.PrintArgs(obveza.Logs.LogMsgTypes.Error, obveza.Tools.ApplicationState.Name, Properties.Resources.StorageFileInitError,
                    NickName, ex.Message);
            }
        }

        public void Insert(StorageAttributes attributes)
        {
            lock (_lockThis)
            {
                _records.AddRecord(attributes);
                _eventBroker.Events.AddInsertEvent(attributes.RecId);
            }
        }

        public void UpdateAttributes(string recordId, StorageAttributes attributes)
        {
            lock (_lockThis)
            {
                _records.UpdateRecord(recordId, attributes);
                _eventBroker.Events.AddUpdateEvent(recordId);
            }
        }

        public bool UpdateState(string recordId, syvelio.Ufebs.DocState state)
        {
            lock (_lockThis)
            {
                // The false argument requests a non-forced change; an update event is queued only
                // when the change is accepted.
                if (_records.UpdateState(recordId, state, false))
                {
                    _eventBroker.Events.AddUpdateEvent(recordId);
                    return true;
                }

                return false;
            }
        }

        public void UpdateStateForced(string recordId, syvelio.Ufebs.DocState state)
        {
            lock (_lockThis)
            {
                // Forced variant: the update event is queued whatever UpdateState returns.
                _records.UpdateState(recordId, state, true);
                _eventBroker.Events.AddUpdateEvent(recordId);
            }
        }

        public void Delete(string recordId)
        {
            lock (_lockThis)
            {
                // The attributes are looked up by id first, because DeleteRecord takes the
                // attributes rather than the id.
                StorageAttributes attributes = _records.FindRecordAttributes(recordId);
                _records.DeleteRecord(attributes);
                _eventBroker.Events.AddDeleteEvent(recordId);
            }
        }
    }
}
