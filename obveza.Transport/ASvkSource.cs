/*
 * Base for gate sources that run a query with retries, track whether the link is up, and report
 * each change of that state once. Reports go to the screen through an alert window and by mail, as
 * the gate's notification settings ask. doQuery drives the retries and calls processConnect or
 * processDisconnect, which act only when the state flips. Close sets a volatile flag that the
 * waits between attempts poll, so a running retry loop can stop early.
 */
using System;
using System.Threading;
using obveza.Logs;
using obveza.Tools;
using obveza.Transport.Properties;

namespace obveza.Transport
{
    public abstract class ASvkSource : ASource
    {
        /// <summary>
        /// Throws ArgumentNullException on null parameters. The attempt count and gate name come
        /// from them. A mail sender exists only when mail notification is on, and it is named after
        /// the gate, or DefaultMailSenderName when the gate name is null.
        /// </summary>
        protected ASvkSource(string uri, GateParameters gate_parameters) : base(uri)
        {
            if (gate_parameters == null)
            {
                throw new ArgumentNullException(nameof(gate_parameters));
            }

            attempCount = gate_parameters.SvkParameters.Attempt;
            gateName = gate_parameters.Name;
            gatePrm = gate_parameters;
            if (gatePrm.NotificationParameters.bMsgOnMail)
            {
                MailSender = new MailSender(gatePrm.NotificationParameters, gate_parameters.Name ?? DefaultMailSenderName);
            }
        }

        protected string gateName = "";
        /// <summary>
        /// Starts as true, so a first successful query sends no notice and only the first failure
        /// reports a lost link.
        /// </summary>
        protected bool _isConnected = true;
        protected int attempCount = 3;


        protected volatile bool bTerminate;
        protected readonly MailSender MailSender;
        protected readonly GateParameters gatePrm;

        internal IAlert AlertForm { get; set; }

        public static string DefaultMailSenderName { get; set; } = "";

        protected void processConnect()
        {
            if (_isConnected)
            {
                return;
            }

            _isConnected = true;

            if (gatePrm.NotificationParameters.bMsgOnScreen)
            {
                // Hides the window that processDisconnect created and disposes it when the using
                // block ends.
                using (AlertForm)
                {
                    AlertForm.HideWindow();
                }
            }

            MailSender?.SendConnectionState(gatePrm.NotificationParameters.addrConnectionTo, true, string.Empty);
        }

        protected void processDisconnect(Exception error)
        {
            if (!_isConnected)
            {
                return;
            }

            _isConnected = false;
            if (gatePrm.NotificationParameters.bMsgOnScreen)
            {
                AlertForm = Alert.Create();
                try
                {
                    // ReSharper disable once LocalizableElement
                    AlertForm.ShowWindow(Resources.trnsConnectionLostStatus, $"{gateName}\r\n{DateTime.Now}\r\n{error.Message}");
                }
                catch
                {
                }
            }

            MailSender?.SendConnectionState(gatePrm.NotificationParameters.addrConnectionTo, false, error.ToString());
        }

        protected string doQuery(string query_method_name, QueryMethod query_method)
        {
            string errorMessage = null;
            // With attempCount 3 the counter runs 3, 2, 1. The query gets isLastAttempt true only
            // on the last pass, and up to two 5-second waits separate the attempts. A count of
            // zero or less runs nothing and returns null.
            for (int delay_count = attempCount; delay_count > 0; delay_count--)
            {
                try
                {
                    query_method(delay_count == 1);
                    errorMessage = null;
                    processConnect();
                }
                catch (Exception error)
                {
                    errorMessage = error.Message;
                    ObvezaLog.Print(LogMsgTypes.Warning, $"{gateName} - {query_method_name}", error.ToString());
                    if (delay_count > 1)
                    {
                        // Termination during the wait ends the loop with the last error message
                        // and without a disconnect notice.
                        if (waitOrTerminate(5))
                        {
                            break;
                        }
                    }
                    else
                    {
                        // Only the final failed attempt marks the link as lost.
                        processDisconnect(error);
                    }

                    continue;
                }
                break;
            }

            return errorMessage;
        }

        protected bool waitOrTerminate(int seconds)
        {
            // Polls in 100 ms steps, so 5 seconds means 50 checks and Close takes effect within
            // about a tenth of a second; returns true on termination, false after the full wait.
            for (int i = 0; i < seconds * 10; i++)
            {
                Thread.Sleep(100);
                if (bTerminate)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Закрывает источник сообщений
        /// </summary>
        public override void Close()
        {
            bTerminate = true;
        }

        protected delegate void QueryMethod(bool isLastAttempt);
    }
}
