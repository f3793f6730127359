/*
 * Gate adapter for the shadowed send storage. The four send-specific queries are read straight
 * from the master send storage through SendStorage, not from the shadow copy. All other gate
 * operations come from FileStorageAdapterForGates, which is built over the same shadowed wrapper.
 */
using System.Collections.Generic;

namespace beltatra.Stg.File
{
    public class ShadowedSendStorageForGates : FileStorageAdapterForGates, ISendStorageAdapterForGates
    {
        protected readonly ShadowedSendStorage _shadowedStorage;

        public ShadowedSendStorageForGates(ShadowedSendStorage shadowedStorage) : base( shadowedStorage )
        {
            _shadowedStorage = shadowedStorage;
        }

        public string[] FindSendErrors()
        {
            return _shadowedStorage.SendStorage.FindSendErrors();
        }

        public string[] FindTransmitted()
        {
            return _shadowedStorage.SendStorage.FindTransmitted();
        }

        public List<StorageAttributes> SelectByAppMessageId( string appMessageId )
        {
            return _shadowedStorage.SendStorage.SelectByAppMessageId( appMessageId );
        }

        public List<StorageAttributes> SelectByMessageId( string messageId )
        {
            return _shadowedStorage.SendStorage.SelectByMessageId( messageId );
        }
    }
}
