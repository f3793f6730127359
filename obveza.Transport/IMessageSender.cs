/*
 * Message source that sends an outgoing message, raw bytes under a filename, or a source file.
 */
namespace obveza.Transport
{
    public interface IMessageSender : IMessageSource
    {
        ASendResult Put(AOutcomingMessage item);

        ASendResult Put(string filename, byte[] data);

        ASendResult Put(string filename, string sourceFilename);
    }
}
