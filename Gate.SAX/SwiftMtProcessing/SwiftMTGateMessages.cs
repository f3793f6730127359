/*
 * Two gate messages for SWIFT MT intake. One stands for a single source file and records whether
 * it ends its batch. The other stands for the files grouped into one envelope and closes and
 * reports them together.
 */
using beltatra.Common.Tools;
using System.Collections.Generic;
using beltatra.Gate.Properties;

namespace beltatra.Gate.SAX.SwiftMtProcessing
{
    public class SwiftMtGateMessage : GateMessage
    {
        public bool IsLastFile { get; }

        /// <summary>
        /// isLastFile defaults to true, so a file created without batch information flushes all
        /// open buckets.
        /// </summary>
        public SwiftMtGateMessage(string gateName, QueueFileInfo queueFileInfo, bool isLastFile = true) : base(gateName, queueFileInfo, true)
        {
            IsLastFile = isLastFile;
        }

        public override void ReportEnter()
        {
            // The size reported is the input stream length, or the received data length when there
            // is no stream.
            obveza.Logs.ObvezaLog.PrintFileName(obveza.Logs.LogMsgTypes.Info, GateName, Filename,
                             Resource.ralneVanLogFileProcessingStartedWithBytes, FullFilename, InputStream?.Length
                                                                                                ?? ReceivedMessage?.Data?.Length);
        }
    }

    public class SwiftMTsGateMessage : GateMessage
    {
        public IReadOnlyList<SwiftMtGateMessage> Messages { get; }

        /// <summary>
        /// Built on an empty QueueFileInfo; the filename is the envelope's.
        /// </summary>
        public SwiftMTsGateMessage(string gateName, string filename, IReadOnlyList<SwiftMtGateMessage> messages) : base(gateName, new QueueFileInfo(), true)
        {
            Messages = messages;
            Filename = filename;
        }

        /// <summary>
        /// Closing the aggregate closes each of its constituent files.
        /// </summary>
        public override void CloseSource()
        {
            foreach (var swiftMtGateMessage in Messages)
            {
                swiftMtGateMessage.CloseSource();
            }
        }

        protected override void ClearSources()
        {
            CloseSource();
        }

        public override void reportLeave()
        {
            base.reportLeave();

            // After the base leave report, lists the constituent file names, one per line.
            if (Messages.Count > 0)
            {
                var messageFilenames = new string[Messages.Count];
                for (var i = 0; i < Messages.Count; i++)
                {
                    messageFilenames[i] = Messages[i].Filename;
                }

                var messageFilenamesString = string.Join(", \n\t", messageFilenames);
                obveza.Logs.ObvezaLog.PrintFileName(obveza.Logs.LogMsgTypes.Info, GateName, Filename, "Обработаны файлы: \n\t" + messageFilenamesString);
            }
        }

    }
}
