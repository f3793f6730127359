/*
 * Adapts GateParameters to the configuration data, saving the SVK and NTF parameter sets into it
 * under those names. The base is given an empty string.
 */
using beltatra.Cfg.ConfigReaders;

namespace beltatra.Cfg
{
	public sealed class GateParametersWrapper : obveza.Transport.GateParameters
	{
		private readonly BeltatraCfgData _configData;

		public GateParametersWrapper(BeltatraCfgData? configData)
			: base(string.Empty)
		{
			_configData = configData!;
		}

		public void SaveSvk()
		{
			SvkParameters.Save(_configData, "SVK");
		}

		public void SaveNtf()
		{
			NotificationParameters.Save(_configData, "NTF");
		}
	}
}
