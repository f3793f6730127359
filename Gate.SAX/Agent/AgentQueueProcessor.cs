/*
 * Hands the queue items that are assigned to this processor to the gate agent, in parallel, and
 * reports whether any work was done and whether any item failed. Items are never dequeued here.
 * The queue is shared with other processors, and GateAgent.processQueueItem passes an item on by
 * changing its CurrentProcessor. Items that belong to another processor are skipped.
 */
using System;
using System.Collections.Concurrent;
using obveza.Logs;
using beltatra.Common.Tools;
using beltatra.Gate.QueueProcessing;

namespace beltatra.Gate.SAX.Agent
{
    internal class AgentQueueProcessor : AQueueProcessor
    {
        readonly GateAgent _gate;
        readonly ConcurrentQueue<QueueItem> _queue;

        public AgentQueueProcessor(GateAgent gate, ConcurrentQueue<QueueItem> queue, AdaptiveDelay delay) : base(delay)
        {
            _gate = gate;
            _queue = queue;
        }

        /// <summary>
        /// Returns true when at least one owned item was processed. error is true if any item
        /// failed or an exception escaped; that exception is logged under the gate name.
        /// </summary>
        protected override bool processIteration(out bool error)
        {
            try
            {
                if (_queue.Count == 0)
                {
                    error = false;
                    return false;
                }

                var hadError = false;
                var processed = false;
                // Parallel.ForEach walks a snapshot of the ConcurrentQueue, so items enqueued
                // during the pass wait for the next iteration.
                System.Threading.Tasks.Parallel.ForEach(_queue, (item, state) =>
                {
                    if (_cancellationToken.IsCancellationRequested)
                    {
                        state.Break();
                    }

                    if (item.CurrentProcessor != this)
                    {
                        return;
                    }

                    if (!_gate.processQueueItem(item))
                    {
                        hadError = true;
                    }

                    processed = true;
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
