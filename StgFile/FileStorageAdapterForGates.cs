/*
 * Gives gates one object for reading and writing a shadowed file storage. Reads go to the
 * underlying file storage through Storage, so they see the files directly rather than the shadow
 * copy. Writes and state changes go through the ShadowedFileStorage, which applies them to the
 * files and then queues the same change for its shadow.
 */
using System;
using System.IO;
using syvelio.Ufebs;

namespace beltatra.Stg.File
{
    public class FileStorageAdapterForGates: IStorageAdapterForGates
    {
        private readonly ShadowedFileStorage _shadowedStorage;

        public StorageAttributes CreateAttributes()
        {
            return _shadowedStorage.CreateAttributes();
        }

        public FileStorageAdapterForGates(ShadowedFileStorage shadowedStorage)
        {
            _shadowedStorage = shadowedStorage;
        }

        /// <summary>
        /// Because reads bypass the shadow, a record written a moment ago is already visible here
        /// before the shadow task runs.
        /// </summary>
        public bool Select(string recordId, out Byte[] data, out StorageAttributes recordAttributes)
        {
            return _shadowedStorage.Storage.Select(recordId, out data, out recordAttributes);
        }

        public void SelectAttributes(string recordId, out StorageAttributes recordAttributes)
        {
            _shadowedStorage.Storage.SelectAttributes(recordId, out recordAttributes);
        }

        public bool SelectData(string recordId, out Byte[] data)
        {
            return _shadowedStorage.Storage.SelectData(recordId, out data);
        }

        public Stream SelectData(string recordId)
        {
            return _shadowedStorage.Storage.SelectData(recordId);
        }

        public void SelectFile(string recordId, string destinationFileName)
        {
            _shadowedStorage.Storage.SelectFile(recordId, destinationFileName);
        }

        /// <summary>
        /// Inserts through the wrapper rather than Storage, so the shadow also receives the new
        /// record.
        /// </summary>
        public string Insert(Stream data, StorageAttributes attributes)
        {
            return _shadowedStorage.Insert(data, attributes);
        }

        public string Insert(byte[] data, StorageAttributes attributes)
        {
            return _shadowedStorage.Insert(data, attributes);
        }

        public string Insert(string sourceFilename, StorageAttributes attributes)
        {
            return _shadowedStorage.Insert(sourceFilename, attributes);
        }

        public void UpdateAttributes(string recordId, StorageAttributes attributes)
        {
            _shadowedStorage.UpdateAttributes(recordId, attributes);
        }

        public bool UpdateState(string recordId, DocState state)
        {
            return _shadowedStorage.UpdateState(recordId, state);
        }

        /// <summary>
        /// The name is resolved by the file storage, not by the shadow.
        /// </summary>
        public virtual string GetDataFilename(string recordId)
        {
            return _shadowedStorage.GetDataFilename(recordId);
        }
    }
}
