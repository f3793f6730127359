/*
 * Lays out, byte for byte, the two structures MQCONNX reads: the connect options and the client
 * channel definition that connect() points them to. Both use sequential layout with Pack = 1, so
 * field order and every array's SizeConst fix the offsets the native library sees; reordering a
 * field or changing an array length shifts every field after it. The make methods create each
 * array at its full length.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

using obveza.Mq;

namespace obveza.MqTransport
{
    /// <summary>
    /// Параметры подключения MQCONNX - MQCNO (версия 5: канал клиента и параметры безопасности).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct MqConnectionOptions         // MQCNO
    {
        public const int MQCNO_VERSION_5 = 5;
        public const int MQCNO_STANDARD_BINDING = 0;        // Подключение к менеджеру на этой машине
        /// <summary>
        /// connect() assigns one of these two values to Options rather than combining them.
        /// </summary>
        public const int MQCNO_CLIENT_BINDING = 0x00000800; // Подключение как клиент

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        private byte[] StrucId;                     // "CNO "
        public Int32 Version;
        public Int32 Options;
        /// <summary>
        /// The offset fields stay 0; connect() fills the pointer fields instead.
        /// </summary>
        public Int32 ClientConnOffset;
        public IntPtr ClientConnPtr;                // Описание канала клиента (MQCD)
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        private byte[] ConnTag;
        public IntPtr SSLConfigPtr;
        public Int32 SSLConfigOffset;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]
        private byte[] ConnectionId;
        public Int32 SecurityParmsOffset;
        public IntPtr SecurityParmsPtr;             // Параметры безопасности (MQCSP)

        /// <summary>
        /// StrucId is the four ASCII bytes "CNO ", trailing space included; the pointer fields
        /// start at MqConstants.NULL and connect() sets them only for a client channel or for
        /// credentials.
        /// </summary>
        public static MqConnectionOptions makeDefault()
        {
            return new MqConnectionOptions
            {
                StrucId = Encoding.ASCII.GetBytes("CNO "),
                Version = MQCNO_VERSION_5,
                Options = MQCNO_STANDARD_BINDING,
                ClientConnPtr = MqConstants.NULL,
                ConnTag = new byte[128],
                SSLConfigPtr = MqConstants.NULL,
                ConnectionId = new byte[24],
                SecurityParmsPtr = MqConstants.NULL
            };
        }
    }

    /// <summary>
    /// Описание канала клиента - MQCD (версия 2, до имени подключения включительно).
    /// Поля, которые клиент не задаёт, собраны в резервные блоки той же длины.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct MqChannelDefinition         // MQCD
    {
        private const int MQCD_VERSION_2 = 2;
        private const int MQCHT_CLNTCONN = 6;
        private const int MQXPT_TCP = 2;

        /// <summary>
        /// Each reserved block has the combined byte length of the MQCD fields named in its comment
        /// and is sent as zeros, so the library reads zero for all of those fields.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        private byte[] ChannelName;
        public Int32 Version;
        public Int32 ChannelType;
        public Int32 TransportType;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 808)]
        private byte[] Reserved1;                   // Desc .. ReceiveExit
        public Int32 SeqNumberWrap;
        public Int32 MaxMsgLength;
        public Int32 PutAuthority;
        public Int32 DataConversion;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 164)]
        private byte[] Reserved2;                   // SecurityUserData .. MCAUserIdentifier
        public Int32 MCAType;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 264)]
        private byte[] ConnectionName;              // "Хост(Порт)"
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 24)]
        private byte[] Reserved3;                   // RemoteUserIdentifier, RemotePassword

        /// <summary>
        /// Fills only what a client channel over TCP needs; MaxMsgLength 4194304 is 4 × 1024 × 1024
        /// bytes, and the two names are passed with lengths 20 and 264, the sizes of their arrays.
        /// </summary>
        public static MqChannelDefinition makeClient(string channel_name, string connection_name)
        {
            return new MqChannelDefinition
            {
                ChannelName = MqText.Field(channel_name, 20),
                Version = MQCD_VERSION_2,
                ChannelType = MQCHT_CLNTCONN,
                TransportType = MQXPT_TCP,
                Reserved1 = new byte[808],
                SeqNumberWrap = 999999999,
                MaxMsgLength = 4194304,
                PutAuthority = 1,
                Reserved2 = new byte[164],
                MCAType = 1,
                ConnectionName = MqText.Field(connection_name, 264),
                Reserved3 = new byte[24]
            };
        }
    }
}
