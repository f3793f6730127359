using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;

using obveza.Mq;

namespace obveza.MqTransport
{
    /// <summary>
    /// Структура заголовка параметров безопасности IBM МQ - MQCSP
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct MqSecurityParameters        // MQCSP
    {
        public const int MQCSP_VERSION_1 = 1;

        public const int MQCSP_AUTH_NONE = 0; // специальное значение - не используется
        public const int MQCSP_AUTH_USER_ID_AND_PWD = 1; // использовать пароль для доступа к ресурсу

        private static readonly IntPtr NULL = IntPtr.Zero;

        /// <summary>
        /// Pack = 1 sequential layout mirrors native MQCSP, so field order and sizes must not
        /// change.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        private byte[] StrucId;                           // Идентификатор структуры параметров безопасности
        public Int32 Version;                             // Версия структуры параметров безопасности
        public Int32 AuthenticationType;                  // Тип идентификации - задаёт необходимый тип аутентификации
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        private byte[] Reserved1;                         // Reserved - используется устаревший формат вызова API и содержит двоичные нулевые значения

        /// <summary>
        /// IntPtr fields make the struct size depend on process bitness.
        /// </summary>
        public IntPtr CSPUserIdPtr;                // Указатель на идентификатор пользователя
        private Int32 CSPUserIdOffset;                    // Смещение идентификатора пользователя от структуры параметров безопасности - не используется и равно нулю
        private Int32 CSPUserIdLength;                    // Длина идентификатора пользователя

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        private byte[] Reserved2; /* Reserved, должен быть нулевым */
        public IntPtr CSPPasswordPtr;       // Указатель на пароль пользователя
        private Int32 CSPPasswordOffset;     // Смещение пароля пользователя от структуры параметров безопасности - не используется и равно нулю
        private Int32 CSPPasswordLength;     // Длина пароля пользователя

        /// <summary>
        /// Starts with no authentication and null pointers. SetAppAuthData switches it to user id
        /// and password.
        /// </summary>
        public static MqSecurityParameters CreateDefault()
        {
            // Reserved arrays are created at their declared sizes, so the reserved bytes go out as
            // zeros.
            var result = new MqSecurityParameters
            {
                StrucId = Encoding.ASCII.GetBytes("CSP "),
                Version = MQCSP_VERSION_1,
                AuthenticationType = MQCSP_AUTH_NONE,
                Reserved1 = new byte[4],
                CSPUserIdPtr = NULL,
                CSPUserIdOffset = 0,
                CSPUserIdLength = 0,
                Reserved2 = new byte[8],
                CSPPasswordPtr = NULL,
                CSPPasswordOffset = 0,
                CSPPasswordLength = 0
            };

            return result;
        }

        /// <summary>
        /// Login and password are copied as ANSI into unmanaged memory that stays allocated after
        /// the call. Only Marshal.ZeroFreeGlobalAllocAnsi on these pointers releases it. Lengths
        /// are SecureString.Length, counted in characters. Because this is a struct, calling it on
        /// a copy leaves the original unchanged.
        /// </summary>
        public void SetAppAuthData(SecureString login, SecureString password)
        {
            AuthenticationType = MQCSP_AUTH_USER_ID_AND_PWD;
            CSPUserIdPtr = Marshal.SecureStringToGlobalAllocAnsi(login);
            CSPUserIdLength = login.Length;
            CSPPasswordPtr = Marshal.SecureStringToGlobalAllocAnsi(password);
            CSPPasswordLength = password.Length;
        }
    }
}
