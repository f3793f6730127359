/*
 * Connect builds a new HttpClient from delegates that run at that moment, so the login and proxy
 * reflect the configuration as it is then. Requests need Connect first, because _client is null
 * before Connect and after Disconnect. GetResponseAsync sends the request and reads the whole body
 * before returning, then wraps both in a private response type. A single private constructor
 * stores the settings for both public forms: the one built from the SVK section and the one built
 * from a typed login.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace obveza.Transport.Http
{
    /// <summary>
    /// HTTP connection to the SVK server with the settings of the SVK section: timeout, the
    /// application login (answered when the server asks for it) and the proxy.
    /// </summary>
    public class HttpConnection : IHttpConnection
    {
        private readonly int _timeoutSeconds;
        /// <summary>
        /// This returns null when no login applies (UseAppAuth is off, or the typed login is
        /// empty), and the handler then sends no credentials.
        /// </summary>
        private readonly Func<NetworkCredential> _credentials;
        /// <summary>
        /// This is called only when _useProxy is true; the check constructor passes null together
        /// with false, so it is never called there.
        /// </summary>
        private readonly Func<IWebProxy> _proxy;
        private readonly bool _useProxy;
        private HttpClient _client;

        public Uri BaseUri { get; private set; }

        /// <summary>
        /// Credentials are decrypted from the configuration at each Connect.
        /// </summary>
        public HttpConnection(SvkConfig svkConfig)
            : this(svkConfig.TimeOut,
                () => svkConfig.UseAppAuth ? new NetworkCredential(svkConfig.DecryptedAppUser, svkConfig.DecryptedAppPassword) : null,
                svkConfig.ProxyUse,
                () => svkConfig.ProxyDefault ? WebRequest.DefaultWebProxy : new WebProxy(svkConfig.ProxyAddr + ":" + svkConfig.ProxyPort)
                {
                    Credentials = string.IsNullOrEmpty(svkConfig.ProxyUser) ? null
                        : new NetworkCredential(svkConfig.DecryptedProxyUser, svkConfig.DecryptedProxyPassword, svkConfig.ProxyDomain)
                })
        {
        }

        /// <summary>
        /// A connection with a login typed by the user (the connection check); no proxy.
        /// </summary>
        internal HttpConnection(int timeoutSeconds, string login, string password)
            : this(timeoutSeconds, () => string.IsNullOrEmpty(login) ? null : new NetworkCredential(login, password), false, null)
        {
        }

        private HttpConnection(int timeoutSeconds, Func<NetworkCredential> credentials, bool useProxy, Func<IWebProxy> proxy)
        {
            _timeoutSeconds = timeoutSeconds;
            _credentials = credentials;
            _useProxy = useProxy;
            _proxy = proxy;
        }

        public void Connect(Uri baseUri)
        {
            // Any earlier client is disposed first, so a second Connect does not leave the old
            // client open, and new settings take effect.
            Disconnect();
            // With UseProxy false, the handler connects directly and also ignores the system
            // default proxy.
            var handler = new HttpClientHandler { Credentials = _credentials(), PreAuthenticate = true, UseProxy = _useProxy };
            if (_useProxy)
                handler.Proxy = _proxy();
            _client = new HttpClient(handler);
            // Without a timeout in the configuration the client's own default stays.
            if (_timeoutSeconds > 0)
                _client.Timeout = TimeSpan.FromSeconds(_timeoutSeconds);
            BaseUri = baseUri;
        }

        public void Disconnect()
        {
            _client?.Dispose();
            _client = null;
            BaseUri = null;
        }

        public async Task<IHttpWebResponse> GetResponseAsync(HttpRequestMessage request)
        {
            // SendAsync does not throw on error statuses, so a 401 or 404 comes back as a
            // response, and callers read StatusCode to see it.
            var response = await _client.SendAsync(request).ConfigureAwait(false);
            // The body is read into memory here. Each GetStream then returns a new read-only
            // stream over the same bytes, and GetData can be called any number of times.
            return new HttpWebResponse(response, await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false));
        }

        public IHttpWebResponse GetResponse(HttpRequestMessage request)
        {
            // This blocks until the async call is done; the ConfigureAwait(false) calls above keep
            // its continuations off the caller's synchronization context.
            return GetResponseAsync(request).GetAwaiter().GetResult();
        }

        /// <summary>
        /// A response with its body already read.
        /// </summary>
        private sealed class HttpWebResponse : IHttpWebResponse
        {
            private readonly HttpResponseMessage _response;
            private readonly byte[] _data;

            public HttpWebResponse(HttpResponseMessage response, byte[] data)
            {
                _response = response;
                _data = data;
            }

            public HttpStatusCode StatusCode => _response.StatusCode;

            public Stream GetStream() => new MemoryStream(_data, false);

            public byte[] GetData() => _data;

            public string GetHeader(string headerName)
            {
                // Response headers are checked first and content headers second (Content-Type, for
                // example, is a content header). Several values are joined with commas, and null
                // means the header is absent.
                if (_response.Headers.TryGetValues(headerName, out var values)
                    || _response.Content.Headers.TryGetValues(headerName, out values))
                    return string.Join(",", values);
                return null;
            }

            /// <summary>
            /// Only the response message is released; the body array stays readable.
            /// </summary>
            public void Dispose() => _response.Dispose();
        }
    }
}
