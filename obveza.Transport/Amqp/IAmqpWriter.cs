/*
 * AMQP writer contract that also lets callers close it.
 */
namespace obveza.Transport.Amqp
{
	public interface IAmqpWriter : IWriter
	{
		void Close();
	}
}
