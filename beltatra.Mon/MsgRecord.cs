/*
 * Represents one stored message as a row in a details list view. The constructor stores the
 * message kind, storage and record id, then calls Update to copy storage attributes into the row's
 * columns, colour and images. The MsgType and DocType setters work out two image indexes, which
 * Update places in the state-image and image slots (swapped for replies). AddReply keeps a
 * parent's replies sorted by timestamp.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using obveza.Ufebs.Enums;
using obveza.Ufebs;
using beltatra.Stg;

namespace beltatra.Mon
{
    class MsgRecord : ListViewItem
    {
        private MsgTypes msgType;
        internal MsgTypes MsgType 
        { 
            get { return msgType; }
            // Arrow image index: 4 for Outgoing, 5 for Incoming, 6 for any other kind, including
            // Reply.
            set { msgType = value; nArrwImageIndex = 6; if (msgType == MsgTypes.Outgoing) nArrwImageIndex = 4; else if (msgType == MsgTypes.Incoming) nArrwImageIndex = 5; }
        }

        private DocTypes _docType;
        /// <summary>
        /// Type image index: 1, 2 or 3 for Service, Msg7 and SwiftReceiveConfirm, and 0 for every
        /// other document type.
        /// </summary>
        internal DocTypes DocType { get { return _docType; } set { _docType = value; nTypeImageIndex = 0; switch (_docType) { case DocTypes.Service: nTypeImageIndex = 1; break; case DocTypes.Msg7: nTypeImageIndex = 2; break; case DocTypes.SwiftReceiveConfirm: nTypeImageIndex = 3; break; } } }

        internal DateTime dtTimeStamp;
        internal string strRecID;
        internal string strMessageID;
        internal string strAppMessageID;
        internal string strRefMessageID;
        internal MsgRecord Parent { get; set; }
        internal IStorageForGui Storage;

        internal ArrayList arrReply;

        private int nTypeImageIndex = -1;
        private int nArrwImageIndex = -1;

        internal MsgRecord(MsgTypes mtype, IStorageForGui stg, string rec_id, StorageAttributes attrs = null) : base(strSubItemsTemplate)
        {
            MsgType = mtype;
            Storage = stg;
            strRecID = rec_id;

            Update(attrs);
        }

        internal void Update(StorageAttributes attrs = null)
        {
            // With no attributes passed, they are read from storage by record id, which needs
            // Storage to also implement IStorage.
            if (attrs == null)
                (Storage as IStorage).SelectAttributes(strRecID, out attrs);

            DocType = attrs.DocType;
            dtTimeStamp = attrs.TimeStamp;
            strMessageID = attrs.MessageId;
            strAppMessageID = attrs.AppMessageId;
            strRefMessageID = attrs.RefMessageId;

            SubItems[1].Text = dtTimeStamp.ToString("HH:mm:ss");
            SubItems[2].Text = attrs.FileName;
            SubItems[3].Text = "[" + BaseDocType.GetDocumentName(DocType) + "] " + BaseDocType.GetDocumentDescription(DocType);
            SubItems[4].Text = attrs.EDNo;
            SubItems[5].Text = attrs.EDDate;
            SubItems[6].Text = attrs.EDAuthor;

            string reason = attrs.Reason;
            // A non-empty reason replaces the state description in column 7 and turns the three
            // service-like document types red instead of gray.
            bool b = reason != "" && reason != null;
            SubItems[7].Text = b ? reason : syvelio.Ufebs.DocInquirer.GetDocStateDescription(attrs.State);

            // Replies put the arrow in the state-image slot and the type in the image slot, the
            // reverse of source messages, and get one indent level, which MsgView's owner drawing
            // turns into a shift of one image width.
            if (msgType == MsgTypes.Reply)  // Reply
            {
                StateImageIndex = nArrwImageIndex;
                ImageIndex = nTypeImageIndex;
                IndentCount = 1;
            }
            else  // sorce messages
            {
                StateImageIndex = nTypeImageIndex;
                ImageIndex = nArrwImageIndex;
            }

            switch (DocType)
            {
                case DocTypes.Service:
                case DocTypes.Msg7:
                case DocTypes.SwiftReceiveConfirm: ForeColor = b ? Color.Red : Color.Gray; break;
                default: ForeColor = SystemColors.ControlText; break;
            }
        }

        /// <summary>
        /// Inserts rec before the first reply that is strictly newer and returns the row it should
        /// follow. Example: with replies at 10:00 and 10:05, a reply at 10:03 lands at index 1 and
        /// the 10:00 reply is returned. An equal timestamp goes after existing ones, and an empty
        /// list returns this record.
        /// </summary>
        internal MsgRecord AddReply(MsgRecord rec)
        {
            rec.Parent = this;
            if (arrReply == null) arrReply = new ArrayList();
            MsgRecord after = this;

            int i = 0;
            for (; i < arrReply.Count; i++)
            {
                MsgRecord cur = (MsgRecord)arrReply[i];
                if (cur.dtTimeStamp > rec.dtTimeStamp)
                    break;

                after = cur;
            }

            arrReply.Insert(i, rec);

            return after;
        }

        /// <summary>
        /// Nine entries for the base constructor, so SubItems indexes up to 8 exist before Update
        /// writes them.
        /// </summary>
        static string[] strSubItemsTemplate = new string[9];
    }
}
