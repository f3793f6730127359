namespace beltatra.Stg.File
{
    /// <summary>
    /// Shadowed wrapper for received documents; it keeps the master storage for gates and a plain
    /// shadow copy for other views.
    /// </summary>
    public class ShadowedReceiveStorage : ShadowedFileStorage
    {
        public IReceivedStorageAdapterForGates ReceiveStorage { get; }
        readonly ShadowStorage _receiveShadowStorage;

        public ShadowedReceiveStorage(ReceivedStorageFile storage) : base(storage)
        {
            ReceiveStorage = storage;
            // The shadow shares the master description and the base class's event broker, so
            // shadow changes raise their own events.
            _receiveShadowStorage = new ShadowStorage( storage.Description, _shadowStorageEventBroker );
        }

        protected override void CreateShadowStorage()
        {
            _shadowStorage = _receiveShadowStorage;
        }

        /// <summary>
        /// Rewrites a received record's data and attributes in the master storage, then queues the
        /// same attributes to the shadow, as the other writes do.
        /// </summary>
        internal void Update( string recordId, string filename, StorageAttributes attributes )
        {
            ReceiveStorage.Update( recordId, filename, attributes );
            _shadowStorageTaskBroker.DoChangingTask( new System.Threading.Tasks.Task( () => _shadowStorage.UpdateAttributes( recordId, attributes ) ) );
        }

        internal override IStorageAdapterForGates CreateStorageForGates()
        {
            return new ReceiveStorageAdapterForGates( this );
        }
    }
}
