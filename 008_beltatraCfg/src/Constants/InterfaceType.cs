namespace beltatra.Cfg.Constants
{
	public enum InterfaceType
	{
		/// <summary>
		/// Fixed values; File is 0 and thus the default.
		/// </summary>
		File = 0,
		MQ = 1,
		SVK_MQ = 2,
		SVK_HTTP = 3,
		AMQP = 4,
	}
}
