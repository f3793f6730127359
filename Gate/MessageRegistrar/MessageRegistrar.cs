/*
 * Reads messages from an IMessageReceiver in a background loop and passes each one, wrapped in a
 * new T, to a registration callback. Start checks the callback and the source, then starts the
 * loop with a token from its own cancellation source. Done cancels and disposes that source and
 * closes the receiver. The loop reads one message ahead, which lets it mark the last item of a
 * batch when T is ListedFileInfo. Remove deletes a handled message through the same receiver, and
 * SetUpdateInterval sets the wait used between empty reads and after errors.
 */
using System;
using obveza.Logs;
using obveza.Tools;

namespace beltatra.Gate.MessageRegistrar
{
    using System.Threading;
    using System.Threading.Tasks;

    using obveza.Transport;
    using obveza.Transport.ResultTypes;

    using beltatra.Common.Tools;

    public class MessageRegistrar<T> : IMessageRegistrar where T : QueueFileInfo, new()
    {
        /// <summary>
        /// Start replaces the source and its token when the current token is already cancelled, so
        /// each new start gets a fresh token.
        /// </summary>
        private CancellationTokenSource _source;
        private CancellationToken _cancellationToken;

        private readonly string _gateName;
        private readonly IMessageReceiver _messageReceiver;
        private readonly Action<QueueFileInfo> _messageHandlingContextRegistrar;

        /// <summary>
        /// Seconds to wait between empty reads and after errors. A value of 0 makes Task.Delay
        /// finish at once, so retries follow immediately.
        /// </summary>
        private int _seconds = 1;

        public MessageRegistrar(string gateName, IMessageReceiver messageReceiver, Action<QueueFileInfo> messageHandlingContextRegistrar)
        {
            _gateName = gateName;
            _messageReceiver = messageReceiver;
            _messageHandlingContextRegistrar = messageHandlingContextRegistrar;
            _source = new CancellationTokenSource();
            _cancellationToken = _source.Token;
        }

        /// <summary>
        /// Returns E_EMPTY_DELEGAT when there is no callback, E_HOST_UNAVAILABLE when CheckSource
        /// fails, and E_SUCCESS otherwise, with ErrorCode set to match.
        /// </summary>
        public RegistrarStatus Start( string folderPath )
        {
            if (_messageHandlingContextRegistrar == null)
            {
                ErrorText = AFileRegistrator.aErrorText[RegistrarStatus.E_EMPTY_DELEGAT]; 
                return (ErrorCode = RegistrarStatus.E_EMPTY_DELEGAT);
            }

            if (_cancellationToken.IsCancellationRequested)
            {
                _source?.Dispose();
                _source = new CancellationTokenSource();
                _cancellationToken = _source.Token;
            }
            
            if (!_messageReceiver.CheckSource())
            {
                ErrorText = AFileRegistrator.aErrorText[RegistrarStatus.E_HOST_UNAVAILABLE]; 
                return (ErrorCode = RegistrarStatus.E_HOST_UNAVAILABLE);
            }

            // Not awaited: reading runs in the background and Start returns success right away.
            // The loop keeps the token of this start, so a later Start does not revive it.
            StartMessageReceiving(_cancellationToken);

            return (ErrorCode = RegistrarStatus.E_SUCCESS);
        }

        /// <summary>
        /// Each pass waits for a message with data, wraps it in a new T through Init, reads the
        /// following message, and then registers the wrapped one. Example: with A and B waiting, A
        /// is wrapped and B is read ahead. B then starts the next pass, and if the read after B has
        /// no data, B's ListedFileInfo is marked as the last file.
        /// </summary>
        private async Task StartMessageReceiving(CancellationToken cancellationToken)
        {
            try
            {
                ReceiveMessageResult firstMessage = null;
                while (!cancellationToken.IsCancellationRequested)
                {
                    try
                    {
                        // Passing the read-ahead message in avoids a fresh read when that message
                        // already holds data.
                        firstMessage = await GetMessageAsync(firstMessage, cancellationToken);
                        if (cancellationToken.IsCancellationRequested)
                        {
                            break;
                        }

                        var firstQueueFileInfo = new T();
                        firstQueueFileInfo.Init(firstMessage.SourceItem);

                        var nextMessage = await _messageReceiver.GetNextItemAsync();
                        // No data after this item means it ends the current batch.
                        if (!nextMessage.DataRead && firstQueueFileInfo is ListedFileInfo listedFileInfo)
                        {
                            listedFileInfo.SetLastFile();
                        }

                        // The read-ahead message is taken over first, so an item whose
                        // registration fails is logged and passed over, and the next is kept.
                        firstMessage = nextMessage;
                        _messageHandlingContextRegistrar(firstQueueFileInfo);
                    }
                    catch (Exception e) when (!(e is OperationCanceledException))
                    {
                        ObvezaLog.Print( LogMsgTypes.Error, _gateName, e.Message );
                        // After a receiver or registration error, waits the update interval before
                        // trying again; cancellation during the wait ends the loop through the
                        // outer catch.
                        await Task.Delay( TimeSpan.FromSeconds( _seconds ), cancellationToken );
                    }
                }
            }
            catch (Exception e)
            {
                // Reached when a delay is cancelled, or when any exception is thrown outside the
                // inner try. The loop ends after logging.
                ObvezaLog.Print(LogMsgTypes.Error, _gateName, e.Message);
            }
        }

        /// <summary>
        /// Returns the given message unchanged if it already holds data. Otherwise it reads until
        /// data arrives. If the token is already cancelled, the message comes back as given, which
        /// may be null or a message without data.
        /// </summary>
        private async Task<ReceiveMessageResult> GetMessageAsync( ReceiveMessageResult firstMessage, CancellationToken cancellationToken )
        {
            // With no data the read is retried after the update interval; the receiver stays open,
            // as messages handed on are accepted through it.
            while (!cancellationToken.IsCancellationRequested && (firstMessage == null || !firstMessage.DataRead))
            {
                firstMessage = await _messageReceiver.GetNextItemAsync();

                if (firstMessage.DataRead)
                {
                    break;
                }

                await Task.Delay(TimeSpan.FromSeconds(_seconds), cancellationToken);
            }

            return firstMessage;
        }

        /// <summary>
        /// Cancels only when the token can be cancelled. The source is then disposed and the
        /// receiver closed in either case.
        /// </summary>
        public void Done()
        {
            if (_cancellationToken.CanBeCanceled)
            {
                _source.Cancel();
                ObvezaLog.Print( LogMsgTypes.AdditionallyDebug, _gateName, "Message registrar: cancel token" );
            }

            _source.Dispose();
            ObvezaLog.Print( LogMsgTypes.AdditionallyDebug, _gateName, "Message registrar: Cancellation token source disposed" );
            _messageReceiver.CloseAsync();
        }

        public string ErrorText { get; private set; }
        public RegistrarStatus ErrorCode { get; private set; }


        public void Remove( ASourceGateMessage sourceMessage, string gateName )
        {
            _messageReceiver.Delete(sourceMessage.ReceivedMessage);
        }

        /// <summary>
        /// Takes effect at the next wait, because the loop reads _seconds each time. No lower bound
        /// is applied.
        /// </summary>
        public void SetUpdateInterval( int seconds )
        {
            _seconds = seconds;
        }
    }
}
