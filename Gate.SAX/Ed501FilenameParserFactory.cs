/*
 * Binds the factory's two choices to Ed501UicFilenameParser and Ed501SwiftBicFilenameParser,
 * creating a new instance per call so each file gets its own error list.
 */
namespace beltatra.Gate.SAX
{
    // ReSharper disable InconsistentNaming : namespaces "NG_NOTICE.FILNOT"
    internal class Ed501FilenameParserFactory : AEd501FilenameParserFactory
    {
        protected override AEd501FilenameParser createUicFilenameParser()
        {
            return new Ed501UicFilenameParser();
        }

        protected override AEd501FilenameParser createSwiftBicFilenameParser()
        {
            return new Ed501SwiftBicFilenameParser();
        }
    }
}
