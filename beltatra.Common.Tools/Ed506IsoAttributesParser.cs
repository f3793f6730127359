/*
 * Recognises ISO 20022 formats of the camt, pacs and pain families for ED506 and pulls the
 * terminal session number out of the parsed Document node. The base parser calls checkFormat
 * before getTerminalSessionNumber, so the switch only sees format strings that already matched one
 * of the patterns.
 */
using System.Text.RegularExpressions;
using System.Xml;
using beltatra.Common.Tools.Properties;

namespace beltatra.Common.Tools
{
	public class Ed506IsoAttributesParser : Iso20022AttributesParser
	{
		// http://www.cbr.ru/iso20022/
		// Все форматы сообщений находятся в:
		// урл/ISO20022_Messages.html

		private static readonly Regex FormatCamtRegex = new Regex(@"^camt\.\d{3}\.\d{3}\.\d{2}");
		private static readonly Regex FormatPacsRegex = new Regex(@"^pacs\.\d{3}\.\d{3}\.\d{2}");
		private static readonly Regex FormatPainRegex = new Regex(@"^pain\.\d{3}\.\d{3}\.\d{2}");

		protected bool isValidFormat(string format)
		{
			return (FormatCamtRegex.IsMatch(format) || FormatPacsRegex.IsMatch(format) || FormatPainRegex.IsMatch(format));
		}

		protected override void checkFormat(string format)
		{
			if (!isValidFormat(format))
				throw new IsoDocumentException(string.Format(Resource.beltatraCommIso20022IncorrectFormat, format, "ED506"));
		}

		protected override string getTerminalSessionNumber(XmlNodeList nodeList, string formatType)
		{
			string id = null;
			// The first 12 characters leave out the two-digit version, so camt.056.001.08 and
			// camt.056.001.09 take the same branch. The three listed camt formats carry the id in
			// Assgnmt/Id, and every other format reads it from GrpHdr/MsgId.
			switch (formatType.Substring(0, 12))
			{
				case "camt.029.001":
				case "camt.035.001":
				case "camt.056.001":
					id = findTerminalSessionNum(nodeList, "Assgnmt", "Id");
					break;
				default:
					id = findTerminalSessionNum(nodeList, "GrpHdr", "MsgId");
					break;
			}

			if (id == null)
				throw new IsoDocumentException(Resource.beltatraCommIso20022IdNotFound);
			return id;
		}
	}
}
