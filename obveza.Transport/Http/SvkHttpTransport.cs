using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using obveza.Logs;
using obveza.Transport.Properties;

namespace obveza.Transport.Http
{
    /// <summary>
    /// Base for SVK HTTP readers and writers, the twin of SvkMqTransport: one connection, and a
    /// call that fails to reach the server moves on to the next reserve host. The server keeps a
    /// queue at the address: GET lists its message ids, one a line; GET with ?id= gives one
    /// message, its format in the Format header; DELETE with ?id= removes it; POST adds one.
    /// </summary>
    public abstract class SvkHttpTransport
    {
        public const string FormatHeader = "Format";

        protected readonly IHttpConnection Connection;
        protected readonly HttpUrlReserveList HostReserveList;
        protected readonly object ConnectionLock = new object();
        private readonly Uri _url;
        private volatile Uri _currentUrl;

        public string UriSource { get { return "svk-http://" + _currentUrl; } }

        /// <param name="uri">"svk-http://" and the server's address, e.g. svk-http://http://host:port/queue</param>
        protected SvkHttpTransport(string uri, IHttpConnection connection, HttpUrlReserveList host_reserve_list)
        {
            _url = _currentUrl = HttpUrlReserveList.ToHttpUrl(uri);
            Connection = connection;
            HostReserveList = host_reserve_list;
            if (HostReserveList != null)
            {
                // The list is shared by every channel to this server, so a switch made by one
                // moves them all; a channel starts on the list's current host.
                HostReserveList.HostChangedEvent += host => _currentUrl = HttpUrlReserveList.ChangeHost(_url, host);
                _currentUrl = HttpUrlReserveList.ChangeHost(_url, HostReserveList.GetCurrentHost());
            }
        }

        /// <summary>
        /// Runs the call on the current host; when the server cannot be reached, moves to the next
        /// host until each has been tried once, then back to the main host and rethrows.
        /// </summary>
        protected void callMethodWithConnection(Action connection_call_method)
        {
            lock (ConnectionLock)
            {
                for (int t = 1; ; t++)
                {
                    try
                    {
                        var url = _currentUrl;
                        if (Connection.BaseUri != url)
                            Connection.Connect(url);
                        connection_call_method();
                        return;
                    }
                    catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException)
                    {
                        Connection.Disconnect();
                        if (HostReserveList == null || HostReserveList.Length < 2)
                            throw;

                        ObvezaLog.Print(LogMsgTypes.Sys_Error, "SvkHttpTransport.connect", e.ToString());
                        if (t >= HostReserveList.Length)
                        {
                            ObvezaLog.PrintArgs(LogMsgTypes.Sys_Error, "reconnect", Resources.trnsRedirectedToMainHostAfterAttemptsOuts, HostReserveList.ChooseMainHost());
                            throw;
                        }
                        var prev = HostReserveList.GetCurrentHost();
                        ObvezaLog.PrintArgs(LogMsgTypes.Sys_Error, "reconnect", Resources.trnsRedirectedAfterConnectionFailed, HostReserveList.ChooseNextHost(), prev);
                    }
                }
            }
        }

        /// <summary>
        /// One request to the queue (to one message with an id); a status other than success
        /// throws SvkTransportException.
        /// </summary>
        protected IHttpWebResponse Send(HttpMethod method, string id = null, byte[] body = null, string format = null)
        {
            var url = Connection.BaseUri.ToString();
            var request = new HttpRequestMessage(method, id == null ? url : url + "?id=" + Uri.EscapeDataString(id));
            if (body != null)
                request.Content = new ByteArrayContent(body);
            if (!string.IsNullOrEmpty(format))
                request.Headers.Add(FormatHeader, format);

            var response = Connection.GetResponse(request);
            var status = (int)response.StatusCode;
            if (status >= 200 && status < 300)
                return response;

            response.Dispose();
            throw new SvkTransportException(response.StatusCode == HttpStatusCode.Unauthorized
                ? Resources.trnsAuthFailedException
                : string.Format(Resources.trnsLogError, status + " " + response.StatusCode));
        }

        public void Close()
        {
            lock (ConnectionLock)
            {
                Connection.Disconnect();
            }
        }
    }
}
