/*
 * Minimal writer contract: send one outgoing message and return its send result.
 */
namespace obveza.Transport
{
    public interface IWriter
    {
        ASendResult Write(AOutcomingMessage item);
    }
}
