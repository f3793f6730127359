/*
 * Writes log records to the Windows event log under a named source. Install registers the source
 * if it is missing, and the constructor opens a log only when the source already exists, so
 * registration must come first. Print unpacks a record into _print, which formats one entry and
 * maps its type.
 */
using System;
using System.Diagnostics;

namespace obveza.Logs.Platform
{
    public class LogEvent
    {
        private EventLog logEvent;

        /// <summary>
        /// Запись в журнал событий: [user][action] [filename] text
        /// </summary>
        /// <param name="source">HomeFilter@GetInfoByDate</param>
        internal LogEvent(string source)
        {
            // An unregistered source leaves logEvent null, so every later Print is silently
            // dropped.
            if (EventLog.SourceExists(source))
            {
                logEvent = new EventLog("");
                logEvent.Source = source;
            }
        }

        /// <summary>
        /// Добавить регистрацию источника HomeFilter@GetInfoByDate для записи в журнал
        /// </summary>
        /// <param name="source">источник журнала (HomeFilter@Filtering</param>
        public static void Install(string source)
        {
            if (!EventLog.SourceExists(source))
            {
                // A null log name registers the source in the default Application log.
                EventLog.CreateEventSource(source, null);
            }
        }

        ~LogEvent()
        {
            logEvent = null;
        }

        private void _print(LogMsgTypes type, string strAction, string strText, string user, string fileName)
        {
            if (logEvent != null)
                logEvent.WriteEntry("[" + user + "][" + strAction + "] [" + fileName + "] " + strText, computeEventType(type));
        }

        /// <summary>
        /// Aliases share the four base values, so Debug (Trace) or Info falls through to
        /// Information.
        /// </summary>
        private EventLogEntryType computeEventType(LogMsgTypes type)
        {
            if (type == LogMsgTypes.Error) return EventLogEntryType.Error;
            if (type == LogMsgTypes.Warning) return EventLogEntryType.Warning;
            return EventLogEntryType.Information;
        }

        internal void Print(LogRecord parRecord)
        {
            if (parRecord != null)
            {
                _print(parRecord.Type, parRecord.Prog, parRecord.Text, parRecord.User, parRecord.Filename);
            }
        }
    }
}
