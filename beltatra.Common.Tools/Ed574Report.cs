/*
 * Renders an ED574 message as a text report through the AEdReport helpers. It writes a header, the
 * directory mode, the optional initial message reference, then one block per customer with
 * exchange settings and sender lists. Numeric codes become resource texts, codes the switches do
 * not know are printed raw, and empty optional fields are left out. Each customer block ends with
 * a dashed separator line.
 */
using System;
using System.Collections.Generic;
using syvelio.Ufebs;
using obveza.Tools;
using obveza.Ufebs.Enums;
using beltatra.Common.Tools.Properties;

namespace beltatra.Common.Tools
{
	internal class Ed574Report : AEdReport
	{
		private readonly ED574 _ed574;

		public Ed574Report(ED574 ed, IReportWriter sw)
			: base(ed, sw)
		{
			_ed574 = ed;
		}

		public void Generate()
		{
			WriteLine(GetEDDesc(DocTypes.ED574));
			WriteTitleEsid();
			WriteLine();
			// Write is used rather than WriteLine, so the mode text chosen by the switch below
			// lands on the same line as its caption.
			Write(Resource.beltatraCommED574DictionMode);

			switch (_ed574.DictionMode)
			{
				case "1":
					WriteLine(Resource.beltatraCommED574ModeByReglament);
					break;
				case "2":
					WriteLine(Resource.beltatraCommED574Mode2ByQuery);
					break;
				case "3":
					WriteLine(Resource.beltatraCommED574Mode3AfterCorrection);
					break;
				case "4":
					WriteLine(Resource.beltatraCommED574Mode4AddedOrDeletedUsers);
					break;
				default:
					WriteLine(_ed574.DictionMode);
					break;
			}

			if (_ed574.InitialED != null)
				WriteEDRefID(Resource.beltatraCommInitialMessID, _ed574.InitialED);

			WriteLine();
			WriteLine(Resource.beltatraCommED574ClientsInfo);
			WriteLine();

			foreach (SyvelioCustomerInfo syvelioCustomerInfo in _ed574.SyvelioCustomerInfo)
			{
				WriteSyvelioCustomerInfoName(String.Format(Resource.beltatraCommED574ClientName, syvelioCustomerInfo.Name));

				if (!String.IsNullOrEmpty(syvelioCustomerInfo.EnglishName))
					WriteSyvelioCustomerInfoName(String.Format(Resource.beltatraCommED574ClientEnglishName, syvelioCustomerInfo.EnglishName));

				WriteLine(Resource.beltatraCommED574ClientUID, syvelioCustomerInfo.UIS);
				WriteLine(Resource.beltatraCommED574ClientPBRBIC, syvelioCustomerInfo.BIC);
				if (!String.IsNullOrEmpty(syvelioCustomerInfo.SWIFTBIC))
					WriteLine(Resource.beltatraCommED574ClientKP, syvelioCustomerInfo.SWIFTBIC);
				WriteIsFreeServices(Resource.beltatraCommED574IsPayFreeClient, syvelioCustomerInfo.IsFreeServices);
				WriteIsFreeServices(Resource.beltatraCommED574IsPayFreeClientIncoming, syvelioCustomerInfo.IsFreeIncomingServices);
				WriteIsSuspensedExchange(syvelioCustomerInfo.IsSuspensedExchange);
				WriteIsDailyDispatchES(syvelioCustomerInfo.IsDailyDispatchES);
				WriteChangeType(syvelioCustomerInfo.ChangeType);
				if (!String.IsNullOrEmpty(syvelioCustomerInfo.AUIS))
					WriteLine(String.Format(Resource.beltatraCommED574ClientAUID, syvelioCustomerInfo.AUIS));
				WriteExchangeInfo(syvelioCustomerInfo.ESExchangeInfo);
				WriteLine(" --------------------------------------------------------------------------------");
			}
		}

		private void WriteSyvelioCustomerInfoName(string customerName)
		{
			// StrSplit200 cuts the name with 60 as its width argument. The first piece is printed
			// as is, each later piece is indented by two spaces, and an empty result prints
			// nothing.
			var parts = GenerateReportsHelper.StrSplit200(customerName, 60);
			if (parts.Length != 0)
				WriteLine(parts[0]);
			for (int i = 1; i < parts.Length; i++)
				WriteLine("  " + parts[i]);
		}

		/// <summary>
		/// Shared by the paid and incoming-paid flags. Code 1 becomes the yes text and code 2 the
		/// no text, any other non-empty code is printed raw after the caption, and an empty code
		/// prints no line.
		/// </summary>
		private void WriteIsFreeServices(string servicesName, string isFreeServices)
		{
			if (String.IsNullOrEmpty(isFreeServices))
				return;
			switch (isFreeServices)
			{
				case "1":
					isFreeServices = Resource.beltatraCommED574IsPayFreeClientYes;
					break;
				case "2":
					isFreeServices = Resource.beltatraCommED574IsPayFreeClientNo;
					break;
			}
			WriteLine(servicesName, isFreeServices);
		}

		private void WriteIsSuspensedExchange(string isSuspensedExchange)
		{
			if (String.IsNullOrEmpty(isSuspensedExchange))
				return;
			switch (isSuspensedExchange)
			{
				case "1":
					isSuspensedExchange = Resource.beltatraCommED574ExchangeModeUnlimited;
					break;
				case "2":
					isSuspensedExchange = Resource.beltatraCommED574ExchangeModePaused;
					break;
			}
			WriteLine(Resource.beltatraCommED574ExchangeMode, isSuspensedExchange);
		}

		private void WriteIsDailyDispatchES(string isDailyDispatchES)
		{
			if (String.IsNullOrEmpty(isDailyDispatchES))
				return;

			switch (isDailyDispatchES)
			{
				case "1":
					isDailyDispatchES = Resource.beltatraCommED574DailyBillingDoNotSend;
					break;
				case "2":
					isDailyDispatchES = Resource.beltatraCommED574DailyBillingSend;
					break;
			}
			WriteLine(Resource.beltatraCommED574DailyBilling, isDailyDispatchES);
		}

		/// <summary>
		/// Code 3 is the extra case here. As with the other flag writers, an unknown code is shown
		/// raw.
		/// </summary>
		private void WriteChangeType(string changeType)
		{
			if (String.IsNullOrEmpty(changeType))
				return;

			switch (changeType)
			{
				case "1":
					changeType = Resource.beltatraCommED574StatusUpdateAddUser;
					break;
				case "2":
					changeType = Resource.beltatraCommED574StatusUpdateDelUser;
					break;
				case "3":
					changeType = Resource.beltatraCommED574StatusUpdateExchMode;
					break;
			}
			WriteLine(Resource.beltatraCommED574StatusUpdate, changeType);
		}

		/// <summary>
		/// The service code and begin date are always printed for each entry. End date, size limit
		/// and ARM number appear only when non-empty, and the sender heading and list only when the
		/// list is non-null and non-empty.
		/// </summary>
		private void WriteExchangeInfo(List<ESExchangeInfo> esExchangeInfo)
		{
			foreach (var esInfo in esExchangeInfo)
			{
				Write(Resource.beltatraCommED574ServiceCodeCaption);
				WriteLine(GetServicesCode(esInfo.ServicesCode));
				WriteLine(Resource.beltatraCommED574MessExchangeBeginDate, StringToDate(esInfo.BeginDate));
				if (!String.IsNullOrEmpty(esInfo.EndDate))
					WriteLine(Resource.beltatraCommED574MessExchangeEndDate, StringToDate(esInfo.EndDate));
				if (!String.IsNullOrEmpty(esInfo.ESSize))
					WriteLine(Resource.beltatraCommED574MaxMessSize, esInfo.ESSize);
				if (!String.IsNullOrEmpty(esInfo.ARMNo))
					WriteLine(Resource.beltatraCommED574ARMNo, esInfo.ARMNo);

				if (esInfo.SYVELIOSenderInfo != null && esInfo.SYVELIOSenderInfo.Count > 0)
				{
					WriteLine(Resource.beltatraCommED574MessSenderInfo);
					foreach(var syvelioInfo in esInfo.SYVELIOSenderInfo)
						WriteSenderInfo(syvelioInfo);
				}
			}
		}

		private void WriteSenderInfo(SyvelioSenderInfo syvelioInfo)
		{
			// The second placeholder gets the formatted SWIFT BIC text when one is set and an
			// empty string otherwise.
			WriteLine(Resource.beltatraCommED574UniqueID, syvelioInfo.UIS, !String.IsNullOrEmpty(syvelioInfo.SWIFTBIC) ? String.Format(Resource.beltatraCommLogKP, syvelioInfo.SWIFTBIC) : String.Empty);

			// Each list has its own row widths: (9, 13) means nine codes on the first row and
			// thirteen on each following row.
			WriteTypeList(syvelioInfo.SWIFTTypeList, "SWIFT MT", 9, 13);
			WriteTypeList(syvelioInfo.TSLCTypeList, "TSLC", 4, 5);
			WriteTypeList(syvelioInfo.ISOTypeList, "ISO", 4, 5);
			WriteTypeList(syvelioInfo.ISOTSTypeList, "ISO TS", 3, 4);
			WriteTypeList(syvelioInfo.ISOCTCCRTypeList, "ISO CTCCR", 3, 4);
			WriteTypeList(syvelioInfo.SWIFTMXTypeList, "SWIFT MX", 3, 4);
		}

		/// <summary>
		/// Prints the caption with the first value, then the remaining values separated by spaces.
		/// Rows are broken by a counter that is reset to zero after each full row.
		/// </summary>
		private void WriteTypeList(List<string> typeList, string title, int maxValuesInFirstRow, int maxValuesInRow)
		{
			if (typeList == null || typeList.Count == 0)
				return;
			Write("    " + Resource.beltatraCommMessTypes, title, typeList[0]);
			// The start value makes the first row short. For (4, 5) the counter starts at 2, and
			// values 1 to 3 raise it to 5 and reset it, so the first row holds indexes 0 to 3 and
			// each later row holds five values.
			int current = (maxValuesInRow - maxValuesInFirstRow + 1);
			for (int j = 1; j < typeList.Count; j++)
			{
				if (current == 0)
				{
					// A zero counter means the previous row is full, so a new line is started and
					// indented under the values.
					WriteLine();
					Write("          ");
				}
				Write(typeList[j] + " ");
				if (++current == maxValuesInRow)
					current = 0;
			}
			WriteLine();
		}
	}
}
