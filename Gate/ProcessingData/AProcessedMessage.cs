using beltatra.Stg;

namespace beltatra.Gate.ProcessingData
{
	/// <summary>
	/// Base for a message produced by processing a source file. InStorage reports whether Save has
	/// already stored it.
	/// </summary>
	public abstract class AProcessedMessage
	{
		public string	SourceFilename	{ get; }
		protected string	GateName { get; }
		public abstract bool	InStorage	{ get; }


		protected AProcessedMessage( string gateName, string sourceFilename )
		{
			GateName			= gateName;
			SourceFilename		= sourceFilename;
		}

		public abstract void Save( IStorage storage );
	}
}
