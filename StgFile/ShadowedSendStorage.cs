/*
 * Wraps the master send storage with a plain ShadowStorage copy that shares the base class's event
 * broker. Gates receive a ShadowedSendStorageForGates over this wrapper, while SendStorage exposes
 * the master storage for its queries.
 */
namespace beltatra.Stg.File
{
    public class ShadowedSendStorage : ShadowedFileStorage
    {
        private readonly SendStorageFile _sendStorage;
        private readonly ShadowStorage _sendShadowStorage;

        public ISendStorageAdapterForGates SendStorage
        {
            get { return _sendStorage; }
        }

        public ShadowedSendStorage(SendStorageFile storage) : base( storage )
        {
            _sendStorage = storage;
            _sendShadowStorage = new ShadowStorage(storage.Description, _shadowStorageEventBroker);
        }

        protected override void CreateShadowStorage()
        {
            _shadowStorage = _sendShadowStorage;
        }

        internal override IStorageAdapterForGates CreateStorageForGates()
        {
            return new ShadowedSendStorageForGates(this);
        }
    }
}
