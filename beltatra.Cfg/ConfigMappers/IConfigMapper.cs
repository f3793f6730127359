using obveza.Tools;
using beltatra.Cfg.EnumTypes;
using beltatra.Cfg.ConfigReaders;
using beltatra.Cfg.Constants;

namespace beltatra.Cfg.ConfigMappers
{
	public interface IConfigMapper
	{
		#region Methods
		void CheckHashCfg();

		void Init();

		void Save();

		/// <summary>
		/// In beltatraCfg, Done also saves before releasing the data.
		/// </summary>
		void Done();

		#endregion
	}
}
