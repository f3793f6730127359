/*
 * Base source contract: its URI, sync and async close, CheckSource returning a bool, and
 * CheckSourceUnsafeAsync.
 */
using obveza.Crypto;
using Microsoft.Win32;
using System.Threading.Tasks;

namespace obveza.Transport
{
    public interface IMessageSource
    {
        string UriSource { get; }

        void Close();

        Task CloseAsync();

        bool CheckSource();

        Task CheckSourceUnsafeAsync();
    }
}
