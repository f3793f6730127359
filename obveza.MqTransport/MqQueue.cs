/*
 * Wraps one queue opened through the native IBM MQ client library. The constructor calls MQOPEN
 * and keeps the returned handle, and each message method checks the Opened flag before calling
 * MQGET or MQPUT with that handle and the connection handle. Reading works in two steps:
 * getMessages browses from the first message onward and returns headers holding each message's ID,
 * format and full length, and getMessage or deleteMessage later select a message by that ID.
 * Message bodies that start with an RFH header have it cut off before they are returned. Dispose
 * releases the handle through MQCLOSE.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using obveza.Mq;

namespace obveza.MqTransport
{
    /// <summary>
    /// Описывает очередь сообщений
    /// </summary>
    internal class MqQueue : IDisposable
    {
        /// <summary>
        /// Browsing stops once the summed message lengths reach 104857600 bytes (100 MiB). The
        /// check runs before each read, so the last message can push the total past it: two 60 MiB
        /// messages give 120 MiB.
        /// </summary>
        private const long MAX_BROWSE_DATA_SIZE = 104857600; // Максимальный размер данных при просмотре сообщений
        private const int MAX_BROWSE_DEFAULT_QUANTITY = 50; // Количество сообщений при просмотре по умолчанию
        /// <summary>
        /// Starting size of the read buffer. getMessages and getFirstMessage replace it with a
        /// larger array whenever the queue reports a longer message, and never shrink it.
        /// </summary>
        private const int INITIAL_BUFFER_SIZE = 1024 * 4; // Первичный размер буфера для чтения сообщения
        private const int MQCO_NONE = 0;
        /// <summary>
        /// Open option flags for the constructor or open. They are distinct bits and can be
        /// combined with |, for example MQOO_BROWSE | MQOO_INQUIRE = 40.
        /// </summary>
        public const int MQOO_INPUT_AS_Q_DEF = 1;
        public const int MQOO_INPUT_SHARED = 2;
        public const int MQOO_BROWSE = 8;
        public const int MQOO_OUTPUT = 16;
        public const int MQOO_INQUIRE = 32;

        // Полное название очереди, включая менеджер, например, MQ1.QM1.MqQueue 
        public string QueueName { get; protected set; }
        // Обработчик очереди
        public int QueueHandle { get; protected set; }
        // Обработчик подключения
        private readonly int ConnectionHandle;

        /// <summary>
        /// Native entry points of the MQ client. Each reports its outcome through completion and
        /// reason codes instead of exceptions, so every caller wraps them in MqResult or compares
        /// the codes itself.
        /// </summary>
        [DllImport("mqic.dll", EntryPoint = "MQOPEN", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void MQOPEN(int connection_handle, [MarshalAs(UnmanagedType.Struct)] ref MqObjectDescriptor object_descriptor, int options, out int object_handle, out int completion_code, out int reason_code);
        [DllImport("mqic.dll", EntryPoint = "MQCLOSE", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void MQCLOSE(int connection_handle, ref int object_handle, int options, out int completion_code, out int reason_code);
        [DllImport("mqic.dll", EntryPoint = "MQGET", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void MQGET(int connection_handle, int object_handle, [MarshalAs(UnmanagedType.Struct)] ref MqMessageDescriptor message_descriptor, [MarshalAs(UnmanagedType.Struct)] ref MqGetMessageOptions get_message_options, int buffer_length, byte[] buffer, out int data_length, out int completion_code, out int reason_code);
        [DllImport("mqic.dll", EntryPoint = "MQPUT", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void MQPUT(Int32 connection_handle, Int32 object_handle, [MarshalAs(UnmanagedType.Struct)] ref MqMessageDescriptor message_descriptor, [MarshalAs(UnmanagedType.Struct)] ref MqPutMessageOptions put_message_options, Int32 buffer_length, Byte[] buffer, out Int32 completion_code, out Int32 reason_code);

        /// <summary>
        /// Becomes true only after a successful MQOPEN. Every message method throws MqException
        /// while it is false.
        /// </summary>
        private bool Opened = false;

        // Конструктор
        public MqQueue(int connection_handle, string queue_name, int options)
        {
            QueueName = queue_name;
            ConnectionHandle = connection_handle;
            // -1 marks that no queue is open. If open throws below, Dispose or the finalizer then
            // skips MQCLOSE.
            QueueHandle = -1;
            open(options);
        }
        // Открыть очередь
        public void open(int options)
        {
            var queue_handle = -1;
            // Opened is cleared first, so a failed reopen leaves the queue marked closed.
            // QueueHandle keeps its previous value until MQOPEN succeeds.
            Opened = false;
            MqObjectDescriptor od = MqObjectDescriptor.makeDefault();
            // Only the object name is set, using the full QueueName. Everything else keeps the
            // values from makeDefault.
            od.ObjectName = QueueName;

            MQOPEN(ConnectionHandle, ref od, options, out queue_handle, out int completion_code, out int reason_code);
            var result = new MqResult(completion_code, reason_code);

            if (!result.Successful)
                throw new MqException("open: queue " + QueueName + " reason code is : " + result.ReasonCode, result);

            QueueHandle = queue_handle;
            Opened = true;
        }
        // Список доступных сообщений и их размеров
        public List<MqMessageHeader> getMessages(int max_messages_count = MAX_BROWSE_DEFAULT_QUANTITY)
        {
            if(!Opened)
                throw new MqException("The queue " + QueueName + " is not opened");

            // This one buffer is reused for every message in the loop and is only replaced when a
            // longer message needs more room.
            var data_buffer = new byte[INITIAL_BUFFER_SIZE];
            int buffer_length = INITIAL_BUFFER_SIZE;
            var messages_headers = new List<MqMessageHeader>();
            var gmo = MqGetMessageOptions.makeDefault();
            gmo.Options = MqGetMessageOptions.MQGMO_BROWSE_FIRST;
            long total_data_size = 0;
            for (int i = 0; i < max_messages_count && total_data_size < MAX_BROWSE_DATA_SIZE; i++)
            {
                // A fresh descriptor for each message, so values left by the previous read are not
                // passed back into MQGET.
                var md = MqMessageDescriptor.makeDefault();
                md.Version = MqMessageDescriptor.MQMD_VERSION_2;

                MQGET(ConnectionHandle, QueueHandle, ref md, ref gmo, buffer_length, data_buffer, out int data_length, out int completion_code, out int reason_code);

                // A warning with reason 2080 is handled as a buffer that is too small: data_length
                // then holds the full length, the buffer grows to it and MQGET runs again with
                // unchanged options. Example: a 10000-byte message against the 4096-byte buffer
                // sets buffer_length to 10000, and the second call succeeds.
                while (completion_code == (int)CompletionCodeType.MQCC_WARNING && 
                       reason_code == 2080)
                {
                    
                    if (data_length > buffer_length)
                    {
                        buffer_length = data_length;
                        data_buffer = new byte[buffer_length];
                    }

                    md = MqMessageDescriptor.makeDefault();
                    md.Version = MqMessageDescriptor.MQMD_VERSION_2;
                    MQGET(ConnectionHandle, QueueHandle, ref md, ref gmo, buffer_length, data_buffer, out data_length, out completion_code, out reason_code);
                }

                // If this happens on the first read, the queue is empty and an empty list is
                // returned instead of an exception.
                if (completion_code == (int)CompletionCodeType.MQCC_FAILED &&
                       reason_code == 2033)
                {
                    break; // Доступных сообщений больше нет
                }

                // Any other outcome that is not OK, warnings included, throws through checkResult,
                // and the headers gathered so far are lost.
                checkResult("getMessages", new MqResult(completion_code, reason_code));
                // data_length is the full message size. getMessage later uses it to size its
                // buffer exactly.
                var message_header = new MqMessageHeader(md.MsgId, md.Format, data_length);
                messages_headers.Add(message_header);
                // Options change after the first message, so only the first message is read with
                // MQGMO_BROWSE_FIRST and the others with MQGMO_BROWSE_NEXT.
                gmo.Options = MqGetMessageOptions.MQGMO_BROWSE_NEXT;
                total_data_size += data_length;
            }
            return messages_headers;
        }
        // Проверка результата получения или помещения сообщения в очередь
        private void checkResult(string methodName, MqResult result)
        {
            // Only an OK completion returns. Failures and warnings both throw, with text naming
            // the caller and the kind of result, e.g. "getMessage failed: the reason code is :
            // 2033".
            if (result.CompletionCode == (int)CompletionCodeType.MQCC_OK)
                return;

            string resultString = "unknown";

            if (result.CompletionCode == (int)CompletionCodeType.MQCC_FAILED)
                resultString = "failed";
            else if (result.CompletionCode == (int)CompletionCodeType.MQCC_WARNING)
                resultString = "warning";

            throw new
                MqException(
                    string.Format("{0} {1}: the reason code is : {2}", methodName, resultString, result.ReasonCode),
                    result);
        }
        // Получить первое сообщение в очереди
        public MqMessage getFirstMessage()
        {
            if (!Opened)
                throw new MqException("The queue " + QueueName + " is not opened");
            // Browses the first message without removing it and uses the same grow-and-retry on
            // reason 2080 as getMessages. Here the completion codes are written as the literals 1
            // and 2, where getMessages compares with CompletionCodeType.
            byte[] buffer = new byte[INITIAL_BUFFER_SIZE];
            int buflen = INITIAL_BUFFER_SIZE;
            MqGetMessageOptions gmo = MqGetMessageOptions.makeDefault();
            gmo.Options = MqGetMessageOptions.MQGMO_BROWSE_FIRST;
            
            var md = MqMessageDescriptor.makeDefault();
            md.Version = MqMessageDescriptor.MQMD_VERSION_2;
            MQGET(ConnectionHandle, QueueHandle, ref md, ref gmo, buflen, buffer, out int data_size, out int completion_code, out int reason_code);
            while (completion_code == 1 && reason_code == 2080)
            {
                if (data_size > buflen)
                {
                    buflen = data_size;
                    buffer = new byte[buflen];
                }

                MQGET(ConnectionHandle, QueueHandle, ref md, ref gmo, buflen, buffer, out data_size, out completion_code, out reason_code);
            }
            // Сообщения в очереди кончились
            if (completion_code == 2 && reason_code == 2033)
                return null;

            checkResult("getFirstMessage", new MqResult(completion_code, reason_code));
            // Trims the buffer to the bytes actually read: a 300-byte message in the 4096-byte
            // buffer becomes a 300-byte array. The RFH check below then measures against the real
            // message length rather than the buffer capacity, so a 300-byte message with a 36-byte
            // header yields 264 bytes.
            if (data_size >= 0 && data_size < buffer.Length)
                Array.Resize(ref buffer, data_size);
            if (MqRfh2Record.IsRfhRecord(buffer))
                buffer = MqRfh2Record.GetRfhData(buffer);
            var message = new MqMessage(md.MsgId, md.Format, buffer);
            return message;
        }
        // Получить сообщение по идентификатору
        public MqMessage getMessage(MqMessageHeader messageHeader)
        {
            if (!Opened)
                throw new MqException("The queue " + QueueName + " is not opened");
            // This is also a browse, so the message stays on the queue. Which message is read
            // depends on the MsgId put into md below.
            MqGetMessageOptions gmo = MqGetMessageOptions.makeDefault();
            gmo.Options = MqGetMessageOptions.MQGMO_BROWSE_FIRST;

            var md = MqMessageDescriptor.makeDefault();
            md.Version = MqMessageDescriptor.MQMD_VERSION_2; // Задать параметры сообщения не обязательно, но версия MQMD_VERSION_2 необходима для чтения заголовка
            md.MsgId = messageHeader.MessageId; // Особо важен идентификатор сообщения для его идентификации

            var buffer = new byte[messageHeader.DataLength]; // Заранее выделим созданный при получении заголовка буфер нужного размера
            int buflen = messageHeader.DataLength;
            // There is no retry on a buffer that is too small. A warning or failure throws through
            // checkResult, and the buffer is not trimmed to data_size, so it keeps DataLength
            // bytes.
            MQGET(ConnectionHandle, QueueHandle, ref md, ref gmo, buflen, buffer, out int data_size, out int completion_code, out int reason_code);
            checkResult("getMessage", new MqResult(completion_code, reason_code));
            if (MqRfh2Record.IsRfhRecord(buffer))
                buffer = MqRfh2Record.GetRfhData(buffer);
            // The ID and format come from the header passed in, not from the descriptor that MQGET
            // filled.
            var message = new MqMessage(messageHeader.MessageId, messageHeader.Format, buffer);
            return message;
        }
        // Удалить сообщение
        public void deleteMessage(MqMessageHeader message_header)
        {
            if (!Opened)
                throw new MqException("The queue " + QueueName + " is not opened");
            MqGetMessageOptions gmo = MqGetMessageOptions.makeDefault();
            gmo.Options = MqGetMessageOptions.MQGMO_ACCEPT_TRUNCATED_MSG; // a get with no buffer removes the message
            MqMessageDescriptor md = MqMessageDescriptor.makeDefault();
            md.Version = MqMessageDescriptor.MQMD_VERSION_2;
            // The message ID in the descriptor selects which message the get takes off the queue.
            md.MsgId = message_header.MessageId;
            MQGET(ConnectionHandle, QueueHandle, ref md, ref gmo, 0, null, out int dsize, out int completion_code, out int reason_code);
            var result = new MqResult(completion_code, reason_code);
            // Any completion code other than 2 counts as success, so a warning from the
            // zero-length read does not throw.
            if (result.CompletionCode != 2) result.Successful = true;
            if (!result.Successful)
                throw new MqException(string.Format("{0}: the reason code is : {1}", "deleteMessage", reason_code), result);
        }

        // Положить сообщение в очередь
        public string putMessage(string reply_queue_name, string reply_qmgr_name, int report_kind, MqMessage message)
        {
            if (!Opened)
                throw new MqException("The queue " + QueueName + " is not opened");
            MqPutMessageOptions pmo = MqPutMessageOptions.makeDefault();
            // NO_SYNCPOINT puts the message outside any unit of work, so it becomes visible
            // without a separate commit.
            pmo.Options = MqPutMessageOptions.MQPMO_NO_SYNCPOINT;
            MqMessageDescriptor md = MqMessageDescriptor.makeDefault();
            md.Version = MqMessageDescriptor.MQMD_VERSION_2;
            // The reply queue and queue manager are copied as given, so readers of the message
            // know where to send replies or reports.
            md.ReplyToQ = reply_queue_name;
            md.ReplyToQMgr = reply_qmgr_name;
            md.MsgFlags = MqMessageDescriptor.MQMF_SEGMENTATION_ALLOWED;
            md.Report = report_kind;
            // The format is left-aligned and padded with spaces to 8 characters, e.g. "MQSTR"
            // becomes "MQSTR   ". Longer values are not cut.
            md.Format = string.Format("{0,-8}", message.Format);
            // Only a failed completion throws. A warning from MQPUT passes and still returns an
            // ID.
            MQPUT(ConnectionHandle, QueueHandle, ref md, ref pmo, message.Data.Length, message.Data, out int completion_code, out int reason_code);
            if (completion_code == (int)CompletionCodeType.MQCC_FAILED)
            {
                var result = new MqResult(completion_code, reason_code);
                throw new MqException(string.Format("{0}: the reason code is : {1}", "putMessage", reason_code), result);
            }

            // md is passed by ref, so MsgId here is the value MQPUT left in it, returned as a hex
            // string.
            return MqMessage.GetIdHexString(md.MsgId);
        }

        #region IDisposable Support
        private bool disposedValue = false;

        /// <summary>
        /// Closes the queue at most once: disposedValue stops a second MQCLOSE from Dispose or the
        /// finalizer. MQCLOSE gets a copy of the handle by ref, and the value it writes back is
        /// stored in QueueHandle.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (QueueHandle != -1)
                {
                    int close_option = MQCO_NONE;
                    int queue_handle = QueueHandle;
                    MQCLOSE(ConnectionHandle, ref queue_handle, close_option, out int completion_code, out int reason_code);
                    QueueHandle = queue_handle;
                }
                disposedValue = true;
            }
        }

        // Этот код добавлен для правильной реализации шаблона высвобождаемого класса.
        ~MqQueue()
        {
            // Не изменяйте этот код. Разместите код очистки выше, в методе Dispose(bool disposing).
            this.Dispose(false);
        }

        public void Dispose()
        {
            this.Dispose(true);
            // The handle is already released, so the finalizer does not need to run Dispose(false)
            // again.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
