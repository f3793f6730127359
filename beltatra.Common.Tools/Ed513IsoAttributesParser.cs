/*
 * Accepts for ED513 only formats that match auth.NNN.NNN.NN in full. For every auth message it
 * takes the terminal session number from GrpHdr/MsgId, and it throws IsoDocumentException when the
 * format is wrong or the id is absent.
 */
using System.Text.RegularExpressions;
using System.Xml;
using beltatra.Common.Tools.Properties;

namespace beltatra.Common.Tools
{
	public class Ed513IsoAttributesParser : Iso20022AttributesParser
	{
		private static readonly Regex FormatAuthRegex = new Regex(@"^auth\.\d{3}\.\d{3}\.\d{2}$");

		protected bool isValidFormat(string format)
		{
			return FormatAuthRegex.IsMatch(format);
		}

		protected override void checkFormat(string format)
		{
			if (!isValidFormat(format))
				throw new IsoDocumentException(string.Format(Resource.beltatraCommIso20022IncorrectFormat, format, "ED513"));
		}
		protected override string getTerminalSessionNumber(XmlNodeList nodeList, string formatType)
		{
			string id = findTerminalSessionNum(nodeList, "GrpHdr", "MsgId");
			if (id == null)
				throw new IsoDocumentException(Resource.beltatraCommIso20022IdNotFound);
			return id;
		}
	}
}
