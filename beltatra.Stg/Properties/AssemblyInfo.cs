using System.Runtime.CompilerServices;

// The file storages (015, assembly StgFile) build StorageException, StorageDescription and read
// MemoryStorage.Modified.
[assembly: InternalsVisibleTo("StgFile")]
