/*
 * Maps the Envelope section: recipient, sender, priority and message type strings, boolean flags
 * for app message IDs, legacy names, acknowledgement requests and sequencing, and a sequence
 * number seed. Each flag is read with GetTrueForOne and written with SetBooleanOption.
 */
using System;
using beltatra.Cfg.ConfigReaders;

namespace beltatra.Cfg.SectionMappers
{
	public sealed class EnvelopeMapper : SectionMapperBase
	{
		private static readonly string _toOption = nameof(To);
		private static readonly string _fromOption = nameof(From);
		private static readonly string _priorityOption = nameof(Priority);
		/// <summary>
		/// Three keys differ from their property names: "MsgType", "UseAppMsgID" and
		/// "SeqNumberSeed".
		/// </summary>
		private static readonly string _messageTypeOption = "MsgType";
		private static readonly string _useAppMessageIdOption = "UseAppMsgID";
		private static readonly string _useLegacyNameOption = nameof(UseLegacyName);
		private static readonly string _useAckRequestOption = nameof(UseAckRequest);
		private static readonly string _useCryptOption = nameof(UseCrypt);
		private static readonly string _usePackOption = nameof(UsePack);
		private static readonly string _useSequenceOption = nameof(UseSequence);
		private static readonly string _seqNumberSeedOption = "SeqNumberSeed";

		public override string SectionName => "Envelope";

		public string? To
		{
			get => GetOption(_toOption);
			set => SetOption(_toOption, value);
		}

		public string? From
		{
			get => GetOption(_fromOption);
			set => SetOption(_fromOption, value);
		}

		public string? Priority
		{
			get => GetOption(_priorityOption);
			set => SetOption(_priorityOption, value);
		}

		public string? MessageType
		{
			get => GetOption(_messageTypeOption);
			set => SetOption(_messageTypeOption,value);
		}

		public bool UseAppMessageId
		{
			get => GetTrueForOne(_useAppMessageIdOption);
			set => SetBooleanOption(_useAppMessageIdOption, value);
		}

		public bool UseLegacyName
		{
			get => GetTrueForOne(_useLegacyNameOption);
			set => SetBooleanOption(_useLegacyNameOption, value);
		}

		public bool UseAckRequest
		{
			get => GetTrueForOne(_useAckRequestOption);
			set => SetBooleanOption(_useAckRequestOption, value);
		}

		public bool UseCrypt
		{
			get => true;
			set => SetBooleanOption(_useCryptOption, value);
		}

		public bool UsePack
		{
			get => true;
			set => SetBooleanOption(_usePackOption, value);
		}

		/// <summary>
		/// This value is static and fixed: the ID type is always Guid and is never read from the
		/// section.
		/// </summary>
		public static EnumTypes.IDType AppMessageIdType => EnumTypes.IDType.Guid;

		/// <summary>
		/// UseSequence and SequenceNumberSeed are read and written independently, so the seed stays
		/// stored even while the flag is off.
		/// </summary>
		public bool UseSequence
		{ 
			get => GetTrueForOne(_useSequenceOption);
			set => SetBooleanOption(_useSequenceOption, value);
		}

		public long SequenceNumberSeed
		{
			// A missing or empty seed gives 1. Other text goes through Convert.ToInt64, which
			// throws on non-numeric input.
			get => GetOption(_seqNumberSeedOption, s => string.IsNullOrEmpty(s) ? 1 : Convert.ToInt64(s));
			set => SetOption(_seqNumberSeedOption, value);
		}

		public EnvelopeMapper(BeltatraCfgData configReader)
			: base(configReader)
		{
		}
	}
}
