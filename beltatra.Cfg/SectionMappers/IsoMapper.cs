/*
 * Maps the ISO section's input folder and enable flag, with keys equal to the property names In
 * and InEnabled.
 */
using beltatra.Cfg.ConfigReaders;

namespace beltatra.Cfg.SectionMappers
{
	public sealed class IsoMapper : SectionMapperBase
	{
		private static readonly string _inEnabledOption = nameof(InEnabled);
		private static readonly string _inOption = nameof(In);

		public override string SectionName => "ISO";

		public string? In
		{
			get => GetOption(_inOption);
			set => SetOption(_inOption, value);
		}

		public bool InEnabled
		{
			// The flag is read with GetTrueForOne and written with SetBooleanOption.
			get => GetTrueForOne(_inEnabledOption);
			set => SetBooleanOption(_inEnabledOption, value);
		}

		public IsoMapper(BeltatraCfgData configReader)
			: base(configReader)
		{
		}
	}
}
