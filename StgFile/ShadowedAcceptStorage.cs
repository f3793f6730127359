/*
 * Shadowed wrapper for an accept storage file that keeps the file as an accept interface and gives
 * gates an adapter that can search by initial ED.
 */
namespace beltatra.Stg.File
{
    public class ShadowedAcceptStorage: ShadowedFileStorage
    {
        internal IAcceptStorageAdapterForGates AcceptStorage { get; }

        internal ShadowedAcceptStorage(AcceptStorageFile storage): 
            base(storage)
        {
            AcceptStorage = storage;
        }

        internal override IStorageAdapterForGates CreateStorageForGates() =>
            new AcceptStorageAdapterForGates(this);
    }
}
