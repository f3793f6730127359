/*
 * Base for СВК receivers that first list messages and then fetch them one by one. A MessageBuffer
 * created over this instance drives browse, getData and Delete implemented by subclasses,
 * GetNextItem takes items from that buffer, and performAgain asks it to reload the list.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using obveza.Transport.ResultTypes;

namespace obveza.Transport.SvkMqInteraction {
    /// <summary>
    /// Провайдер работы с СВК, способный получать сообщения
    /// с помощью буферизации
    /// </summary>
    public abstract class ABufferedSvkMessageReceiver : ASvkSource, IBufferedMessageReceiver
    {
        protected MessageBuffer ReceivedItems;

        public abstract List<SourceItem> browse();
        public abstract GetMessageDataResult getData(SourceItem item);
        public abstract void Delete(SourceItem item);

        protected ABufferedSvkMessageReceiver(string uri, GateParameters gate_parameters) : base (uri, gate_parameters) {
            // The buffer receives this instance, so subclasses must be ready for browse and
            // getData calls once construction finishes.
            ReceivedItems = new MessageBuffer(this);
        }

        public void performAgain() {
            ReceivedItems.reload();
        }

        public virtual SourceItem GetNextItem(out GetMessageDataResult result) {
            return ReceivedItems.GetNextItem(out result);
        }

        /// <summary>
        /// Runs the synchronous GetNextItem and wraps its outcome in an already completed task; no
        /// work happens asynchronously.
        /// </summary>
        public Task<ReceiveMessageResult> GetNextItemAsync() {
            var m = GetNextItem(out GetMessageDataResult result);
            return Task.FromResult(new ReceiveMessageResult(result, m));
        }
    }
}
