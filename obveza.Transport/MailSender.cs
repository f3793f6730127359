/*
 * Sends notification mail about connection changes and errors. MailSender builds a subject and a
 * timestamped body, then SendMessage asks GetSmtpClient for a newly configured client for each
 * message, sends through the ISmtpClient wrapper and logs success or failure. Host, port, TLS,
 * sender address and credentials all come from the NotificationConfig passed to the constructor.
 */
using System;
using System.Net;
using System.Net.Mail;
using System.Threading.Tasks;
using obveza.Logs;
using obveza.Transport.Properties;

namespace obveza.Transport
{
    /// <summary>
    /// This wrapper puts the framework SMTP client behind ISmtpClient; Send disposes it, so a wrapper sends one message.
    /// </summary>
    public class SmtpClient : ISmtpClient
    {
        public readonly System.Net.Mail.SmtpClient SystemMailClient;

        public SmtpClient(System.Net.Mail.SmtpClient systemSmtpClient)
        {
            SystemMailClient = systemSmtpClient;
        }
        
		public async Task Send(string from, string recipients, string subject, string body)
		{
			using (SystemMailClient)
				await SystemMailClient.SendMailAsync(from, recipients, subject, body);
		}
	}

	/// <summary>
	/// Базовый класс для отправки сообщений по почте
	/// </summary>
	public abstract class AMailSender
	{
		public abstract void SendConnectionState(string recipients, bool connected, string text);
		public abstract void SendErrorMessage(string recipients, string subject, string text);

		protected AMailSender()
		{
		}
	}

	/// <summary>
	/// Класс отправки сообщений по почте
	/// </summary>
	public class MailSender: AMailSender
	{
		private readonly NotificationConfig _notificationConfig;
    private struct Message
    {
      public string To;
      public string Subject;
      public string Text;
    }
    /// <summary>
    /// Static, so one prefix is shared by every sender's connection-state subject; it is read each
    /// time a subject is built.
    /// </summary>
    public static string ApplicationName { get; set; }
    
    /// <summary>
    /// Имя отправителя сообщения
    /// </summary>
    public string SenderName { get; }

		public MailSender(NotificationConfig notificationConfig, string senderName)
		{
		    SenderName = senderName;
		    _notificationConfig = notificationConfig;
		}

		public override void SendConnectionState(string recipients, bool connected, string text)
		{
			Message message;

			message.To = recipients;
			// The subject is the application name followed by one of two status resources, chosen
			// by the connected flag.
			message.Subject = string.Format(ApplicationName + ": {0}", connected
          ? Resources.trnsConnectionRefusedStatus : Resources.trnsConnectionLostStatus);
			// The body is the local send time, a blank line, then the caller's text.
			message.Text = DateTime.Now + "\r\n\r\n" + text;

            // The task from SendMessage is not awaited, so this returns before the mail goes out,
            // and failures show only in the log.
            SendMessage(message);
		}

		public override void SendErrorMessage(string recipients, string subject, string text)
		{
			Message message;

			message.To = recipients;
			message.Subject = subject;
			message.Text = DateTime.Now + "\r\n\r\n" + text;

            SendMessage(message);
		}

		
      private async Task SendMessage(Message message)
		{
			// Port parsing in GetSmtpClient and SMTP failures both raise inside this try, so they
			// are logged and never reach the caller.
			try
			{
			   await GetSmtpClient().Send(_notificationConfig.from, message.To, message.Subject, message.Text);
			   ObvezaLog.PrintArgs(LogMsgTypes.INF, string.Format(Resources.trnsLogSendNotificationCaption, SenderName),
					Resources.trnsLogSendNotificationSuccess, message.To);
			}
			catch (Exception e)
			{
			    ObvezaLog.PrintArgs(LogMsgTypes.ERR, string.Format(Resources.trnsLogSendNotificationCaption, SenderName),
			        Resources.trnsLogSendNotificationError, e.ToString());
			}
		}

		private ISmtpClient GetSmtpClient()
		{
			// The host setting is split on a colon: "mail:587" gives host mail and port 587, while
			// "mail" alone gets port 25. A non-numeric port makes int.Parse throw.
			var hostParts = _notificationConfig.host.Split(":".ToCharArray());
			var host = hostParts[0];
			var port = hostParts.Length > 1 ? int.Parse(hostParts[1]) : 25;

			var systemSmtpClient = new System.Net.Mail.SmtpClient
			{
					EnableSsl = _notificationConfig.IsStartTlsEnabled,
					Host = host,
					Port = port
			};
			var notificationUser = _notificationConfig.DecryptedUser;
			// An empty decrypted user name falls back to the process's default network
			// credentials.
			if(string.IsNullOrEmpty(notificationUser))
			{
				systemSmtpClient.Credentials = CredentialCache.DefaultNetworkCredentials;
			}
			else
			{
				// For a user such as DOM\name, the text before the first backslash becomes the
				// domain, and the full string is still passed as the user name.
				var domainIndex = notificationUser.IndexOf(@"\");
				var domain = domainIndex >= 0 ? notificationUser.Substring(0, domainIndex) : string.Empty;
				systemSmtpClient.Credentials = new NetworkCredential(notificationUser, _notificationConfig.SecureStringPassword, domain);
			}
			return new SmtpClient(systemSmtpClient);
		}

	}
}
