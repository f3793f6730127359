/*
 * Disposable response exposing the status code, the body as a stream or bytes, and headers by
 * name.
 */
using System;
using System.IO;
using System.Net;

namespace obveza.Transport.Http
{
    public interface IHttpWebResponse : IDisposable
    {
        HttpStatusCode StatusCode { get; }

        Stream GetStream();

        byte[] GetData();

        string GetHeader(string headerName);
    }
}
