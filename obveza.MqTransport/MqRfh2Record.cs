using System;
using System.Text;

namespace obveza.MqTransport
{
    /// <summary>
    /// Работа с RFH2-структурой сообщений
    /// </summary>
    public static class MqRfh2Record
    {
        /// <summary>
        /// Smallest accepted RFH2 struct length. GetRfhRecordLength rejects anything below it.
        /// </summary>
        private const int MQRFH_STRUC_LENGTH_FIXED_2 = 36;
        private static readonly byte[] DEFAULT_STRUC_ID = Encoding.ASCII.GetBytes("RFH ");

        private const int INT32_LENGTH = 4;

        /// <summary>
        /// 4 + 4 + 4 = 12 bytes covers StrucId, Version and StrucLength, the least needed to read
        /// the length field.
        /// </summary>
        private static readonly int MINIMAL_RFH_LENGTH = DEFAULT_STRUC_ID.Length + INT32_LENGTH + INT32_LENGTH;

        /// <summary>
        /// Определяет, является ли буфер RFH-записью
        /// </summary>
        /// <param name="data">Буффер памяти</param>
        /// <returns></returns>
        public static bool IsRfhRecord(byte[] data)
        {
            // Shorter buffers are never treated as RFH, which keeps the later read at offset 8
            // inside the array. A null buffer throws NullReferenceException.
            if (data.Length < MINIMAL_RFH_LENGTH)
                return false;
            for (int i = 0; i < DEFAULT_STRUC_ID.Length; i++)
            {
                if (data[i] != DEFAULT_STRUC_ID[i])
                    return false;
            }
            return true;
        }
        /// <summary>
        /// На основании данных из буффера - возвращает её длину
        /// </summary>
        /// <param name="buffer">Буфер c RFH-записью</param>
        /// <returns>длина записи</returns>
        private static int GetRfhRecordLength(byte[] buffer)
        {
            /*Длина записи определяется полем strucLength по смещению 8 байт. */
            byte[] rfhLenBytes = new byte[INT32_LENGTH];
            // Offset 4 + 4 = 8 skips StrucId and Version.
            Array.Copy(buffer, DEFAULT_STRUC_ID.Length + INT32_LENGTH, rfhLenBytes, 0, INT32_LENGTH);
            // The bytes are reversed before BitConverter, so on a little-endian host the field is
            // read as big-endian: bytes 00 00 00 24 give 36.
            Array.Reverse(rfhLenBytes);
            int strucLength = BitConverter.ToInt32(rfhLenBytes, 0);
            if (strucLength < MQRFH_STRUC_LENGTH_FIXED_2)
                throw new RfhRecordParseException(
                    String.Format("Длина записи не может быть меньше, чем {0} байт", MQRFH_STRUC_LENGTH_FIXED_2));
            return strucLength;
        }
        /// <summary>
        /// Отрезать RFH-запись от буфера
        /// </summary>
        /// <param name="buffer">Буфер с RFH-записью</param>
        /// <returns>Данные из буфера без RFH</returns>
        public static byte[] GetRfhData(byte[] buffer)
        {
            // A 100-byte buffer with StrucLength 36 yields its last 64 bytes. StrucLength equal to
            // the buffer length yields an empty array.
            int rfhLength = GetRfhRecordLength(buffer);
            int dataLength = buffer.Length - rfhLength;
            if (dataLength < 0)
                throw new RfhRecordParseException("Длина записи не может быть больше длины сообщения");
            var result = new byte[dataLength];
            Array.Copy(buffer, rfhLength, result, 0, dataLength);
            return result;
        }
    }
}
