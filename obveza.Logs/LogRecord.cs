using System;

namespace obveza.Logs {
    /// <summary>
    /// Запись протокола
    /// </summary>
    public class LogRecord {
        /// <summary>
        /// Тип записи
        /// </summary>
        public LogMsgTypes Type { get; protected set; }
        /// <summary>
        /// Время записи
        /// </summary>
        public string Time { get; protected set; }
        /// <summary>
        /// Компьютер на котором сделана запись
        /// </summary>
        public string Comp { get; protected set; }
        /// <summary>
        /// Пользователь
        /// </summary>
        public string User { get; protected set; }
        /// <summary>
        /// Программа
        /// </summary>
        public string Prog { get; protected set; }
        /// <summary>
        /// Name of Program
        /// </summary>
        public string Name { get { return Prog; } set { Prog = value; } }
        /// <summary>
        /// Текст записи
        /// </summary>
        public string Text { get; protected set; }
        /// <summary>
        /// Файл (для передачи в Интернет)
        /// </summary>
        public string Filename { get; protected set; }
        /// <summary>
        /// Count of records in the group
        /// </summary>
        public int Count { get; set; }

        public LogRecord(LogMsgTypes type, string time, string comp, string user, string prog, string text) {
            Type = type;
            Time = time;
            Comp = comp;
            User = user;
            Prog = prog;
            Text = text;
        }

        public LogRecord(LogMsgTypes type, string time, string comp, string user, string prog, string text, string filename) {
            Type = type;
            Time = time;
            Comp = comp;
            User = user;
            Prog = prog;
            Text = text;
            Filename = filename;
        }
        /// <summary>
        /// Создает запись из подготовленного массива строк
        /// </summary>
        /// <param name="rec"></param>
        public LogRecord(string[] rec) {
            try {
                Type = Translate(rec[0]);
                Time = rec[1];
                Comp = rec[2];
                User = rec[3];
                Prog = rec[4];
                Text = rec[5];
            } catch (Exception) {
                Type = LogMsgTypes.Error;
                Text = Properties.Resources.obvezaLogProtocolFormatViolationError;
            }
        }

        private static LogMsgTypes Translate(string strType) {
            switch (strType) {
                case @"Error":
                    return LogMsgTypes.Error;
                case @"Warning":
                    return LogMsgTypes.Warning;
                case @"Info":
                    return LogMsgTypes.Info;
                default:
                    return LogMsgTypes.Trace;
            }
        }

        public static string Translate(LogMsgTypes type) {
            switch (type) {
                case LogMsgTypes.Error:
                    return @"Error";
                case LogMsgTypes.Warning:
                    return @"Warning";
                case LogMsgTypes.Info:
                    return @"Info";
                default:
                    return @"Trace";
            }
        }
        public override string ToString() {
            // \x03 opens the record, \x04 parts the fields and \x05 closes it (see LogWriter.ReadLogFromFileStream).
            return string.Format("\x03{0}\x04{1}\x04{2}\x04{3}\x04{4}\x04{5}\x05", Translate(Type), Time, Comp, User, Prog, Text);
        }
    }
}
