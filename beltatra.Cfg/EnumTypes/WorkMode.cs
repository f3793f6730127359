namespace beltatra.Cfg.EnumTypes
{
	/// <summary>
	/// ModeDesc maps each member; a new one shows its placeholder until added there.
	/// </summary>
	public enum WorkMode
	{
		Input,
		AutoGate,
		ManualGate,
		Combined,
		Auto,
		Manual,

		/// <summary>
		/// Modes that 001's CommonCfgPage and 010's gates name and test for, with no counterpart
		/// above; they follow Manual so no stored value shifts.
		/// </summary>
		Debug,
		Automation,
		Live,
		LiveManualInputOnly,
		LiveFull,
		DebugFull,
		LocalService,
		DiskInOut,
		BankPfr,
		FullExchange,
		FileToFile,
		MergeAutomat,
		ServiceOffice,
		SWIFT,
		Agent,

		/// <summary>
		/// The service office's mode as GateEd503So names it.
		/// </summary>
		Gateway = ServiceOffice,
	}
}
