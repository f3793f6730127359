/*
 * Carries processing data for a message from the agent source, taking document info from the
 * envelope helper and keeping that helper for later use.
 */
using obveza.Ufebs.Enums;
using beltatra.Gate.ProcessingData;

namespace beltatra.Gate.SAX.Agent
{
    public class AgentMessageProcessingData : MessageProcessingData
    {
        public IsolatedUserSoapEnvelopeHelper EnvelopeHelper { get; }

        public AgentMessageProcessingData(string filename, IsolatedUserSoapEnvelopeHelper envelopeHelper) :
            base(filename, envelopeHelper.DocInfo, DocSource.Agent)
        {
            EnvelopeHelper = envelopeHelper;
        }
    }
}
