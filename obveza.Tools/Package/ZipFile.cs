/*
 * Creates a new zip file and copies whole files into it, naming each entry by the file name alone;
 * the archive is complete only after Dispose.
 */
using System;
using System.IO;
using System.IO.Compression;

namespace obveza.Tools.Package {
    /// <summary>
    /// Provides packing of files into a zip archive file
    /// </summary>
    public sealed class ZipFile : IDisposable {

        private readonly ZipArchive _zip;
        private readonly Stream _stream;

        public ZipFile(string name) {
            _stream = new FileStream(name, FileMode.CreateNew, FileAccess.Write, FileShare.Read);
            _zip = new ZipArchive(_stream, ZipArchiveMode.Create);
        }

        public void AddFile(string path) {
            // Folders are dropped, so a/x.txt and b/x.txt become two entries both named x.txt.
            var entry = _zip.CreateEntry(Path.GetFileName(path));
            using (var fileStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (var entryStream = entry.Open()) {
                fileStream.CopyTo(entryStream);
            }
        }

        public void Dispose() {
            // Disposing the archive first writes its central directory while the stream is still
            // open.
            _zip?.Dispose();
            _stream?.Dispose();
        }
    }
}
