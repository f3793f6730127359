using beltatra.Cfg.ConfigReaders;
using beltatra.Cfg.SectionMappers;

namespace beltatra.Cfg.ConfigMappers
{
	/// <summary>
	/// Без контроля целостности конфигурации.
	/// Вызов проверки целостности _startupCfg.CheckHashCfg();
	/// будет выдавать ложные результаты (начальное состояние).
	/// Кроме того запись конфигурации будет выдавать ложные результаты.
	/// </summary>
	public  sealed class StartupConfigMapper: ConfigMapperBase
	{
		#region Private Fields

		/// <summary>
		/// Created eagerly on first use of the type; the constructor also fills the static Startup.
		/// </summary>
		private static readonly StartupConfigMapper _startupConfigMapper = new StartupConfigMapper();

		#endregion
		#region CTOR

		private StartupConfigMapper()
			: base(new BeltatraCfgData("startup.cfg"))
		{
			Startup = new StartupMapper(_configReader);
		}

		#endregion

		#region Properties

		public static StartupConfigMapper Instance
		{
			get { return _startupConfigMapper; }
		}

		public static StartupMapper Startup { get; private set; }
		
		/// <summary>
		/// Loads a separate instance so a load error surfaces without changing the shared startup
		/// data.
		/// </summary>
		public override void CheckHashCfg()
		{
			CheckFileExisting();
			var tmp = new BeltatraCfgData("startup.cfg");
			tmp.Load();
		}
		#endregion
	}
}
