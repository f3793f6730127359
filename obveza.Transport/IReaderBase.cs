/*
 * Shared reader contract: read the first item into a result, and delete an item.
 */
namespace obveza.Transport
{
    public interface IReaderBase
    {
        bool Delete(SourceItem item);

        SourceItem ReadFirst(GetMessageDataResult result);
        
    }
}
