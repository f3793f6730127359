/*
 * Models a gate message that has been decoded: it holds the storage record id, the document type,
 * the SOAP envelope and the paths of the temporary files made while decoding. It is built either
 * from an encoded message or from a storage record's attributes. Envelope must be set before
 * createSigEnvelopeFile is called. That method writes the envelope's signature body to a new file
 * and records the path. Dispose later closes the source and deletes both the decoded file and that
 * file.
 */
using System.IO;

using syvelio.Ufebs;
using obveza.Ufebs;
using obveza.Ufebs.Envelope;
using obveza.Ufebs.Enums;
using beltatra.Stg;

namespace beltatra.Gate.SAX
{
    public class ChkGateDecodedMessage : UfebsGateMessage, System.IDisposable
    {
        private bool _disposedValue;

        #region IOC

        public string IdInStorage { get; }
        public SoapEnvelope Envelope { get; set; }
        public string DecodedFilename { get; set; }
        public DocTypes DocType { get; set; }
        public string TemporarySigEnvelopeFilename { get; set; }

        #endregion IOC
        #region .ctor


        /// <summary>
        /// Takes the gate name, paths and storage id from the encoded message; the document type
        /// comes from the caller.
        /// </summary>
        public ChkGateDecodedMessage(ChkGateEncodedMessage encodedMessage, DocTypes docType)
            : base(encodedMessage.GateName, encodedMessage.FullFilename, true, false)
        {
            base.Filename = encodedMessage.Filename;
            IdInStorage = encodedMessage.IdInStorage;
            DocType = docType;

        }

        /// <summary>
        /// Takes the storage id, file name and document type from a storage record's attributes.
        /// </summary>
        public ChkGateDecodedMessage(string gateName, string fullFilename, StorageAttributes attributes)
             : base(gateName, fullFilename, true, false)
        {
            IdInStorage = attributes.RecId;
            base.Filename = attributes.FileName;
            DocType = attributes.DocType;
        }


        #endregion .ctor

        /// <summary>
        /// FileMode.Create overwrites any file already at filename. The envelope's signature body
        /// is changed in place: its Object becomes the decoded stream before saving.
        /// </summary>
        public void createSigEnvelopeFile(string filename, Stream decodedEdStream)
        {
            using (var outStream = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                SigEnvelope sigEnvelope = Envelope.SigEnvelopeBody;
                sigEnvelope.Object = decodedEdStream;
                sigEnvelope.Save(outStream);
            }
            // The path is stored after the output stream is closed, so Dispose can delete the file
            // later.
            TemporarySigEnvelopeFilename = filename;
        }

        #region IDisposable Support

        /// <summary>
        /// Files are deleted only when disposing is true. The finalizer path just drops the
        /// envelope and marks the object disposed, so files stay on disk if Dispose() is never
        /// called.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {
                if (disposing)
                {
                    // The source is closed before the deletions are attempted.
                    CloseSource();
                    tryToDeleteFile(DecodedFilename);
                    tryToDeleteFile(TemporarySigEnvelopeFilename);
                }

                Envelope = null;
                // This flag makes repeated Dispose calls do nothing.
                _disposedValue = true;
            }
        }

        /// <summary>
        /// Null paths are skipped. Any exception from File.Delete is swallowed, so a failed
        /// deletion doesn't stop the other deletion or abort disposal.
        /// </summary>
        private void tryToDeleteFile(string filename)
        {
            if (filename != null)
            {
                try
                {
                    File.Delete(filename);
                }
                catch (System.Exception)
                {
                }
            }
        }

        ~ChkGateDecodedMessage()
        {
           Dispose(false);
        }

        public void Dispose()
        {
             Dispose(true);
             // After an explicit Dispose the finalizer is not needed, so it is suppressed.
             System.GC.SuppressFinalize(this);
        }

        #endregion
    }
}
