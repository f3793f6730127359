/*
 * Pairs a source message with its processed result and the processor that owns it. The queue
 * processors shown act on a head item only when its CurrentProcessor is themselves.
 */
using beltatra.Gate.ProcessingData;

namespace beltatra.Gate.QueueProcessing
{
	public class RegistratorQueueItem
	{
        /// <summary>
        /// Исходное сообщение с шлюза
        /// </summary>
		public ASourceGateMessage	SourceMessage { get; }

        /// <summary>
        /// Обработанное сообщение 
        /// </summary>
		public AProcessedMessage	ProcessedMessage { get; set; }

        /// <summary>
        /// Обработчик сообщений
        /// </summary>
		public AQueueProcessor	CurrentProcessor { get; set; }


		/// <summary>
		/// Leaves CurrentProcessor null, so no processor shown acts on the item until one is
		/// assigned.
		/// </summary>
		public RegistratorQueueItem( ASourceGateMessage sourceMessage )
		{
			SourceMessage	= sourceMessage;
		}

		public RegistratorQueueItem( ASourceGateMessage sourceMessage, AQueueProcessor currentProcessor )
		{
			SourceMessage	= sourceMessage;
			CurrentProcessor	= currentProcessor;
		}
	}
}
