/*
 * Writes a storage record's data file, replacing any file already there. Data comes either from a
 * byte array written in one call or from a stream copied in chunks. Both paths open the target
 * with FileShare.None, so no other handle can read the file while it is being written. An I/O
 * error becomes NotEnoughSpaceException only when a free-space check for the data length fails;
 * any other I/O error propagates unchanged.
 */
using System;
using syvelio.Ufebs;
using beltatra.Stg.File.Properties;
using obveza.Tools;
using System.IO;

namespace beltatra.Stg.File.DataFile
{
    internal class DataWriter
    {
        /// <summary>
        /// Size of the copy buffer, 1 MiB; a 2.5 MiB stream is written in chunks of 1, 1 and 0.5
        /// MiB.
        /// </summary>
        private const int CHUNK_LENGTH = 1 * 1024 * 1024;
        private readonly string _storageName;

        internal DataWriter( string storageName )
        {
            _storageName = storageName;
        }

        public void Write( string filename, byte[] data )
        {
            try
            {
                using( FileStream fs = new FileStream( filename, FileMode.Create, FileAccess.Write, FileShare.None ) )
                {
                    fs.Write( data, 0, data.Length );
                }
            }
            catch( System.IO.IOException ex ) when( !ComputerInformation.IsEnoughSpace( filename, data.Length ) )
            {
                // Reached only when the filter found too little space for data.Length bytes; the
                // original I/O error becomes the inner exception.
                throw new NotEnoughSpaceException( ex );
            }
            catch( System.UnauthorizedAccessException ex)
            {
                throw new StorageException( string.Format( Resources.StorageFileSaveData, _storageName), ex);
            }
        }

        public void Write( string filename, Stream dataStream )
        {
            // Length is read before the copy so that the space check in the filter below uses the
            // full stream size.
            long len = dataStream.Length;
            try
            {
                using( FileStream fs = new FileStream( filename, FileMode.Create, FileAccess.Write, FileShare.None ) )
                {
                    byte[] buffer = new byte[CHUNK_LENGTH];
                    // Read returns 0 at the end of the stream, which ends the loop; a short read
                    // simply writes fewer bytes in that pass.
                    int bytesRead = dataStream.Read( buffer, 0, CHUNK_LENGTH );
                    while( bytesRead > 0 )
                    {
                        fs.Write( buffer, 0, bytesRead );
                        bytesRead = dataStream.Read( buffer, 0, CHUNK_LENGTH );
                    }

                    fs.Flush();
                }
            }
            catch( System.IO.IOException ex ) when( !ComputerInformation.IsEnoughSpace( filename, len ) )
            {
                throw new NotEnoughSpaceException( ex );
            }
        }
    }
}
