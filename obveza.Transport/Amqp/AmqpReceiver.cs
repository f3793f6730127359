/*
 * Adapts an AMQP reader to the receiver interface. Reads go to the reader, and successfully read
 * items pass through the optional data parser. A null file name is replaced by an empty string
 * before the item is returned. Closing and host checks are passed straight to the reader.
 */
using System;
using obveza.Logs;
using obveza.Transport.ResultTypes;

using System.Threading.Tasks;

namespace obveza.Transport.Amqp
{
    /// <summary>
    /// Отвечает за чтение сообщений из очередей amqp-сервера.
    /// </summary>
    public sealed class AmqpReceiver : ASource, IMessageReceiver
    {
        private readonly IAmqpReader _reader;

        private readonly Action<SourceItem> _dataParser;
        
        public AmqpReceiver(string uri, IAmqpReader reader, Action<SourceItem> dataParser)
            :base(uri)
        {
            _reader = reader;
            _dataParser = dataParser;
        }

        public override void Close()
        {
            _reader.Close();
        }
        
        public override async Task CloseAsync()
        {
            await _reader.CloseAsync();
        }

        public SourceItem GetNextItem(out GetMessageDataResult result)
        {
            result = new GetMessageDataResult ();
            SourceItem item = _reader.ReadFirst(result);

            // The parser runs only when data was actually read, so ReadFirst must set the result
            // flag before this check.
            if (result.DataRead)
            {
                _dataParser?.Invoke(item);
            }

            // Callers always get an empty string rather than null for the file name.
            if(item.Filename is null)
            {
                item.Filename = String.Empty;
            }

            return item;
        }

        public async Task<ReceiveMessageResult> GetNextItemAsync()
        {
            ReceiveMessageResult result = await _reader.ReadFirstAsync();
            if(result.DataRead)
            {
                _dataParser?.Invoke(result.SourceItem);
            }

            if(result.SourceItem.Filename is null)
            {
                result.SourceItem.Filename = String.Empty;
            }

            return result;
        }

        public void Delete(SourceItem item)
        {
            _reader.Delete(item);
        }

        public override bool CheckSource()
        {
            // This synchronous check blocks the calling thread until the reader's async
            // availability check returns its bool.
            return _reader.IsHostAvailableAsync().GetAwaiter().GetResult();
        }

        
        public override async Task CheckSourceUnsafeAsync()
        {
            await _reader.IsHostAvailableUnsafeAsync().ConfigureAwait(continueOnCapturedContext: false);
        }
    }
}
