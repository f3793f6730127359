using obveza.Logs;
using obveza.Tools;
using System.IO;
using beltatra.Stg.File.Properties;

namespace beltatra.Stg.File.DataFile
{
    /// <summary>
    /// Reads record data files. Open failures are logged and reported through the return value, not
    /// thrown.
    /// </summary>
    public class DataReader
    {
        static readonly byte[] _noData = new byte[0];

        readonly string _storageName;

        public DataReader( string storageName )
        {
            _storageName = storageName;
        }

        /// <summary>
        /// Открывает файл для чтения. В случае проблем будет залогировано и будет возвращено null.
        /// </summary>
        public Stream Open( string filename )
        {
            try
            {
                // Reads with read sharing and up to 10 retries inside tryOpen. The caller must
                // dispose the stream.
                return FileOperations.tryOpen(filename, true, FileShare.Read, 10);
            }
            catch( FileNotFoundException ) // Попытка чтения не существующего файла: это нормально и возвращаем пустые данные
            {
                ObvezaLog.PrintFileName( LogMsgTypes.Error, _storageName, filename, Resources.StorageFileLoadDataFileNotExists, filename );
            }
            catch( FileOperations.CannotOpenFileException )
            {
                ObvezaLog.PrintFileName( LogMsgTypes.Error, _storageName, filename, Resources.StorageFileLoadDataCantOpenFile, filename );
            }
            return null;
        }

        public bool Read(string filename, out byte[] data)
        {
            // On failure the caller gets an empty array, never null.
            data = _noData;

            try
            {
                // tryOpen сам по себе использует метод с повторными попытками чтения, в случае, если файл уже открыт для записи
                using (FileStream fs = FileOperations.tryOpen(filename, true, FileShare.Read, 10))
                {
                    byte[] buf = new byte[fs.Length];
                    // Reads the whole file in one call, sized from its length at open time.
                    fs.Read(buf, 0, buf.Length);
                    data = buf;
                    return true;
                }
            }
            catch (FileNotFoundException) // Попытка чтения не существующего файла: это нормально и возвращаем пустые данные
            {
                ObvezaLog.PrintFileName(LogMsgTypes.Error, _storageName, filename, Resources.StorageFileLoadDataFileNotExists, filename);
            }
            catch (FileOperations.CannotOpenFileException)
            {
                ObvezaLog.PrintFileName(LogMsgTypes.Error, _storageName, filename, Resources.StorageFileLoadDataCantOpenFile, filename );
            }
            return false;
        }

        public void Copy(string filename, string destinationFileName)
        {
            // Throws if the destination already exists, because overwrite is not allowed.
            System.IO.File.Copy(filename, destinationFileName);
        }
    }
}
