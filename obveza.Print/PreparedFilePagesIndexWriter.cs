/*
 * Writes page start positions to a binary index file, created or truncated on construction, as
 * successive 8-byte longs.
 */
using System.IO;

namespace obveza.Print
{
    class PreparedFilePagesIndexWriter: BinaryWriter
    {
        public PreparedFilePagesIndexWriter(string indexFilename) : base(new FileStream(indexFilename, FileMode.Create)){}

        public void writePagePosition(long position)
        {
            Write(position);
        }        
    }
}
