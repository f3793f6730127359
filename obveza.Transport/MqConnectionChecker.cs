/*
 * Checks MQ connectivity for the main host and each reserved host in turn, writing progress and
 * errors to an alert window: the supplied IAlert, or the static Alert when none is given. For
 * every host it rewrites Host and Port on the shared connection parameters, opens a connection,
 * runs a check and reads messages, then moves on whatever the outcome. The original host and port
 * are restored when the walk ends, also on exception.
 */
using System;
using System.Threading;
using obveza.Mq;
using obveza.MqTransport;
using obveza.Tools;
using obveza.Transport.Properties;

namespace obveza.Transport
{
    public class MqConnectionChecker
    {
        public MqConnectionChecker(MqConnectionParameters connectionParameters, IAlert alert)
        {
            _alert = alert;
            _connectionParameters = connectionParameters;
        }

        /// <summary>
        /// Проверка соединния с серверами МО, по списку адресов подключения
        /// </summary>
        /// <param name="reservedHosts">разделённая символом '|' строка с адресами серверов МО</param>
        /// <param name="cancellationToken">Токен нотификации об отмене проверки</param>
        public void CheckConnection(string reservedHosts, CancellationToken cancellationToken)
        {
            // Kept for addAlertText, which stops writing once cancellation is requested.
            _cancellationToken = cancellationToken;
            showAlertWindow(Resources.SvkMQConnCheckingCaption, "");

            // Saved because changeHostTo overwrites these values on the caller's parameters
            // object.
            var mainHost = _connectionParameters.Host;
            var mainPort = _connectionParameters.Port;

            try
            {
                var mqServerReserveList = new MqServerReserveList($"{_connectionParameters.Host}:{_connectionParameters.Port}", reservedHosts);

                // Visits each entry of the list once and stops early on cancellation.
                for (var hostsCounter = 0; (hostsCounter < mqServerReserveList.Length) 
                                           && !cancellationToken.IsCancellationRequested; hostsCounter++)
                {
                    changeHostTo(mqServerReserveList.GetCurrentHost());
                    tryConnect();
                    mqServerReserveList.ChooseNextHost();
                }
            }
            finally
            {
                // Restores the caller's host and port even when the loop throws.
                _connectionParameters.Host = mainHost;
                _connectionParameters.Port = mainPort;
            }
        }

        private void tryConnect()
        {
            // Failures of one host are reported here and do not stop the walk over the others.
            try
            {
                addAlertText("\r\n");
                addAlertText(
                    string.Format(Resources.SvkMQConnCheckingText, _connectionParameters.Host, _connectionParameters.Port,
                        _connectionParameters.ChannelName));

                // The connection is disposed before the success line is written.
                using (var connection = new MqConnection(_connectionParameters))
                {
                    addAlertText(
                        string.Format(Resources.SvkQueueManager, _connectionParameters.QueueManager));

                    addAlertText("\r\n");
                    addAlertText(Resources.svkConnected);

                    //контрольная операция без очереди
                    connection.check();

                    addAlertText(string.Format(Resources.SvkQueueName,
                        _connectionParameters.OutputQueue));
                    // The number of messages returned by getMessages is what gets reported as the
                    // queue depth.
                    var qdoutput = connection.getMessages().Count;
                    addAlertText(string.Format(Resources.SvkQueueName,
                        _connectionParameters.InputQueue));
                    addAlertText(string.Format(Resources.SvkQueueDepth, qdoutput));
                }

                addAlertText(Resources.SvkStatusSuccess);
            }
            catch (MqException mqEx) when (mqEx.Result != null)
            {
                logReasonCode(mqEx.Result.ReasonCode);
                logException(mqEx);
            }
            catch (Exception ex)
            {
                logException(ex);
            }

            addAlertText("\r\n");
        }


        private void changeHostTo(string newHost)
        {
            // 'mq1:1415' gives host mq1 and port 1415. 'mq1', 'mq1:x' and 'mq1:70000' (beyond
            // ushort) keep host mq1 and fall back to port 1414.
            var serverSplit = newHost.Split(':');
            
            _connectionParameters.Host = serverSplit[0];
            if (serverSplit.Length < 2 || !ushort.TryParse(serverSplit[1], out var port))
            {
                _connectionParameters.Port = 1414;
            }
            else
            {
                _connectionParameters.Port = port;
            }
        }

        private void logException(Exception error)
        {
            addAlertText("\r\n" + error.Message);
            addAlertText("\r\n" + error);
        }

        private void logReasonCode(int reasonCode)
        {
            // Known reason codes add a localized hint before the exception text; other codes add
            // nothing.
            switch (reasonCode)
            {
                case 2035:
                    addAlertText("\r\n" + Resources.SvkAuthError);
                    break;
                case 2058:
                    addAlertText(Resources.SvkWrongManager);
                    break;
                case 2085:
                    addAlertText(Resources.SvkWrongQueue);
                    break;
                case 2540:
                    addAlertText(Resources.SvkWrongChannel);
                    break;
                case 2538:
                case 2539:
                    addAlertText(Resources.SvkServerNotFound);
                    break;
            }
        }

        private void showAlertWindow(string caption, string message)
        {
            // Without a supplied alert, the static Alert window is used.
            if (_alert == null)
            {
                Alert.Show(caption, message);
            }
            else
            {
                _alert.ShowWindow(caption, message);
            }
        }

        private void addAlertText(string message)
        {
            // After cancellation nothing more is written, so the checker stops posting to a form
            // that is closing.
            if (_cancellationToken.IsCancellationRequested)
            {
                return;
            }
            if (_alert == null)
            {
                Alert.AddText(message);
            }
            else
            {
                _alert.AddMessageText(message);               
            }
        }

        private readonly IAlert _alert;

        private CancellationToken _cancellationToken;
        private readonly MqConnectionParameters _connectionParameters;
    }
}
