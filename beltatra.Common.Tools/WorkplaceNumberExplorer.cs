using syvelio.Ufebs;
using obveza.Tools;
using obveza.Ufebs;
using beltatra.Cfg;
using beltatra.Cfg.ConfigMappers;
using beltatra.Common.Tools.Properties;

namespace beltatra.Common.Tools
{
	/// <summary>
	/// Работа со словарем подразделений обработки сообщений через Коммутатор СОП
	/// </summary>
	public static class WorkplaceNumberExplorer
    {
		/// <summary>
		/// Определить номер места ответственности для документа.
		/// </summary>
		public static string GetWorkplaceNumber(ED ed)
		{
			// The document author's UIS identifies the sender.
			string senderUIC = ed.EDAuthor;
			// документ пришел с Шлюза напрямую в составе внутренней квитанции
			//   УИС отправителя - УИС Шлюза
			if (new SoapAddress(beltatraCfg.Envelope.From).UIC.Equals(senderUIC))
				return string.Empty;

			// определим подразделение по УИС, возьмем первое попавшееся, затем проверим по БИК из документа
			bool found = beltatraCfg.ServiceOfficeClients.GetClientInfoByUic(senderUIC, out ServiceOfficeClientInfo so_client_info);
			// A null result means the UIS is not in the service office dictionary. This throws
			// even when the lookup returns false.
			if (so_client_info == null)
				throw new ObvezaException(Resource.ralneVanUimaOfSenderNotInServiceOfficeDictionary);
			// The BIC check only runs when the UIS was found. Otherwise the fallback info from the
			// lookup is used.
			if (found)
			{
				// если отправитель нам известен, то определим подразделение обработки по БИК (у некоторых клиентов отличаются)
				if (ed is IServiceOfficeClientEd svcOfficeEd && !string.IsNullOrEmpty(svcOfficeEd.SenderSWIFTBIC))
				{
					string swiftBic = svcOfficeEd.SenderSWIFTBIC;
					// если БИК непустой, пытаемся определить подразделение обработки по нему. Не получится - значит ошибка
                    if (!string.IsNullOrEmpty(swiftBic))
					{
						// UIS and BIC must both match. A UIS match alone is not accepted when a
						// BIC is given.
						ServiceOfficeClientInfo so_bic_client_info = beltatraCfg.ServiceOfficeClients.GetClientInfoByUicAndSwiftBic(senderUIC, swiftBic);
						if (so_bic_client_info == null)
							throw new ObvezaException(Resource.ralneVanUcForUimaNotMatchedWithServiceOfficeDictionary);
                        else
                            so_client_info = so_bic_client_info;
                    }
				}
			}

			return so_client_info.WorkplaceNumber;
		}
	}
}
