/*
 * Keeps an in-memory lookup from a key built from chosen record attributes to the ids of records
 * that share those values. Ids under one key are joined into a single string with a
 * control-character delimiter. AddIndex and DelIndex edit that string, GetIndex splits it, and
 * Create fills the table from a storage.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace beltatra.Stg
{
	public class StorageIndex
	{
		public StorageIndex(params StorageAttribute[] indexAttributes)
		{
			_indexAttributes = new StorageAttribute[indexAttributes.Length];
			// The attribute list is copied, so later changes to the caller's array don't alter
			// keys.
			Array.Copy(indexAttributes, _indexAttributes, indexAttributes.Length);
		}

		private string CreateKey(StorageAttributes recordAttributes)
		{
			StringBuilder sb = new StringBuilder();
			foreach (StorageAttribute at in this._indexAttributes)
			{
				// Absent attributes are skipped with no placeholder. With attributes A and B, a
				// record holding only A="x" and one holding only B="x" both get the key "x" plus
				// one delimiter.
				if (recordAttributes.Contains(at))
				{
					sb.Append(recordAttributes[at]);
					sb.Append(KEY_DELIMITER);
				}
			}
			return sb.ToString();
		}

		public void Clear()
		{
			_indexTable.Clear();
		}

		public void Create(IUniversalStorage storage)
		{
			// Entries are added to any already present, so call Clear first to rebuild.
			foreach (string id in storage.Find(null))
			{
				StorageAttributes attributes;
				storage.SelectAttributes(id, out attributes);
				AddIndex(attributes);
			}
		}

		public void AddIndex(StorageAttributes recordAttributes)
		{
			string key = this.CreateKey(recordAttributes);
			string str;
			// A key whose id list is missing, null or empty starts a new entry holding just this id.
			if (!_indexTable.TryGetValue(key, out str) || String.IsNullOrEmpty(str))
			{
				this._indexTable[key] = recordAttributes.RecId;
				return;
			}
			_indexTable[key] = String.Format("{0}{1}{2}", str, VALUES_DELIMITER, recordAttributes.RecId);
		}

		public void DelIndex(StorageAttributes recordAttributes)
		{
			// The key comes from the record's current values, so removal needs the same indexed
			// values that were used when the record was added.
			string key = this.CreateKey(recordAttributes);
			string str;
			if (!this._indexTable.TryGetValue(key, out str) || str == null)
			{
				return;
			}
			// Every occurrence of the id is dropped; an emptied key leaves the table.
			string[] idSet = str.Split(VALUES_DELIMITER);
			string id = recordAttributes.RecId;
			StringBuilder sb = new StringBuilder();
			foreach (string curId in idSet)
			{
				if (curId != id)
				{
					if (sb.Length != 0)
					{
						sb.Append(VALUES_DELIMITER);
					}
					sb.Append(curId);
				}
			}
			if (sb.Length == 0)
				this._indexTable.Remove(key);
			else
				this._indexTable[key] = sb.ToString();
		}

		public string[] GetIndex(StorageAttributes recordAttributes)
		{
			string key = this.CreateKey(recordAttributes);
			string str;
			if (!_indexTable.TryGetValue(key, out str) || str == null)
			{
				return _noKeys;
			}
			return str.Split(VALUES_DELIMITER);
		}

		private readonly StorageAttribute[] _indexAttributes;
		private readonly Dictionary<string, string> _indexTable = new Dictionary<string, string>(1000);
		private const char KEY_DELIMITER = '\x0002';
		private const char VALUES_DELIMITER = '\x0003';

		private static readonly string[] _noKeys = new string[0];

	}
}
