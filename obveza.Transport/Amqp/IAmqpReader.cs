/*
 * AMQP reader contract adding async receive, host-availability checks and sync and async close.
 */
using System.Threading.Tasks;
using obveza.Transport.ResultTypes;

namespace obveza.Transport.Amqp
{
	public interface IAmqpReader : IReaderBase
	{
		Task<ReceiveMessageResult> ReadFirstAsync();

		Task<bool> IsHostAvailableAsync();

		Task IsHostAvailableUnsafeAsync();

		void Close();

		Task CloseAsync();
	}
}
