/*
 * Carries a received message's source item together with the read status, no-next-message flag and
 * operation time copied from an earlier data result.
 */
namespace obveza.Transport.ResultTypes {
    public sealed class ReceiveMessageResult : GetMessageDataResult {
        public ReceiveMessageResult(SourceItem sourceItem) {
            SourceItem = sourceItem;
        }

        public ReceiveMessageResult(GetMessageDataResult that, SourceItem sourceItem) : this(sourceItem) {
            DataRead = that.DataRead;
            NoNextMessage = that.NoNextMessage;
            TimeOfOperation = that.TimeOfOperation;
        }

        public SourceItem SourceItem { get; }
    }
}
