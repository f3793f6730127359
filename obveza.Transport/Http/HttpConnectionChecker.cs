/*
 * The loop runs once for each entry of the reserve list, which is built from the configured Host
 * and the ';'-separated reserve hosts, and moves on with ChooseNextHost after each try. Each try
 * makes its own connection with the typed login and no proxy, sends one GET to the configured
 * address moved onto that host, and appends its result to the alert. Cancellation is checked
 * between hosts and before each piece of text, so a request already sent still runs until it
 * answers or times out.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using obveza.Tools;
using obveza.Transport.Properties;

namespace obveza.Transport.Http
{
    /// <summary>
    /// Tries the SVK HTTP server on the main address and each reserve host in turn, with the
    /// login, and writes a text report for each to the check window (as MqConnectionChecker).
    /// </summary>
    public class HttpConnectionChecker
    {
        public HttpConnectionChecker(HttpCheckParameters connectionParameters, IAlert alert)
        {
            _alert = alert;
            _connectionParameters = connectionParameters;
        }

        /// <param name="reservedHosts">разделённая символом ';' строка с адресами host:port</param>
        /// <param name="cancellationToken">Токен нотификации об отмене проверки</param>
        public void CheckConnection(string reservedHosts, CancellationToken cancellationToken)
        {
            // The token is stored in a field so that addAlertText can check it while the hosts are
            // tried.
            _cancellationToken = cancellationToken;
            // The window opens with empty text, which clears any earlier report; everything after
            // this is appended.
            _alert.ShowWindow(Resources.SvkHTTPConnCheckingCaption, "");

            var hosts = new HttpUrlReserveList(_connectionParameters.Host, reservedHosts);
            for (var hostsCounter = 0; hostsCounter < hosts.Length && !cancellationToken.IsCancellationRequested; hostsCounter++)
            {
                tryConnect(hosts.GetCurrentHost());
                hosts.ChooseNextHost();
            }
        }

        private void tryConnect(string host)
        {
            var connection = new HttpConnection(_connectionParameters.Timeout, _connectionParameters.Login, _connectionParameters.Password);
            try
            {
                var url = HttpUrlReserveList.ChangeHost(HttpUrlReserveList.ToHttpUrl(_connectionParameters.Url), host);
                addAlertText("\r\n");
                addAlertText(string.Format(Resources.SvkHTTPConnCheckingDetails, url.Host, url.Port));
                addAlertText("\r\n" + Resources.SvkHTTPConnCheckingText);

                connection.Connect(url);
                using (var response = connection.GetResponse(new HttpRequestMessage(HttpMethod.Get, url)))
                {
                    addAlertText("\r\n" + Resources.svkAuthentication);
                    var status = (int)response.StatusCode;
                    // A 401 without a login means the server asks for one, and a 401 with a login
                    // means that login was refused. Any 2xx counts as success. Other codes are
                    // shown as number and name, for example "404 NotFound".
                    if (response.StatusCode == HttpStatusCode.Unauthorized)
                        addAlertText("\r\n" + (string.IsNullOrEmpty(_connectionParameters.Login) ? Resources.SvkStatusAuthRequired : Resources.SvkStatusAuthFailed));
                    else if (status >= 200 && status < 300)
                        addAlertText("\r\n" + Resources.svkAuthenticationIsSuccessful + "\r\n" + Resources.SvkStatusSuccess);
                    else
                        addAlertText("\r\n" + Resources.SvkStatusQueryExecutionFailed + ": " + status + " " + response.StatusCode);
                }
            }
            catch (Exception ex)
            {
                // A bad address, a network error or a timeout ends up here and is reported; the
                // loop then goes on to the next host.
                addAlertText("\r\n" + Resources.SvkStatusConnectionFailed);
                addAlertText("\r\n" + ex.Message);
                addAlertText("\r\n" + ex);
            }
            finally
            {
                // The client is disposed here whether the try succeeded or failed.
                connection.Disconnect();
            }

            addAlertText("\r\n");
        }

        private void addAlertText(string message)
        {
            // After cancellation, all further text is dropped, so a stopped check writes nothing
            // more.
            if (!_cancellationToken.IsCancellationRequested)
                _alert.AddMessageText(message);
        }

        private readonly IAlert _alert;

        /// <summary>
        /// This is not readonly, because each CheckConnection call replaces it.
        /// </summary>
        private CancellationToken _cancellationToken;
        private readonly HttpCheckParameters _connectionParameters;
    }
}
