/*
 * Describes one stored part of a message split into parts. Attributes are read from storage once
 * in the constructor, and the content is fetched on demand by GetData.
 */
using System;
using obveza.Tools;
using obveza.Ufebs;
using obveza.Ufebs.Enums;
using beltatra.Common.Tools.Properties;
using beltatra.Stg;

namespace beltatra.Common.Tools
{
	public class PartialEdDescriptor
	{
		private readonly IStorageForGui _storage;
		private readonly string _key;
		private readonly PartInfo _partInfo;

		/// <summary>
		/// -1 and null mark a message that has no part info.
		/// </summary>
		public int Number => _partInfo?.PartNo ?? -1;

		public string Quantity => _partInfo?.PartQuantity.ToString();

		public string PartId => _partInfo?.PartAggregateID;

		public DocTypes DocType { get; }
		public string EDNo { get; }

		public PartialEdDescriptor(IStorageForGui storage, string key)
		{
			_key = key;
			_storage = storage;
			StorageAttributes sa;
			_storage.SelectAttributes(key, out sa);
			if (!string.IsNullOrEmpty(sa.PartInfo))
			{
				// PartInfo is split on slashes into number, quantity and aggregate id, so 2/5/X
				// gives part 2 of 5 with id X.
				string[] partInfoStrings = sa.PartInfo.Split('/');
				_partInfo = new PartInfo()
				{
					PartNo = Convert.ToInt32(partInfoStrings[0]),
					PartQuantity = Convert.ToInt32(partInfoStrings[1]),
					PartAggregateID = partInfoStrings[2]
				};
			}
			DocType = sa.DocType;
			EDNo = sa.EDNo;
		}

		internal byte[] GetData()
		{
			byte[] result;

			if (!_storage.SelectData(_key, out result))
			{
				throw new ObvezaException(Resource.beltatraCommGenRepInPartsCaption + string.Format(Resource.beltatraCommStorageReadingFailsException, "key", _key));
			}

			return result;
		}
	}
}
