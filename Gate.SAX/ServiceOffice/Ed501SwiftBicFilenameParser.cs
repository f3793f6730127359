/*
 * Splits a 34-character filename into a sender SWIFT BIC, a receiver SWIFT BIC and a message
 * number, then builds an ED501 from them. The sender is looked up among service office clients by
 * SWIFT BIC, and the receiver in the ServiceOfficeSwiftBic directory. Problems are collected in
 * _errorMessages rather than thrown. CreateEd501 reads the fields that ParseFilename sets, so it
 * is only useful after ParseFilename has returned true.
 */
using obveza.Tools.Extensions;
using beltatra.Cfg;
using beltatra.Cfg.ConfigMappers;
using beltatra.Cfg.EnumTypes;
using beltatra.Cfg.Helpers;
using beltatra.Common.Tools;
using System;

namespace beltatra.Gate.SAX.ServiceOffice {
	internal class Ed501SwiftBicFilenameParser : AEd501FilenameParser {
		#region constants

		private const int S_LEADING_FILE_NAME_LENGTH = 34;

		#endregion constants

		#region AEd501FilenameParser overrides

		public override bool IsIdUis => false;

		protected override bool checkFilenameLength(string filenameWithoutExtension) {
			if (filenameWithoutExtension.Length != S_LEADING_FILE_NAME_LENGTH) {
				_errorMessages.Add(string.Format(Properties.Resource.gateFilenameLengthMismatched, S_LEADING_FILE_NAME_LENGTH));
				return false;
			}

			return true;
		}

		internal override bool ParseFilename(string filename, string filenameWithoutExtension) {
			checkFilenameExtension(filename);
			if (!checkFilenameLength(filenameWithoutExtension)) {
				return false;
			}

			// Dropping the first character leaves 33 characters, and the '#' split must give 11,
			// 11 and 9 characters (1 + 11 + 1 + 11 + 1 + 9 = 34). A different separator count or
			// field width fails the check below.
			var s = filenameWithoutExtension.Substring(1).Split('#');

			if (s.Length != 3 || s[0].Length != 11 || s[1].Length != 11 || s[2].Length != 9) {
				_errorMessages.Add(Properties.Resource.IncorrectFileNameFormat ?? "");
				return false;
			}

			SenderId = s[0];
			ReceiverId = s[1];
			EDNo = s[2];
			return true;
		}

		internal override syvelio.Ufebs.ED501 CreateEd501() {
			var ed501 = new syvelio.Ufebs.ED501();

			var serviceOfficeClientInfo = beltatraCfg.ServiceOfficeClients.GetClientInfoBySwiftBic(SenderId);
			if (serviceOfficeClientInfo == null) {
				_errorMessages.Add(Properties.Resource.gateIsoUcSenderFind);
			}
			// If the lookup fails, EDAuthor and WorkplaceNumber become null and the error stays
			// recorded, but the ED501 is still returned.
			ed501.EDAuthor = serviceOfficeClientInfo?.UIC;
			WorkplaceNumber = serviceOfficeClientInfo?.WorkplaceNumber;

			var itemInfo574 = ServiceOfficeSwiftBic.Instance.find(ReceiverId);
			if (itemInfo574 == null) {
				_errorMessages.Add(Properties.Resource.gateIsoUcRecipientFind);
			}
			ed501.ActualReceiver = itemInfo574?.UIS;

			if (long.TryParse(EDNo, out var value)) {
				EDNoValue = value;
				ed501.EDNo = value.ToString();
			}
			// If EDNo is not numeric, EDNoValue keeps its earlier value and ed501.EDNo stays
			// unset, so the range test checks that earlier value.
			if (EDNoValue < EdNoRange.GetMin(SequenceType.ED501) || EDNoValue > EdNoRange.GetMax(SequenceType.ED501)) {
				_errorMessages.Add(Properties.Resource.gateIsoMessageNumber);
			}
			ed501.EDDate = OperatorConfigMapper.Processing.ProcessingDate.ToGostDateString();

			return ed501;
		}

		#endregion AEd501FilenameParser overrides
	}
}
