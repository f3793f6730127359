namespace beltatra.Common.Tools
{
	/// <summary>
	/// Checks each document carried in an envelope's containers against its XSD schemas; the schema
	/// errors go to the log file, and a refused container is kept as a message of the helper.
	/// </summary>
	public interface IContainerValidator
	{
		bool ValidateContainers(string logFileName, bool strong);
	}
}
