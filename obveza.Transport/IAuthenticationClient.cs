/*
 * Internal client contract: bytes available, a stream from Connect, and Close.
 */
using System.IO;

namespace obveza.Transport
{
    internal interface IAuthenticationClient
    {
        int Available { get; }

        Stream Connect();

        void Close();
    }
}
