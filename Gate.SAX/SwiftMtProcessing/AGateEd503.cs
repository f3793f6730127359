/*
 * Builds the shared stage where ED503 envelopes are signed and then handed on for storage. Derived
 * gates put items into _ed503Queue, and two processors read that same queue. Each item's
 * CurrentProcessor decides which processor acts on it, so an item moves forward by reassignment
 * rather than by moving between queues. Helpers parse an incoming SWIFT MT file into a checked
 * document and resolve a BIC to its UIS.
 */
using System.Collections.Concurrent;
using System.IO;
using System.Threading.Tasks;
using syvelio.Ufebs;
using syvelio.Ufebs.SWIFT;
using obveza.Ufebs.Enums;
using beltatra.Cfg.SectionMappers;
using beltatra.Common.Tools;
using beltatra.Gate.MessageRegistrar;
using beltatra.Gate.QueueProcessing;
using GateResource = beltatra.Gate.SAX.Properties.Resource;

namespace beltatra.Gate.SAX.SwiftMtProcessing
{
    public abstract class AGateEd503 : FileRegistratorGate
    {
        /// <summary>
        /// Items stay in this queue throughout this stage. Ed503Processor and QueueSaver both read
        /// it, and each picks only the items whose CurrentProcessor is itself.
        /// </summary>
        protected readonly ConcurrentQueue<QueueItem> _ed503Queue = new ConcurrentQueue<QueueItem>();

        protected readonly AQueueProcessor _makeKaQueueProcessor;
        protected readonly AQueueProcessor _storeQueueProcessor;
        /// <summary>
        /// This is not set here. When it is null, a missing file during signing is not caught
        /// inside the loop, and the whole iteration fails instead.
        /// </summary>
        protected AQueueProcessor _removeItemQueueProcessor;

        protected abstract bool makeSigEnvelope(QueueItem item);

        protected AGateEd503(string name, GateComponentType componentType, IMessageRegistrarFactory messageRegistrarFactory, CasTransportMapper casTransport, ICasInputChannelParameters gateParameters) : base(name, componentType, messageRegistrarFactory, casTransport, gateParameters)
        {
            _outPath = Cfg.Helpers.Directories.Exchange.Snd;

            _makeKaQueueProcessor = new Ed503Processor<QueueItem>(this, _ed503Queue, new AdaptiveDelay(50, 2));
            _storeQueueProcessor = new QueueSaver<QueueItem>(this, _ed503Queue, new AdaptiveDelay(50, 2));
        }

        public override bool initialize()
        {
            PrintInputSourceParameters();
            PrintOutResourceParameters();
            return true;
        }

        public override RegistrarStatus start()
        {
            base.start();
            // Reports None whatever base.start returns.
            return RegistrarStatus.None;
        }

        /// <summary>
        /// Throws GateSaxException unless the file loads, header blocks 1 and 2 are both present
        /// and correct, and block 2 marks the message as input ("I"). The checks run in that order,
        /// so the first one that fails names the problem.
        /// </summary>
        protected SwiftDocument createSwiftDocument(SwiftMtGateMessage swiftMtMessage)
        {
            var sd = new SwiftDocument();

            if (!sd.Load(swiftMtMessage.InputStream))
            {
                throw new GateSaxException(string.Format("swift: {0} {1}", sd.ErrorMsg, sd.Content));
            }

            if (sd.H1 == null)
                throw new GateSaxException(string.Format(GateResource.gateSwiftBlockNotFoundException, "1",
                    sd.Content));
            if (!sd.H1.IsCorrect)
                throw new GateSaxException(string.Format(GateResource.gateSwiftBlockIncorrectException, "1", sd.Content));

            if (sd.H2 == null)
                throw new GateSaxException(string.Format(GateResource.gateSwiftBlockNotFoundException, "2",
                    sd.Content));
            if (!sd.H2.IsCorrect)
                throw new GateSaxException(string.Format(GateResource.gateSwiftBlockIncorrectException, "2", sd.Content));

            if (sd.H2.IOID != "I")
                throw new GateSaxException(string.Format(GateResource.gateSwiftIncorrectIOException, sd.H2.ToString()));
            return sd;
        }

        /// <summary>
        /// Tries the full 11-character code first and falls back to the 8-character code. Returns
        /// null when neither is listed, which callers turn into an exception.
        /// </summary>
        protected string getUisForSwitfBic(ASwiftBic swiftBic, ASwiftHeader header)
        {
            var itemRf4 = swiftBic.find(header.LTCode11) ?? swiftBic.find(header.LTCode8);
            if (itemRf4 != null)
            {
                return itemRf4.UIS;
            }
            return null;
        }

        protected class Ed503Processor<TQueueItem> : AQueueProcessor
            where TQueueItem : QueueItem
        {
            private readonly AGateEd503 _gate;
            private readonly ConcurrentQueue<TQueueItem> _queue;

            public Ed503Processor(AGateEd503 gate, ConcurrentQueue<TQueueItem> queue, AdaptiveDelay delay) : base(delay)
            {
                _gate = gate;
                _queue = queue;
            }

            /// <summary>
            /// Once base.process returns, any items still queued are dequeued and their sources
            /// closed.
            /// </summary>
            protected override void process()
            {
                base.process();

                while (_queue.Count > 0)
                {
                    if (_queue.TryDequeue(out var queueItem))
                    {
                        queueItem.Message.CloseSource();
                    }
                }
            }

            /// <summary>
            /// Returns true when at least one item owned by this processor was handled. Sets error
            /// when any signing failed or the iteration threw.
            /// </summary>
            protected override bool processIteration(out bool error)
            {
                error = false;

                try
                {
                    if (_queue.Count == 0) { return false; }

                    var hadError = false;
                    var processed = false;

                    // Runs over a snapshot of the queue without dequeuing, and skips items owned
                    // by other processors. hadError and processed are only ever set to true, so
                    // concurrent writes cannot undo each other.
                    Parallel
                        .ForEach(_queue, (item, state) =>
                        {
                            if (_cancellationToken.IsCancellationRequested)
                            {
                                state.Break();
                            }

                            if (item.CurrentProcessor == this)
                            {
                                try
                                {
                                    if (_gate.makeSigEnvelope(item))
                                    {
                                        // Hands the item on to the saver. A failed item keeps this
                                        // processor and is retried on the next iteration.
                                        item.CurrentProcessor = _gate._storeQueueProcessor;
                                    }
                                    else
                                    {
                                        hadError = true;
                                    }
                                }
                                catch (FileNotFoundException ex) when (_gate._removeItemQueueProcessor != null)
                                {
                                    // A missing file is routed to the removal processor when one
                                    // exists. Otherwise the exception leaves Parallel.ForEach
                                    // wrapped in an AggregateException and reaches the outer
                                    // catch.
                                    item.CurrentProcessor = _gate._removeItemQueueProcessor;
                                    hadError = true;

                                    logException(_gate.GateName, (System.Exception) ex);
                                }

                                processed = true;
                            }
                        });

                    error = hadError;
                    return processed;
                }
                catch (System.Exception ex)
                {
                    // Any error from the loop, including one wrapped from a worker, is logged and
                    // reported as a failed iteration with nothing processed.
                    logException(_gate.GateName, ex);
                    error = true;
                    return false;
                }
            }
        }
    }
}
