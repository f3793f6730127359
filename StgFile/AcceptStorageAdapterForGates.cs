/*
 * Extends the gate adapter with a lookup by initial ED; the query goes straight to the accept
 * storage file held by the shadowed wrapper, not to the shadow copy.
 */
using System.Collections.Generic;

namespace beltatra.Stg.File
{
    public sealed class AcceptStorageAdapterForGates : FileStorageAdapterForGates,
        IAcceptStorageAdapterForGates
    {
        private readonly ShadowedAcceptStorage _shadowedStorage;

        public AcceptStorageAdapterForGates(ShadowedAcceptStorage shadowedStorage):
            base(shadowedStorage) =>
            _shadowedStorage = shadowedStorage;

        public List<StorageAttributes> SelectByInitialEd(string edAuthor, string edDate, string edNo)
        {
            return _shadowedStorage.AcceptStorage.SelectByInitialEd(edAuthor, edDate, edNo);
        }
    }
}
