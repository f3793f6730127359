/*
 * Stores an agent-gate message by writing its SOAP envelope to a temporary file, inserting that
 * file into storage with attributes read from the envelope, and recording the returned storage id
 * on the processing data. Status updates go to the base class, but any exception they raise is
 * logged instead of propagated.
 */
using System;
using System.IO;
using syvelio.Ufebs;
using obveza.Logs;
using obveza.Tools;
using obveza.Ufebs;
using beltatra.Common;
using beltatra.Gate.ProcessingData;
using beltatra.Cfg.Helpers;
using beltatra.Gate.SAX.Properties;
using beltatra.Stg;

namespace beltatra.Gate.SAX.Agent
{
    public class AgentGateProcessedMessage : ClientProcessedMessage
    {
        /// <summary>
        /// Null when ProcessingData is not AgentMessageProcessingData; Save calls it without a
        /// check, so it needs that processing-data type.
        /// </summary>
        public new IsolatedUserSoapEnvelopeHelper EnvelopeHelper
            => (ProcessingData as AgentMessageProcessingData)?.EnvelopeHelper;


        public AgentGateProcessedMessage(string gateName, MessageProcessingData processingData) : 
            base(gateName, processingData)
        {
        }

        public override void Save(IStorage storage)
        {
            // Attributes are taken before writing. The temporary file exists only for the duration
            // of the insert.
            var storageAttributes = EnvelopeHelper.getIncomeAttributes(ProcessingData.SourceFilename);
            // For a source file named a.xml this gives soap_a.xml in the shared temporary
            // directory.
            string tmpFile = Path.Combine(Directories.Common.Tmp, "soap_" + ProcessingData.SourceFilename);

            using (new TempFile(tmpFile))
            {
                EnvelopeHelper.saveEnvelopeToFile(tmpFile);
                // The id stored here is the one the debug line below reports.
                ProcessingData.IdInStorage = storage.Insert(tmpFile, storageAttributes);
            }

            ObvezaLog.PrintFileName(LogMsgTypes.Debug, GateName, ProcessingData.SourceFilename, Resource.gateRecordInserted,
                                 ProcessingData.SourceFilename, ProcessingData.IdInStorage);
        }

        /// <summary>
        /// Status update failures are logged and not rethrown, so storing still completes.
        /// </summary>
        public override void UpdateStatus(IStorage storage, DocState newState)
        {
            try
            {
                base.UpdateStatus(storage, newState);

            }
            catch (Exception exception)
            {
                ObvezaLog.Print(LogMsgTypes.Error, GateName, exception.ToString());
            }
        }
    }
}
