/*
 * Manages one MQ connection for a СВК reader or writer. The constructor parses the URI into
 * connection parameters, adds authentication and report options from SvkConfig, and picks the
 * starting host either from a reserve list or from the URI. callMethodWithConnection connects on
 * demand through Connector and runs the given call; on an MQ error it drops the connection and,
 * when reserve hosts exist, moves through them until every host has been tried. Host changes made
 * through the reserve list reach the parameters via its event. A static lock lets only one
 * connection attempt run at a time across all instances.
 */
using System;
using System.Security;
using obveza.Logs;
using obveza.Mq;
using obveza.Transport.Properties;

namespace obveza.Transport {
    /// <summary>
    /// Concrete reserve list; all behaviour comes from AHostReserveList.
    /// </summary>
    public class MqServerReserveList : SvkMqInteraction.AHostReserveList {
        public MqServerReserveList(string main_address, string reserved_addresses) : base(main_address, reserved_addresses) {
        }
    }

    public abstract class SvkMqTransport {
        protected delegate void ConnectionCall();
        /// <summary>
        /// Static, so connection attempts of every transport in the process are serialized, while
        /// ConnectionLock below only serializes calls on one instance.
        /// </summary>
        protected static readonly object ConnectionAttemptLock = new object();
        protected IMqConnection Connection;
        /// <summary>
        /// Must be set by the subclass constructor before the first call that needs a connection.
        /// </summary>
        protected Mq.AMqConnector Connector { get; set; }
        protected MqParameters UriParameters;
        protected readonly SvkMqInteraction.AHostReserveList HostReserveList;

        public MqConnectionParameters ConnectionParameters { get; protected set; }

        public string UriSource { get { return ConnectionParameters.ConnectionName; } }


        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="uri">uri адрес в формат ВУ + Объект доступа</param>
        /// <param name="svkPrm">Параметры считанные из конфигурационного файла</param>
        /// <param name="host_reserve_list">Список резервных серверов</param>
        protected SvkMqTransport(string uri, SvkConfig svkPrm, SvkMqInteraction.AHostReserveList host_reserve_list) {
            UriParameters = new MqParameters(uri);
            // Throws SvkTransportException before any host is chosen if the URI lacks host,
            // channel, queue manager or queue.
            InitConnectionParameters(UriParameters, svkPrm);
            HostReserveList = host_reserve_list;
            if (HostReserveList != null) {
                // Subscribes before applying the current host, so later ChooseNextHost or
                // ChooseMainHost calls update Host and Port here as well.
                HostReserveList.HostChangedEvent += (host) => changeHostTo(host);
                changeHostTo(HostReserveList.GetCurrentHost());
            } else {
                // Rebuilds "host:port" from the URI so the same parsing applies; a URI port that
                // does not parse falls back to 1414.
                changeHostTo(string.Format("{0}:{1}", UriParameters.Host, UriParameters.Port));
            }
        }

        protected readonly object ConnectionLock = new object();

        protected void callMethodWithConnection(ConnectionCall connection_call_method) {
            lock (ConnectionLock) {
                // Counts attempts; without a reserve list the while condition compares with 0, so
                // only one attempt is made.
                int t = 0;
                do {
                    t++;
                    lock (ConnectionAttemptLock) {
                        try {
                            // makeConnection receives the field by ref, so it can create or
                            // replace the connection held here.
                            Connector.makeConnection(ConnectionParameters, ref Connection);
                            connection_call_method();
                            break;
                        } catch (Mq.MqException e)
                        {
                            // Drops the connection so the next attempt builds a fresh one; Close
                            // can take ConnectionLock again because the same thread already holds
                            // it.
                            Close();
                            if (HostReserveList == null || HostReserveList.Length < 2) {
                                throw;
                            }

                            // Reason code 2035 is rethrown at once without trying other hosts.
                            if (e.Result != null && e.Result.ReasonCode == 2035)
                            {
                                throw;
                            }

                            ObvezaLog.Print(LogMsgTypes.Sys_Error, "SvkMqTransport.makeConnection", e.Message);
                            ObvezaLog.Print(LogMsgTypes.Sys_Exception, "SvkMqTransport.makeConnection", e.ToString());
                            // With Length 3: attempt 1 fails → first reserve, attempt 2 fails →
                            // second reserve, attempt 3 fails → back to the main host and the
                            // error is rethrown.
                            if (t == HostReserveList.Length) {
                                // все хосты проверены - выбираем главный
                                var curr = HostReserveList.ChooseMainHost();
                                ObvezaLog.PrintArgs(LogMsgTypes.Sys_Error, "reconnect", Resources.trnsRedirectedToMainHostAfterAttemptsOuts, curr);
                                throw;
                            }
                            // ошибка подключения - выбираем другой хост
                            var prev = HostReserveList.GetCurrentHost();
                            var next = HostReserveList.ChooseNextHost();
                            ObvezaLog.PrintArgs(LogMsgTypes.Sys_Error, "reconnect", Resources.trnsRedirectedAfterConnectionFailed, next, prev);
                        }
                    }
                } while (t < (HostReserveList?.Length ?? 0));
            }
        }

        private void changeHostTo(string new_host) {
            // c входными анализируем параметры host:port
            string[] host_parts = new_host.Split(':');
            // "srv:1515" gives Host "srv" and Port 1515; "srv" alone or "srv:x" keeps the default
            // 1414.
            ConnectionParameters.Host = host_parts[0];
            ConnectionParameters.Port = 1414;
            if (host_parts.Length>1 && int.TryParse(host_parts[1], out int port)) {
                ConnectionParameters.Port = port;
            }
        }

        /// <summary>
        ///     Разрывает текущее соединение
        /// </summary>
        public void Close() {
            lock (ConnectionLock) {
                if (Connection == null) {
                    return;
                }
                // Clears the field before disposing, so a Dispose that throws still leaves no
                // stale connection behind.
                var conn = Connection;
                Connection = null;
                conn.Dispose();
            }
        }


        /// <summary>
        ///     Инициализация параметров соединения; определяеет тип соединения, требование аутентификации и т.д.
        /// </summary>
        /// <param name="mqp">Параметры URI полученные из Физического идентификатора активного объекта</param>
        /// <param name="svkConfig">Параметры из файла obveza.Transport.dll.config</param>
        /// <exception cref="SvkTransportException"><para>В случае неверно указанных параметров WMQ.</para></exception>
        private void InitConnectionParameters(MqParameters mqp, SvkConfig svkConfig) {
            // All four values are required; the port is not checked here.
            if (string.IsNullOrEmpty(mqp.Host) ||
                string.IsNullOrEmpty(mqp.Channel) ||
                string.IsNullOrEmpty(mqp.QM) ||
                string.IsNullOrEmpty(mqp.Queue)) {
                throw new SvkTransportException(Resources.trnsWrongWMQParamsException);
            }

            ConnectionParameters = new MqConnectionParameters {
                Host = mqp.Host,
                Port = mqp.Port,
                ChannelName = mqp.Channel,
                QueueManager = mqp.QM,
                ReplyQueueManager = mqp.QMReply,
                ReplyQueue = mqp.QueueReply,
                InputQueue = null,
                OutputQueue = null,
                ConnectionType = MqConnectionType.ClientConnection
            };

            //Подготовка аутентификации
            if (svkConfig.UseAppAuth) {
                ConnectionParameters.EnableAuthentication(
                    svkConfig.SecureStringAppUser,
                    svkConfig.SecureStringAppPassword);
            }

            //Подготовка параметров тикетов
            ConnectionParameters.ReportType = 16777216;
            // Flags are OR-ed onto the base value: with both COA and COD requested, 16777216 | 256
            // | 2048 = 16779520.
            if (svkConfig.RequestCOATickets)
                ConnectionParameters.ReportType |= 256;
            if (svkConfig.RequestCODTickets)
                ConnectionParameters.ReportType |= 2048;
        }
    }
}
