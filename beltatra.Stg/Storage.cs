/*
 * Declares contracts for a record storage. IStorage stores data from a stream, byte array or file
 * together with a StorageAttributes set and returns a string, and every later read or update takes
 * a string record id. The GUI and gate interfaces extend that base. IStoragesFactory builds an
 * IUniversalStorage that can be passed back to it for shadowing or for a gate adapter.
 */
namespace beltatra.Stg {
    using System.Collections.Generic;
    using syvelio.Ufebs;
    using System;
    using obveza.Tools;

    public interface IStorage {

        StorageAttributes CreateAttributes();
        string Insert(System.IO.Stream data, StorageAttributes attributes);
        string Insert(byte[] data, StorageAttributes attributes);
        string Insert(string sourceFilename, StorageAttributes attributes);

        bool Select(string recordId, out byte[] data, out StorageAttributes recordAttributes);
        void SelectAttributes(string recordId, out StorageAttributes recordAttributes);
        /// <summary>
        /// The two SelectData overloads differ in how they return data: this one through an out
        /// array with a success flag, the next one as a Stream.
        /// </summary>
        bool SelectData(string recordId, out byte[] data);
        System.IO.Stream SelectData(string recordId);
        void SelectFile(string recordId, string destinationFileName);
        void UpdateAttributes(string recordId, StorageAttributes attributes);
    }

    /// <summary>
    /// The aliases after Unknown reuse the values of earlier members, so parsing either spelling
    /// yields the same value, and ToString on such a value may print either name.
    /// </summary>
    public enum StorageAttribute { RecId, Timestamp, EDNo, EDDate, EDAuthor, EDType, State, FileName, UserName, MessageId, AppMessageId, RefMessageId, SendTime, ReceiveTime, AcceptTime, Reason, KA, Control, InitialEd, InitialEdEdNo, InitialEdEdDate, InitialEdEdAuthor, EDRefId, Source, LogFileName, PartInfo, NSI, Response, EDRecipient, WorkplaceNumber, Nick, Full, Role, LastAccess, LastChange, Hash, Unknown,
        // Other spellings in 001, 004, 014 and 015; the date-times are the "dd.MM.yyyy HH:mm:ss" times
        TimeStamp = Timestamp, EdDate = EDDate, DocType = EDType, MessageID = MessageId, AuthorUniqueID = EDAuthor,
        CreateDateTime = AcceptTime, SendDateTime = SendTime, ReceiveDateTime = ReceiveTime }

    public interface IStorageForGui : IStorage {

        string Name { get; }
        int Count { get; }
        IEnumerable<string> ColumnNames { get; }
        bool IsInited { get; }
        string NickName { get; }

        event EventHandler<NotifyEventArgs> OnChanged;
        event Action OnInserted;

        void Init();
        void Done();
        bool DoesExist(string recordId);
        /// <summary>
        /// With the default null argument the call passes no filter at all.
        /// </summary>
        string[] Find(FilterAttributes attributes = null);
        string[] GetEdDates();
        List<string> GetEdDates(DateTime date);
        void Update(string recordId, byte[] data, StorageAttributes attributes);
        void Delete(string recordId);
        void Clear();
        void BeginUpdate();
        void EndUpdate();
    }

    public interface IStorageAdapterForGates : IStorage {

        bool UpdateState(string recordId, DocState state);
        string GetDataFilename(string recordId);
    }

    public interface ISendStorageAdapterForGates : IStorageAdapterForGates {

        /// <summary>
        /// Both selects return a list, so one message id can match several records.
        /// </summary>
        List<StorageAttributes> SelectByMessageId(string messageId);
        List<StorageAttributes> SelectByAppMessageId(string appMessageId);
        string[] FindTransmitted();
        string[] FindSendErrors();
    }

    public interface IStoragesFactory {

        IUniversalStorage CreateStorage(StorageDescription sd);
        /// <summary>
        /// Takes and returns the same interface, so a shadowed storage can stand wherever the plain
        /// one does.
        /// </summary>
        IUniversalStorage CreateShadowedStorage(IUniversalStorage storage);
        IStorageAdapterForGates CreateStorageForGates(IUniversalStorage storage);
    }
}
