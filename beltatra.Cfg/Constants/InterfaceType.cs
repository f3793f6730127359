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

		/// <summary>
		/// Other spellings in 001, 004, 010, 016 and 027. A folder channel is File (001's service
		/// office pages show the folder for Grpc and ES_AirPlus, the queue for Amqp and beltatra).
		/// </summary>
		FileSystem = File,
		Text = File,
		Default = File,
		Standart = File,
		Grpc = File,
		ES_AirPlus = File,
		Amqp = AMQP,
		eInterfaceAMQP = AMQP,
		INTERFACE_UN = AMQP,
		beltatra = AMQP,
		SvkMq = SVK_MQ,
		IncSVKMq = SVK_MQ,
		SI = SVK_MQ,
		SvkHttp = SVK_HTTP,
		IncSVKHttp = SVK_HTTP,
		SISnIK = SVK_HTTP,
	}
}
