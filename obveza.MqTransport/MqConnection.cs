/*
 * Holds one queue-manager connection made through the native MQ client and up to two queues named
 * in the parameters, one for browsing, reading and deleting and one for sending. The constructor
 * connects first and then opens the queues with that handle; each message method goes to its queue
 * and throws MqException when that queue was not opened. close() releases queues, then
 * disconnects, leaving the handle at -1.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using obveza.Mq;

namespace obveza.MqTransport
{
    /// <summary>
    /// Подключение к менеджеру очередей через клиент MQ (mqic.dll): MQCONNX при создании,
    /// входная и выходная очереди из параметров открываются через MqQueue, MQDISC при закрытии.
    /// </summary>
    public class MqConnection : IMqConnection
    {
        [DllImport("mqic.dll", EntryPoint = "MQCONNX", CallingConvention = CallingConvention.Cdecl)]
        private static extern void MQCONNX(string queue_manager_name, [MarshalAs(UnmanagedType.Struct)] ref MqConnectionOptions connect_options, out int connection_handle, out int completion_code, out int reason_code);
        [DllImport("mqic.dll", EntryPoint = "MQDISC", CallingConvention = CallingConvention.Cdecl)]
        private static extern void MQDISC(ref int connection_handle, out int completion_code, out int reason_code);

        private const int MQHC_UNUSABLE_HCONN = -1;

        private readonly MqConnectionParameters Parameters;
        private int ConnectionHandle = MQHC_UNUSABLE_HCONN;
        private MqQueue InputQueue;                 // Просмотр, чтение и удаление сообщений
        private MqQueue OutputQueue;                // Отправка сообщений

        public MqConnection(MqConnectionParameters connection_parameters)
        {
            Parameters = connection_parameters;
            // If opening a queue throws, close() disposes any queue already opened and disconnects
            // before the exception is rethrown; if connect() itself throws, nothing is open and
            // the handle stays -1.
            connect();
            try
            {
                if (!string.IsNullOrEmpty(Parameters.InputQueue))
                    InputQueue = new MqQueue(ConnectionHandle, Parameters.InputQueue, MqQueue.MQOO_INPUT_SHARED | MqQueue.MQOO_BROWSE);
                if (!string.IsNullOrEmpty(Parameters.OutputQueue))
                    OutputQueue = new MqQueue(ConnectionHandle, Parameters.OutputQueue, MqQueue.MQOO_OUTPUT);
            }
            catch
            {
                close();
                throw;
            }
        }

        // MQCONNX: клиентский канал "Хост(Порт)" или менеджер на этой машине, при необходимости с логином и паролем
        private void connect()
        {
            var cno = MqConnectionOptions.makeDefault();
            var csp = MqSecurityParameters.CreateDefault();
            try
            {
                // Options is assigned, not combined, so the client binding replaces the standard
                // one; the channel definition built here lives in unmanaged memory until the
                // finally block.
                if (Parameters.ConnectionType == MqConnectionType.Client)
                {
                    cno.Options = MqConnectionOptions.MQCNO_CLIENT_BINDING;
                    cno.ClientConnPtr = toUnmanaged(MqChannelDefinition.makeClient(Parameters.ChannelName, Parameters.ConnectionName));
                }
                if (Parameters.IsAuthenticationEnabled)
                {
                    csp.SetAppAuthData(Parameters.Login, Parameters.Password);
                    cno.SecurityParmsPtr = toUnmanaged(csp);
                }

                MQCONNX(Parameters.QueueManager, ref cno, out int connection_handle, out int completion_code, out int reason_code);
                var result = new MqResult(completion_code, reason_code);
                // MQRC_ALREADY_CONNECTED counts as success and its returned handle is kept; any
                // other failure throws before the field is set, so ConnectionHandle stays -1 and
                // Connected stays false.
                if (!result.Successful && reason_code != MqConstants.MQRC_ALREADY_CONNECTED)
                    throw new MqException(string.Format("connect: queue manager {0} at {1} reason code is : {2}",
                        Parameters.QueueManager, Parameters.ConnectionName, reason_code), result);
                ConnectionHandle = connection_handle;
            }
            finally
            {
                // The channel and security blocks are freed right after MQCONNX, whether it
                // succeeded or threw; the login and password strings are zeroed as they are freed
                // so they do not remain in released memory.
                Marshal.FreeHGlobal(cno.ClientConnPtr);
                Marshal.FreeHGlobal(cno.SecurityParmsPtr);
                if (csp.CSPUserIdPtr != MqConstants.NULL)
                    Marshal.ZeroFreeGlobalAllocAnsi(csp.CSPUserIdPtr);
                if (csp.CSPPasswordPtr != MqConstants.NULL)
                    Marshal.ZeroFreeGlobalAllocAnsi(csp.CSPPasswordPtr);
            }
        }

        /// <summary>
        /// Copies a structure into a new HGlobal block of Marshal.SizeOf(T) bytes; false is passed
        /// because the fresh block holds nothing to release, and the caller must free the block
        /// with FreeHGlobal.
        /// </summary>
        private static IntPtr toUnmanaged<T>(T structure)
        {
            var ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(T)));
            Marshal.StructureToPtr(structure, ptr, false);
            return ptr;
        }

        private MqQueue input()
        {
            return InputQueue ?? throw new MqException("The input queue is not opened");
        }

        private MqQueue output()
        {
            return OutputQueue ?? throw new MqException("The output queue is not opened");
        }

        public bool Connected
        {
            // True from a successful connect() until close(); it does not ask the queue manager,
            // which check() does.
            get { return ConnectionHandle != MQHC_UNUSABLE_HCONN; }
        }

        // Контрольная операция без очереди: открыть и закрыть объект менеджера очередей
        public void check()
        {
            // Opens the queue manager object itself (MQOT_Q_MGR) for inquiry and closes it at
            // once; a failed open throws MqException carrying the reason code.
            var od = MqObjectDescriptor.makeDefault();
            od.ObjectType = MqObjectDescriptor.MQOT_Q_MGR;
            MqQueue.MQOPEN(ConnectionHandle, ref od, MqQueue.MQOO_INQUIRE, out int object_handle, out int completion_code, out int reason_code);
            var result = new MqResult(completion_code, reason_code);
            if (!result.Successful)
                throw new MqException("check: queue manager " + Parameters.QueueManager + " reason code is : " + reason_code, result);
            MqQueue.MQCLOSE(ConnectionHandle, ref object_handle, 0, out completion_code, out reason_code);
        }

        public List<MqMessageHeader> getMessages()
        {
            return input().getMessages();
        }

        public MqMessage getFirstMessage()
        {
            return input().getFirstMessage();
        }

        public MqMessage getMessage(MqMessageHeader header)
        {
            return input().getMessage(header);
        }

        public string putMessage(string format, byte[] data)
        {
            // Reply queue, reply queue manager and report type come from the parameters; the
            // returned string is whatever MqQueue.putMessage returns.
            return output().putMessage(Parameters.ReplyQueue, Parameters.ReplyQueueManager, Parameters.ReportType, new MqMessage(format, data));
        }

        public void deleteMessage(MqMessageHeader header)
        {
            input().deleteMessage(header);
        }

        // Закрыть очереди и отключиться (MQDISC); повторный вызов ничего не делает
        public void close()
        {
            // Queues are disposed before MQDISC because they were opened with this connection's
            // handle; both fields are cleared so later input() or output() calls throw.
            InputQueue?.Dispose();
            OutputQueue?.Dispose();
            InputQueue = null;
            OutputQueue = null;
            if (ConnectionHandle == MQHC_UNUSABLE_HCONN)
                return;
            // MQDISC takes the handle by reference, so a local copy is passed; the field is reset
            // to -1 whatever MQDISC reports.
            int connection_handle = ConnectionHandle;
            MQDISC(ref connection_handle, out int completion_code, out int reason_code);
            ConnectionHandle = MQHC_UNUSABLE_HCONN;
        }

        public void Dispose()
        {
            close();
        }
    }
}
