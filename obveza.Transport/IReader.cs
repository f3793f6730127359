/*
 * Reader that also exposes its source URI, lists all items and reads one into a result.
 */
using System.Collections.Generic;

namespace obveza.Transport
{
    public interface IReader : IReaderBase
    {
        string UriSource { get; }

        List<SourceItem> BrowseAll();

        bool Read(SourceItem item, GetMessageDataResult result);
    }
}
