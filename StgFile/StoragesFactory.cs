/*
 * Builds file-based storages. A configured storage type other than File or Undefined yields null,
 * a known nickname selects its specialised class, and any other nickname gets a plain StorageFile.
 * The shadowing and gate helpers return the given storage unchanged when it is not of the file
 * type they expect.
 */
using cfg = beltatra.Cfg;

namespace beltatra.Stg.File
{
    public class StoragesFactory : IStoragesFactory
    {
        private readonly cfg.EnumTypes.StorageType _storagesType;

        public StoragesFactory( cfg.EnumTypes.StorageType storagesType )
        {
            _storagesType = storagesType;
        }

        public IUniversalStorage CreateStorage( StorageDescription sd )
        {
            if( _storagesType != cfg.EnumTypes.StorageType.File && _storagesType != cfg.EnumTypes.StorageType.Undefined )
                return null;

            // For example, "rcv" gives a ReceivedStorageFile, while "abc" matches no case and
            // falls through to StorageFile.
            switch( sd.NickName )
            {
                case "inp":
                    return new InputStorageFile( sd );

                case "snd":
                    return new SendStorageFile( sd );

                case "rcv":
                    return new ReceivedStorageFile( sd );

                case "acp":
                    return new AcceptStorageFile( sd );
            }

            return new StorageFile( sd );
        }

        public IUniversalStorage CreateShadowedStorage( IUniversalStorage storage )
        {
            return (storage as StorageFile)?.CreateShadowedStorage() ?? storage;
        }

        public IStorageAdapterForGates CreateStorageForGates( IUniversalStorage storage )
        {
            return ( storage as ShadowedFileStorage )?.CreateStorageForGates() ?? storage;
        }
    }
}
