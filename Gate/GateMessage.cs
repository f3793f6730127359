/*
 * A gate message whose source cleanup only closes its input stream. CanDeleteSource, which
 * defaults to true, is fixed when the message is constructed.
 */
using obveza.Transport;
using beltatra.Common.Tools;

namespace beltatra.Gate
{
    public class GateMessage: StoredSourceMessage
    {
        public bool CanDeleteSource { get; }

        protected GateMessage(string gateName, string fullFilename, bool canDeleteSource = true) : base(gateName, fullFilename)
        {
            CanDeleteSource = canDeleteSource;
        }

        public GateMessage(string gateName, QueueFileInfo queueFileInfo, bool canDeleteSource = true) : base(gateName, queueFileInfo)
        {
            CanDeleteSource = canDeleteSource;
        }

        protected override void ClearSources()
        {
            CloseInputStream();
        }
    }
}
