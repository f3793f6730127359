/*
 * Processed-message wrapper for ED514. Its processing-data filename is built from the EDRefId, and
 * the two constructors differ only in whether a workplace number is passed.
 */
using syvelio.Ufebs;
using obveza.Ufebs;
using obveza.Ufebs.Enums;
using beltatra.Gate.ProcessingData;

namespace beltatra.Gate.SAX.SwiftMxProcessing
{
	public class Ed514GateProcessedMessage : ClientProcessedMessage
	{
		/// <summary>
		/// Author "A", date "D" and number "5" give "A_D_5.ED514".
		/// </summary>
		internal static string makeEdRefIdFilename(EDRefID edRefId)
		{
			return edRefId.EDAuthor + "_" + edRefId.EDDate + "_" + edRefId.EDNo + ".ED514";
		}

		public Ed514GateProcessedMessage(string gateName, ED514 ed514, string workplaceNumber)
			: base(gateName, ed514, new MessageProcessingData(makeEdRefIdFilename(ed514), 
				new DocInfo(ed514), DocSource.InputClientElectronicMessage, workplaceNumber))
		{
		}
		
		public Ed514GateProcessedMessage(string gateName, ED514 ed514)
			: base(gateName, ed514, new MessageProcessingData(makeEdRefIdFilename(ed514), 
				new DocInfo(ed514), DocSource.InputClientElectronicMessage))
		{
		}
	}
}
