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
		ServiceOfficeCombined,

		/// <summary>
		/// Other spellings: 001's ModeCfgPage lists the five modes in this order, and 010 tests
		/// the two agent modes as AGENT and CITY.
		/// </summary>
		Isolated = Participant,
		StandaloneMaster = Agent,
		StandaloneSlave = AgentCombined,
		ServiceOfficeClient = ServiceOffice,
		ServiceOfficeServer = ServiceOfficeCombined,
		AGENT = Agent,
		CITY = AgentCombined
	}
}
