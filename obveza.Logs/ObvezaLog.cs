/*
 * Process-wide logger whose static methods forward to one default instance. Print stamps each
 * record with time, machine and user and queues it. A writer thread started by Init drains the
 * queue in batches of up to 50, writes them through LogWriter, raises OnPrint on a pool task, and
 * forwards them to syslog and the event log when those are set up. The same thread moves to a new
 * file when the date changes or the file reaches 5 MiB. Whenever bInited is false (before Init,
 * after Done, or after a failed rotation) each record is also appended to a crash file in the temp
 * folder.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Diagnostics;
using System.Globalization;
using System.Collections.Generic;
using System.Threading.Tasks;

using obveza.Logs.SysLog;
using obveza.Tools;
using obveza.Tools.UserTools;

using obveza.Logs.Platform;
using obveza.Logs.SysLog.Serialization;

namespace obveza.Logs {
    public class ObvezaLog : ILoggger {
        #region globals
        /// <summary>
        /// Keeps the writer thread's Write and writeHash apart from startNewLog's close-and-open,
        /// which can also run from any caller's thread.
        /// </summary>
        private readonly object _logWriterLock = new object( );
        /// <summary>
        /// Set to null when both init paths fail or when a rotation fails.
        /// </summary>
        private LogWriter logWriter = new LogWriter( );
        /// <summary>
        /// Filled by Print from any thread and emptied only by the writer thread in
        /// fillLogRecordsList.
        /// </summary>
        private readonly LogQueue _logQueue = new LogQueue( );

        private const string SYS_LOG = " SysLog";
        private const string EVENTLOG = " EventLog";

        /// <summary>
        /// Null when syslog is off or failed to start; it is guarded because initSystemLogs and
        /// DoneLogger replace it while the writer thread uses it.
        /// </summary>
        private SyslogManager _syslog;
        private string _sysLogSource;
        private readonly object _sysLogLock = new object( );

        /// <summary>
        /// Null when the event log is off or failed; guarded for the same reason as _syslog.
        /// </summary>
        private LogEvent _eventLog;
        private readonly object _eventLogLock = new object( );

        private static readonly string _machineName = Environment.MachineName;

        /// <summary>
        /// Volatile because the writer thread reads them in its loop while other threads set them.
        /// </summary>
        private volatile bool bInited = false;
        private volatile bool bTerminate = false;

        private Thread thrLogWrite = null;

        private string strLogFileName = null;
        /// <summary>
        /// Set on the writer thread by checkDate or checkSize and cleared by startNewLog.
        /// </summary>
        private bool newLog = false;

        public static void setResourceCulture(string culture) {
            Properties.Resources.Culture = culture == "ru" ? new CultureInfo("ru-RU") : new CultureInfo("en");
        }

        public static MainLogsDirectory MainLogsDirectory { get; protected set; }

        public static string ProductName { get; protected set; }

        public static string LastCrashLogFileName { get; protected set; }

        public static string LogFileName { get { return _defaultLogger.strLogFileName; } }

        #endregion

        #region globals for concurrancy

        /// <summary>
        /// Gets its own copy of the batch because the writer thread clears and reuses its list
        /// right after raising OnPrint.
        /// </summary>
        public class PrintRecordEventArgs : EventArgs {
            public List<LogRecord> Records { get; protected set; }
            public PrintRecordEventArgs(LogRecord[] recs) {
                Records = new List<LogRecord>(recs);
            }
        }

        public delegate void PrintRecordHandler(object sender, PrintRecordEventArgs e);
        /// <summary>
        /// Raised on a new pool task for each batch, so handlers do not run on the writer thread,
        /// and batches from separate tasks may reach them out of order.
        /// </summary>
        public static event PrintRecordHandler OnPrint;

        /// <summary>
        /// Returns to the writer thread at the await, so the writer never waits for subscribers.
        /// </summary>
        static async void DoPrintEvent(object sender, PrintRecordEventArgs printRecordEvent) {
            await Task.Run(() => {
                try {
                    if (OnPrint != null) {
                        OnPrint(sender, printRecordEvent);
                    }
                } catch (Exception e) {
                    // A failing subscriber is written to the crash log, not let out of this async
                    // void method, where it would end the process.
                    _defaultLogger.PrintCrash("CrashLog", "{0}: {1} - {2}", LogMsgTypes.Error, "OnPrint", e.ToString());
                }
            });
        }

        public static event EventHandler OnLogNameChanged;

        /// <summary>
        /// Raised with a null sender after each successful rotation; LogFileName then gives the new
        /// path.
        /// </summary>
        private static void DoNameChangedDelegate() {
            if (OnLogNameChanged != null)
                OnLogNameChanged(null, EventArgs.Empty);
        }

        /// <summary>
        /// Setting it logs an Info record even when tracing is being switched off, because only
        /// Trace records are filtered.
        /// </summary>
        public static bool UseTrace {
            get { return _defaultLogger.bUseTrace; }
            set {
                _defaultLogger.bUseTrace = value;
                PrintArgs(LogMsgTypes.Info, Properties.Resources.obvezaLogProtocolCaption, Properties.Resources.obvezaLogProtocolMessage, _defaultLogger.bUseTrace ? Properties.Resources.obvezaLogProtocolAllowed : Properties.Resources.obvezaLogProtocolForbidden);
            }
        }

        #endregion

        /// <summary>
        /// Initialize
        /// </summary>
        /// <param name="directory">Каталог протоколов</param>
        /// <param name="product_name">Имя программы</param>
        /// <param name="logevent_sourcename">Источник для журнала событий</param>
        public static Exception Init(MainLogsDirectory directory, string product_name, string logevent_sourcename) {
            // Returns null on success, or the first exception when logging had to fall back to an
            // error file; throws ObvezaLogException when the fallback fails too.
            return _defaultLogger.InitLogger(directory, product_name, logevent_sourcename);
        }

        /// <summary>
        /// bInited is set before the thread starts, so records printed in between skip the crash
        /// file and are written once the thread drains the queue.
        /// </summary>
        internal Exception InitLogger(MainLogsDirectory directory, string product_name, string logevent_sourcename) {
            MainLogsDirectory = directory;
            ProductName = product_name;
            bTerminate = false;
            try {
                strLogFileName = directory.CreateLogFile();
                logWriter.Open(strLogFileName);
                bInited = true;

                Print(LogMsgTypes.Info, Properties.Resources.obvezaLogInitializationCaption, string.Format(Properties.Resources.obvezaLogInitializationMessage, strLogFileName));

                lock (_eventLogLock) {
                    try {
                        // A failing event log only disables that target; the file log carries on.
                        _eventLog = new LogEvent(logevent_sourcename);
                    } catch (Exception e) {
                        PrintArgs(LogMsgTypes.Error, Properties.Resources.obvezaLogInitializationCaption + EVENTLOG, Properties.Resources.obvezaLogInitErrorCaption + " EventLog: {0}", e.Message);
                        _eventLog = null;
                    }
                }

                thrLogWrite = new Thread(procLogWrite);
                thrLogWrite.Name = Properties.Resources.obvezaLogWriterThreadName;
                thrLogWrite.Start( );
                bUseTrace = true;

                return null;
            } catch (Exception x) {
                // Fallback after a failure of the file creation, the open or the thread start: it
                // uses a file from ErrorHashFile.createFile, leaves the event-log target as it
                // was, and returns the original exception.
                try {
                    strLogFileName = ErrorHashFile.createFile();
                    logWriter.Open(strLogFileName);
                    bInited = true;

                    Print(LogMsgTypes.Error, Properties.Resources.obvezaLogInitErrorCaption, Properties.Resources.obvezaLogInitErrorMessage);
                    Print(LogMsgTypes.Info, Properties.Resources.obvezaLogInitializationCaption, string.Format(Properties.Resources.obvezaLogInitializationMessage, strLogFileName));

                    thrLogWrite = new Thread(procLogWrite);
                    thrLogWrite.Name = Properties.Resources.obvezaLogWriterThreadName;
                    thrLogWrite.Start( );
                    bUseTrace = true;

                    return x;
                } catch (Exception xx) {
                    // Both paths failed, so the writer is dropped and the error is only queued
                    // (plus written to the crash file if bInited is still false) before the
                    // exception leaves.
                    logWriter.Close( );
                    logWriter = null;
                    PrintArgs(LogMsgTypes.Error, Properties.Resources.obvezaLogInitErrorCaption
                        , Properties.Resources.obvezaLogFileDamagedError, xx.Message);
                    throw new ObvezaLogException(Properties.Resources.obvezaLogProtocolInitErrorException, xx);
                }
            }
        }

        /// <summary>
        /// Initialize
        /// </summary>
        /// <param name="directory">Каталог протоколов</param>
        public static void initLogRecovery(MainLogsDirectory directory) {
            InitLogRecovery(directory);
        }

        /// <summary>
        /// Sets the flag that makes LogWriter.Open report a damaged file instead of throwing, and
        /// creates a log file, but opens no writer and starts no thread, so records stay queued and
        /// go to the crash file.
        /// </summary>
        internal static void InitLogRecovery(MainLogsDirectory directory) {
            MainLogsDirectory = directory;
            LogHash.IsMELNEMEXRecoveryState = true;
            directory.CreateLogFile();
        }

        #region Deferred initialization - initSystemLogs()
        /// <summary>
        /// initialize system logs
        /// </summary>
        /// <param name="logs_config"></param>
        public static void initSystemLogs(ObvezaLogsConfig logs_config) {
            _defaultLogger.InitSystemLogs(logs_config);
        }

        /// <summary>
        /// Syslog needs a port that int.Parse accepts; any protocol other than tcp (in any letter
        /// case, spaces trimmed) means UDP. Any failure, such as a bad port, leaves _syslog null
        /// and is logged rather than thrown.
        /// </summary>
        internal void InitSystemLogs(ObvezaLogsConfig logs_config) {
            _sysLogSource = logs_config.SysLogSource;

            if (logs_config.UseSysLog) {
                try {
                    StructuredDataElement.SdIdPrefix = logs_config.SysLogSdIdPrefix;
                    string logHost = logs_config.SysLogHost;
                    int logPort = int.Parse(logs_config.SysLogPort.Trim());
                    SysLogSettingsTransport logProtocol = logs_config.SysLogProtocol.ToLower().Trim().Equals("tcp") ? SysLogSettingsTransport.TCP : SysLogSettingsTransport.UDP;
                    PrintArgs(LogMsgTypes.Info, Properties.Resources.obvezaLogInitializationCaption + SYS_LOG, "host: {0}, port: {1}, protocol: {2}", logHost, logPort, logProtocol);
                    var syslogsender = new SyslogSender(logProtocol, logHost, logPort);

                    lock (_sysLogLock) {
                        _syslog = new SyslogManager(syslogsender, new SyslogRfc5424MessageSerializer( ), 10);
                        _syslog.Start( );
                        // The wait is infinite and happens under _sysLogLock, so the writer thread
                        // blocks at its syslog step until the manager has started.
                        _syslog.WaitUntilStarted(Timeout.Infinite);
                    }
                } catch (Exception x) {
                    PrintArgs(LogMsgTypes.Error, Properties.Resources.obvezaLogInitializationCaption + SYS_LOG, Properties.Resources.obvezaLogInitErrorCaption + " SysLog: {0}", x.Message);
                    lock (_sysLogLock) {
                        _syslog = null;
                    }
                }
            } else {
                Print(LogMsgTypes.Info, Properties.Resources.obvezaLogInitializationCaption + SYS_LOG, string.Format(Properties.Resources.obvezaLogDisabled, SYS_LOG));
            }
            // Before the target is dropped, one last Info record is written to the event log
            // itself, so the log shows why it went quiet.
            if (!logs_config.UseEventLog) {
                var recLog = new LogRecord(LogMsgTypes.Info, DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss.fff"), _machineName, UserTools.CurrentUserName, Properties.Resources.obvezaLogInitializationCaption + EVENTLOG, string.Empty, string.Format(Properties.Resources.obvezaLogDisabled, EVENTLOG));
                lock (_eventLogLock) {
                    if (_eventLog != null) {
                        _eventLog.Print(recLog);
                    }
                    _eventLog = null;
                }
                Print(LogMsgTypes.Info, Properties.Resources.obvezaLogInitializationCaption + EVENTLOG, string.Format(Properties.Resources.obvezaLogDisabled, EVENTLOG));
            }
        }
        #endregion


        /// <summary>
        /// Stop thread, disconnect from SysLog and EventLog
        /// </summary>
        public static void Done() {
            _defaultLogger.DoneLogger();
        }

        internal void DoneLogger() 
        {
            // With bTerminate set, the writer thread ends only once the queue is empty; it gets 10
            // seconds before Abort.
            if (thrLogWrite != null) {
                bTerminate = true;
                if (!thrLogWrite.Join(10000))
                    thrLogWrite.Abort( );
            }

            lock (_sysLogLock) {
                if (_syslog != null) {
                    _syslog.Stop( );
                    _syslog.WaitUntilStopped(10000);
                    _syslog = null;
                }
            }

            if (logWriter != null) {
                // When the thread has already closed the writer, swLog is null and this Close only
                // takes and releases the mutex.
                logWriter.Close( );
            }

            // Later Print calls still queue their records, and each one is also written to the
            // crash file.
            bInited = false;
        }

        #region logging to local file
        /// <summary>
        /// Holds the construction time at first and a midnight date after each rotation; only its
        /// Date part is compared.
        /// </summary>
        private DateTime now = DateTime.Now;

        private void checkDate() {
            // For example, if the file was started at 23:58, the first batch written at 00:02 the
            // next day flags a new file after that batch.
            if(now.Date == DateTime.Now.Date)
                return;
            newLog = true;
        }

        private void checkSize() {
            // 5*1024*1024 = 5,242,880 bytes. The check runs after each batch, so a file can end
            // somewhat larger, and the -1 returned for a closed writer never triggers it.
            if(logWriter.FileSize < 5*1024*1024)
                return;
            newLog = true;
        }

        public static void startNewLog()
        {
            _defaultLogger.startNewLog(false);
        }

        /// <summary>
        /// Writes a pointer to the next file into the old one, closes it (which sets its hash), and
        /// opens the new one. When there was a previous file, or when the writer thread rotates, it
        /// also writes a pointer back. These records go straight to LogWriter, so OnPrint, syslog
        /// and the event log never see them.
        /// </summary>
        private void startNewLog(bool overdate)
        {
            if (logWriter == null)
                throw new ObvezaLogException(Properties.Resources.obvezaLogProtocolNotOpenException);

            try
            {
                string prevLog = strLogFileName;
                strLogFileName = MainLogsDirectory.CreateLogFile();

                var lst = new List<LogRecord>();
                lst.Add(GenRecord(LogMsgTypes.Info, Properties.Resources.obvezaLogProtocolCaption, Properties.Resources.obvezaLogNextProtocolFileIs, strLogFileName));

                // Holding the lock across the write, close and open keeps the writer thread from
                // writing between Close and Open, while swLog is null.
                lock (_logWriterLock) // single thread close & open
                {
                    logWriter.Write(lst);
                    logWriter.Close();
                    logWriter.Open(strLogFileName);

                    if (!string.IsNullOrEmpty(prevLog) | overdate)
                    {
                        lst.Clear();
                        lst.Add(GenRecord(LogMsgTypes.Info, Properties.Resources.obvezaLogJournalCaption, Properties.Resources.obvezaLogPrevProtocolFileWas, prevLog));
                        logWriter.Write(lst);
                    }
                }
                now = DateTime.Now.Date;
                newLog = false;

                DoNameChangedDelegate();
            } catch(Exception e) {
                // Any failure leaves logging without a file: bInited goes false so Print falls
                // back to the crash file, and on the writer thread the exception ends procLogWrite
                // through its catch.
                logWriter.Close();
                logWriter = null;
                bInited = false;
                throw new ObvezaLogException(Properties.Resources.obvezaLogProtocolInitErrorException, e);
            }
        }

        /// <summary>
        /// After each non-empty batch it checks date and size and may rotate. The hash is rewritten
        /// once the queue goes idle after writing, not after every batch, and then the thread polls
        /// every 500 ms. The final Close sets the last hash. Any exception ends the thread and is
        /// written to the crash file.
        /// </summary>
        private void procLogWrite()
        {
            try {
                var arReps = new List<LogRecord>(50);
                var writeHash = false;
                try {
                    do {
                        fillLogRecordsList(arReps);
                        if (arReps.Count > 0) {
                            procLogRecords(arReps);
                            checkDate();
                            checkSize();
                            if (newLog)
                                startNewLog(overdate: true);
                            writeHash = true;
                        } else {
                            if (writeHash) {
                                lock (_logWriterLock) {
                                    logWriter.writeHash();
                                }
                                writeHash = false;
                            }
                            Task.Delay(500).Wait( );
                        }
                    } while (!bTerminate || !_logQueue.IsEmpty); //чтобы перед закрытием все записи успели обработаться
                } finally {
                    logWriter.Close();
                }
            } catch (Exception e) {
                PrintCrash("CrashLog", "{0}: {1} - {2}", LogMsgTypes.Error, ApplicationState.Name, Properties.Resources.obvezaLogProtocolWriteError + e.ToString( ));
            }
        }
        /// <summary>
        /// The list is created with capacity 50 and is empty on entry, so at most 50 records are
        /// taken and the capacity never grows. For example, 120 queued records are written in
        /// batches of 50, 50 and 20, with no sleep in between.
        /// </summary>
        private void fillLogRecordsList(List<LogRecord> arrRecs)
        {
            LogRecord r;
            int ipokes = 0;
            while((r = _logQueue.Peek()) != null) {
                arrRecs.Add(r);
                ipokes++;
                if(ipokes == arrRecs.Capacity)
                    break;
            }
        }

        /// <summary>
        /// Targets run in a fixed order: file, OnPrint, syslog, event log. A syslog or event-log
        /// failure becomes a new queued record and does not stop the others, but a failure writing
        /// the file propagates and ends the writer thread.
        /// </summary>
        private void procLogRecords(List<LogRecord> arrRecs) {
            // запись в локальный протокол
            lock (_logWriterLock) {
                logWriter.Write(arrRecs);
            }

            //Print into Edit window
            DoPrintEvent(thrLogWrite, new PrintRecordEventArgs(arrRecs.ToArray( )));

            // запись в системный журнал (syslog)
            lock (_sysLogLock) {
                if (_syslog != null) {
                    try {
                        foreach (var r in arrRecs) {
                            // The first failing push stops syslog output for the rest of this
                            // batch.
                            var recordsage = _translateRecordToSysLogMessage(r);
                            _syslog.Push(recordsage);
                        }
                    } catch (Exception e1) {
                        var sStr = "SysLog";
                        PrintArgs(LogMsgTypes.Error, sStr, Properties.Resources.obvezaLogCriticalErrorException, sStr, e1.Message);
                    }
                }
            }

            lock (_eventLogLock) {
                if (_eventLog != null) {
                    try {
                        foreach (var r in arrRecs)
                            _eventLog.Print(r);
                    } catch (Exception e1) {
                        var sStr = "EventLog";
                        PrintArgs(LogMsgTypes.Error, sStr, Properties.Resources.obvezaLogCriticalErrorException, sStr, e1.Message);
                    }
                }
            }

            // Cleared so the next fillLogRecordsList starts with an empty list, which its capacity
            // limit depends on.
            arrRecs.Clear();
        }

        private SyslogMessage _translateRecordToSysLogMessage(LogRecord record) {
            // Every record goes out with the user-level facility and the source from
            // initSystemLogs; _sysLogSource is null until that runs.
            return new SyslogMessage(new SyslogMessage.SyslogMessageData(record, Facility.UserLevelMessages, _sysLogSource, record.Text));
        }
        #endregion logging to local file

        private static LogRecord GenRecord(LogMsgTypes type, string strAction, string strText, params object[] args) {
            // Uses the same time format as Print; it builds the rotation records that bypass the
            // queue.
            return new LogRecord(type, DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss.fff"), _machineName, 
                UserTools.CurrentUserName, strAction, string.Format(strText, args));
        }

        public static void PrintEx(LogMsgTypes type, string strFormat, params object[] args) {
            // Frame 1 is the method that called PrintEx, and its name becomes the action; frame 0
            // (PrintEx itself) is used only when the trace has a single frame.
            var st = new StackTrace();
            var frames = st.GetFrames();
            var idx = (frames.Length > 1) ? 1 : 0;
            var strAction = frames[idx].GetMethod().Name;
            Print(type, strAction, string.Format(strFormat, args));
        }
        public static void PrintFileName(LogMsgTypes type, string strAction, string fileName, string strFormat, params object[] args) {
            // Like PrintArgs, but it also fills the record's Filename field.
            _logger.Print(type, strAction, string.Format(strFormat, args), fileName);
        }

        public static void PrintArgs(LogMsgTypes type, string strAction, string strFormat, params object[] args) {
            Print(type, strAction, string.Format(strFormat, args));
        }

        /// <summary>
        /// Записывает в лог указанное сообщение
        /// </summary>
        /// <param name="strText"></param>
        public static void Print(LogMsgTypes type, string strAction, string strText) {
            _logger.Print(type, strAction, strText, "");
        }

        /// <summary>
        /// Trace records are dropped completely when tracing is off; every other record is queued
        /// first and then, if bInited is false, also appended to the crash file.
        /// </summary>
        public void Print(LogMsgTypes type, string strAction, string strText, string fileName) {
            //Check the option of tracing
            if(type == LogMsgTypes.Trace && !bUseTrace)
                return;

            //Create log record
            LogRecord rec = new LogRecord(type, DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss.fff"), _machineName, UserTools.CurrentUserName, strAction, strText, fileName);

            //Push into thread's queue
            _logQueue.Poke(rec);

            if(!bInited) //logging to temp
                PrintCrash("CrashLog", "{0}: {1} - {2}", type, strAction, strText);
        }

        public static void PrintLogRecovery(string strFormat, params object[] args) {
            _defaultLogger.PrintCrash("LogRecovery", strFormat, args);
        }

        /// <summary>
        /// Last-resort sink that needs neither the thread nor an open file. Write failures are
        /// swallowed, and LastCrashLogFileName is updated even when the write fails.
        /// </summary>
        private void PrintCrash(string fileCrach, string frmtStr, params object[] args) {
            var fileCrash = GenerateLogName(ProductName + fileCrach);
            LastCrashLogFileName = fileCrash;
            try {
                var str = DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss - ") + string.Format(frmtStr + "\n", args);
                File.AppendAllText(fileCrash, str, Encoding.GetEncoding(1251));
            } catch { }
        }

        private string GenerateLogName(string pref) {
            // The name carries the minute, so a new file starts every minute: for product App and
            // suffix CrashLog it is AppCrashLog, twelve digits and .log.
            return Path.Combine(Path.GetTempPath(), pref + DateTime.Now.ToString("yyyyMMddHHmm") + ".log");
        }

        /// <summary>
        /// The single instance behind all static members; _logger exposes the same instance through
        /// ILoggger for the static Print methods.
        /// </summary>
        private static ObvezaLog _defaultLogger = new ObvezaLog( );
        internal static readonly ILoggger _logger = _defaultLogger;

        /// <summary>
        /// On by default, so Trace records are kept until UseTrace is set to false.
        /// </summary>
        private bool bUseTrace = true;

        [Serializable]
        public sealed class ObvezaLogException : Exception {
            public ObvezaLogException(string message)
                : base(message) {
            }
            public ObvezaLogException(string msg, Exception inner_exception) :
                   base(msg, inner_exception) {
            }
            /// <summary>
            /// Used by serialization to rebuild the exception.
            /// </summary>
            private ObvezaLogException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) :
                base(info, context) {
            }
        }
    }
}
