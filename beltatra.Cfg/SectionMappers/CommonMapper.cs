/*
 * Maps the Common section: version, install machine name, configuration stage, two work modes and
 * an encryption key base hash. Enums are stored as their integer value in decimal. They are read
 * back through ParseOrDefault with Install, Input or Participant as the default.
 */
using System;
using obveza.Crypto;
using beltatra.Cfg.ConfigReaders;
using obveza.Tools.Extensions;

namespace beltatra.Cfg.SectionMappers
{
	public sealed class CommonMapper : SectionMapperBase
	{
		private const int EMPTY_HASH = -1;
		private static readonly string _versionOption = nameof(Version);
		private static readonly string _installMachineNameOption = nameof(InstallMachineName);
		/// <summary>
		/// The key is the enum type's name, "ConfigStage", not the property name Stage.
		/// </summary>
		private static readonly string _stageOption = nameof(EnumTypes.ConfigStage);
		private static readonly string _modeOption = "Mode";
		private static readonly string _beltatraModeOption = "BELTATRAMode";
		private static readonly string _encryptionKeyBaseHashOption = nameof(EncryptionKeyBaseHash);

		public override string SectionName => "Common";

		public string? Version
		{
			get => GetOption(_versionOption);
			set => SetOption(_versionOption, value);
		}

		public string? InstallMachineName 
		{
			get => GetOption(_installMachineNameOption);
			set => SetOption(_installMachineNameOption, value);
		}

		public EnumTypes.ConfigStage Stage
		{
			get => GetOption(_stageOption, s => s.ParseOrDefault(EnumTypes.ConfigStage.Install));
			// Format "D" writes the number, so a member with value 2 is stored as "2" and not by
			// its name.
			set => SetOption(_stageOption, ((int)value).ToString("D"));
		}

		public EnumTypes.WorkMode Mode
		{
			get => GetOption(_modeOption, s => s.ParseOrDefault(EnumTypes.WorkMode.Input));
			set => SetOption(_modeOption, ((int)value).ToString("D"));
		}

		public EnumTypes.BeltatraWorkMode BeltatraMode
		{
			get => GetOption(_beltatraModeOption, s => s.ParseOrDefault(EnumTypes.BeltatraWorkMode.Participant));
			set => SetOption(_beltatraModeOption, ((int)value).ToString("D"));
		}

		public int EncryptionKeyBaseHash
		{
			// A missing or empty value gives EMPTY_HASH, which is -1. Other text goes through
			// Convert.ToInt32, which throws on non-numeric input.
			get => GetOption(_encryptionKeyBaseHashOption, s => string.IsNullOrEmpty(s) ? EMPTY_HASH : Convert.ToInt32(s));
			set => SetOption(_encryptionKeyBaseHashOption, value);
		}

		public CommonMapper(BeltatraCfgData configReader)
			: base(configReader)
		{
		}
	}
}
