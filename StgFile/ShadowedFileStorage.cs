/*
 * Wraps a StorageFile with an in-memory ShadowStorage copy. Reads and searches are answered by the
 * shadow, while every write goes to the file storage first, and a task that repeats the change on
 * the shadow is then handed to the task broker. Change and insert notifications come from the
 * event broker, whose Events object holds the subscriptions. Init must run before any read,
 * because _shadowStorage is created only there; Done shuts down the file storage and both brokers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using syvelio.Ufebs;
using System.Threading.Tasks;

namespace beltatra.Stg.File
{
 public class ShadowedFileStorage : IUniversalStorage
    {
        /// <summary>
        /// The file storage that takes all writes; gate adapters read it directly through Storage.
        /// </summary>
        private readonly StorageFile _storage;
        internal IStorageForGui Storage => _storage;
        protected ShadowStorage _shadowStorage;
        protected readonly ShadowStorageTaskBroker _shadowStorageTaskBroker;
        protected readonly ShadowStorageEventBroker _shadowStorageEventBroker;
        /// <summary>
        /// Set once Init has finished, so a second call to Init returns at once.
        /// </summary>
        private bool _inited;

        public ShadowedFileStorage(StorageFile storage)
        {
            _shadowStorageEventBroker = new ShadowStorageEventBroker(storage.NickName);
            _shadowStorageTaskBroker = new ShadowStorageTaskBroker();
            _storage = storage;
        }

        public string Name => _storage.Name;
        public int Count => _storage.Count;
        public StorageDescription Description => _storage.Description;

        public IEnumerable<string> ColumnNames => _storage.ColumnNames;

        public bool IsInited => _inited;
        public string NickName => _storage.NickName;

        /// <summary>
        /// Subscriptions are stored on the event broker's Events object, not on this class.
        /// </summary>
        public event EventHandler<NotifyEventArgs> OnChanged
        {
            add => _shadowStorageEventBroker.Events.OnChanged += value;
            remove => _shadowStorageEventBroker.Events.OnChanged -= value;
        }

        public event Action OnInserted
        {
            add => _shadowStorageEventBroker.Events.OnInserted += value;
            remove => _shadowStorageEventBroker.Events.OnInserted -= value;
        }

        public void BeginUpdate() =>
            _shadowStorageEventBroker.Events.BeginUpdate();

        public void EndUpdate() => 
            _shadowStorageEventBroker.Events.EndUpdate();

        public StorageAttributes CreateAttributes()
        {
            return _storage.CreateAttributes();
        }

        public void Init()
      {
            if (_inited) return;

         // The file storage is initialised only if it is not already, and both brokers start only
         // after the shadow exists and has been initialised.
         CreateShadowStorage();
            if (!_storage.IsInited)
                _storage.Init();
            _shadowStorage.Init();
            _shadowStorageTaskBroker.Start();
            _shadowStorageEventBroker.Start();
            _inited = true;
        }

        /// <summary>
        /// An override can supply a ShadowStorage subclass, such as InputShadowStorage, built from
        /// the same description and event broker.
        /// </summary>
        protected virtual void CreateShadowStorage()
        {
            _shadowStorage = new ShadowStorage(_storage.Description, _shadowStorageEventBroker);
        }

        public void Done()
        {
            _storage.Done();
            _shadowStorageEventBroker.Done();
            _shadowStorageTaskBroker.Done();
        }

        public void ResetStorage()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Every record is deleted as Delete deletes one: from the files, then from the shadow.
        /// </summary>
        public void Clear()
        {
            foreach (var recordId in Find(null))
                Delete(recordId);
        }

        public bool DoesExist(string recordId)
        {
            return _shadowStorage.DoesExist(recordId);
        }

        public string[] Find(FilterAttributes attributes)
        {
            return _shadowStorage.Find(attributes);
        }

        public string[] GetEdDates()
        {
            return _shadowStorage.GetEdDates();
        }

        public List<string> GetEdDates(DateTime date)
        {
            return _shadowStorage.GetEdDates(date);
        }

        public bool Select(string recordId, out Byte[] data, out StorageAttributes recordAttributes)
        {
            // Answered from the shadow, which may not yet hold changes whose tasks the broker has
            // not run.
            var result = _shadowStorage.Select(recordId, out var _data, out var _recordAttributes);
            recordAttributes = _recordAttributes;
            data = _data;
            return result;
        }

        public void SelectAttributes(string recordId, out StorageAttributes recordAttributes)
        {
            _shadowStorage.SelectAttributes(recordId, out var _recordAttributes);
            recordAttributes = _recordAttributes;
        }

        public bool SelectData(string recordId, out Byte[] data)
        {
            var result = _shadowStorage.SelectData(recordId, out var _data);
            data = _data;
            return result;
        }

        public Stream SelectData(string recordId)
        {
            return _shadowStorage.SelectData(recordId);
        }

        public void SelectFile(string recordId, string destinationFileName)
        {
            _shadowStorage.SelectFile(recordId, destinationFileName);
        }

        public string Insert(Stream data, StorageAttributes attributes)
        {
            var recordId = _storage.Insert(data, attributes);
            insertToShadow(recordId);
            return recordId;
        }

        public string Insert(Byte[] data, StorageAttributes attributes)
        {
            var recordId = _storage.Insert(data, attributes);
            insertToShadow(recordId);
            return recordId;
        }

        public string Insert(string sourceFilename, StorageAttributes attributes)
        {
            var recordId = _storage.Insert(sourceFilename, attributes);
            insertToShadow(recordId);
            return recordId;
        }

        private void insertToShadow(string recordId)
        {
            // Attributes are read back from the file storage after the insert, so the shadow
            // receives the record as it was stored, including its id; the shadow insert itself
            // happens when the task broker runs the task.
            _storage.SelectAttributes(recordId, out StorageAttributes attributes);
            _shadowStorageTaskBroker.DoChangingTask(new Task(() => _shadowStorage.Insert(attributes)));
        }

        public void Update(string recordId, byte[] data, StorageAttributes attributes)
        {
            _storage.Update(recordId, data, attributes);
            // Only the attributes are passed on to the shadow; the new data goes to the file
            // storage alone.
            _shadowStorageTaskBroker.DoChangingTask(new Task(() => _shadowStorage.UpdateAttributes(recordId, attributes)));
        }

        public void UpdateAttributes(string recordId, StorageAttributes attributes)
        {
            _storage.UpdateAttributes(recordId, attributes);
            _shadowStorageTaskBroker.DoChangingTask(new Task(() => _shadowStorage.UpdateAttributes(recordId, attributes)));
        }

        public bool UpdateState(String recordId, DocState state)
        {
            bool hasChanged = _storage.UpdateState(recordId, state);
            // No shadow task is queued for a change the file storage did not make.
            if (!hasChanged) return false;
            _shadowStorageTaskBroker.DoChangingTask(new Task(() => _shadowStorage.UpdateState(recordId, state)));
            return true;
        }

        public void Delete(String recordId)
        {
            _storage.Delete(recordId);
            // The record leaves the file storage first; the shadow still lists it until the broker
            // runs the delete task.
            _shadowStorageTaskBroker.DoChangingTask(new Task(() => _shadowStorage.Delete(recordId)));
        }

        public virtual string GetDataFilename(string recordId)
        {
            return _storage.GetDataFilename(recordId);
        }

        /// <summary>
        /// Subclasses return adapters with extra lookups, as ShadowedAcceptStorage does.
        /// </summary>
        internal virtual IStorageAdapterForGates CreateStorageForGates() =>
            new FileStorageAdapterForGates(this);
    }
}
