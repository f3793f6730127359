/*
 * Builds the filter row for one column by looking up the column attribute's descriptor and
 * choosing a control by its data type. Text gets a text box, and integers, dates and times get
 * range filters. Document type, source, transmit stage, state and user account get combo boxes,
 * filled from fixed lists or from lookups made at each call. Any other data type yields null,
 * which the caller has to handle.
 */
using System.Linq;
using syvelio.Ufebs;
using obveza.Ufebs.Enums;
using beltatra.Stg;
using beltatra.Usr;

namespace beltatra.Common.UI.FilterTools.Filters
{
	internal static class StorageFilterFactory
	{
		/// <summary>
		/// Document types offered by the document type filter, stored as objects and shown through
		/// their ToString text.
		/// </summary>
		private static readonly object[] _edTypeList =
		{
			DocTypes.ControlResultNotification,
			DocTypes.UniversalTransferDocument,
			DocTypes.GeneralPursposeService,
			DocTypes.OrderingPaymentOrderIncomingService,
			DocTypes.OrderingPaymentOrderRejectService,
			DocTypes.OrderingPaymentOrderServiceLongSettlementDate,
			DocTypes.OrderingPaymentOrderServiceHighPriority,
			DocTypes.OrderingPaymentOrderServicePaymentRequest,
			DocTypes.CollientingPaymentOrderIncomingService,
			DocTypes.CollientingPaymentOrderRejectService,
			DocTypes.ObligatoryPayments,
			DocTypes.PayRqOrder,
			DocTypes.Claim,
			DocTypes.ClaimAnswer,
			DocTypes.ClaimExtended,
			DocTypes.ClaimAnswerExtended,
			DocTypes.ControlCredit,
			DocTypes.PettyCashRecepits,
			DocTypes.Coming,
			DocTypes.Charge,
			DocTypes.BaseLoadingPacket,
			DocTypes.OrderGroup,
			DocTypes.FilePhysLGUVOService,
			DocTypes.ACK,
			DocTypes.RegAccept,
			DocTypes.FileInfConfServicePacket,
			DocTypes.FileInternal,
			DocTypes.FileReciver,
			DocTypes.PayRqAnswer,
		};

		public static StgFilter CreateStorageFilter(in AFilterRecord savedFilterRecord, in Column column)
		{
			StorageAttributeDescriptor filterAttributeDescription = StorageAttributes.GetDescriptor(column.Attribute);

			switch (filterAttributeDescription.DataType)
			{
				case AttributeType.Alphanumeric:
					return new AlphanumericFilter(savedFilterRecord, filterAttributeDescription);

				case AttributeType.Int32:
					// Digit caps of 9 and 18 keep typed values within Int32 and Int64
					// respectively.
					return new PositiveIntegerRangeFilter(savedFilterRecord, filterAttributeDescription, 9);

				case AttributeType.Int64:
					return new PositiveIntegerRangeFilter(savedFilterRecord, filterAttributeDescription, 18);

				case AttributeType.Date:
					return new DateRangeFilter(savedFilterRecord, filterAttributeDescription);

				case AttributeType.Time:
					return new TimeRangeFilter(savedFilterRecord, filterAttributeDescription);

				case AttributeType.DocType:
					// Document type allows several picks, joined by commas into one value.
					return new OverlappedMultiChoiceComboboxFilter(savedFilterRecord, filterAttributeDescription, _edTypeList);

				case AttributeType.DocSource:
				{
					var docSourceList = new[]
					{
						DocInquirer.GetSourceDescription(DocSource.Sent), DocInquirer.GetSourceDescription(DocSource.Aux),
						DocInquirer.GetSourceDescription(DocSource.Received)
					};

					return new ComboBoxFilter(savedFilterRecord, filterAttributeDescription, docSourceList);
				}

				case AttributeType.TransmitStage:
					// Transmit stage offers only the one processing entry.
					return new ComboBoxFilter(savedFilterRecord, filterAttributeDescription, new[]{ Properties.Resources.stgCntrlProcessing });

				case AttributeType.DocState:
				{
					var docStateList = DocInquirer.GetDocStateDescriptionList().ToArray();

					// State uses the single-choice overlapped combo box.
					return new OverlappedComboboxFilter(savedFilterRecord, filterAttributeDescription, docStateList);
				}

				case AttributeType.UserAccount:
				{
					var userList = BeltatraUsr.GetUsers().Select(u => u.UserName).ToArray();
					return new ComboBoxFilter(savedFilterRecord, filterAttributeDescription, userList);
				}
				default:
					// Null here makes the dialog log an error and leave the column out.
					return null;
			}
		}
	}
}
