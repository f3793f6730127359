/*
 * Defines the single-file and grouped message types of the SWIFT MX gate. SwiftMxGateMessage wraps
 * one incoming file. It carries whether that file is the last of its listing, a length the caller
 * records, and whether it has an ISO header. SwiftMxsGateMessage holds the files grouped into one
 * envelope. It is built on an empty QueueFileInfo and given its own filename. Closing or clearing
 * it closes each grouped file, and when it leaves it logs their names.
 */
using System.Collections.Generic;
using obveza.Logs;
using beltatra.Common.Tools;
using beltatra.Gate.Properties;

namespace beltatra.Gate.SAX.SwiftMxProcessing
{
    public class SwiftMxGateMessage : GateMessage
    {
        public bool IsLastFile { get; }
        /// <summary>
        /// Stays 0 until a caller assigns it, because nothing in this type sets it.
        /// </summary>
        public long FileLength { get; set; }

        /// <summary>
        /// Set for service-office files, which carry the ISO 20022 application header (AppHdr).
        /// </summary>
        public bool HasIsoHeader { get; }

        /// <summary>
        /// The isLastFile default is true, so a message made without a listing flag counts as the
        /// last file of its batch.
        /// </summary>
        public SwiftMxGateMessage(string gateName, QueueFileInfo queueFileInfo, bool isLastFile = true, bool hasIsoHeader = false) : 
            base(gateName, queueFileInfo, true)
        {
            IsLastFile = isLastFile;
            HasIsoHeader = hasIsoHeader;
        }

        /// <summary>
        /// The logged size is the open stream's length, otherwise the received data length,
        /// otherwise null.
        /// </summary>
        public override void ReportEnter() => ObvezaLog.PrintFileName(
            LogMsgTypes.Information,
            GateName,
            Filename,
            Resource.ralneVanLogFileProcessingStartedWithBytes,
            FullFilename,
            FullFilename,
            InputStream?.Length ?? ReceivedMessage?.Data?.Length);
    }

    /// <summary>
    /// An aggregate of the grouped source files. Closing it closes every source.
    /// </summary>
    public class SwiftMxsGateMessage : GateMessage
    {
        public IReadOnlyList<SwiftMxGateMessage> Messages { get; }

        /// <summary>
        /// The filename is set to the envelope's source filename, not to any one of the input
        /// files.
        /// </summary>
        public SwiftMxsGateMessage(string gateName, string filename, IReadOnlyList<SwiftMxGateMessage> messages) : 
            base(gateName, new QueueFileInfo(), true)
        {
            Messages = messages;
            // Set after the base constructor, so it replaces any name the base took from the empty
            // QueueFileInfo.
            Filename = filename;
        }

        public override void CloseSource()
        {
            foreach (SwiftMxGateMessage message in Messages)
            {
                message.CloseSource();
            }
        }

        protected override void ClearSources()
        {
            CloseSource();
        }

        public override void reportLeave()
        {
            base.reportLeave();

            // With no grouped files, only the base leave report is written.
            if (Messages.Count > 0)
            {
                string[] names = new string[Messages.Count];

                for (int i = 0; i < Messages.Count; i++)
                {
                    names[i] = Messages[i].Filename;
                }

                // The separator puts each name on its own tab-indented line, so a.xml and b.xml
                // give a.xml, newline, tab, b.xml.
                string filenames = string.Join(", \n\t", names);
                ObvezaLog.PrintFileName(LogMsgTypes.Information, GateName, Filename, "Обработаны файлы: \n\t" + filenames);
            }
        }
    }
}
