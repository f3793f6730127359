/*
 * Builds the processed-message wrapper for an ED503, whose processing data is named from the
 * message's own reference fields with a ".503" ending.
 */
namespace beltatra.Gate.SAX.SwiftMtProcessing {
	using syvelio.Ufebs;
	using obveza.Ufebs;
	using obveza.Ufebs.Enums;
	using beltatra.Cfg;
	using beltatra.Common.Tools;
	using beltatra.Gate.ProcessingData;

	public class Ed503GateProcessedMessage : ClientProcessedMessage {
		#region Методы

		/// <summary>
		/// For author A, date D and number N this gives "A_D_N.503".
		/// </summary>
		internal static string makeEdRefIdFilename(EDRefID edRefId) {
			return string.Concat(edRefId.EDAuthor, "_", edRefId.EDDate, "_", edRefId.EDNo, ".503");
		}

		#endregion

		#region Constructors

		public Ed503GateProcessedMessage(string gateName, ED503 ed503, string workplaceNumber)
			: base(
				gateName,
				ed503,
				new MessageProcessingData(
					makeEdRefIdFilename(ed503),
					new DocInfo(ed503),
					DocSource.UFEBS,
					workplaceNumber
				)
			) {
		}

		/// <summary>
		/// Same as above but without a workplace number.
		/// </summary>
		public Ed503GateProcessedMessage(string gateName, ED503 ed503)
			: base(
				gateName,
				ed503,
				new MessageProcessingData(
					makeEdRefIdFilename(ed503),
					new DocInfo(ed503),
					DocSource.UFEBS
				)
			) {
		}
		#endregion
	}
}
