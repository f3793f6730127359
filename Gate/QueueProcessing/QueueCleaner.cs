/*
 * A queue processor that removes the head item of a shared queue only when that item's
 * CurrentProcessor is this cleaner; otherwise it waits. It returns true when it removes an item.
 * Exceptions are logged and reported through error.
 */
using System.Collections.Concurrent;
using beltatra.Common.Tools;
using obveza.Logs;

namespace beltatra.Gate.QueueProcessing
{

	/// <summary>
	/// Очиститель очереди от обработанных сообщений
	/// </summary>
	/// <typeparam name="TQueueItem"></typeparam>
	class QueueCleaner<TQueueItem>: AQueueProcessor
		where TQueueItem: RegistratorQueueItem
	{

		readonly string _gateName;
		readonly ConcurrentQueue<TQueueItem> _queue;

		public QueueCleaner( string gateName, ConcurrentQueue<TQueueItem> queue, AdaptiveDelay delay ) : base( delay )
		{
			_gateName	= gateName;
			_queue		= queue;
		}


        protected override bool processIteration( out bool error )
		{
			error	= false;
			try
			{
                TQueueItem qItem;
				// A null head item is left in place, and the method returns false.
				if( ( _queue.Count > 0 ) && _queue.TryPeek( out qItem ) && ( qItem != null ) )
				{
                    TQueueItem item = (TQueueItem)qItem;
					// The head belongs to another processor, so nothing behind it is touched and
					// the queue order is kept.
					if( item.CurrentProcessor != this )
						return false;

					_queue.TryDequeue( out qItem );

					return true;
				}

				return false;
			}
			catch( System.Exception exc )
			{
                ObvezaLog.Print( LogMsgTypes.Error, _gateName, exc.Message + ", " + exc.StackTrace );
				error	= true;
				return false;
			}
		}
	}
}
