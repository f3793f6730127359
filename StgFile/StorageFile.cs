/*
 * Keeps a set of records on disk: each record is a set of attributes in an in-memory table plus a
 * data file named from its id. Writers take _lockThis, call CheckInit, change the table and the
 * data file, and queue an event. A background thread started by Init saves the table when it
 * reports a lasting change and passes the queued events to FireEvents, so subscribers are reached
 * from that thread, not from the caller's. Done stops the thread and saves any pending changes.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using syvelio.Ufebs;
using obveza.Tools;
using obveza.Logs;
using obveza.Tools.UserTools;
using beltatra.Stg.File.DataFile;

namespace beltatra.Stg.File
{
    public class StorageFile : AFileStorage, IUniversalStorage
    {
        /// <summary>
        /// Read once for the type and stamped into every inserted record as UserName.
        /// </summary>
        private static readonly string _userName = UserTools.CurrentUserName;
        /// <summary>
        /// Template that each new record's attributes start from, and that CreateAttributes is
        /// built from.
        /// </summary>
        private readonly StorageAttributes _defaultAttributes;
        protected readonly StorageEvents _events = new StorageEvents();

        private readonly DataWriter _dataWriter;

        private Thread thrStorage;
        /// <summary>
        /// Volatile so the storage thread sees the flag set by Done without taking a lock.
        /// </summary>
        private volatile bool bTerminate;
        /// <summary>
        /// Last record id handed out. It is restored from the loaded table so that new ids continue
        /// after the stored ones.
        /// </summary>
        private int nSequence;

        public event EventHandler<NotifyEventArgs> OnChanged
        {
            add { _events.OnChanged += value; }
            remove { _events.OnChanged -= value; }
        }
        public event Action OnInserted
        {
            add { _events.OnInserted += value; }
            remove { _events.OnInserted -= value; }
        }

        public bool IsInited { get; protected set; }

        public virtual int Count
        {
            // Reading Count may itself run Init if the storage is not yet initialized.
            get { CheckInit(); return _records.Count; }
        }

        public StorageFile(StorageDescription storageDescriptor) : base(storageDescriptor)
        {
            _defaultAttributes = new StorageAttributes(storageDescriptor);
            // Error messages from the data writer are labelled with this storage's Name.
            _dataWriter = new DataWriter( Name );
        }

        protected StorageFile( string nickName ) : this( new StorageDescription( nickName ) )
        {
        }

        /// <summary>
        /// Инициализация хранилища.
        /// </summary>
        public virtual void Init()
        {
            try
            {
                // The directory is created first so that the table and the data files have a place
                // to be written.
                if (!System.IO.Directory.Exists(this.Directory))
                    System.IO.Directory.CreateDirectory(this.Directory);

                if (System.IO.File.Exists(GetTableFileName()))
                {
                    lock (_lockThis)
                    {
                        // Load returns the value that becomes the id sequence. With no table file
                        // the sequence stays at 0, so the first id issued is "1".
                        nSequence = _records.Load(GetTableFileName());
                    }
                }
            }
            catch (System.Exception ex)
            {
                ObvezaLog.PrintArgs(LogMsgTypes.Error, ApplicationState.Name, Properties.Resources.StorageFileInitError,
                    NickName, ex.Message);
                // The error is rethrown, so IsInited stays false, no thread is started, and the
                // next CheckInit tries again.
                throw;
            }

            // Set only after a successful load; if loading failed, the error is passed on and
            // CheckInit tries Init again on the next call.
            IsInited = true;

            // The init event is queued here and fired later by the thread started below.
            _events.AddInitEvent();

            thrStorage = new Thread( procStorage );
            thrStorage.Name = "Stg: " + Name;
            thrStorage.Start();

            ObvezaLog.PrintArgs(LogMsgTypes.Debug, thrStorage.Name, Properties.Resources.StorageFileInitDone, Name);
            // Count does not re-enter Init here, because IsInited is already true.
            ObvezaLog.PrintArgs(LogMsgTypes.Info, thrStorage.Name, Properties.Resources.StorageFileInitDoneInfo, Name, Count);
        }

        void procStorage()
        {
            while( !bTerminate )
            {
                procStorageIteration();

                // Waits about one second between iterations in 100 ms steps, so a stop flag set by
                // Done is noticed within about 100 ms plus the time of the running iteration.
                for( int i = 0; i < 10; ++i )
                {
                    if( bTerminate )
                        break;
                    Task.Delay(100).Wait();
                }
            }

            ObvezaLog.PrintArgs(LogMsgTypes.Debug, ApplicationState.Name, Properties.Resources.StorageFileprocStorageStopping, NickName);
        }

        void procStorageIteration()
        {
            try
            {
                // Save runs only when IsModifiedForTicks returns true for the given tick count;
                // otherwise the table is left for a later pass.
                if( _records.IsModifiedForTicks(20000000) )
                    Save();
            }
            catch( System.Exception ex )
            {
                // Saving and event firing sit in separate try blocks, so a failed save still lets
                // the queued events fire in the same pass.
                string errorDesr = ex.Message;
                if (ex.InnerException != null)
                {
                    errorDesr += ex.InnerException.Message;
                }
                ObvezaLog.PrintArgs(LogMsgTypes.Error, ApplicationState.Name, Properties.Resources.StorageFileprocStorageError, NickName, errorDesr);
            }

            try
            {
                _events.FireEvents();
            }
            catch (System.Exception ex)
            {
                string errorDescr = ex.Message + ex.StackTrace;
                if (ex.InnerException != null)
                {
                    errorDescr += ex.InnerException.Message + ex.InnerException.StackTrace;
                }
                ObvezaLog.PrintArgs(LogMsgTypes.Error, ApplicationState.Name, Properties.Resources.StorageFileprocStorageEventError, NickName, errorDescr);
            }
        }

        /// <summary>
        /// Завершение работы хранилища.
        /// </summary>
        public virtual void Done()
        {
            if (thrStorage != null && thrStorage.IsAlive)
            {
                bTerminate = true;
                // The thread runs at higher priority while Done waits up to 20000 ms for it to
                // exit; after that it is aborted.
                thrStorage.Priority = ThreadPriority.AboveNormal;
                if (!thrStorage.Join(20000))
                {
                    thrStorage.Abort();
                }
            }

            try
            {
                // Pending changes are saved here too, because the thread may have stopped before
                // its next timed save.
                if (_records.Modified)
                    Save();
            }
            catch (System.Exception ex)
            {
                ObvezaLog.PrintArgs(LogMsgTypes.Error, Name, Properties.Resources.StorageFiledone, ex.Message);
            }
        }

        private int GetNextRecId()
        {
            // Not thread-safe on its own; every caller holds _lockThis. If the sequence is 41, the
            // next id returned is 42.
            return ++nSequence;
        }

        /// <summary>
        /// Проверка того, что storage инициализирован. Если не инициализирован - будет вызван Init().
        /// </summary>
        protected void CheckInit()
        {
            if( !IsInited )
                Init();
        }

        private void Save()
        {
            lock( _lockThis )
            {
                // The table is never written before Init has loaded it, so an uninitialized
                // storage cannot overwrite its saved table with an empty one.
                if( IsInited )
                {
                    _records.Save( GetTableFileName() );
                }
            }
        }

        public string GetDataFilename( string recordId )
        {
            return GetDataFileName( recordId );
        }

        /// <summary>
        /// Вставка записи в storage.
        /// </summary>
        /// <param name="data">Дополнительные данные для хранения. Может быть null</param>
        /// <param name="attributes">Атрибуты для вносимой записи</param>
        /// <returns>Ключ вставленной записи</returns>
        public virtual string Insert(Stream data, StorageAttributes attributes)
        {
            lock (_lockThis)
            {
                // CheckInit runs inside the lock, and Init takes the same lock again, which
                // Monitor allows on the same thread.
                CheckInit();

                string recId = GetNextRecId().ToString();
                var defAttributes = GetStorageAttributes(attributes, recId);

                // The data file is written before the record is added, so a failed write leaves no
                // record, though the id has already been used up.
                WriteData(recId, data);
                _records.AddRecord(defAttributes);
                _events.AddInsertEvent(recId);

                return recId;
            }
        }

        public virtual string Insert(byte[] data, StorageAttributes attributes)
        {
            lock (_lockThis)
            {
                CheckInit();

                string recId = GetNextRecId().ToString();
                StorageAttributes defAttributes = GetStorageAttributes(attributes, recId);

                WriteData(recId, data);
                _records.AddRecord(defAttributes);
                _events.AddInsertEvent(recId);

                return recId;
            }
        }

        public virtual string Insert(string sourceFilename, StorageAttributes attributes)
        {
            // The source file is opened for shared reading and closed once the stream Insert has
            // copied it. A missing file throws before any id is taken.
            using( FileStream fs = new FileStream( sourceFilename, FileMode.Open, FileAccess.Read, FileShare.Read ) )
            {
                return Insert( fs, attributes );
            }
        }

        StorageAttributes GetStorageAttributes(StorageAttributes attributes, string recordId)
        {
            // Starts from the defaults, merges in the caller's attributes with |=, then overwrites
            // the id, user and time.
            var defAttributes = new StorageAttributes(this._defaultAttributes);
            defAttributes |= attributes;
            defAttributes.RecId = recordId;
            defAttributes.UserName = _userName;
            defAttributes.TimeStamp = DateTime.Now;
            // The same timestamp is written back into the caller's object, so the caller can see
            // the time stored with the record.
            attributes.TimeStamp = defAttributes.TimeStamp;
            return defAttributes;
        }

        /// <summary>
        /// Обновление атрибутов и дополнительных данных записи.
        /// </summary>
        /// <param name="recordId">Ключ записи</param>
        /// <param name="data">Дополнительные данные, если null - будут обновлены только атрибуты</param>
        /// <param name="attributes">Атрибуты</param>
        public virtual void Update( string recordId, byte[] data, StorageAttributes attributes )
        {
            lock( _lockThis )
            {
                CheckInit();

                // Attributes are changed first. If WriteData then throws, the new attributes stay
                // in the table and no update event is queued.
                _records.UpdateRecord( recordId, attributes );
                if( data != null )
                    WriteData( recordId, data );
                
                _events.AddUpdateEvent( recordId );
            }
        }

        /// <summary>
        /// Обновление атрибутов записи.
        /// </summary>
        /// <param name="recordId">Ключ записи</param>
        /// <param name="attributes">Атрибуты</param>
        public virtual void UpdateAttributes(string recordId, StorageAttributes attributes)
        {
            lock (_lockThis)
            {
                CheckInit();

                _records.UpdateRecord(recordId, attributes);

                _events.AddUpdateEvent(recordId);
            }
        }

        /// <summary>
        /// Обновление статуса записи.
        /// </summary>
        /// <param name="recordId">Ключ записи</param>
        /// <param name="state">Статус</param>
        public virtual bool UpdateState(string recordId, DocState state)
        {
            lock (_lockThis)
            {
                CheckInit();

                // An event is queued only when the change is accepted; otherwise false is returned
                // and no event is queued.
                if (_records.UpdateState(recordId, state, false))
                {
                    _events.AddUpdateEvent(recordId);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Удаление записи.
        /// </summary>
        /// <param name="recordId">Ключ записи</param>
        public void Delete( string recordId )
        {
            lock( _lockThis )
            {
                CheckInit();
                StorageAttributes attributes = _records.FindRecordAttributes( recordId );
                
                try
                {
                    // A failure to delete the data file is only logged; the record is still
                    // removed and the delete event is queued.
                    System.IO.File.Delete( GetDataFileName( recordId ) );
                }
                catch ( System.Exception ex )
                {
                    ObvezaLog.PrintArgs(LogMsgTypes.Error, obveza.Tools.ApplicationState.Name, Properties.Resources.StorageFiledeleteError, NickName, recordId, ex.Message );
                }

                _records.DeleteRecord( attributes );

                _events.AddDeleteEvent( recordId );
            }
        }

        /// <summary>
        /// Полная очистка хранилища, с удалением всех содержащихся в нём записей.
        /// </summary>
        public void Clear()
        {
            lock( _lockThis )
            {
                CheckInit();
                // An error deleting one record's data file is logged as a warning and does not
                // stop the loop over the other records.
                _records.ForEachRecord( ( StorageAttributes attr ) =>
                                        {
                                            try
                                            {
                                                string recordId = attr.RecId;
                                                System.IO.File.Delete( GetDataFileName( recordId ) );
                                            }
                                            catch( System.Exception ex )
                                            {
                                                ObvezaLog.PrintArgs(LogMsgTypes.Warning, Name, Properties.Resources.StorageFileclearInfo, ex.Message );
                                            }
                                        } );

                if( System.IO.Directory.Exists( Directory ) )
                {
                    string actionName = Properties.Resources.StorageFileclearActionName + " " + Name;
                    // Files whose names start with NickName are gathered after the data files are
                    // gone. Cleanup runs only when more than one is found, so a single leftover
                    // file is left in place.
                    string[] remainedFiles = System.IO.Directory.GetFiles( Directory, NickName + "*" );
                    if( remainedFiles.Length > 1 )
                    {
                        string msg = String.Format(Properties.Resources.StorageFileclearIncorrectFilesFound,Directory, remainedFiles.Length);
                        ObvezaLog.Print(LogMsgTypes.Warning, actionName, msg);
                        
                        int cnt = 0;
                        foreach( string file in remainedFiles )
                        {
                            string filename = Path.Combine( Directory, file );
                            try
                            {
                                System.IO.File.Delete( filename );
                                ++cnt;
                            }
                            catch(System.Exception ex)
                            {
                                ObvezaLog.PrintFileName( LogMsgTypes.Error, actionName, filename, Properties.Resources.StorageFileclearCantDeleteFile, filename, ex.Message );
                            }
                        }
                        // cnt counts only files that were actually deleted, so it can be lower
                        // than remainedFiles.Length.
                        ObvezaLog.PrintArgs(LogMsgTypes.Warning, actionName, Properties.Resources.StorageFileclearIncorrectFilesRemoved, Directory, cnt );
                    }
                }

                // The in-memory table is emptied and saved at once instead of waiting for the
                // timed save.
                _records.Clear();

                Save();

                _events.AddClearEvent();
            }
        }


        protected void WriteData(string recordId, Stream dataStream)
        {
            _dataWriter.Write(GetDataFileName(recordId), dataStream);
        }

        protected void WriteData(string recordId, byte[] data)
        {
            _dataWriter.Write(GetDataFileName(recordId), data);
        }

        protected List<StorageAttributes> FindByIndex(StorageAttributes storageAttributes, int index)
        {
            List<StorageAttributes> res = new List<StorageAttributes>();
            
            lock (_lockThis)
            {
                CheckInit();

                // Each key from the index is resolved to its attributes while the lock is held, so
                // the list reflects a single table state.
                foreach (string key in _records.FindByIndex(index, storageAttributes))
                {
                    res.Add(selectAttributes(key));
                }

                return res;
            }
        }

        /// <summary>
        /// Вызов данного метода при обновлении БД откладывает создание событий на время до вызова EndUpdate.
        /// Можно вызывать данный метод при групповом добавлении/измении записей для существенного повышения скорости.
        /// </summary>
        public void BeginUpdate()
        {
            _events.BeginUpdate();
        }

        /// <summary>
        /// После вызова данного метода создаются события, которые могли возникнуть после вызова метода BeginUpdate.
        /// </summary>
        public void EndUpdate()
        {
            _events.EndUpdate();
        }

        public StorageAttributes CreateAttributes()
        {
            CheckInit();
            return new StorageAttributes(_defaultAttributes);
        }

        protected void CreateIndex(params StorageAttribute[] attributes)
        {
            StorageIndex idx = new StorageIndex(attributes);
            // idx.Create runs against this storage only when it is already initialized; before
            // Init the index is only registered with the records.
            if(IsInited)
            {
                idx.Create(this);
            }
            _records.AddIndex(idx);
        }

        internal virtual IUniversalStorage CreateShadowedStorage()
        {
            // The base implementation wraps this storage in a plain ShadowedFileStorage;
            // StoragesFactory reaches it through CreateShadowedStorage.
            return new ShadowedFileStorage(this);
        }
    }
}
