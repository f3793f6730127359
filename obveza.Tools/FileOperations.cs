using System;
using System.IO;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using obveza.Tools.Properties;

namespace obveza.Tools
{
    /// <summary>
    /// Некорректное обращение к файлу
    /// </summary>
    [Serializable]
    public class FileLogException : Exception
    {
        public FileLogException( string msg ) : base( msg )
        {
        }

        public FileLogException( string message, Exception innerException )
            : base( message, innerException )
        {
        }

        protected FileLogException( SerializationInfo info, StreamingContext context )
            : base( info, context )
        {
        }
    }

    /// <summary>
    /// Операции над файлом
    /// </summary>
    public static class FileOperations
    {
        /// <summary>
        /// Попытка открыть файл, т.е. несколько попыток открыть указанный файл в заданном режиме доступа,
        /// с ожиданием и возможными возвратными исключениями.
        /// </summary>
        /// <param name="filename">Полный путь к файлу</param>
        /// <param name="only_for_reading">Открыть файл только для чтения ?</param>
        /// <param name="share">Режим совместного использования</param>
        /// <param name="attempts">Количество попыток открыть файл</param>
        /// <returns>Открытый поток</returns>
        public static FileStream tryOpen( string filename, bool only_for_reading, FileShare share, uint attempts )
        {
            checkFile( filename );

            return tryOpenExistingFile( filename, only_for_reading, share, attempts );
        }

        /// <summary>
        /// Открывает существующий файл, т.е. несколько попыток открыть существующий файл в заданном режиме доступа,
        /// с ожиданием и возможными возвратными исключениями.
        /// </summary>
        /// <param name="filename">Полный путь к файлу</param>
        /// <param name="only_for_reading">Открыть файл только для чтения ?</param>
        /// <param name="share">Режим совместного использования</param>
        /// <param name="attempts">Количество попыток открыть файл</param>
        /// <returns>Открытый поток</returns>
        public static FileStream tryOpenExistingFile( string filename, bool only_for_reading, FileShare share, uint attempts )
        {
            // FileMode.Open never creates the file. The access mode is Read or ReadWrite depending
            // on the flag.
            return tryOpenWithoutExistsChecking( filename, attempts, (string fn, bool _) => new FileStream( fn, FileMode.Open, only_for_reading ? FileAccess.Read : FileAccess.ReadWrite, share ) );
        }

        /// <summary>
        /// Открывает файл и отлавливает нулевую длину.
        /// Если файл на очередной попытке имеет нулевую длину, он закрывается
        /// и делается следующая попытка; на последней попытке файл возвращается
        /// в любом случае.
        /// </summary>
        /// <returns></returns>
        public static FileStream tryOpenNonZeroFile( string filename, bool only_for_reading, FileShare share, uint attempts )
        {
            checkFile( filename );

            return tryOpenWithoutExistsChecking( filename, attempts,
                                                 (string fn, bool lastAttempt) => {
                   FileStream fs = new FileStream( fn, FileMode.Open, only_for_reading ? FileAccess.Read : FileAccess.ReadWrite, share );
                   // На последней из попыток вход считается успешным, даже если длина - 0
                   if (fs.Length > 0 || lastAttempt) {
                       return fs;
                   } else {
                       fs.Close();
                       throw new ObvezaApplicationException( string.Format( Resource.beltatraFileHasZeroLength, fn ) );
                   }
               } );
        }

        private static void checkFile( string filename )
        {
            // A missing directory is reported separately from a missing file.
            if (!File.Exists( filename )) {
                string directory = Path.GetDirectoryName( filename );
                if (!Directory.Exists( directory )) {
                    throw new DirectoryNotFoundException( string.Format( Resource.DirectoryNotFound, directory ) );
                }
                // Если файл не найден - генерируем ошибку.
                throw new FileNotFoundException( string.Format( Resource.beltatraFileNotFound, filename ), filename );
            }
        }

        /// <summary>
        /// Собственно основная "механика" по открытию файла без проверок на его наличие.
        /// Несколько попыток открыть файл, с ожиданием, в цикле try-catch.
        /// </summary>
        private static FileStream tryOpenWithoutExistsChecking( string filename, uint attempts, Func<string, bool, FileStream> openStreamMethod )
        {
            // With attempts = 0 the loop is skipped and the exception without an inner exception
            // is thrown. Waits grow as 1 s, 2 s, ... For example, 3 failed attempts block the
            // calling thread for 1+2+3 = 6 s, including the wait after the final failure.
            for (int u = 1; u <= attempts; u++) {
                FileStream result;
                try {
                    result = openStreamMethod( filename, u == attempts );
                } catch (Exception e) {
                    // Задаем задержку между попытками
                    Task.Delay( 1000 * u ).Wait();
                    if (u == attempts)
                        throw new CannotOpenFileException( filename, e );
                    // а тут мы "заглатываем" исключение, чтобы попробовать открыть файл еще раз.
                    continue;
                }

                return result;
            }

            throw new CannotOpenFileException( filename );
        }

        /// <summary>
        /// Проверяет, что файл удается открыть в заданном режиме доступа
        /// </summary>
        /// <returns>true, если файл удалось открыть</returns>
        public static bool touchFile( string filename, bool only_for_reading, FileShare share, uint attempts )
        {
            try {
                // The stream is disposed at once. This only tests that the file can be opened.
                using (tryOpen( filename, only_for_reading, share, attempts )) {
                }

                return true;
            } catch (Exception) {
                return false;
            }
        }

        /// <summary>
        /// Для получения размера файла файла
        /// </summary>
        /// <param name="fileName">Полный путь к файлу</param>
        /// <returns>размер файла</returns>
        public static long getFileSize( string fileName )
        {
            try {
                var directoryInfo = new DirectoryInfo( Path.GetDirectoryName( fileName ) );
                // The file name is used as a search pattern, so wildcards in it can match other
                // files. The first match is used.
                FileInfo[] p = directoryInfo.GetFiles( Path.GetFileName( fileName ) );

                if (p.Length != 0) {
                    return p[0].Length; // или файл размером в ноль - длина равна нулю
                }
            } catch {
            }

            // A missing file, an empty file and any error all yield 0 and cannot be told apart.
            return 0; //либо файла не существует - длина равна нулю
        }

        /// <summary>
        /// Получить имя файла, который не существует в заданной директории.
        /// </summary>
        /// <param name="filePath">Искомый файл</param>
        /// <returns></returns>
        public static string GetNextFileName( string filePath )
        {
            string fileName = Path.GetFileNameWithoutExtension( filePath );
            string dirPath = Path.GetDirectoryName( filePath );
            string ext = Path.GetExtension( filePath );

            string filePath_2 = filePath;
            int i = 1;
            // For example, if a.txt exists it tries a_1.txt, a_2.txt and so on. The returned name
            // is not reserved, so another process can create it before the caller does.
            while (File.Exists( filePath_2 )) {
                filePath_2 = Path.Combine( dirPath, string.Format( "{0}_{1}{2}", fileName, i, ext ) );
                i++;
            }

            return filePath_2;
        }

        /// <summary>
        /// Заменить символы, недопустимые в имени файла (и под Windows), на replacement.
        /// </summary>
        public static string ReplaceInvalidFileNameCharacters( this string fileName, string replacement = "_" )
        {
            var result = new System.Text.StringBuilder( fileName.Length );
            var invalid = Path.GetInvalidFileNameChars();
            foreach (char c in fileName) {
                if (Array.IndexOf( invalid, c ) >= 0 || "\\/:*?\"<>|".IndexOf( c ) >= 0)
                    result.Append( replacement );
                else
                    result.Append( c );
            }
            return result.ToString();
        }


        [Serializable]
        public sealed class CannotOpenFileException : Exception
        {
            public string Filename { get; private set; }

            public CannotOpenFileException( string filename ) : base( makeMessage( filename ) )
            {
                Filename = filename;
            }

            public CannotOpenFileException( string filename, Exception inner_exception ) : base( makeMessage( filename ), inner_exception )
            {
                Filename = filename;
            }

            CannotOpenFileException( SerializationInfo info, StreamingContext context ) : base( info, context )
            {
            }

            private static string makeMessage( string filename )
            {
                // The file name is appended directly to the resource text.
                return Resource.beltatraCannotOpenFile + filename;
            }
        }
    }
}
