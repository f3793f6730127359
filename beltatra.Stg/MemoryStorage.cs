/*
 * Keeps storage records in memory, keyed by record id in RecordIdComparer order, and keeps
 * registered StorageIndex objects in step on add, delete and clear. Every change sets a modified
 * flag with a timestamp, which Save and Load reset, so callers can use IsModifiedForTicks to
 * decide when to write. Records round-trip through an XML file of Record elements whose attribute
 * names come from the attribute descriptors. FilterRecords and FindByIndex answer queries over the
 * same records.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

using syvelio.Ufebs;

using beltatra.Stg.Properties;

#endregion

namespace beltatra.Stg
{
  public class MemoryStorage
  {
    public delegate void RecordOperationHandler(StorageAttributes attr);

    private static readonly RecordIdComparer _comparer = new RecordIdComparer();
    private readonly StorageAttributes _defaultAttributes;
    /// <summary>
    /// The comparer makes enumeration, Save output and FilterRecords results follow id order, with
    /// shorter ids first.
    /// </summary>
    private readonly SortedDictionary<string, StorageAttributes> _storageRecords = new SortedDictionary<string, StorageAttributes>(_comparer);
    private bool _modified = false;

    protected List<StorageIndex> _storageIndexes = new List<StorageIndex>();
    protected long _modifiedTicks = DateTime.Now.Ticks;

    public MemoryStorage(StorageAttributes defaultAttributes)
    {
      _defaultAttributes = defaultAttributes;
    }

    public int Count => _storageRecords.Count;

    internal bool Modified
    {
      get => _modified;

      private set
      {
        _modified = value;
        // Each new change restarts the timestamp, so the age measured is since the last change,
        // not the first; clearing the flag zeroes it.
        _modifiedTicks = _modified ? DateTime.Now.Ticks : 0;
      }
    }

    public bool IsModifiedForTicks(long ticks)
    {
      // Ticks are 100-nanosecond units, so with ticks = 10,000,000 this is true only when unsaved
      // changes are more than one second old.
      return !Modified ? false : DateTime.Now.Ticks - _modifiedTicks > ticks;
    }

    public void AddIndex(StorageIndex ind)
    {
      _storageIndexes.Add(ind);
    }

    public void Clear()
    {
      if (_storageIndexes != null && _storageIndexes.Count > 0)
      {
        foreach (StorageIndex ind in _storageIndexes)
        {
          ind.Clear();
        }
      }

      _storageRecords.Clear();
      Modified = true;
    }

    public bool DoesExist(string recordId)
    {
      return _storageRecords.ContainsKey(recordId);
    }

    public StorageAttributes FindRecordAttributes(string recordId)
    {
      try
      {
        // A null id makes SortedDictionary throw, and that exception is wrapped with the same
        // RecordNotFound code as a missing id.
        if (_storageRecords.TryGetValue(recordId, out StorageAttributes sa))
          return sa;
      }
      catch (Exception ex)
      {
        throw new StorageException(StorageException.ErrorCode.RecordNotFound, ex);
      }

      throw new StorageException(StorageException.ErrorCode.RecordNotFound);
    }

    public void Save(string filename)
    {
      // FileMode.Create truncates any existing file.
      using (FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.None))
      {
        XmlTextWriter xw = new XmlTextWriter(fs, System.Text.Encoding.GetEncoding(1251))
        {
          Formatting = Formatting.Indented
        };

        xw.WriteStartDocument();
        xw.WriteStartElement("Storage");

        foreach (StorageAttributes sa in _storageRecords.Values)
        {
          xw.WriteStartElement("Record");
          foreach (KeyValuePair<StorageAttribute, string> kv in sa)
          {
            // Empty WorkplaceNumber and LastAccess values are omitted; empty values of other
            // attributes are still written.
            if (string.IsNullOrEmpty(kv.Value) &&
                (kv.Key == StorageAttribute.WorkplaceNumber || kv.Key == StorageAttribute.LastAccess))
              continue;

            string s = StorageAttributes.GetDescriptor(kv.Key).Name;
            xw.WriteAttributeString(s, kv.Value);
          }

          xw.WriteEndElement();
        }

        xw.WriteEndElement();
        xw.WriteEndDocument();

        xw.Close();
        fs.Close();
      }
      // Reached only after a successful write, so a failed save leaves the data marked modified.
      Modified = false;
    }

    public int Load(string filename)
    {
      int max = 0;
      using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read))
      {
        // A null XmlResolver keeps the reader from resolving external resources.
        XmlTextReader xr = new XmlTextReader(fs) { XmlResolver = null };
        // Records and indexes are cleared before any record is read, so a failure part way through
        // leaves a partial load.
        Clear();
        while (xr.Read())
        {
          if (xr.NodeType == XmlNodeType.Element && xr.LocalName == "Record")
          {
            int recid = loadRecord(xr);
            if (recid > max)
              max = recid;
          }
        }
      }

      // The loaded data counts as clean even though each AddRecord marked it modified. The result
      // is the highest RecId, or 0 for a file with no records.
      Modified = false;
      return max;
    }

    private int loadRecord(XmlTextReader xr)
    {
      // Each record starts as a new StorageAttributes built from the defaults, and file values
      // then overwrite it under upper-cased attribute names.
      StorageAttributes sa = new StorageAttributes(_defaultAttributes);

      if (xr.MoveToFirstAttribute())
        do
        {
          sa.SetValue(xr.Name.ToUpper(), xr.Value);
        }
        while (xr.MoveToNextAttribute());

      AddRecord(sa);
      // A RecId that is not an integer makes Convert.ToInt32 throw after the record has already
      // been added.
      return Convert.ToInt32(sa.RecId);
    }

    public void AddRecord(StorageAttributes attr)
    {
      // A duplicate RecId throws here, before any index is touched or the event fires.
      _storageRecords.Add(attr.RecId, attr);

      foreach (StorageIndex ind in _storageIndexes)
        ind.AddIndex(attr);

      Modified = true;

      OnAddRecord?.Invoke(attr);
    }

    public StorageAttributes UpdateRecord(string recordId, StorageAttributes attributes)
    {
      StorageAttributes sa = FindRecordAttributes(recordId);
      Modified = true;

      string oldRecId = sa.RecId;
      // The two sets of attributes are merged through StorageAttributes' | operator. The old RecId
      // is restored so the record stays under the same key.
      StorageAttributes n = sa | attributes;
      n.RecId = oldRecId;
      _storageRecords[recordId] = n;

      return n;
    }

    public bool UpdateState(string recordId, DocState state, bool forced)
    {
      StorageAttributes sa = FindRecordAttributes(recordId);
      // States only move to a higher numeric value unless forced. From 2, a request for 1 returns
      // false and changes nothing.
      if (forced || (int) sa.State < (int) state)
      {
        sa.State = state;
        Modified = true;
        return true;
      }

      return false;
    }

    public void UpdateStateAndResponse(string recordId, DocState state, string response)
    {
      StorageAttributes sa = FindRecordAttributes(recordId);
      sa.State = state;
      // Responses accumulate separated by semicolons, so an existing "A" plus "B" becomes "A;B".
      if (!string.IsNullOrEmpty(sa.Response))
        sa.Response += ";";

      sa.Response += response;
      Modified = true;
    }

    public void DeleteRecord(StorageAttributes attr)
    {
      foreach (StorageIndex ind in _storageIndexes)
        ind.DelIndex(attr);

      // Removing a missing id does nothing, yet Modified is still set and OnDeleteRecord still
      // fires.
      _storageRecords.Remove(attr.RecId);
      Modified = true;

      OnDeleteRecord?.Invoke(attr);
    }

    public event RecordOperationHandler OnAddRecord;

    public event RecordOperationHandler OnDeleteRecord;

    /// <summary>
    /// Records are visited in id order. Adding or deleting records inside the callback makes
    /// SortedDictionary throw on the next step.
    /// </summary>
    public void ForEachRecord(RecordOperationHandler recordOperator)
    {
      foreach (StorageAttributes sa in _storageRecords.Values)
        recordOperator(sa);
    }

    public string[] GetEdDates()
    {
      // Distinct EDDate values, sorted by default string comparison.
      return _storageRecords.Values.Select(i => i.EDDate).Distinct().OrderBy(i => i).ToArray();
    }

    public string[] FilterRecords(FilterAttributes attributes)
    {
      List<string> lrecs = new List<string>();

      // No filter, or an empty one, returns every id in comparer order.
      if (attributes == null || attributes.IsEmpty)
      {
        lrecs.AddRange(_storageRecords.Keys);
      }
      else
        foreach (StorageAttributes sa in _storageRecords.Values)
        {
          if (attributes.ApplyFilter(sa))
            lrecs.Add(sa.RecId);
        }

      return lrecs.ToArray();
    }

    public string[] FindByIndex(int nIndex, StorageAttributes sa)
    {
      string[] ind = null;

      // An index number outside the registered range returns null rather than throwing.
      if (nIndex >= 0 && nIndex < _storageIndexes.Count)
        ind = _storageIndexes[nIndex].GetIndex(sa);

      return ind;
    }
  }
}
