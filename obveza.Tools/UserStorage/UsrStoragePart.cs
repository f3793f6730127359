/*
 * Reads and writes one XML file holding a list of T records under a Storage root, and converts it
 * to and from a dictionary keyed by each record's Key. Init creates an empty file when none
 * exists, and Load maps a zero-length file to an empty dictionary, so a new storage loads without
 * XML parsing. Save rewrites the whole file from the dictionary.
 */
using obveza.Tools.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace obveza.Tools.UserStorage
{
    public class UsrStoragePart<T> where T: AUserRecord
    {
        private readonly string _filePath;
        private readonly string _fileName;

        public bool IsExist => File.Exists(this._filePath);

        private readonly XmlSerializer _xmlSerializer = new XmlSerializer(typeof(List<T>), new XmlRootAttribute("Storage"));
        private readonly XmlSerializerNamespaces _emptyNamespaces = new XmlSerializerNamespaces(new[] { new XmlQualifiedName(string.Empty, string.Empty) });
        /// <summary>
        /// Files are written in code page 1251, indented.
        /// </summary>
        private readonly XmlWriterSettings _serializatorWriterSettings = new XmlWriterSettings {Encoding = Encoding.GetEncoding(1251), Indent = true};
        

        public UsrStoragePart(string folderPath, string partFilename)
        {
            this._filePath = Path.Combine(folderPath, partFilename);
            this._fileName = partFilename;
        }


        public void Init()
        {
            if (!IsExist)
                File.WriteAllText(_filePath, string.Empty);
        }

        public Stream GetInputStream() => new FileStream(this._filePath, FileMode.Open, FileAccess.Read);

        public Dictionary<string, T> Load()
        {
            using (var stream = GetInputStream())
            {
                if (stream.Length == 0) return new Dictionary<string, T>();

                // ToDictionary throws if two records share a Key, e.g. nicks that differ only in
                // case, so such a file cannot be loaded.
                return new Dictionary<string, T>((_xmlSerializer.Deserialize(stream) as List<T>)
                    .ToDictionary(u => u.Key, u => u));
            }
        }

        public void Save(Dictionary<string, T> userDataDictionary)
        {
            try
            {
                // FileMode.Create truncates any existing file, so the file ends up holding exactly
                // the dictionary's records, ordered by SortKey. Any failure is wrapped with the
                // file name.
                using (var fileStream = new FileStream(this._filePath, FileMode.Create, FileAccess.Write))
                {
                    var userDataWriter = XmlWriter.Create(fileStream, this._serializatorWriterSettings);
                    this._xmlSerializer.Serialize(userDataWriter, 
                        userDataDictionary.Values.OrderBy(u => u.SortKey).ToList(), this._emptyNamespaces); // нужен для устранения записи xmlns:xsi и xmlns:xsd
                }
            }

            catch (Exception e)
            {
                throw new UsrStorageException(string.Format(Resource.UserAccountsWriteFileError, _fileName, e.Message), e);
            }
        }
    }
}
