/*
 * Processing stage of AGateEd501: it runs processQueueItem in parallel for the queued items whose
 * CurrentProcessor is this instance.
 */
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using beltatra.Common.Tools;
using beltatra.Gate.QueueProcessing;

namespace beltatra.Gate.SAX.OwnFormatsProcessing
{
	internal class OwnFormatProcessor : AQueueProcessor
	{
		private readonly AGateEd501 _gate;
		private readonly ConcurrentQueue<Ed501QueueItem> _queue;
		
		public OwnFormatProcessor(AGateEd501 gate, 
			ConcurrentQueue<Ed501QueueItem> queue, AdaptiveDelay delay) : base(delay)
		{
			_gate = gate;
			_queue = queue;
		}

		protected override bool processIteration(out bool error)
		{
			error = false;
			try
			{
				if (_queue.Count == 0)
					return false;

				var hadError = false;
				var processed = false;

				// hadError and processed are only ever set to true, so concurrent writes from
				// parallel items all leave the same value.
				Parallel.ForEach(_queue, (item, state) =>
				{
					if (_cancellationToken.IsCancellationRequested)
						state.Break();

					if (ReferenceEquals(item.CurrentProcessor, this))
					{
						if (!_gate.processQueueItem(item))
							hadError = true;
						processed = true;
					}
				});

				error = hadError;
				return processed;
			}
			catch (Exception ex)
			{
				logException(_gate.GateName, ex);
				error = true;

				return false;
			}
		}
	}
}
