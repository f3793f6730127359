/*
 * Picks an ED501 filename parser from the first character of the file's name without extension.
 * The stripped name is handed back through the out parameter for the parser's ParseFilename, and
 * subclasses supply the two parser kinds.
 */
namespace beltatra.Gate.SAX
{
    using System.IO;
    using beltatra.Gate.SAX.Properties;

    internal abstract class AEd501FilenameParserFactory
    {
        protected abstract AEd501FilenameParser createUicFilenameParser();
        protected abstract AEd501FilenameParser createSwiftBicFilenameParser();

        protected string getFilenameWithoutExtesion(string filename)
        {
            var filenameWithoutExtension = Path.GetFileNameWithoutExtension(filename);
            // A null, empty or extension-only name such as ".ED501" throws here, which also keeps
            // the index read in CreateFilenameParser in range.
            if (string.IsNullOrEmpty(filenameWithoutExtension))
            {
                throw new GateSaxException(Resource.gateOwnIncorrectFilename + " '" + filename + "' - " + Resource.IncorrectFileNameFormat);
            }

            return filenameWithoutExtension;
        }

        public AEd501FilenameParser CreateFilenameParser(string filename, out string filenameWithoutExtension)
        {
            filenameWithoutExtension = getFilenameWithoutExtesion(filename);

            var firstChar = filenameWithoutExtension[0];
            // Only a lowercase 's' selects createSwiftBicFilenameParser, and char.IsDigit accepts
            // any Unicode decimal digit. For example, "1234567890.ED501" goes to the UIC parser,
            // while "S1.ED501" throws.
            if (firstChar.Equals('s'))
            {
                return createSwiftBicFilenameParser();
            }

            if (!char.IsDigit(firstChar))
            {
                throw new GateSaxException(Resource.gateOwnIncorrectFilename + " '" + filename + "' - " + Resource.IncorrectFileNameFormat);
            }

            return createUicFilenameParser();
        }
    }
}
