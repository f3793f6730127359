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
	}
}
