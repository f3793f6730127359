/*
 * Concrete mover that moves through FileIoPatched.Move and deletes and checks files through
 * System.IO.File, inheriting the timeout and retry logic of AFileTimeoutMover.
 */
using System.IO;
using obveza.Transport;

namespace beltatra.Gate.SAX
{
    public class FileTimeoutMover : AFileTimeoutMover
    {
        public FileTimeoutMover(int timeout, int pauseDuplMilliseconds) : base(timeout, pauseDuplMilliseconds)
        {
        }

        protected override void FileMove(string sourceFilename, string destFilename)
        {
            FileIoPatched.Move(sourceFilename, destFilename);
        }

        protected override void FileDelete(string filename)
        {
            File.Delete(filename);
        }

        protected override bool FileExists(string filename)
        {
            return File.Exists(filename);
        }
    }
}
