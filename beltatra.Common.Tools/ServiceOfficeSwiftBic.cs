/*
 * Singleton view over the service-office part. After each load or ED574 it rebuilds the inherited
 * UIS dictionary and BIC index from ServiceOfficeSwiftBicData, under the inherited lock.
 * checkActual reloads only when the part's file no longer matches what was last read or written.
 */
using System;
using syvelio.Ufebs;
using obveza.Logs;
using beltatra.Common.Tools.Properties;

namespace beltatra.Common.Tools
{
	public class ServiceOfficeSwiftBic : ASwiftBic
	{
		public static ServiceOfficeSwiftBic Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new ServiceOfficeSwiftBic();
					_instance.Init();
				}

				return _instance;
			}
		}

		private static ServiceOfficeSwiftBic _instance;
		private readonly ServiceOfficeSwiftBicData Data = new ServiceOfficeSwiftBicData();

		// Зануление конструктора: этот класс является синглтоном

		private ServiceOfficeSwiftBic()
		{
		}

		// Основной заголовок
		public override Header574 headerInfo
		{
			get { return Data.Header; }
		}

		protected override bool load()
		{
			bool _result = false;

			lock (_swiftBicLock)
			{
				try
				{
					Data.load();
					remakeCollection();

					ObvezaLog.Print(LogMsgTypes.Success, Resource.beltatraCommLogControlCaption, Resource.beltatraCommLogSWIFTMembersLoading);

					// Loading counts as successful only when itemCountSWIFT or itemCountUIS is
					// above zero; any exception is logged and also yields false.
					_result = (itemCountSWIFT > 0 || itemCountUIS > 0);

					if (!_result)
						ObvezaLog.Print(LogMsgTypes.Warning, Resource.beltatraCommLogControlCaption, Resource.beltatraCommLogSWIFTNothingToCheck);
				}
				catch (Exception e)
				{
					ObvezaLog.Print(LogMsgTypes.Error, Resource.beltatraCommSWIFTLoadingException, e.Message);
				}
			}

			return (_result);
		}
		private void remakeCollection()
		{
			// Both collections are emptied first so entries no longer in the part do not linger in
			// the index.
			_items.Clear();
			_swiftBicIndex.Clear();

			Data.AddPartTo(_items);

			foreach (ItemInfo574 item in _items.Values)
				_swiftBicIndex.Add(item);
		}

		public override bool checkActual()
		{
			return Data.isActual() || load();
		}

		public override int ProcessEd574(ED574 ed574)
		{
			lock (_swiftBicLock)
			{
				var result = Data.processEd574(ed574);
				remakeCollection();

				return result;
			}
		}
	}
}
