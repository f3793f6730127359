namespace beltatra.Stg.File
{
    /// <summary>
    /// Gate view of received documents that sends reads straight to the master received storage;
    /// its writes reach the master first and are then mirrored to the shadow.
    /// </summary>
    public class ReceiveStorageAdapterForGates : FileStorageAdapterForGates, IReceivedStorageAdapterForGates
    {
        protected readonly ShadowedReceiveStorage _shadowedStorage;

        public ReceiveStorageAdapterForGates(ShadowedReceiveStorage shadowedStorage) : base(shadowedStorage)
        {
            _shadowedStorage = shadowedStorage;
        }

        /// <summary>
        /// Rewrites the record's data and attributes in the master storage and queues the same
        /// attributes to the shadow.
        /// </summary>
        public new void Update( string recordId, string filename, StorageAttributes attributes )
        {
            _shadowedStorage.Update( recordId, filename, attributes );
        }

        /// <summary>
        /// Finds run against the master table, so they see changes the shadow may not have caught
        /// up with yet.
        /// </summary>
        public string[] FindReceived()
        {
            return _shadowedStorage.ReceiveStorage.FindReceived();
        }

        public string[] FindDecoded()
        {
            return _shadowedStorage.ReceiveStorage.FindDecoded();
        }
    }
}
