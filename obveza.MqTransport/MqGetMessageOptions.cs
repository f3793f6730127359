using System;
using System.Runtime.InteropServices;
using System.Text;

namespace obveza.MqTransport
{
    /// <summary>
    /// Параметры получения сообщения - MQGMO (версия 1: сообщение отбирается по MsgId и CorrelId из MQMD).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct MqGetMessageOptions         // MQGMO
    {
        public const int MQGMO_VERSION_1 = 1;
        public const int MQGMO_NO_WAIT = 0;
        public const int MQGMO_BROWSE_FIRST = 16;
        public const int MQGMO_BROWSE_NEXT = 32;
        public const int MQGMO_ACCEPT_TRUNCATED_MSG = 64;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        private byte[] StrucId;                     // "GMO "
        public Int32 Version;
        public Int32 Options;                       // Опции MQGET
        public Int32 WaitInterval;                  // Время ожидания, мс
        public Int32 Signal1;                       // Reserved
        public Int32 Signal2;                       // Reserved
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 48)]
        private byte[] ResolvedQName;               // Имя очереди, из которой получено сообщение

        public static MqGetMessageOptions makeDefault()
        {
            return new MqGetMessageOptions
            {
                StrucId = Encoding.ASCII.GetBytes("GMO "),
                Version = MQGMO_VERSION_1,
                Options = MQGMO_NO_WAIT,
                ResolvedQName = MqText.Field("", 48)
            };
        }
    }
}
