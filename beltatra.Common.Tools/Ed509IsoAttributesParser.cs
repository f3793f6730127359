using System.Text.RegularExpressions;
using System.Xml;
using beltatra.Common.Tools.Properties;

namespace beltatra.Common.Tools
{
	public class Ed509IsoAttributesParser : Iso20022AttributesParser
	{
		/// <summary>
		/// Unlike the ED506 patterns, this one is anchored at both ends.
		/// </summary>
		private static readonly Regex FormatTsinRegex = new Regex(@"^tsin\.\d{3}\.\d{3}\.\d{2}$");

		protected bool isValidFormat(string format)
		{
			return FormatTsinRegex.IsMatch(format);
		}

		protected override void checkFormat(string format)
		{
			if (!isValidFormat(format))
				throw new IsoDocumentException(string.Format(Resource.beltatraCommIso20022IncorrectFormat, format, "ED509"));
		}

		protected override string getTerminalSessionNumber(XmlNodeList nodeList, string formatType)
		{
			// https://www.swift.com/fileadmin/documents/users/operational/lau/IT/XSD_TRANSACTION_STATUS_AND_PAYMENT_CANCELLATION_STATUS_REQUEST_AND_STATUS_REPORT.ZIP

			// Формат пакетного запроса
			//       Наименование параметра 	НП     Тип ТЭ
			// Format/tsin.001.001  /  / /
			// └──ReqGrpInf  / НП    / Составной BusinessPackageRequest (Пакетный запрос об отмене)
			//     └─── GrpId    / НП   / Идентификатор Ид.номер пакетного запроса ТСтрока 35


			// Формат ответа на пакетный запрос
			//      Наименование параметра 	НП     Тип ТЭ
			// Format/tsin.002.001  /  / /
			// └─── StsId    / НП   / Составной PaymentTransactionStatusReport (Отчет об статусе отмены платежной транзакции)
			//      └─── Id  / НП    / Element  Номер экземпляра отчета об состоянии Строка (35)

			// Формат запроса на отмену
			//       Наименование параметра 	НП     Тип ТЭ
			// Format/tsin.003.001  /  / /
			// └─── CxlReqId    / НП   / Составной PaymentTransactionCancellationRequest (Запрос об отмене одного платежа )
			//      └─── Id  / НП    / Element   Номер  экземпляра запроса  на отмену Строка (35)

			string id = null;
			// Formats outside the three listed ones leave id null and end in the "id not found"
			// error.
			switch (formatType.Substring(0, 12))
			{
				case "tsin.001.001":
					id = findTerminalSessionNum(nodeList, "ReqGrpInf", "GrpId");
					break;
				case "tsin.002.001":
					id = findTerminalSessionNum(nodeList, "StsId", "Id");
					break;
				case "tsin.003.001":
					id = findTerminalSessionNum(nodeList, "CxlReqId", "Id");
					break;
			}

			if (id == null)
				throw new IsoDocumentException(Resource.beltatraCommIso20022IdNotFound);
			return id;
		}
	}
}
