/*
 * Preprocessing stage of GateEd501: on each pass it walks the shared queue and calls
 * preprocessQueueItem for the items assigned to it.
 */
using System.Collections.Concurrent;
using beltatra.Common.Tools;
using beltatra.Gate.QueueProcessing;

namespace beltatra.Gate.SAX.OwnFormatsProcessing
{
	internal class OwnFormatPreprocessor : AQueueProcessor
	{
		private readonly GateEd501 _gate;
		private readonly ConcurrentQueue<Ed501QueueItem> _queue;
		
		public OwnFormatPreprocessor(GateEd501 gate, 
			ConcurrentQueue<Ed501QueueItem> queue, AdaptiveDelay delay) : base(delay)
		{
			_gate = gate;
			_queue = queue;
		}

		/// <summary>
		/// Once the base loop returns, every queued item is dequeued and its source is closed.
		/// </summary>
		protected override void process()
		{
			base.process();

			while (_queue.Count > 0)
			{
				Ed501QueueItem item;

				if (_queue.TryDequeue(out item))
					item.Message.CloseSource();
			}
		}

		/// <summary>
		/// Returns whether any item was handled. error is set if any item failed or the pass threw.
		/// The foreach sees a snapshot of the queue, so items enqueued during a pass wait for the
		/// next one.
		/// </summary>
		protected override bool processIteration(out bool error)
		{
			error = false;
			try
			{
				var hasHadError = false;
				var processed = false;

				foreach (var item in _queue)
				{
					if (_cancellationToken.IsCancellationRequested)
						break;

					if (ReferenceEquals(item.CurrentProcessor, this))
					{
						if (!_gate.preprocessQueueItem(item))
							hasHadError = true;
						processed = true;
					}
				}

				error = hasHadError;
				return processed;
			}
			catch (System.Exception ex)
			{
				logException(_gate.GateName, ex);
				error = true;

				return false;
			}
		}
	}
}
