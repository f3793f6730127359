/*
 * Connection bound to a base URI that sends HttpRequestMessage requests synchronously or
 * asynchronously and returns a wrapped response.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace obveza.Transport.Http
{
    public interface IHttpConnection
    {
        Uri BaseUri { get; }

        void Connect(Uri baseUri);

        void Disconnect();

        Task<IHttpWebResponse> GetResponseAsync(HttpRequestMessage request);

        IHttpWebResponse GetResponse(HttpRequestMessage request);
    }
}
