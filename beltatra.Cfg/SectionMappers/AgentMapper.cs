/*
 * Maps the Agent configuration section. Each property reads and writes one named option through
 * the base class: strings as given, and flags through GetTrueForOne and SetBooleanOption. Every
 * key except the validation key is taken from a property name, so renaming a property changes the
 * key it looks up in existing configuration.
 */
using beltatra.Cfg.ConfigReaders;

namespace beltatra.Cfg.SectionMappers
{
	public sealed class AgentMapper : SectionMapperBase, ICasInOutChannelParameters, ICasInputChannelParameters, ICasOutputChannelParameters
	{
		private static readonly string _inOption = nameof(In);
		private static readonly string _inAmqpOption = nameof(InAmqp);
		private static readonly string _inEnabledOption = nameof(InEnabled);
		private static readonly string _outOption = nameof(Out);
		private static readonly string _outAmqpOption = nameof(OutAmqp);
		private static readonly string _outEnabledOption = nameof(OutEnabled);
		/// <summary>
		/// Stored under the key "OutSubDirCreate", which is the property name, not the field name.
		/// </summary>
		private static readonly string _outSubfolderCreateOption = nameof(OutSubDirCreate);
		/// <summary>
		/// This key is a lower-case literal, unlike the others, so the Validate property can be
		/// renamed without changing the stored key.
		/// </summary>
		private static readonly string _validationOption = "validate";

		/// <inheritdoc />
		public override string SectionName => "Agent";

		/// <inheritdoc />
		public string? In
		{
			get => GetOption(_inOption);
			set => SetOption(_inOption, value);
		}

		public string? InAmqp
		{
			get => GetOption(_inAmqpOption);
			set => SetOption(_inAmqpOption, value);
		}

		/// <inheritdoc />
		public bool InEnabled
		{
			get => GetTrueForOne(_inEnabledOption);
			set => SetBooleanOption(_inEnabledOption, value);
		}

		/// <inheritdoc />
		public string? Out
		{
			get => GetOption(_outOption);
			set => SetOption(_outOption, value);
		}

		public string? OutAmqp
		{
			get => GetOption(_outAmqpOption);
			set => SetOption(_outAmqpOption, value);
		}

		/// <inheritdoc />
		public bool OutEnabled
		{
			get => GetTrueForOne(_outEnabledOption);
			set => SetBooleanOption(_outEnabledOption, value);
		}

		public bool OutSubDirCreate
		{
			get => GetTrueForOne(_outSubfolderCreateOption);
			set => SetBooleanOption(_outSubfolderCreateOption, value);
		}

		public bool Validate
		{
			get => GetTrueForOne(_validationOption);
			set => SetBooleanOption(_validationOption, value);
		}

		/// <summary>
		/// All options go through the base class to the configuration data passed here.
		/// </summary>
		public AgentMapper(BeltatraCfgData configReader)
			: base(configReader)
		{
		}
	}
}
