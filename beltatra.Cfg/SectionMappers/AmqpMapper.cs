/*
 * Maps an AMQP connection section whose name is chosen by the caller, so one class can serve
 * several sections. Username and password are stored encrypted. The Decrypted properties decrypt
 * on read and encrypt on write, and XmlIgnore keeps the plain values out of XML serialization.
 */
using System;
using System.Xml.Serialization;
using obveza.Crypto;
using beltatra.Cfg.ConfigReaders;

namespace beltatra.Cfg.SectionMappers
{
	public sealed class AmqpMapper : SectionMapperBase
	{
		private const int DEFAULT_TIMEOUT = 15;
		/// <summary>
		/// The Authority property is stored under the key "Host".
		/// </summary>
		private static readonly string _authorityNameOption = "Host";
		private static readonly string _userNameOption = nameof(Username);
		private static readonly string _passwordOption = nameof(Password);
		private static readonly string _isSslEnabledOption = nameof(IsSslEnabled);
		private static readonly string _isDurableEnabledOption = nameof(IsDurableEnabled);
		private static readonly string _receiveTimeoutOption = nameof(ReceiveTimeout);

		public override string SectionName { get; }

		public string? Authority
		{
			get => GetOption(_authorityNameOption);
			set => SetOption(_authorityNameOption, value);
		}

		public string? Username
		{
			get => GetOption(_userNameOption);
			set => SetOption(_userNameOption, value);
		}

		[XmlIgnore]
		public string? DecryptedUsername
		{
			// Username must already hold the encrypted form, as written through this setter; a
			// value assigned to Username directly is stored unencrypted.
			get => CryptoHelper.DecryptAes(Username, Properties.Resource.AmqpUsername);
			set => Username = CryptoHelper.EncryptAes(value);
		}

		public string? Password
		{
			get => GetOption(_passwordOption);
			set => SetOption(_passwordOption, value);
		}

		[XmlIgnore]
		public string? DecryptedPassword
		{
			get => CryptoHelper.DecryptAes(Password, Properties.Resource.AmqpPassword);
			set => Password = CryptoHelper.EncryptAes(value);
		}

		public bool IsSslEnabled
		{
			get => GetTrueForOne(_isSslEnabledOption);
			set => SetBooleanOption(_isSslEnabledOption, value);
		}

		public bool IsDurableEnabled
		{
			get => GetTrueForOne(_isDurableEnabledOption);
			set => SetBooleanOption(_isDurableEnabledOption, value);
		}

		public int ReceiveTimeout
		{
			// A missing or empty value gives 15; non-numeric text makes Convert.ToInt32 throw
			// FormatException.
			get => GetOption(_receiveTimeoutOption, s => string.IsNullOrEmpty(s) ? DEFAULT_TIMEOUT : Convert.ToInt32(s));
			set => SetOption(_receiveTimeoutOption, value);
		}

		/// <summary>
		/// Unlike the other mappers, which take BeltatraCfgData, this one accepts a nullable
		/// IConfigReader.
		/// </summary>
		public AmqpMapper(IConfigReader? configReader, string sectionName)
			: base(configReader)
		{
			SectionName = sectionName;
		}
	}
}
