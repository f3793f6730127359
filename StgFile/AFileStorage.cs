/*
 * Serves read access to a record store whose attributes are held in an in-memory MemoryStorage and
 * whose data is kept in one file per record under the description's directory. Every public read
 * takes _lockThis, so lookups in _records and file reads through _dataReader run one at a time per
 * instance. Data file names are built from NickName and the record id, and the table file name
 * from NickName alone. The lookups that find nothing throw e_recordNotFound, except Select, which
 * reports through its return value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using syvelio.Ufebs;
using beltatra.Cfg.ConfigMappers;
using beltatra.Stg.File.DataFile;
namespace beltatra.Stg.File
{
    public class AFileStorage
    {
        /// <summary>
        /// Attribute table built from the storage description; all record lookups and filters here
        /// run against it.
        /// </summary>
        protected readonly MemoryStorage _records;
        protected readonly DataReader _dataReader;
        /// <summary>
        /// Guards _records and _dataReader for every public read in this class.
        /// </summary>
        protected readonly Object _lockThis = new Object();
        internal StorageDescription Description { get; }

        public IEnumerable<string> ColumnNames => Description.ColumnDescriptions.Select(i => i.Name);

        public string Directory => Description.Directory;

        /// <summary>
        /// Chooses DefaultName when the configured language is "ru" and EnglishName otherwise; the
        /// constructor passes this value to DataReader, so the reader keeps the name that applied
        /// at construction.
        /// </summary>
        public string Name => (beltatraCfg.Language == "ru") ? Description.DefaultName : Description.EnglishName;

        public string NickName => Description.NickName;

        protected AFileStorage(StorageDescription storageDescriptor)
        {
            Description = storageDescriptor;
            _records = new MemoryStorage(new StorageAttributes(Description));
            _dataReader = new DataReader(Name);
        }

        protected string GetTableFileName()
        {
            string RecExtension = "rec";
            // An empty NickName falls back to "table", giving Directory/table.rec; NickName "inp"
            // gives Directory/inp.rec.
            string tableFileName = (NickName == String.Empty) ? "table" : NickName;
            string fileName = tableFileName + '.' + RecExtension;
            return Path.Combine(Directory, fileName);
        }

        protected string GetDataFileName(string recId)
        {
            // Ids are left-padded with zeros to eight characters: NickName "inp" and id "42" give
            // inp00000042.dat. Longer ids are kept whole, since PadLeft never truncates.
            string fileName = NickName + recId.PadLeft(8, '0') + ".dat";
            return Path.Combine(Directory, fileName);
        }

        public string[] GetEdDates()
        {
            lock (_lockThis)
            {
                return _records.GetEdDates();
            }
        }

        public List<String> GetEdDates(DateTime beforeDate)
        {
            lock (_lockThis)
            {
                string[] allEdDates = _records.GetEdDates();
                List<string> foundEdDates = new List<String>();
                foreach (string edDate in allEdDates)
                {
                    // Keeps only dates strictly earlier than beforeDate, in stored order, and
                    // skips null or empty entries; Convert.ToDateTime parses with the current
                    // culture and throws FormatException on text it cannot read.
                    if(!String.IsNullOrEmpty(edDate) && DateTime.Compare(beforeDate, Convert.ToDateTime(edDate)) > 0)
                         foundEdDates.Add(edDate);
                }
                return foundEdDates;
            }
        }

        public bool DoesExist(string recordId)
        {
            lock (_lockThis)
            {
                return _records.DoesExist(recordId);
            }
        }

        public String[] Find(FilterAttributes attributes)
        {
            lock (_lockThis)
            {
                return _records.FilterRecords(attributes);
            }
        }

        public void SelectAttributes(string recordId, out StorageAttributes recordAttributes)
        {
            lock (_lockThis)
            {
                recordAttributes = selectAttributes(recordId);
            }
        }

        /// <summary>
        /// Takes no lock itself: callers such as SelectAttributes already hold _lockThis when they
        /// call it.
        /// </summary>
        protected StorageAttributes selectAttributes(string key)
        {
            return new StorageAttributes(_records.FindRecordAttributes(key));
        }

        /// <summary>
        /// Does not check that the record exists, unlike the SelectData overloads; the return value
        /// is whatever the data reader reports for the record's file.
        /// </summary>
        public bool Select(string recordId, out Byte[] data, out StorageAttributes recordAttributes)
        {
            lock (_lockThis)
            {
                var tempAttributes = _records.FindRecordAttributes(recordId);
                var fileName = GetDataFileName(recordId);
                var exists = _dataReader.Read(fileName, out data);
                recordAttributes = new StorageAttributes(tempAttributes);
                return exists;
            }
        }

        public bool SelectData(string recordId, out Byte[] data)
        {
            lock (_lockThis)
            {
                if (!_records.DoesExist(recordId))
                {
                    throw new StorageException(StorageException.ErrorCode.e_recordNotFound);
                }

                string fileName = GetDataFileName(recordId);
                return _dataReader.Read(fileName, out data);
            }
        }

        /// <summary>
        /// The stream is returned after the lock is released, so reads from it are not serialized
        /// with other calls on this storage.
        /// </summary>
        public Stream SelectData(string recordId)
        {
            lock (_lockThis)
            {
                if (!_records.DoesExist(recordId))
                {
                    throw new StorageException(StorageException.ErrorCode.e_recordNotFound);
                }

                string fileName = GetDataFileName(recordId);
                return _dataReader.Open(fileName);
            }
        }

        public void SelectFile(string recordId, string destinationFileName)
        {
            lock (_lockThis)
            {
                if (!_records.DoesExist(recordId))
                {
                    throw new StorageException(StorageException.ErrorCode.e_recordNotFound);
                }

                string sourceFileName = GetDataFileName(recordId);
                _dataReader.Copy(sourceFileName, destinationFileName);
            }
        }
    }

}
