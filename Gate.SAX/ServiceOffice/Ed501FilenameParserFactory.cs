/*
 * Gives the abstract ED501 filename-parser factory its two concrete parsers, creating a new
 * instance on every call.
 */
namespace beltatra.Gate.SAX.ServiceOffice
{
	internal class Ed501FilenameParserFactory : AEd501FilenameParserFactory
	{
		protected override AEd501FilenameParser createUicFilenameParser() { return new Ed501UicFilenameParser(); }

		protected override AEd501FilenameParser createSwiftBicFilenameParser() { return new Ed501SwiftBicFilenameParser(); }
	}
}
