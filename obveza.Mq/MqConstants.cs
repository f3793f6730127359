using System;

namespace obveza.Mq
{
    /// <summary>
    /// Collection of MQ constants.
    /// </summary>
    public static class MqConstants
    {
        // Results
        public const int MQCC_OK = 0;
        /// <summary>
        /// Completion codes; only MQCC_OK makes MqResult report success.
        /// </summary>
        public const int MQCC_WARNING = 1;
        public const int MQCC_FAILED = 2;
        /// <summary>
        /// MQCC_UNKNOWN is negative, so it can never collide with a code from the server.
        /// </summary>
        public const int MQCC_UNKNOWN = -1;

        // Reports
        public const int MQRO_NONE = 0;
        /// <summary>
        /// Report options are bit flags and may be combined with bitwise OR.
        /// </summary>
        public const int MQRO_COA = 0x00000100;
        public const int MQRO_COD = 0x00000800;
        public const int MQRO_EXCEPTION = 0x01000000;

        // Reason codes
        public const int MQRC_NONE = 0;
        /// <summary>
        /// Reason codes are kept in the result; any value other than MQRC_NONE marks the operation
        /// as failed.
        /// </summary>
        public const int MQRC_ALREADY_CONNECTED = 2002;
        public const int MQRC_NO_MSG_AVAILABLE = 2033;
        public const int MQRC_NOT_AUTHORIZED = 2035;
        public const int MQRC_Q_MGR_NAME_ERROR = 2058;
        public const int MQRC_UNKNOWN_OBJECT_NAME = 2085;
        public const int MQRC_TRUNCATED_MSG_FAILED = 2080;
        public const int MQRC_UNKNOWN_CHANNEL_NAME = 2540;
        public const int MQRC_HOST_NOT_AVAILABLE = 2538;
        public const int MQRC_CHANNEL_CONFIG_ERROR = 2539;

        /// <summary>
        /// Null handle value used for pointer arguments.
        /// </summary>
        public static readonly IntPtr NULL = IntPtr.Zero;
    }

    /// <summary>
    /// Report options under the name the client MQ transport uses; they go to the int ReportType.
    /// </summary>
    public static class MQ_REPORTING
    {
        public const int REPORT_EXCEPTION = MqConstants.MQRO_EXCEPTION;
    }
}
