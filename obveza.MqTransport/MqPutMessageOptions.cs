using System;
using System.Runtime.InteropServices;
using System.Text;

using obveza.Mq;

namespace obveza.MqTransport
{
    /// <summary>
    /// Структура управления параметрами размещения сообщения в очереди - MQPMO
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct MqPutMessageOptions       // MQPMO
    {
        private const int MQPMO_VERSION_1 = 1;      // Версия MQPMO_VERSION_1

        public const int MQPMO_NONE = 0;            // Без опций, значение по умолчанию
        public const int MQPMO_NO_SYNCPOINT = 4;    // Без синхронной обработки

        private const int MQPMRF_NONE = 0x00000000;

        private const long MQHM_NONE = 0;

        private const int MQACTP_NEW = 0;

        /// <summary>
        /// Field order, sizes and Pack = 1 mirror the native MQPMO layout passed to MQPUT by ref.
        /// Reordering or resizing any field shifts every later field.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        private Byte[] StrucId;                                 /* Identifier for command options structure */
        public Int32 Version;                                   /* Version number for command options structure */
        public Int32 Options;                                   /* Options that control the action of MQPUT */
        public Int32 Timeout;                                   /* Reserved */
        public Int32 Context;                                   /* Reserved */
        public Int32 KnownDestCount;                            /* Reserved */
        public Int32 UnknownDestCount;                          /* Reserved */
        public Int32 InvalidDestCount;                          /* Reserved */

        /// <summary>
        /// ByValTStr with SizeConst 48 marshals as a fixed 48-character field, whatever the string
        /// length.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 48)]
        private String ResolvedQName;                           /* Reserved */
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 48)]
        private String ResolvedQMgrName;                        /* Reserved */

        public Int32 RecsPresent;                               /* Number of put message records or response records present */

        public Int32 PutMsgRecFields;

        public Int32 PutMsgRecOffset;

        public Int32 ResponseRecOffset;

        /// <summary>
        /// IntPtr fields change size with process bitness, so the struct size differs between 32-
        /// and 64-bit builds.
        /// </summary>
        public IntPtr PutMsgRecPtr;
        public IntPtr ResponseRecPtr;
        public Int64 OriginalMsgHandle;                     /* Original message handle */
        public Int64 NewMsgHandle;                          /* New message handle */
        public Int32 Action;                                /* Action requested by the put */

        public Int32 PubLevel;                              /* Subscriber level */

        /// <summary>
        /// Builds options with no put flags, and callers set Options afterwards. StrucId must be
        /// four ASCII bytes, "PMO " with the trailing space, to fill the 4-byte field.
        /// </summary>
        public static MqPutMessageOptions makeDefault()
        {
            var result = new MqPutMessageOptions
            {
                StrucId = Encoding.ASCII.GetBytes("PMO "),
                Version = MQPMO_VERSION_1,
                Options = MQPMO_NONE,
                Timeout = -1,
                ResolvedQName = "",
                ResolvedQMgrName = "",
                PutMsgRecFields = MQPMRF_NONE,
                PutMsgRecPtr = IntPtr.Zero,
                ResponseRecPtr = IntPtr.Zero,
                OriginalMsgHandle = MQHM_NONE,
                NewMsgHandle = MQHM_NONE,
                Action = MQACTP_NEW,
                PubLevel = 9 // В IBM MQ не предусмотрена эквивалентная константа, но PubLevel = 9 предписан в качестве значения по умолчанию в структуре MQPMO
            };

            return result;
        }
    }
}
