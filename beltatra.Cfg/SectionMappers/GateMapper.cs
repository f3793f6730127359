/*
 * Maps the Gates section, whose four path options are stored under keys prefixed with "Gate".
 */
using beltatra.Cfg.ConfigReaders;

namespace beltatra.Cfg.SectionMappers
{
	public sealed class GateMapper : SectionMapperBase
	{
		/// <summary>
		/// Changing this prefix changes all four keys at once, so values already stored under the
		/// old keys would no longer be found.
		/// </summary>
		private static readonly string _prefixOption = "Gate";
		private static readonly string _outOption = nameof(Out);
		private static readonly string _incOption = nameof(Inc);
		private static readonly string _sndOption = nameof(Snd);
		private static readonly string _rcvOption = nameof(Rcv);

		public override string SectionName => "Gates";

		public string? Out
		{
			// Example: Out reads the key "GateOut"; Inc, Snd and Rcv likewise use "GateInc",
			// "GateSnd" and "GateRcv".
			get => GetOption(_prefixOption + _outOption);
			set => SetOption(_prefixOption + _outOption, value);
		}

		public string? Inc
		{
			get => GetOption(_prefixOption + _incOption);
			set => SetOption(_prefixOption + _incOption, value);
		}

		public string? Snd
		{
			get => GetOption(_prefixOption + _sndOption);
			set => SetOption(_prefixOption + _sndOption, value);
		}

		public string? Rcv
		{
			get => GetOption(_prefixOption + _rcvOption);
			set => SetOption(_prefixOption + _rcvOption, value);
		}

		public GateMapper(BeltatraCfgData configReader)
			: base(configReader)
		{
		}
	}
}
