namespace beltatra.Cfg.EnumTypes
{
	public enum BeltatraWorkMode
	{
		/// <summary>
		/// Combined members count under two roles in beltatraCfg's work mode checks.
		/// </summary>
		Participant,
		Agent,
		AgentCombined,
		ServiceOffice,
		ServiceOfficeCombined
	}
}
