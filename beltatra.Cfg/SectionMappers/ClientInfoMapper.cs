/*
 * Maps the ClientInfo section: the UIC, the client name, and a client list kept as an array option
 * through GetArrayOption and SetArrayOption.
 */
using beltatra.Cfg.ConfigReaders;

namespace beltatra.Cfg.SectionMappers
{
	public sealed class ClientInfoMapper : SectionMapperBase
	{
		/// <summary>
		/// Uic is stored under "UIC" and ClientList under "clientList", not under their property
		/// names.
		/// </summary>
		private static readonly string _uicOption = "UIC";
		private static readonly string _clientNameOption = nameof(ClientName);
		private static readonly string _clientListOption = "clientList";

		public override string SectionName => "ClientInfo";

		public string? Uic
		{
			get => GetOption(_uicOption);
			set => SetOption(_uicOption, value);
		}

		public string? ClientName
		{
			get => GetOption(_clientNameOption);
			set => SetOption(_clientNameOption, value);
		}

		public string[]? ClientList
		{
			get => GetArrayOption(_clientListOption);
			set => SetArrayOption(_clientListOption, value);
		}

		public ClientInfoMapper(BeltatraCfgData configReader)
			: base(configReader)
		{
		}
	}
}
