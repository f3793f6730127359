/*
 * Provides the shared pipeline for gates that build ED514 messages. Finished items wait in one
 * concurrent queue, and each item's CurrentProcessor decides which processor acts on it. The
 * signing processor runs processQueueItem on its own items in parallel. On success the item is
 * handed to the saving processor, and on a missing file it may go to a removal processor. Derived
 * gates supply makeSigEnvelope and decide how the processors are run, while helpers here validate
 * SWIFT MX filenames, parse documents and map BICs to UIS values.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using obveza.Logs;
using obveza.Ufebs;
using beltatra.Cfg.ConfigMappers;
using beltatra.Cfg.EnumTypes;
using beltatra.Cfg.Helpers;
using beltatra.Cfg.SectionMappers;
using beltatra.Common;
using beltatra.Common.Tools;
using beltatra.Gate.MessageRegistrar;
using beltatra.Gate.ProcessingData;
using beltatra.Gate.QueueProcessing;
using beltatra.Gate.SAX.Properties;
using beltatra.Stg;

namespace beltatra.Gate.SAX.SwiftMxProcessing
{
    public abstract class AGateEd514 : FileRegistratorGate
    {
        /// <summary>
        /// Shared by the signing and saving processors. Items never move between queues; only their
        /// CurrentProcessor changes, so each processor has to skip items it does not own.
        /// </summary>
        protected readonly ConcurrentQueue<QueueItem> _ed514Queue = new ConcurrentQueue<QueueItem>();

        protected readonly AQueueProcessor _makeKaQueueProcessor;
        protected readonly AQueueProcessor _storeQueueProcessor;

        /// <summary>
        /// While this is null, a FileNotFoundException from makeSigEnvelope is not caught in
        /// processQueueItem and reaches the processor's general catch instead.
        /// </summary>
        protected AQueueProcessor _removeItemQueueProcessor;

        protected abstract bool makeSigEnvelope(QueueItem item);

        protected AGateEd514(string name, GateComponentType componentType, IMessageRegistrarFactory messageRegistrarFactory, 
            ICasInputChannelParameters gateParameters) :
            base(name, componentType, messageRegistrarFactory, beltatraCfg.CasTransport, gateParameters)
        {
            _outPath = Directories.Exchange.Snd;
            // Both processors read the same queue, so signing always comes before saving only
            // because of each item's CurrentProcessor.
            _makeKaQueueProcessor = new Ed514Processor<QueueItem>(this, _ed514Queue, new AdaptiveDelay(50, 2));
            _storeQueueProcessor = new QueueSaver<QueueItem>(this, _ed514Queue, new AdaptiveDelay(50, 2));
        }

        public override bool initialize()
        {
            PrintInputSourceParameters();
            PrintOutResourceParameters();
            return true;
        }

        /// <summary>
        /// Returns true only when makeSigEnvelope succeeds, after handing the item to the saving
        /// processor. On false the item keeps this processor and is tried again on a later
        /// iteration.
        /// </summary>
        internal bool processQueueItem(QueueItem item)
        {
            try
            {
                if (makeSigEnvelope(item))
                {
                    item.CurrentProcessor = _storeQueueProcessor;
                    return true;
                }

            }
            catch (FileNotFoundException exception) when (_removeItemQueueProcessor != null)
            {
                // A vanished source file cannot be retried, so the item goes to the removal
                // processor while the method still reports failure.
                item.CurrentProcessor = _removeItemQueueProcessor;

                printLog(LogMsgTypes.Error, exception.Message);
                printLog(LogMsgTypes.Debug, exception.ToString());
            }

            return false;
        }

        /// <summary>
        /// Collects every rule the name breaks before throwing, so one exception lists all the
        /// problems. For example, "yyyyMMdd#&lt;11 chars&gt;#&lt;11 chars&gt;#42.ED514" passes when
        /// the date parses, both middle parts are 11 characters long and 42 lies in the local EdNo
        /// range.
        /// </summary>
        protected void ValidateSwiftMxFilename(string filename)
        {
            List<string> errorMessages = new List<string>();

            // The comparison is case-sensitive, so a name ending in ".ed514" is rejected.
            if (Path.GetExtension(filename) != ".ED514"
            )
            {
                errorMessages.Add(Resource.gateServiceOfficeSwiftMxFilenameExtension);
            }

            string[] substrings = Path.GetFileNameWithoutExtension(filename)
                                       .Split(new[] {'#'});

            // The per-part checks run only when splitting on '#' gives exactly four parts, because
            // otherwise the positions would not line up.
            if (substrings.Length != 4)
            {
                errorMessages.Add(Resource.gateSwiftMxFileNameSeparators); // 'В имени файла должно быть 3 разделителя
            }
            else
            {
                if (!DateTime.TryParseExact(substrings[0], "yyyyMMdd", CultureInfo.InvariantCulture,
                                            DateTimeStyles.None, out _))
                {
                    errorMessages.Add(string.Format(Resource.gateIsoDateFormat, substrings[0]));
                }

                if (substrings[1].Length != 11)
                {
                    errorMessages.Add(Resource.gateIsoUcSenderlength);
                }

                if (substrings[2].Length != 11)
                {
                    errorMessages.Add(Resource.gateIsoUcRecipientlength);
                }

                // A non-numeric value fails TryParse and is reported the same way as a number
                // outside the local range.
                if (!long.TryParse(substrings[3], out long number) || number < EdNoRange.GetMin(SequenceType.Local) ||
                    number > EdNoRange.GetMax(SequenceType.Local))
                {
                    errorMessages.Add(Resource.gateIsoMessageNumber);
                }
            }

            CheckErrorMessages(errorMessages, filename);
        }

        private void CheckErrorMessages(List<string> errorMessages, string filename)
        {
            if (errorMessages.Count == 0)
            {
                return;
            }

            string errorMessage = string.Join("; ", errorMessages.ToArray());
            throw new GateSaxException($"{Resource.gateSwiftMxIncorrectFilename}: {filename} ({errorMessage})");
        }

        /// <summary>
        /// Starts the base gate but ignores its status and always reports NOT_USED.
        /// </summary>
        public override RegistrarStatus start()
        {
            base.start();
            return RegistrarStatus.NOT_USED;
        }

        /// <summary>
        /// A failed load throws with the parser's error text and the document's Base64 form, so the
        /// rejected input appears in the log.
        /// </summary>
        protected SwiftMxDocument createSwiftMxDocument(SwiftMxGateMessage swiftsMtMessage)
        {
            SwiftMxDocument sd = new SwiftMxDocument();
            var success = sd.Load(swiftsMtMessage.InputStream);

            if (!success)
            {
                throw new GateSaxException($"swift mx: {sd.ErrorMsg} {sd.Base64Document}");
            }

            return sd;
        }

        /// <summary>
        /// Returns null when the lookup yields null, so callers treat null as an unknown BIC.
        /// </summary>
        protected string getUisForSwitfBic(ASwiftBic swiftBic, string bic)
        {
            var entry = (ItemInfo574) swiftBic.find(bic);
            return entry?.UIS;
        }
    }
    
    /// <summary>
    /// Signs items in the shared ED514 queue without removing them; a signed item changes owner and
    /// is left for the saving processor.
    /// </summary>
    internal class Ed514Processor<TQueueItem> : AQueueProcessor
            where TQueueItem : QueueItem
        {
            private readonly AGateEd514 _gate;
            private readonly ConcurrentQueue<TQueueItem> _queue;

            public Ed514Processor(AGateEd514 gate, ConcurrentQueue<TQueueItem> queue, AdaptiveDelay delay) :
                base(delay)
            {
                _gate = gate;
                _queue = queue;
            }

            /// <summary>
            /// After the base loop returns, leftover items are dequeued and their message sources
            /// are closed.
            /// </summary>
            protected override void process()
            {
                base.process();

                while (_queue.Count > 0)
                {
                    if (_queue.TryDequeue(out TQueueItem item))
                    {
                        item.Message.CloseSource();
                    }
                }
            }

            protected override bool processIteration(out bool error)
            {
                error = false;

                try
                {
                    if (_queue.Count == 0)
                    {
                        return false;
                    }

                    bool hadError = false;
                    bool processed = false;

                    // Enumeration works on a snapshot of the queue, so items added during the pass
                    // wait for the next iteration. Both flags are only ever set to true, so writes
                    // from parallel workers cannot conflict.
                    Parallel.ForEach(_queue, (item, state) =>
                    {
                        if (_cancellationToken.IsCancellationRequested)
                        {
                            state.Break();
                        }

                        // Skips items already handed to the saving or removal processor.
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
                catch (Exception exception)
                {
                    // Any exception, including one that escapes processQueueItem, is logged and
                    // becomes an error result instead of stopping the processor.
                    logException(_gate.GateName, exception);
                    error = true;
                }

                return false;
            }
        }
}
