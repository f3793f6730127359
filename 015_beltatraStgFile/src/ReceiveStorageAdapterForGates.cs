namespace beltatra.Stg.File
{
    /// <summary>
    /// Gate view of received documents that sends reads and updates straight to the master received
    /// storage instead of the shadow.
    /// </summary>
    public class ReceiveStorageAdapterForGates : FileStorageAdapterForGates, IReceivedStorageAdapterForGates
    {
        protected readonly ShadowedReceiveStorage _shadowedStorage;

        public ReceiveStorageAdapterForGates(ShadowedReceiveStorage shadowedStorage) : base(shadowedStorage)
        {
            _shadowedStorage = shadowedStorage;
        }

        /// <summary>
        /// Hides the base Update, so the change goes to the master storage and not through the
        /// shadowed path.
        /// </summary>
        public new void Update( string recordId, string filename, StorageAttributes attributes )
        {
            _shadowedStorage.ReceiveStorage.Update( recordId, filename, attributes );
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
