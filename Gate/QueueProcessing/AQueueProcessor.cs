/*
 * Runs each queue processor as a background task that repeats processIteration until cancelled,
 * pausing through an AdaptiveDelay between rounds. QueueProcessors groups the processors under one
 * cancellation source. Its Start launches each processor, and its Stop cancels them all and waits
 * for them in reverse order within one shared timeout. A processor cannot be started again until
 * Wait has cleared its task.
 */
using System;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using obveza.Logs;
using obveza.Tools;
using beltatra.Common.Tools;

namespace beltatra.Gate.QueueProcessing
{
	public abstract class AQueueProcessor
	{
		protected CancellationToken _cancellationToken;
		protected readonly AdaptiveDelay _delay;

		private Task _task;

		protected AQueueProcessor(AdaptiveDelay delay)
		{
			_delay = delay;
		}

		/// <summary>
		/// Reached through QueueProcessors.Start; a second start while the task is still set throws
		/// ObvezaException.
		/// </summary>
		void Start(CancellationToken cancellationToken)
		{
			if (_task != null)
			{
				throw new ObvezaException("The " + GetType().Name + " is already started.");
			}

			_cancellationToken = cancellationToken;
			_task = Task.Run(() => process());
		}

		private bool Wait(int timeout)
		{
			if (_task == null)
			{
				return true;
			}

			try
			{
				// The task is cleared in finally even when the wait times out or throws, so a
				// later Wait returns true at once.
				return _task.Wait(timeout);
			}
			finally
			{
				_task = null;
			}
		}

		protected abstract bool processIteration(out bool error);

		protected virtual void process()
		{
			while(! _cancellationToken.IsCancellationRequested)
			{
				bool error;
				// A round that did work without error resets the delay; an idle or failed round
				// waits, passing the error flag so the delay can choose the pause.
				if (processIteration(out error) && !error)
				{
					_delay.Reset();
				} 
				else
				{
					_delay.Wait(error, _cancellationToken);
				}
			}
		}

		/// <summary>
		/// An AggregateException is logged as the outer message plus one tab-indented line per
		/// inner message; the full exception text always goes to the debug log as well.
		/// </summary>
		protected void logException(string gateName, Exception exception)
		{
			if (exception is AggregateException aggregateException)
			{
				var sb = new StringBuilder("\n" + exception.Message + "\n");
				foreach (var innerException in aggregateException.InnerExceptions)
				{
					sb.AppendLine("\t" + innerException.Message);
				}

				ObvezaLog.Print(LogMsgTypes.error, gateName, sb.ToString());
			}
			else
			{
				ObvezaLog.Print(LogMsgTypes.error, gateName, exception.Message);
			}

			ObvezaLog.Print(LogMsgTypes.debug, gateName, $"{exception}");
		}

		public static QueueProcessors CreateQueueProcessors(AQueueProcessor[] processors)
		{
			return new QueueProcessors(processors);
		}

		public class QueueProcessors
		{
			private readonly AQueueProcessor[] _processors;
			private readonly CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();

			internal QueueProcessors(AQueueProcessor[] processors)
			{
				_processors = processors;
			}

			public void Start()
			{
				if (_processors == null)
					return;

				foreach (var processor in _processors)
				{
					processor?.Start(_cancellationTokenSource.Token);
				}
			}

			public bool Stop(int timeout)
			{
				// The token source is disposed when Stop returns by any path, so this group cannot
				// be started or cancelled again afterwards.
				using (_cancellationTokenSource)
				{
					_cancellationTokenSource.Cancel();

					if (_processors == null)
						return true;

					// The array is copied before reversing so the stored order stays the start
					// order; processors are awaited from the last started to the first.
					var processors = new AQueueProcessor[_processors.Length];
					Array.Copy(_processors, processors, _processors.Length);
					Array.Reverse(processors);

					foreach (var processor in processors)
					{
						if (processor == null)
							continue;

						var start = DateTime.UtcNow;
						if (!processor.Wait(timeout))
						{
							return false;
						}
						// The timeout is one budget for all waits: 5000 ms with a first wait of
						// 1200 ms leaves 3800 ms for the next, never below 0. A failed wait
						// returns false at once without waiting for the rest.
						if (timeout != Timeout.Infinite)
							timeout = Math.Max(0, timeout - (int)(DateTime.UtcNow - start).TotalMilliseconds);
					}

					return true;
				}
			}
		}
	}
}
