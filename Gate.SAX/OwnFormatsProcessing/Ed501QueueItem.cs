/*
 * Queue entry whose Ed501 carries the filename-derived ED501 from preprocessing into processing.
 */
using syvelio.Ufebs;
using beltatra.Gate.QueueProcessing;

namespace beltatra.Gate.SAX.OwnFormatsProcessing
{
	public class Ed501QueueItem : QueueItem
	{
		public ED501 Ed501 { get; set; }

		public Ed501QueueItem(GateMessage message, AQueueProcessor currentProcessor) : base(message, currentProcessor)
		{
		}
	}
}
