/*
 * Mirrors the message descriptor that MQGET and MQPUT read and fill, with the version-2 group and
 * segment fields at the end. Binary identifiers (MsgId, CorrelId, AccountingToken, GroupId) are
 * plain zero-filled byte arrays, while character fields are built with MqText.Field; the Format,
 * ReplyToQ and ReplyToQMgr properties convert three of them to and from strings. makeDefault gives
 * a datagram with queue-defined priority and persistence and no expiry.
 */
using System;
using System.Runtime.InteropServices;

namespace obveza.MqTransport
{
    /// <summary>
    /// Описатель сообщения - MQMD (версия 2), передаётся в MQGET и MQPUT по ссылке.
    /// Поля MQCHAR хранятся массивами байт фиксированной длины, дополненными пробелами.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct MqMessageDescriptor         // MQMD
    {
        public const int MQMD_VERSION_1 = 1;
        public const int MQMD_VERSION_2 = 2;
        /// <summary>
        /// Goes into MsgFlags, one of the version-2 fields.
        /// </summary>
        public const int MQMF_SEGMENTATION_ALLOWED = 1;  // Сообщение может быть разбито на сегменты

        /// <summary>
        /// Used only by makeDefault: -1 and 2 leave priority and persistence to the queue's
        /// definition, -1 expiry means the message never expires, and 0x222 is the native encoding.
        /// </summary>
        private const int MQMT_DATAGRAM = 8;
        private const int MQEI_UNLIMITED = -1;
        private const int MQENC_NATIVE = 0x222;
        private const int MQPRI_PRIORITY_AS_Q_DEF = -1;
        private const int MQPER_PERSISTENCE_AS_Q_DEF = 2;
        private const int MQOL_UNDEFINED = -1;

        /// <summary>
        /// Order and lengths must match MQMD exactly, since Pack = 1 places each field right after
        /// the one before it.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        private byte[] StrucId;                     // "MD  "
        public Int32 Version;
        public Int32 Report;                        // Запрашиваемые отчёты (MQRO_*)
        public Int32 MsgType;
        public Int32 Expiry;
        public Int32 Feedback;
        public Int32 Encoding;
        public Int32 CodedCharSetId;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        private byte[] FormatField;                 // Формат данных
        public Int32 Priority;
        public Int32 Persistence;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]
        public byte[] MsgId;                        // Идентификатор сообщения; нули - назначит менеджер очередей
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]
        public byte[] CorrelId;
        public Int32 BackoutCount;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 48)]
        private byte[] ReplyToQField;               // Очередь для ответов
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 48)]
        private byte[] ReplyToQMgrField;            // Менеджер очереди для ответов
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        private byte[] UserIdentifier;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        private byte[] AccountingToken;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        private byte[] ApplIdentityData;
        public Int32 PutApplType;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 28)]
        private byte[] PutApplName;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        private byte[] PutDate;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        private byte[] PutTime;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        private byte[] ApplOriginData;
        // Версия 2
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]
        private byte[] GroupId;
        public Int32 MsgSeqNumber;
        public Int32 Offset;
        public Int32 MsgFlags;                      // Флаги сегментации (MQMF_*)
        public Int32 OriginalLength;

        /// <summary>
        /// The setter builds a new 8-byte array, the same length as FormatField's SizeConst; the
        /// two numbers must be changed together.
        /// </summary>
        public string Format
        {
            get { return MqText.Text(FormatField); }
            set { FormatField = MqText.Field(value, 8); }
        }

        /// <summary>
        /// Same pattern with 48 bytes, the length of a queue name field; ReplyToQMgr below uses it
        /// too.
        /// </summary>
        public string ReplyToQ
        {
            get { return MqText.Text(ReplyToQField); }
            set { ReplyToQField = MqText.Field(value, 48); }
        }

        public string ReplyToQMgr
        {
            get { return MqText.Text(ReplyToQMgrField); }
            set { ReplyToQMgrField = MqText.Field(value, 48); }
        }

        /// <summary>
        /// Version is set to 1 although the layout carries the version-2 tail, so the descriptor
        /// claims only the fields before GroupId until a caller raises Version; Report, Feedback,
        /// CodedCharSetId, Offset and MsgFlags stay 0.
        /// </summary>
        public static MqMessageDescriptor makeDefault()
        {
            return new MqMessageDescriptor
            {
                StrucId = System.Text.Encoding.ASCII.GetBytes("MD  "),
                Version = MQMD_VERSION_1,
                MsgType = MQMT_DATAGRAM,
                Expiry = MQEI_UNLIMITED,
                Encoding = MQENC_NATIVE,
                FormatField = MqText.Field("", 8),
                Priority = MQPRI_PRIORITY_AS_Q_DEF,
                Persistence = MQPER_PERSISTENCE_AS_Q_DEF,
                MsgId = new byte[24],
                CorrelId = new byte[24],
                ReplyToQField = MqText.Field("", 48),
                ReplyToQMgrField = MqText.Field("", 48),
                UserIdentifier = MqText.Field("", 12),
                AccountingToken = new byte[32],
                ApplIdentityData = MqText.Field("", 32),
                PutApplName = MqText.Field("", 28),
                PutDate = MqText.Field("", 8),
                PutTime = MqText.Field("", 8),
                ApplOriginData = MqText.Field("", 4),
                GroupId = new byte[24],
                MsgSeqNumber = 1,
                OriginalLength = MQOL_UNDEFINED
            };
        }
    }
}
