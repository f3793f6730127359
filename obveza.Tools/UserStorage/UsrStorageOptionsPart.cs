/*
 * Stores each user's options as a raw byte file in one folder, named by the user's record id. A
 * missing file and a zero-length file both read back as an empty array, so callers treat either as
 * no options.
 */
using obveza.Tools.Properties;
using System;
using System.IO;

namespace obveza.Tools.UserStorage
{
    public class UsrStorageOptionsPart
    {
        /// <summary>
        /// One shared zero-length array is returned for every empty result; having no elements, it
        /// cannot be changed by a caller.
        /// </summary>
        private static readonly byte[] emptyOptions = new byte[0];
        private readonly string _userStorageFolder;

        public UsrStorageOptionsPart(string userStoragePreferencesFolder)
        {
            _userStorageFolder = userStoragePreferencesFolder;
        }

        public byte[] GetOptions(int recId)
        {
            var filename = MakeOptionsFilename(recId);

            try
            {
                // A FileNotFoundException raised while opening means the user has no options yet,
                // and it becomes the empty result; other errors propagate.
                using (var optionsStream = FileOperations.tryOpen(filename, true, FileShare.Read, 10))
                {
                    if (optionsStream.Length == 0) return emptyOptions;

                    var optionsData = new byte[optionsStream.Length];
                    optionsStream.Read(optionsData, 0, optionsData.Length);

                    return optionsData;
                }
            }
            catch (FileNotFoundException)
            {
                return emptyOptions;
            }
        }

        public void WriteOptions(int recId, byte[] options)
        {
                var filename = MakeOptionsFilename(recId);

            try
            {
                // WriteAllBytes creates the file or overwrites an existing one. Only denied access
                // is wrapped, and other IO errors propagate unchanged.
                File.WriteAllBytes(filename, options);
            }
            catch (UnauthorizedAccessException e)
            {
                throw new UsrStorageException(String.Format(Resource.UserOptionsFileIsUnavaible, filename), e);
            }
        }

        public void RemoveOptions(int recId)
        {
            var filename = MakeOptionsFilename(recId);

            try
            {
                // File.Delete does not throw when the file is absent, so removing options that
                // were never written succeeds. Any other failure is wrapped with the file name.
                File.Delete(filename);
            }
            catch (Exception e)
            {
                throw new UsrStorageException(String.Format(Resource.UserOptionsFileDeleteError, filename, e.Message), e);
            }
        }

        /// <summary>
        /// The id is zero-padded to eight digits, e.g. recId 42 gives usr00000042.dat.
        /// </summary>
        private string MakeOptionsFilename(int recId)
            => Path.Combine(_userStorageFolder, $"usr{recId:D8}.dat");
    }
}
