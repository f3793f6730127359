/*
 * Extracts entries from an existing zip archive into folders that must lie under a root folder
 * fixed at construction. The constructor opens the archive read-only and adds up the entry sizes
 * the archive declares. Both extraction methods pass each entry through CheckEntrySize and
 * CheckEntryFilename before writing it. The archive and its file stay open until Dispose.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using obveza.Tools.Properties;

namespace obveza.Tools.Package {
    /// <summary>
    /// Provides unpacking of zip archive files using System.IO.Compression
    /// </summary>
    public sealed class UnzipFile : IDisposable {

        public int EntryCount => _zip.Entries.Count;
        public long UnpackedLength { get; }

        private readonly ZipArchive _zip;
        private readonly Stream _stream;
        private readonly string _zipFilename;
        private readonly string _absoluteRootPath;

        /// <summary>
        /// 1000 × 1024 × 1024 = 1,048,576,000 bytes, compared with each entry's declared
        /// uncompressed length.
        /// </summary>
        private static long MaxEntrySize => 1000L * 1024 * 1024;// + 1 is a enouhgh to throw

        public UnzipFile(string name, string rootFolderName) {
            _zipFilename = Path.GetFullPath(name);

            _stream = new FileStream(name, FileMode.Open, FileAccess.Read, FileShare.Read);
            _zip = new ZipArchive(_stream, ZipArchiveMode.Read);
            UnpackedLength = _zip.Entries.Sum(e => e.Length);

            _absoluteRootPath = Path.GetFullPath(rootFolderName);
        }

        /// <summary>
        /// Extract all files into specified folder
        /// </summary>
        public void GetFiles(string outPath) {
            // A plain prefix test on the resolved folder, with no separator appended;
            // CheckEntryFilename checks each file again with a separator.
            if (!Path.GetFullPath(outPath).StartsWith(_absoluteRootPath)) {
                throw new ObvezaApplicationException(Resource.UnzipArchiveCanExtractedInto);
            }

            if (!Directory.Exists(outPath)) {
                Directory.CreateDirectory(outPath);
            }

            // Entries are written one by one in archive order, so a guard that throws on a later
            // entry leaves the earlier files already extracted.
            foreach (var entry in _zip.Entries) {
                CheckEntrySize(entry);

                // Entry names may hold subfolders: "docs/a.txt" under /srv/out gives
                // /srv/out/docs/a.txt. Names with ".." or a rooted path are resolved by the next
                // check and rejected if they leave the root.
                var outputFilename = Path.Combine(outPath, entry.FullName);
                CheckEntryFilename(outputFilename);

                // Runs before the skip below, so directory entries, whose Name is empty, still get
                // their folder created.
                Directory.CreateDirectory(Path.GetDirectoryName(outputFilename));
                if (string.IsNullOrEmpty(entry.Name))
                    continue;

                if (File.Exists(outputFilename))
                    File.Delete(outputFilename);

                using (var fileStream = new FileStream(outputFilename, FileMode.CreateNew, FileAccess.Write, FileShare.Read))
                using (var entryStream = entry.Open()) {
                    entryStream.CopyTo(fileStream);
                }
            }
        }

        /// <summary>
        /// Unlike GetFiles, this creates no folders, so outPath and any subfolder in name must
        /// already exist. GetEntry needs the exact full entry name. With overwrite false, an
        /// existing file is kept and the call returns without error.
        /// </summary>
        public void GetFileByName(string name, string outPath, bool overwrite) {
            var entry = _zip.GetEntry(name);
            if (entry == null) {
                throw new FileNotFoundException(string.Empty, name);
            }

            CheckEntrySize(entry);

            var outputFilename = Path.Combine(outPath, name);
            CheckEntryFilename(outputFilename);

            if (File.Exists(outputFilename)) {
                if (overwrite) {
                    File.Delete(outputFilename);
                }
                else return;
            }

            using (var fileStream = new FileStream(outputFilename, FileMode.CreateNew, FileAccess.Write, FileShare.Read))
            using (var entryStream = entry.Open()) {
                entryStream.CopyTo(fileStream);
            }
        }

        private static void CheckEntrySize(ZipArchiveEntry zipEntry) {
            if (zipEntry.Length > MaxEntrySize) {
                throw new ObvezaApplicationException(
                    string.Format(Resource.UnzipUnpackingFileSizeExceeds, zipEntry.FullName, zipEntry.Length, MaxEntrySize));
            }
        }

        private void CheckEntryFilename(string outputFilename) {
            string absoluteFilename = Path.GetFullPath(outputFilename);
            if (absoluteFilename == _zipFilename) {
                throw new ObvezaApplicationException(string.Format(Resource.UnzipFilenameMatched, _zipFilename));
            }

            // The appended separator makes the test match whole folders: with root /srv/out,
            // /srv/out/a.txt passes, but /srv/outside/a.txt fails, as does ../etc/x (resolved to
            // /srv/etc/x) and the root path itself.
            string rootWithSeparator = _absoluteRootPath.EndsWith(Path.DirectorySeparatorChar.ToString())
                ? _absoluteRootPath
                : _absoluteRootPath + Path.DirectorySeparatorChar;
            if (!absoluteFilename.StartsWith(rootWithSeparator)) {
                throw new ObvezaApplicationException(Resource.UnzipFileCanExtractedInto);
            }
        }

        /// <summary>
        /// In read mode the archive closes the stream it owns, so disposing the archive first
        /// leaves the second call with nothing to do.
        /// </summary>
        public void Dispose() {
            _zip?.Dispose();
            _stream?.Dispose();
        }
    }
}
