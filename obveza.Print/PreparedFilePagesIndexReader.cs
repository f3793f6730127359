/*
 * Reads page start offsets from an index file that holds one 64-bit value for each page after the
 * first.
 */
namespace obveza.Print;

using System.IO;

public class PreparedFilePagesIndexReader : BinaryReader
{
    public PreparedFilePagesIndexReader(string indexFilename)
     : base(new FileStream(indexFilename, FileMode.Open))
    {
    }

    public long readPagePosition(int pageNumber)
    {
        if (pageNumber == 1) return 0L;
        // Page 3 reads bytes 8 to 15, and a position past the file's end yields -1.
        long pos = (pageNumber - 2) * 8L;
        if (pos < 0L || pos > BaseStream.Length - 8L) return -1L;
        BaseStream.Seek(pos, SeekOrigin.Begin);
        return ReadInt64();
    }
}
