/*
 * Gate adapter for a shadowed input storage. Lookups of error ids, sent ids and records by ED
 * reference go straight to the input storage file held by ShadowedInputStorage. The response
 * update and the forced state update are passed to ShadowedInputStorage itself.
 */
using System;
using System.Collections.Generic;
using syvelio.Ufebs;

namespace beltatra.Stg.File
{
    public class ShadowedInputStorageForGates : FileStorageAdapterForGates,
        IInputStorageAdapterForGates
    {
        private readonly ShadowedInputStorage _shadowedInputStorage;

        public ShadowedInputStorageForGates(ShadowedInputStorage shadowedStorage):
            base(shadowedStorage) =>
            _shadowedInputStorage = shadowedStorage;

        public String[] FindInputErrors()
        {
            return _shadowedInputStorage.InputStorage.FindInputErrors();
        }

        public String[] FindSent()
        {
            return _shadowedInputStorage.InputStorage.FindSent();
        }

        public Boolean ExistsEdRefId(String edAuthor, String edDate, String edNo)
        {
            return _shadowedInputStorage.InputStorage.ExistsEdRefId(edAuthor, edDate, edNo);
        }

        public void UpdateState(String recordId, DocState state, String response)
        {
            // Goes through the wrapper rather than InputStorage, as the other writes of the base
            // adapter do.
            _shadowedInputStorage.UpdateState(recordId, state, response);
        }

        public void UpdateStateForced(String recordId, DocState state)
        {
            _shadowedInputStorage.UpdateStateForced(recordId, state);
        }

        public List<StorageAttributes> SelectByEdRefId(String edAuthor, String edDate, String edNo)
        {
            return _shadowedInputStorage.InputStorage.SelectByEdRefId(edAuthor, edDate, edNo);
        }
    }
}
