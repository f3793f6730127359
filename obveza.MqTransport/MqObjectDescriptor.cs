/*
 * Builds the MQOD block that MQOPEN takes by reference, as a byte-packed structure whose text
 * fields are fixed-size byte arrays. MqText.Field fills those arrays with blanks up to their
 * SizeConst, so the marshalled layout keeps its size. A default-constructed value leaves every
 * array null, so makeDefault is the way to get a usable descriptor.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace obveza.MqTransport
{
    /// <summary>
    /// Описатель объекта MQ - MQOD (версия 1), передаётся в MQOPEN по ссылке.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct MqObjectDescriptor          // MQOD
    {
        public const int MQOD_VERSION_1 = 1;
        public const int MQOT_Q = 1;                // Очередь
        public const int MQOT_Q_MGR = 5;            // Менеджер очередей

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        private byte[] StrucId;                     // "OD  "
        public Int32 Version;
        public Int32 ObjectType;                    // Тип объекта
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 48)]
        private byte[] ObjectNameField;             // Имя объекта
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 48)]
        private byte[] ObjectQMgrName;              // Менеджер очередей объекта
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 48)]
        private byte[] DynamicQName;                // Шаблон имени динамической очереди
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        private byte[] AlternateUserId;             // Альтернативный пользователь

        /// <summary>
        /// The setter rewrites all 48 bytes: "Q1" becomes "Q1" and 46 blanks, and a longer name is
        /// cut at 48. The getter trims only trailing '\0', so the same field reads back as "Q1"
        /// followed by 46 blanks.
        /// </summary>
        public string ObjectName
        {
            get { return MqText.Text(ObjectNameField); }
            set { ObjectNameField = MqText.Field(value, 48); }
        }

        /// <summary>
        /// Each array gets exactly the length its SizeConst declares, and DynamicQName starts as
        /// the template "AMQ.*" padded to 48 bytes.
        /// </summary>
        public static MqObjectDescriptor makeDefault()
        {
            return new MqObjectDescriptor
            {
                StrucId = Encoding.ASCII.GetBytes("OD  "),
                Version = MQOD_VERSION_1,
                ObjectType = MQOT_Q,
                ObjectNameField = MqText.Field("", 48),
                ObjectQMgrName = MqText.Field("", 48),
                DynamicQName = MqText.Field("AMQ.*", 48),
                AlternateUserId = MqText.Field("", 12)
            };
        }
    }
}
