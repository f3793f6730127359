/*
 * Keeps the service-office part in swift_so.nsi as a UIS-keyed dictionary that each ED574 extends.
 * Besides the customers themselves, every sender listed in their exchange info becomes an entry of
 * its own. The count returned adds 1 per new entry plus what AddSwiftBics returns.
 */
using System.Collections.Generic;
using syvelio.Ufebs;
using obveza.Logs;
using beltatra.Common.Tools.Properties;

namespace beltatra.Common.Tools
{
	internal class ServiceOfficeSwiftBicData : ASwiftBicPart
	{
		private const string FILENAME = "swift_so.nsi";

		public ServiceOfficeSwiftBicData()
			: base(FILENAME, new SwiftBicDictionary())
		{
		}

		protected override int ProcessSyvelioCustomerInfo(List<SyvelioCustomerInfo> customer_info_list)
		{
			var itemCount = 0;

			foreach (SyvelioCustomerInfo cci in customer_info_list)
			{
				ItemInfo574 _info;
				if (!((SwiftBicDictionary)_items).TryGetValue(cci.UIS, out _info))
				{
					_items.Add(new ItemInfo574(cci));
					itemCount++;
				}
				else
				{
					itemCount += _info.AddSwiftBics(cci.SWIFTBIC);
				}

				// Senders are handled after their customer, so a sender whose UIS is already
				// present only contributes BICs through AddSwiftBics.
				if(cci.ESExchangeInfo != null)
					itemCount += addExchangeInfo(cci.ESExchangeInfo);
			}

			return itemCount;
		}

		private int addExchangeInfo(List<ESExchangeInfo> exchange_info)
		{
			int itemCount = 0;

			foreach (var esei in exchange_info)
			{
				if (esei.SYVELIOSenderInfo != null)
					foreach(var csi in esei.SYVELIOSenderInfo)
						itemCount += addSenderInfo(csi);
			}
			return itemCount;
		}

		private int addSenderInfo(SyvelioSenderInfo csi)
		{
			ItemInfo574 _info;
			if (((SwiftBicDictionary)_items).TryGetValue(csi.UIS, out _info))
			{
				return _info.AddSwiftBics(csi.SWIFTBIC);
			}

			// A sender with an unknown UIS becomes a new item built from the sender info and
			// counts as 1.
			_items.Add(new ItemInfo574(csi));
			return 1;
		}

		public override void AddPartTo(Dictionary<string, ItemInfo574> commonCollection)
		{
			foreach (var item in _items)
			{
				// Unlike the other parts, nothing is merged here: an entry already in
				// commonCollection wins, and the matching UIS is only logged as a warning.
				if (!commonCollection.ContainsKey(item.UIS))
					commonCollection[item.UIS] = item;
				else
					ObvezaLog.PrintFileName(LogMsgTypes.Warning, Resource.beltatraCommLogControlCaption, _file.Name,
						Resource.beltatraSWIFTMembersForServiceOfficeUISMatched, item.UIS);
			}
		}
	}
}
