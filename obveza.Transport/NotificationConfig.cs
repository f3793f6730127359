using obveza.Tools;

namespace obveza.Transport
{
	public class NotificationConfig : ConfigSection
	{
		/// <summary>
		/// This prefix is returned to ConfigSection to name the subsection that holds these
		/// settings.
		/// </summary>
		private const string subSectionPrefix = "ntf-";
		protected override string GetSubSectionPrefix()
		{
			return subSectionPrefix;
		}

		/// <summary>
		/// С отправкой на почту при подключении/отключении
		/// </summary>
		public bool bSendOnConnection { get; set; }

		/// <summary>
		/// Выводить сообщения на экран (на случай, если кто-то будет следить)
		/// </summary>
		public bool bMsgOnScreen { get; set; }

		/// <summary>
		/// Выводить сообщения в почту
		/// </summary>
		public bool bMsgOnMail { get; set; }

		/// <summary>
		/// С отправкой на почту при ошибках
		/// </summary>
		public bool bSendOnError { get; set; }

		/// <summary>
		/// Тюпль получателей email при подключении/отключении
		/// </summary>
		public string addrConnectionTo { get; set; }

		/// <summary>
		/// Тюпль получателей email при ошибках
		/// </summary>
		public string addrErrorTo { get; set; }

		/// <summary>
		/// Хост
		/// </summary>
		public string host { get; set; }

		/// <summary>
		/// Имя пользователя доступа к почтовому серверу
		/// </summary>
		public string user { get; set; }
        
        /// <summary>
        /// Пользователя доступа к почтовому серверу
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual string DecryptedUser
        {
            get
            {
                // The stored value is encrypted. It is decrypted here, with a resource value as
                // the second argument.
                return Crypto.CryptoHelper.DecryptAes(user, Properties.Resources.EmailUser);
            }
            set
            {
                // Setting this property replaces the raw user field with the encrypted value.
                user = Crypto.CryptoHelper.EncryptAes(value);
            }
        }

		/// <summary>
		/// Пароль доступа к почтовому серверу
		/// </summary>
		public string psw { get; set; }

		/// <summary>
		/// Количество дней "до уведомления администратора"
		/// </summary>
		public int daysAdmin { get; set; }

		/// <summary>
		/// Пароль доступа к почтовому серверу
		/// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
		public virtual string DecryptedPassword
		{
			get
			{
                return Crypto.CryptoHelper.DecryptAes(psw, Properties.Resources.EmailPassword);
			}
			set
			{
				psw = Crypto.CryptoHelper.EncryptAes(value);
			}
		}
		
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public System.Security.SecureString SecureStringPassword
        {
            get
            {
                // The password is built from the encrypted psw field each time it is read, and
                // MailSender passes it into the credential.
                return Crypto.CryptoHelper.GetSecureString(psw, Properties.Resources.EmailPassword);
            }
        }

		/// <summary> Почта отправителя </summary>
		public string from { get; set; }

		/// <summary> Использовать TLS - шифрование подключения </summary>
		public bool IsStartTlsEnabled { get; set; }
	}
}
