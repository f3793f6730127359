/*
 * Base for a message a gate has taken from its input. It carries the gate name, the file name, an
 * optional input stream and the received source item, and adds logging and error-storage handling.
 * putMessageToErr builds a reason from an exception and passes it through the subclass's
 * createErrorStorageAttributes and insertIntoErrorStorage, then logs the id that was returned.
 * ClearSources(bool) wraps the subclass cleanup so that the caller decides whether a failure
 * propagates or becomes a false result.
 */
using obveza.Logs;
using obveza.Sign;
using obveza.Transport;
using beltatra.Common.Tools;
using beltatra.Stg;
using System;
using System.IO;

namespace beltatra.Gate
{
    public abstract class ASourceGateMessage
    {
        public string GateName { get;  }
        public string Filename { get; protected set; }

        public bool MoveToErrorStgIfError { get; set; }

        public Stream InputStream { get; protected set; }

        public SourceItem ReceivedMessage { get; }

        protected abstract void ClearSources();

        public abstract StorageAttributes createErrorStorageAttributes(string reason);

        protected abstract string insertIntoErrorStorage(StorageAttributes attrs);

        protected ASourceGateMessage(string gateName, string filename)
        {
            GateName = gateName;
            Filename = filename;
        }

        protected ASourceGateMessage(string gateName, QueueFileInfo queueFileInfo)
            : this(gateName, queueFileInfo.Filename)
        {
            ReceivedMessage = queueFileInfo.SourceItem;
        }

        /// <summary>
        /// When throwException is true the filter does not match, so the subclass exception
        /// propagates unchanged. When it is false, any exception is caught and false is returned.
        /// </summary>
        public bool ClearSources(bool throwException = true)
        {
            try
            {
                ClearSources();
                return true;
            }
            catch (Exception) when (!throwException)
            {
                return false;
            }
        }

        public virtual void CloseSource()
        {
            CloseInputStream();
        }

        /// <summary>
        /// Nulling the stream makes a second call a no-op. It also makes ReportEnter fall back to
        /// the length of ReceivedMessage.Data.
        /// </summary>
        protected void CloseInputStream()
        {
            InputStream?.Close();
            InputStream = null;
        }

        public void putMessageToErr(Exception error)
        {
            // The inner message is added unless there is none or the error is a
            // SignatureProxyException. For example, "Bad file" with inner "Access denied" gives
            // the reason "Bad file. Access denied", and without an inner exception it gives "Bad
            // file. ".
            var ex_message = error.InnerException == null || error is SignatureProxyException ? string.Empty : error.InnerException.Message;

            var reason = error.Message + ". " + ex_message;

            var attrs = createErrorStorageAttributes(reason);

            var id = insertIntoErrorStorage(attrs);

            ObvezaLog.PrintFileName(
                LogMsgTypes.Warning,
                GateName,
                Filename,
                Properties.Resource.ralneVanLogWarnFileToCarantine,
                Filename,
                id);
        }

        public virtual void ReportEnter()
        {
            // The logged size is the open stream's length, else the received data length, else
            // null.
            ObvezaLog.PrintFileName(LogMsgTypes.Debug, GateName, Filename, 
                Properties.Resource.ralneVanLogFileProcessingStartedWithBytes, Filename, InputStream?.Length ?? ReceivedMessage?.Data?.Length);
        }

        public virtual void reportLeave()
        {
            ObvezaLog.PrintFileName(LogMsgTypes.Debug, GateName, Filename, 
                Properties.Resource.ralneVanLogFileProcessingFinished, Filename);
        }
    }
}
