/*
 * A queue entry for a gate message, assigned to a processor when created. Message is null if the
 * source is not a GateMessage.
 */
using beltatra.Gate.ProcessingData;

namespace beltatra.Gate.QueueProcessing
{
    /// <summary>
    /// Элемент очереди сообщений со шлюза
    /// </summary>
	public class QueueItem: RegistratorQueueItem
	{
		public GateMessage Message	=> SourceMessage as GateMessage;

		public QueueItem( GateMessage message, AQueueProcessor currentProcessor ) : base( message )
		{
			CurrentProcessor	= currentProcessor;
		}
	}
}
