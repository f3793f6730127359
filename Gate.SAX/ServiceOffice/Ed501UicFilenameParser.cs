/*
 * Splits a 21 to 29 character filename by fixed positions into a sender UIC, a receiver identifier
 * and a message number. It then builds an ED501 by looking up the sender client by UIC and the
 * receiver through findUIS. Errors are collected rather than thrown, and CreateEd501 depends on
 * the fields set by a successful ParseFilename.
 */
using obveza.Tools.Extensions;
using beltatra.Cfg;
using beltatra.Cfg.ConfigMappers;
using beltatra.Cfg.EnumTypes;
using beltatra.Cfg.Helpers;
using beltatra.Common.Tools;

namespace beltatra.Gate.SAX.ServiceOffice {
	internal class Ed501UicFilenameParser : AEd501FilenameParser {
		#region AEd501FilenameParser overrides

		protected override bool checkFilenameLength(string filenameWithoutExtension) {
			// Rejecting lengths of 20 or less guarantees that the two 10-character substrings
			// below fit and that at least one character is left for the number.
			if (filenameWithoutExtension.Length <= 20 || filenameWithoutExtension.Length > 29) {
				_errorMessages.Add(Properties.Resource.gateServiceOfficeOwnFilenameLength);
				return false;
			}

			return true;
		}

		internal override bool ParseFilename(string filename, string filenameWithoutExtension) {
			checkFilenameExtension(filename);
			if (!checkFilenameLength(filenameWithoutExtension)) {
				return false;
			}

			SenderId = filenameWithoutExtension.Substring(0, 10);
			ReceiverId = filenameWithoutExtension.Substring(10, 10);
			// The number is whatever remains after position 20, so it is 1 to 9 characters long.
			// For example, a 25-character name gives a 5-character EDNo.
			EDNo = filenameWithoutExtension.Substring(20);
			return true;
		}

		internal override syvelio.Ufebs.ED501 CreateEd501() {
			var ed501 = new syvelio.Ufebs.ED501();

			var serviceOfficeClientInfo = beltatraCfg.ServiceOfficeClients.GetClientInfoByUic(SenderId);
			if (serviceOfficeClientInfo == null) {
				_errorMessages.Add(Properties.Resource.gateIsoUimaReceiverFind);
			}
			ed501.EDAuthor = serviceOfficeClientInfo?.UIC;
			WorkplaceNumber = serviceOfficeClientInfo?.WorkplaceNumber;

			var itemInfo574 = ServiceOfficeSwiftBic.Instance.findUIS(ReceiverId);
			if (itemInfo574 == null) {
				_errorMessages.Add(Properties.Resource.gateActualReceiverNotFoundException);
			}
			ed501.ActualReceiver = itemInfo574?.UIS;

			// A non-numeric EDNo leaves ed501.EDNo unset and EDNoValue unchanged, and the range
			// check then records an error or not depending on that earlier value.
			if (long.TryParse(EDNo, out var value)) {
				EDNoValue = value;
				ed501.EDNo = value.ToString();
			}
			if (EDNoValue < EdNoRange.GetMin(SequenceType.ED501) || EDNoValue > EdNoRange.GetMax(SequenceType.ED501)) {
				_errorMessages.Add(Properties.Resource.gateIsoMessageNumber);
			}
			ed501.EDDate = OperatorConfigMapper.Processing.ProcessingDate.ToGostDateString();

			return ed501;
		}

		#endregion AEd501FilenameParser overrides
	}
}
