/*
 * Keeps a WinForms ListView of message records in step with the message storages. Records with no
 * parent go into a set sorted by time. Outgoing records are also indexed by application message id
 * and by message id, so that records from the Ticket and Receive storages can find the outgoing
 * message they refer to and be attached to it as replies. The three-argument AddRecord only
 * updates these structures and leaves the rows to RefillList, which rebuilds the list; the
 * two-argument AddRecord also inserts the row at once. One lock object guards the list and all
 * indexes. DocRecord loads a document's attributes from a storage or from a response string and
 * shows them in sub-item columns with type and arrow images.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using beltatra.Stg;
using syvelio.Ufebs;

namespace beltatra.Mon
{
    /// <summary>
    /// Класс - менеджер коллекции записей сообщений в списке объектов ListView 
    /// </summary>
    class MsgRecordCollectionManager
    {

        /// <summary>
        /// Orders records for the time index: first by timestamp, then by the storage nickname,
        /// then by record id. SortedSet treats a comparison of 0 as a duplicate and drops the new
        /// item, so the two tie-breakers keep distinct records with equal times in the set.
        /// </summary>
        class MsgRecordDateTimeComparer : IComparer<MsgRecord>
        {

            public int Compare(MsgRecord x, MsgRecord y)
            {
                int order = DateTime.Compare(x.dtTimeStamp, y.dtTimeStamp);
                if (order == 0)
                    order = string.CompareOrdinal(x.Storage.NickName, y.Storage.NickName);
                // Example: two records both stamped 10:00:00 from storages nicknamed "A" and "B"
                // compare by nickname, so the "A" record sorts first; only the same nickname and
                // the same record id give 0.
                return order != 0 ? order : string.CompareOrdinal(x.strRecID, y.strRecID);
            }
        }

        /// <summary>
        /// The list whose rows this manager adds, removes and recolours; every access to it here
        /// runs under listViewLock.
        /// </summary>
        readonly ListView listView;
        /// <summary>
        /// Последняя добавленная запись, которая подсвечивается 
        /// </summary>
        MsgRecord recLast;
        /// <summary>
        /// Определяет есть ли выделенная запись 
        /// </summary>
        bool bSelected;
        /// <summary>
        /// Документ выделяется жирным
        /// </summary>
        MsgRecord recBold;

        /// <summary>
        /// Holds only records that have no parent; replies live in their parent's reply list.
        /// RefillList walks this set in comparer order.
        /// </summary>
        readonly SortedSet<MsgRecord> _messagesTimeIndex = new SortedSet<MsgRecord>(new MsgRecordDateTimeComparer());
        /// <summary>
        /// Guards the ListView and the three indexes. Monitor locks are re-entrant, so public
        /// methods can call FindRecord, FindParentMsg and FindTimeStampPlace while they already
        /// hold the lock.
        /// </summary>
        readonly object listViewLock = new object();
        /// <summary>
        /// Outgoing records keyed by their non-empty application message id, looked up when a reply
        /// carries only an AppMessageId.
        /// </summary>
        readonly Dictionary<string, MsgRecord> _outgoingMessagesAppMsgIdIndex = new Dictionary<string, MsgRecord>();
        /// <summary>
        /// Outgoing records keyed by their non-empty message id, looked up through a reply's
        /// RefMessageId.
        /// </summary>
        readonly Dictionary<string, MsgRecord> _outgoingMessagesMsgIdIndex = new Dictionary<string, MsgRecord>();
        /// <summary>
        /// Конструктор 
        /// </summary>
        /// <param name="lv"></param>
        internal MsgRecordCollectionManager(ListView lv)
        {
            listView = lv;
        }

        /// <summary>
        /// Определяет есть ли выделенная запись 
        /// </summary>
        internal bool ItemSelected
        {
            get { return bSelected; }
        }

        /// <summary>
        /// Поиск родительской записи, которая является уведомлением 
        /// по признаку уведомления родительской записи 
        /// </summary>
        /// <param name="attrs"></param>
        /// <returns></returns>
        MsgRecord FindParentRecord(StorageAttributes attrs)
        {
            // RefMessageId takes precedence. When it is non-empty, AppMessageId is not tried, even
            // if the lookup by message id finds nothing. Null comes back when both ids are empty.
            string strAppMessageId = attrs.AppMessageId;
            string strMessageId = attrs.RefMessageId;
            if (!string.IsNullOrEmpty(strMessageId))
            {
                return FindParentMsg(strMessageId);
            }
            else if (!string.IsNullOrEmpty(strAppMessageId))
            {
                return FindParentApp(strAppMessageId);
            }
            return null;
        }

        MsgRecord FindParentMsg(string strMessageID)
        {
            lock (listViewLock)
            {
                // A null or empty id returns null without touching the dictionary, whose
                // TryGetValue would throw on a null key.
                if (!string.IsNullOrEmpty(strMessageID) && _outgoingMessagesMsgIdIndex.TryGetValue(strMessageID,out var rec))
                {
                    return rec;
                }
            }

            return null;
        }

        MsgRecord FindParentApp(string strAppMessageID)
        {
            lock (listViewLock)
            {
                if (!string.IsNullOrEmpty(strAppMessageID) && _outgoingMessagesAppMsgIdIndex.TryGetValue(strAppMessageID,out var rec))
                {
                    return rec;
                }
            }

            return null;
        }

        /// <summary>
        /// Определяет индекс для вставки новой записи в список 
        /// </summary>
        /// <param name="ts">
        /// Время создания документа
        /// </param>
        /// <returns>
        /// Индекс
        /// </returns>
        int FindTimeStampPlace(DateTime ts)
        {
            // Gives the index at which a record without a parent is inserted. Appending is the
            // fast path: if the last row is not later than ts, the row goes at the end, and an
            // empty list gives 0.
            lock (listViewLock)
            {
                if (listView.Items.Count > 0)
                {
                    if (((MsgRecord) listView.Items[listView.Items.Count - 1]).dtTimeStamp <= ts)
                    {
                        return listView.Items.Count;
                    }
                }

                // Otherwise only outgoing rows act as boundaries; incoming rows and replies are
                // stepped over. Example: rows outgoing 10:00, incoming 10:05, outgoing 10:10 with
                // ts 10:07: the last row is later, the scan skips index 1 and stops at index 2,
                // before the 10:10 row.
                int nIndex = 0;
                foreach (MsgRecord rec in listView.Items)
                {
                    if (rec.MsgType == MsgTypes.Outgoing && rec.dtTimeStamp > ts)
                    {
                        return nIndex;
                    }
                    nIndex++;
                }

                return nIndex;
            }
        }

        /// <summary>
        /// Поиск записи по ключу 
        /// </summary>
        /// <param name="stg">
        /// Хранилище 
        /// </param>
        /// <param name="strRecID">
        /// Ключ 
        /// </param>
        /// <returns>
        /// Запись, которая является объектом класса ListViewItem 
        /// </returns>
        MsgRecord FindRecord(IStorageForGui stg, string strRecID)
        {
            // Linear scan over the list rows, so its cost grows with the list length. The storage
            // is matched by reference and the key by string value. A null or empty key returns
            // null without scanning.
            lock (listViewLock)
            {
                if (strRecID != null && strRecID != "")
                {
                    foreach (MsgRecord rec in listView.Items)
                    {
                        if (rec.Storage == stg && rec.strRecID == strRecID)
                            return rec;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Заполнение списка по записям в структуре 
        /// </summary>
        internal void RefillList()
        {
            lock (listViewLock)
            {
                // This local tracks the last row written, so that the row at the bottom of the
                // rebuilt list gets the highlight. The field of the same name changes only through
                // HighlightLastRecord.
                MsgRecord recLast = null;
                listView.Items.Clear();
                foreach (MsgRecord rec in _messagesTimeIndex)
                {
                    listView.Items.Add(rec);
                    recLast = rec;
                    // Each top-level record is followed directly by its replies, so every reply
                    // shows under its parent.
                    if (rec.arrReply != null)
                    {
                        foreach (MsgRecord recRep in rec.arrReply)
                        {
                            listView.Items.Add(recRep);
                            recLast = recRep;
                        }
                    }
                }

                if (recLast != null)
                {
                    HighlightLastRecord(recLast);
                }
            }
        }

        /// <summary>
        /// Добавление новой записи в структуру 
        /// </summary>
        /// <param name="storage">
        /// Хранилище 
        /// </param>
        /// <param name="key">
        /// Ключ 
        /// </param>
        /// <param name="bDubl">
        /// Определяет необходимо проверять наличие такого документа в списке 
        /// </param>
        internal void AddRecord(IStorageForGui storage, string key, bool bDubl)
        {
            // Fills the structures without touching the ListView rows; the list shows these
            // records only after RefillList runs.
            lock (listViewLock)
            {
                MsgRecord recParent = null;
                // The duplicate check runs only when bDubl is set. It searches the ListView rows,
                // not the time index, so it does not see records that were added but have not yet
                // been written to the list.
                if (bDubl && FindRecord(storage, key) != null)
                {
                    return;
                }

                MsgRecord rec;
                // Only Ticket and Receive records can be replies. Their attributes are read first
                // because the parent lookup needs their reference ids; without a matching outgoing
                // parent they become incoming records.
                if (storage == BeltatraStg.Storages.Ticket || storage == BeltatraStg.Storages.Receive)
                {
                    StorageAttributes attrs;
                    storage.SelectAttributes(key, out attrs);
                    if ((recParent = FindParentRecord(attrs)) != null)
                    {
                        rec = new MsgRecord(MsgTypes.Reply, storage, key, attrs);
                    }
                    else
                    {
                        rec = new MsgRecord(MsgTypes.Incoming, storage, key, attrs);
                    }
                }
                else
                {
                    // Every other storage yields an outgoing record. Dictionary.Add throws if the
                    // id is already present, so each id can belong to just one outgoing record at
                    // a time.
                    rec = new MsgRecord(MsgTypes.Outgoing, storage, key, null);
                    if (!string.IsNullOrEmpty(rec.strAppMessageID))
                    {
                        _outgoingMessagesAppMsgIdIndex.Add(rec.strAppMessageID,rec);
                    }
                    if (!string.IsNullOrEmpty(rec.strMessageID))
                    {
                        _outgoingMessagesMsgIdIndex.Add(rec.strMessageID,rec);
                    }
                }

                // A record with a parent stays out of the time index; it is reachable only through
                // the parent's reply list.
                if (recParent == null)
                {
                    _messagesTimeIndex.Add(rec);
                }
                else
                {
                    recParent.AddReply(rec);
                }
            }
        }

        /// <summary>
        /// Добавление новой записи в структуру 
        /// </summary>
        /// <param name="storage">
        /// Хранилище 
        /// </param>
        /// <param name="key">
        /// Ключ 
        /// </param>
        internal void AddRecord(IStorageForGui storage, string key)
        {
            // Builds the record the same way as the three-argument overload, but always checks for
            // duplicates, inserts the row at once and moves the highlight to it.
            lock (listViewLock)
            {
                MsgRecord recParent = null;
                if (FindRecord(storage, key) != null)
                {
                    return;
                }
                MsgRecord rec;
                int place;
                if (storage == BeltatraStg.Storages.Ticket || storage == BeltatraStg.Storages.Receive)
                {
                    StorageAttributes attrs; 
                    storage.SelectAttributes(key, out attrs);
                    if ((recParent = FindParentRecord(attrs)) != null)
                    {
                        rec = new MsgRecord(MsgTypes.Reply, storage, key, attrs);
                    }
                    else
                    {
                        rec = new MsgRecord(MsgTypes.Incoming, storage, key, attrs);
                    }
                }
                else
                {
                    rec = new MsgRecord(MsgTypes.Outgoing, storage, key, null);
                    if (!string.IsNullOrEmpty(rec.strAppMessageID))
                    {
                        _outgoingMessagesAppMsgIdIndex.Add(rec.strAppMessageID,rec);
                    }
                    if (!string.IsNullOrEmpty(rec.strMessageID))
                    {
                        _outgoingMessagesMsgIdIndex.Add(rec.strMessageID,rec);
                    }
                }

                if (recParent == null)
                {
                    // A record without a parent is positioned by its timestamp among the outgoing
                    // records, and enters the time index that RefillList builds from.
                    place = FindTimeStampPlace(rec.dtTimeStamp);
                    _messagesTimeIndex.Add(rec);
                }
                else
                {
                    // The new row goes right after the item that AddReply returns. If that item is
                    // not in the list, IndexOf gives -1 and the row is inserted at index 0.
                    place = listView.Items.IndexOf(recParent.AddReply(rec)) + 1;
                }

                listView.Items.Insert(place, rec);
                HighlightLastRecord(rec);
            }
        }

        /// <summary>
        /// Удаление записи из структуры 
        /// </summary>
        /// <param name="stg">
        /// Хранилище 
        /// </param>
        /// <param name="key">
        /// Ключ 
        /// </param>
        internal void DelRecord(IStorageForGui stg, string key)
        {
            // The row is removed from the list and from whichever structure holds it. Keys that
            // match nothing in the list are ignored.
            lock (listViewLock)
            {
                MsgRecord rec;
                if ((rec = FindRecord(stg, key)) != null)
                {
                    listView.Items.Remove(rec);
                    // Only outgoing records are held in the id indexes. A record without a parent
                    // leaves the time index, and a reply its parent's reply list.
                    if (rec.MsgType == MsgTypes.Outgoing)
                    {
                        if (!string.IsNullOrEmpty(rec.strAppMessageID))
                        {
                            _outgoingMessagesAppMsgIdIndex.Remove(rec.strAppMessageID);
                        }
                        if (!string.IsNullOrEmpty(rec.strMessageID))
                        {
                            _outgoingMessagesMsgIdIndex.Remove(rec.strMessageID);
                        }
                    }

                    // Both removals run for every record. SortedSet.Remove finds the record
                    // through the comparer, and the reply list is touched only when the record has
                    // a parent.
                    _messagesTimeIndex.Remove(rec);
                    rec.Parent?.arrReply.Remove(rec);
                }
            }
        }

        /// <summary>
        /// Обновление записи в структуре 
        /// </summary>
        /// <param name="stg">
        /// Хранилище 
        /// </param>
        /// <param name="key">
        /// Ключ 
        /// </param>
        internal void UpdRecord(IStorageForGui stg, string key)
        {
            lock (listViewLock)
            {
                MsgRecord rec;
                if ((rec = FindRecord(stg, key)) != null)
                {
                    // Refreshes the existing record in place and keeps its position in the list.
                    // Keys that are not listed are ignored.
                    rec.Update(null);
                }
            }
        }


        /// <summary>
        /// Обработка события "Смена выделяемой записи" 
        /// </summary>
        internal void OnChangeSelected()
        {
            // Colours the parent of the selected reply and keeps bSelected current for
            // ItemSelected.
            lock (listViewLock)
            {
                MsgRecord recSelected = GetSelectedRecord();
                if (recBold != null)
                {
                    // The parent colour is reset when nothing is selected, when a top-level record
                    // is selected, or when a reply of another parent is selected. Example:
                    // selecting a second reply of the coloured parent leaves the colour as it is.
                    if (recSelected == null || recSelected.Parent == null || recSelected.Parent != recBold)
                    {
                        recBold.BackColor = listView.BackColor;
                        recBold = null;
                    }
                }

                if (recSelected != null && recSelected.Parent != null)
                {
                    recBold = recSelected.Parent;
                    recBold.BackColor = System.Drawing.Color.LightSteelBlue;
                }
                // bSelected is set only here, so ItemSelected reflects the selection as of the
                // last call to this handler.
                bSelected = recSelected != null;
            }
        }

        /// <summary>
        /// Получение выделенной записи в списке 
        /// </summary>
        /// <returns>
        /// Выделенная запись 
        /// </returns>
        internal MsgRecord GetSelectedRecord()
        {
            lock (listViewLock)
            {
                // With several rows selected, only the first selected item is returned.
                if (listView.SelectedItems != null && listView.SelectedItems.Count > 0)
                {
                    return (MsgRecord) listView.SelectedItems[0];
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Подсвечивает запись 
        /// </summary>
        /// <param name="rec">
        /// Запись 
        /// </param>
        void HighlightLastRecord(MsgRecord rec)
        {
            // Takes no lock of its own; its callers hold listViewLock. rec must not be null. The
            // previous highlighted row goes back to the list's background colour before the new
            // one is coloured and scrolled into view.
            if (recLast != null)
            {
                recLast.BackColor = listView.BackColor;
            }
            recLast = rec;
            recLast.BackColor = System.Drawing.Color.NavajoWhite;
            recLast.EnsureVisible();
        }

        /// <summary>
        /// Empties the three indexes and the list rows together, so a later AddRecord cannot hit a
        /// duplicate id left over from before the clear.
        /// </summary>
        internal void Clear()
        {
            lock (listViewLock)
            {
                _outgoingMessagesAppMsgIdIndex.Clear();
                _outgoingMessagesMsgIdIndex.Clear();
                _messagesTimeIndex.Clear();
                listView.Items.Clear();
            }
        }

    }

    /// <summary>
    /// Перечисление типов записи ДО 
    /// </summary>
    enum MsgTypes
    {
        /// <summary>
        /// Outgoing records fill the id indexes and act as reply parents. Incoming and Reply are
        /// chosen by whether a parent was found.
        /// </summary>
        Outgoing,                // Исходящий 
        Incoming,                // Входящий 
        Reply,                   // Ответ 
    }

    /// <summary>
    /// Класс записи ДО 
    /// </summary>
    class DocRecord : System.Windows.Forms.ListViewItem
    {
        /// <summary>
        /// Nine empty strings handed to the ListViewItem constructor so that every item has
        /// sub-items 0 to 8; Update writes columns 1 to 7.
        /// </summary>
        readonly static string[] _subItemsTemplate = new string[9];
        /// <summary>
        /// Image index for the document type. Update puts it into ImageIndex or StateImageIndex,
        /// depending on the message type.
        /// </summary>
        readonly int _typeImageIndex = 1;
        /// <summary>
        /// Тип записи 
        /// </summary>
        internal MsgTypes msgType;
        /// <summary>
        /// Тип ДО
        /// </summary>
        internal obveza.Ufebs.Enums.DocTypes docType;
        /// <summary>
        /// Состояние 
        /// </summary>
        internal DocState docState;
        /// <summary>
        /// Время вставки записи в архив 
        /// </summary>
        internal DateTime dtTimeStamp;
        /// <summary>
        /// Ключ записи 
        /// </summary>
        internal string strRecID;
        /// <summary>
        /// Имя файла 
        /// </summary>
        internal string strFileName;
        /// <summary>
        /// Атрибуты документа 
        /// </summary>
        internal StorageAttributes _attrs;
        /// <summary>
        /// Строка ответа 
        /// </summary>
        internal string strResp;
        /// <summary>
        /// Хранилище 
        /// </summary>
        internal IStorageForGui _storage;

        /// <summary>
        /// Конструктор 
        /// </summary>
        /// <param name="mtype">
        /// Тип сообщения 
        /// </param>
        /// <param name="stg">
        /// Хранилище 
        /// </param>
        /// <param name="rec_id">
        /// Ключ записи 
        /// </param>
        internal DocRecord(MsgTypes mtype, IStorageForGui stg, string rec_id)
            : base(_subItemsTemplate)
        {
            msgType = mtype;
            _storage = stg;
            strRecID = rec_id;
            // Loads the attributes from the storage under this key and fills the columns; the
            // storage and the key must already be set.
            Update();
        }
        /// <summary>
        ///  Конструктор 
        /// </summary>
        /// <param name="mtype">
        /// Тип сообщения 
        /// </param>
        /// <param name="strResp">
        /// Строка ответа 
        /// </param>
        internal DocRecord(MsgTypes mtype, ResponseStr strResp)
            : base(_subItemsTemplate)
        {
            msgType = mtype;
            // An AckStg response maps to the Accept storage and every other response to the Ticket
            // storage; the key is the response key.
            _storage = strResp.stgName == obveza.Ufebs.Enums.RespStgName.AckStg
                           ? BeltatraStg.Storages.Accept
                           : BeltatraStg.Storages.Ticket;
            strRecID = strResp.key;
            Update(strResp);
        }

        /// <summary>
        /// Обновление записи 
        /// </summary>
        /// <param name="strResp">
        /// Строка ответа 
        /// </param>
        void Update(ResponseStr strResp)
        {
            // Builds attributes from the response fields instead of reading a storage. This local,
            // not the _attrs field, is filled and passed on.
            StorageAttributes _attrs = new StorageAttributes();
            _attrs.DocType = strResp.edType;
            // insTime must match day.month.year hours:minutes:seconds on a 24-hour clock, or
            // ParseExact throws FormatException. A null provider means the current culture.
            _attrs.TimeStamp = DateTime.ParseExact(strResp.insTime, "dd.MM.yyyy HH:mm:ss", null);
            _attrs.EDNo = strResp.edNo;
            _attrs.EDDate = strResp.edDate;
            _attrs.EDAuthor = strResp.edAuthor;
            _attrs.FileName = strResp.fileName;
            // Only the state values "04" and "31" are mapped to Returned. Any other value leaves
            // State as a new StorageAttributes holds it.
            if (strResp.state == "04" || strResp.state == "31")
            {
                _attrs.State = DocState.Returned;
            }
            Update(_attrs);
        }

        /// <summary>
        /// Обновление записи 
        /// </summary>
        void Update()
        {
            // Unlike the response overload, this one stores the attributes read from the storage
            // in the _attrs field.
            _storage.SelectAttributes(strRecID, out _attrs);
            Update(_attrs);
        }

        /// <summary>
        /// Обновление атрибутов в записи 
        /// </summary>
        void Update(StorageAttributes attrs)
        {
            // Copies the fields first, because getArrowImageIndex reads msgType, docType and
            // docState when it picks the image.
            docType = attrs.DocType;
            dtTimeStamp = attrs.TimeStamp;
            docState = attrs.State;
            strResp = attrs.Response;
            strFileName = attrs.FileName;
            // Only the time of day goes into the time column; the date part of the timestamp is
            // not shown.
            SubItems[1].Text = dtTimeStamp.ToString("HH:mm:ss");
            SubItems[2].Text = strFileName;
            SubItems[3].Text = "[" + obveza.Ufebs.BaseDocType.GetDocumentName(docType) + "] " +
                               obveza.Ufebs.BaseDocType.GetDocumentDescription(docType);
            SubItems[4].Text = attrs.EDNo;
            SubItems[5].Text = attrs.EDDate;
            SubItems[6].Text = attrs.EDAuthor;
            // Replies leave the state column empty; other records show the description of the
            // state.
            SubItems[7].Text = msgType == MsgTypes.Reply ? "" : DocInquirer.GetDocStateDescription(attrs.State);
            int nArrowImageIndx = getArrowImageIndex();
            // For replies the arrow goes into the state image slot and the type image into the
            // main slot; for other records the two are swapped.
            if (msgType == MsgTypes.Reply)
            {
                StateImageIndex = nArrowImageIndx;
                ImageIndex = _typeImageIndex;
            }
            else
            {
                StateImageIndex = _typeImageIndex;
                ImageIndex = nArrowImageIndx;
            }
        }

        /// <summary>
        /// Определяет индекс изображениия стрелки
        /// </summary>
        /// <returns>
        /// Индекс изображения 
        /// </returns>
        int getArrowImageIndex()
        {
            int nArrowImageIndx;
            // The checks run in order, and the first match wins. For replies the doc type comes
            // before the state, so an FN32Rep reply gets 11 even when it is Returned; other
            // returned replies get 12 and the rest 9.
            if (msgType == MsgTypes.Reply)
            {
                if (docType == obveza.Ufebs.Enums.DocTypes.FN32Rep)
                {
                    nArrowImageIndx = 11;
                }
                else if (docState == DocState.Returned)
                {
                    nArrowImageIndx = 12;
                }
                else
                {
                    nArrowImageIndx = 9;
                }
            }
            else if (msgType == MsgTypes.Incoming)
            {
                nArrowImageIndx = 8;
            }
            else if (docState < DocState.Proceed)
            {
                // Outgoing states that come before Proceed in the enum's order get -1, which shows
                // no image in a ListView. After that, Certified or Sign gives 7, Executed 6,
                // Sended 5, Returned 13, and any other state 4.
                nArrowImageIndx = -1;
            }
            else if (docState == DocState.Certified || docState == DocState.Sign)
            {
                nArrowImageIndx = 7;
            }
            else if (docState == DocState.Executed)
            {
                nArrowImageIndx = 6;
            }
            else if (docState == DocState.Sended)
            {
                nArrowImageIndx = 5;
            }
            else if (docState == DocState.Returned)
            {
                nArrowImageIndx = 13;
            }
            else
            {
                nArrowImageIndx = 4;
            }

            return nArrowImageIndx;
        }
    }
}
