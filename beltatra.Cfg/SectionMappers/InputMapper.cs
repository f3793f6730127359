/*
 * Maps the Input section: a numeric document number seed and one enable flag for each listed ED
 * number, each flag under its own option key.
 */
using beltatra.Cfg.ConfigReaders;
using System;

namespace beltatra.Cfg.SectionMappers
{
	/// <summary>
	/// Document numbers start from 800000000 when no seed is set and are used as the SYVELIO sequence
	/// seed.
	/// </summary>
	public sealed class InputMapper : SectionMapperBase
	{
		/// <summary>
		/// Only this key follows its property name. The flag keys are literals such as
		/// "ED501Enabled", while the properties are named IsEd501Enabled.
		/// </summary>
		private static readonly string _docNumberSeedOption = nameof(DocNumberSeed);
		private static readonly string _ed501EnabledOption = "ED501Enabled";
		private static readonly string _ed503EnabledOption = "ED503Enabled";
		private static readonly string _ed504EnabledOption = "ED504Enabled";
		private static readonly string _ed506EnabledOption = "ED506Enabled";
		private static readonly string _ed509EnabledOption = "ED509Enabled";
		private static readonly string _ed512EnabledOption = "ED512Enabled";
		private static readonly string _ed513EnabledOption = "ED513Enabled";
		private static readonly string _ed514EnabledOption = "ED514Enabled";
		private static readonly string _ed540EnabledOption = "ED540Enabled";
		private static readonly string _ed542EnabledOption = "ED542Enabled";
		private static readonly string _ed573EnabledOption = "ED573Enabled";
		private static readonly string _ed599EnabledOption = "ED599Enabled";

		/// <summary>
		/// The section name is fixed, so every key above is looked up under "Input".
		/// </summary>
		public override string SectionName => "Input";

		public long DocNumberSeed
		{
			// Missing or empty text yields the default. Any other text goes through
			// Convert.ToInt64 and throws FormatException if it is not numeric.
			get => GetOption(_docNumberSeedOption, s => string.IsNullOrEmpty(s) ? 800000000 : Convert.ToInt64(s));
			set => SetOption(_docNumberSeedOption, value);
		}

		public bool IsEd501Enabled
		{
			// These flags are read with GetTrueForOneOrNull, unlike the GetTrueForOne used by the
			// other mappers. All twelve flags share it, so a change there affects every one of
			// them.
			get => GetTrueForOneOrNull(_ed501EnabledOption);
			// Writing goes through SetBooleanOption, the same writer used by the GetTrueForOne
			// flags.
			set => SetBooleanOption(_ed501EnabledOption, value);
		}

		public bool IsEd503Enabled
		{
			get => GetTrueForOneOrNull(_ed503EnabledOption);
			set => SetBooleanOption(_ed503EnabledOption, value);
		}

		public bool IsEd504Enabled
		{
			get => GetTrueForOneOrNull(_ed504EnabledOption);
			set => SetBooleanOption(_ed504EnabledOption, value);
		}

		public bool IsEd506Enabled
		{
			get => GetTrueForOneOrNull(_ed506EnabledOption);
			set => SetBooleanOption(_ed506EnabledOption, value);
		}

		public bool IsEd509Enabled
		{
			get => GetTrueForOneOrNull(_ed509EnabledOption);
			set => SetBooleanOption(_ed509EnabledOption, value);
		}

		public bool IsEd512Enabled
		{
			get => GetTrueForOneOrNull(_ed512EnabledOption);
			set => SetBooleanOption(_ed512EnabledOption, value);
		}

		public bool IsEd513Enabled
		{
			get => GetTrueForOneOrNull(_ed513EnabledOption);
			set => SetBooleanOption(_ed513EnabledOption, value);
		}

		public bool IsEd514Enabled
		{
			get => GetTrueForOneOrNull(_ed514EnabledOption);
			set => SetBooleanOption(_ed514EnabledOption, value);
		}

		public bool IsEd540Enabled
		{
			get => GetTrueForOneOrNull(_ed540EnabledOption);
			set => SetBooleanOption(_ed540EnabledOption, value);
		}

		public bool IsEd542Enabled
		{
			get => GetTrueForOneOrNull(_ed542EnabledOption);
			set => SetBooleanOption(_ed542EnabledOption, value);
		}

		public bool IsEd573Enabled
		{
			get => GetTrueForOneOrNull(_ed573EnabledOption);
			set => SetBooleanOption(_ed573EnabledOption, value);
		}

		public bool IsEd599Enabled
		{
			get => GetTrueForOneOrNull(_ed599EnabledOption);
			set => SetBooleanOption(_ed599EnabledOption, value);
		}

		/// <summary>
		/// Each flag property uses one key field in both its getter and its setter. A new ED flag
		/// therefore needs a new key field and a property that uses it in both accessors.
		/// </summary>
		public InputMapper(BeltatraCfgData configReader) 
			: base(configReader)
		{
		}
	}
}
