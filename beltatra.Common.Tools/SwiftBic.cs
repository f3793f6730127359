/*
 * Singleton SWIFT BIC directory built from two parts. swift.nsi.1 is replaced by an ED574 with
 * DictionMode "1", and swift.nsi.2 is extended by any other ED574. After a load or an ED574, both
 * parts are merged by UIS into the inherited dictionary and BIC index under the inherited lock.
 * After an ED574 or Clear, the merged result is written to swift.nsi. checkActual reloads both
 * parts unless both files are unchanged.
 */
using syvelio.Ufebs;
using obveza.Logs;
using beltatra.Cfg.Helpers;
using beltatra.Common.Tools.Properties;
using System;
using System.IO;

namespace beltatra.Common.Tools
{
	public class SwiftBic : ASwiftBic
	{
		private const string SWIFT_NSI_FILENAME = "swift.nsi";

		public static SwiftBic Instance
		{
			get
			{
				if (_instance == null)
				{
                    _instance = new SwiftBic();
					_instance.Init();
				}

				return _instance;
			}
		}

		private static SwiftBic _instance;
		private readonly FirstSwiftBicPart FirstPart = new FirstSwiftBicPart();
		private readonly OtherSwiftBicParts OtherParts = new OtherSwiftBicParts();

		// Зануление конструктора: этот класс является синглтоном

        internal SwiftBic() { }

		// Основной заголовок
		public override Header574 headerInfo
		{
			get
			{
				// The part with the later header DateTime wins; on a tie, OtherParts' header is
				// used.
				return FirstPart.Header.DateTime > OtherParts.Header.DateTime ? FirstPart.Header : OtherParts.Header;
			}
		}

		protected override bool load()
		{
			bool _result = false;

			lock (_swiftBicLock)
			{
				try
				{
					FirstPart.load();
					OtherParts.load();
					RemakeCollection();

					ObvezaLog.Print(LogMsgTypes.Success, Resource.beltatraCommLogControlCaption, Resource.beltatraCommLogSWIFTMembersLoading);

					_result = (itemCountSWIFT > 0 || itemCountUIS > 0);

					if (!_result)
						ObvezaLog.Print(LogMsgTypes.Warning, Resource.beltatraCommLogControlCaption, Resource.beltatraCommLogSWIFTNothingToCheck);
				}
				catch (Exception e)
				{
					ObvezaLog.Print(LogMsgTypes.Error, Resource.beltatraCommSWIFTLoadingException, e.Message);
				}
			}

			return _result;
		}

		private void RemakeCollection()
		{
			_items.Clear();
			_swiftBicIndex.Clear();

			// The first part goes in before the others, so swift.nsi.2 entries are merged into
			// swift.nsi.1 entries, not the reverse.
			FirstPart.AddPartTo(_items);
			OtherParts.AddPartTo(_items);

			foreach (ItemInfo574 item in _items.Values)
				_swiftBicIndex.Add(item);
		}

		public override bool checkActual()
		{
			return (FirstPart.isActual() && OtherParts.isActual()) || load();
		}

		public override int ProcessEd574(ED574 ed574)
		{
			lock (_swiftBicLock)
			{
				int result = 0;

				// Any DictionMode other than "1", null included, goes to OtherParts.
				if (ed574.DictionMode == "1")
					result = FirstPart.processEd574(ed574);
				else
					result = OtherParts.processEd574(ed574);

				RemakeCollection();

				// сохраняем нормированные данные для других модулей
				Save();

				return result;
			}
		}

		public void Clear()
		{
			FirstPart.Clear();
			OtherParts.Clear();
			_items.Clear();
			_swiftBicIndex.Clear();

			Save();
		}

		private void Save()
		{
			// Uses the same layout SwiftBicFile writes for each part: the header line, then one
			// line per merged item.
			var FullName = Path.Combine(Directories.Common.Spr, SWIFT_NSI_FILENAME);

			using (var sw = new StreamWriter(FullName))
			{
				// headerInfo
				sw.WriteLine(headerInfo.ToString());
				// _items
				foreach (var item in _items.Values)
					sw.WriteLine(item.ToString());
			}
		}
	}
}
