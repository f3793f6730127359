/*
 * Base for direct-read СВК receivers: GetNextItem asks the injected reader for the first queued
 * message inside doQuery, labelled with the subclass's ProtocolName, and reports the outcome
 * through a GetMessageDataResult. Subclasses supply the protocol name and Delete; GetNextItemAsync
 * just wraps the synchronous call.
 */
using System.Threading.Tasks;
using obveza.Transport.ResultTypes;

namespace obveza.Transport.SvkMqInteraction
{
    public abstract class ASvkMessageReceiver : ASvkSource, IMessageReceiver
    {
        protected readonly IReader Reader;
        protected abstract string ProtocolName { get; }

        public abstract void Delete(SourceItem item);
        public override string UriSource { get { return Reader.UriSource; } }

        protected ASvkMessageReceiver(string uri, GateParameters gate_parameters, IReader reader) :
            base(uri, gate_parameters) { Reader = reader; }

        public virtual SourceItem GetNextItem(out GetMessageDataResult result)
        {
            GetMessageDataResult inner_result = new GetMessageDataResult();
            SourceItem item = null;
            // The delegate runs inside doQuery, which receives the lambda with an isLastAttempt
            // flag; item and inner_result are captured, so their last values after doQuery are
            // what the method returns.
            doQuery(ProtocolName + ".readFirst", (isLastAttempt) =>
            {
                item = Reader.ReadFirst(inner_result);
                if (item == null)
                {
                    // A null item marks that no message is waiting rather than a failure.
                    inner_result.NoNextMessage = true;
                    return;
                }

                // Replaces null data with an empty array so callers can rely on a non-null Data.
                if (item.Data == null)
                    item.Data = new byte[0];

                inner_result.DataRead = true;
                return;
            });
            result = inner_result;
            return item;
        }

        public Task<ReceiveMessageResult> GetNextItemAsync() {
            var m = GetNextItem(out GetMessageDataResult result);
            return Task.FromResult(new ReceiveMessageResult(result, m));
        }
    }
}
