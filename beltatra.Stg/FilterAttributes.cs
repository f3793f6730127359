/*
 * Holds at most one filter record per storage attribute and decides whether a record's attributes
 * pass all of them. The constructors and the indexer setter fill the dictionary and refresh cached
 * flags, either directly or through SortFilters. This lets ApplyFilter short-circuit the empty and
 * single-filter cases and otherwise walk the filters in weight order.
 */
#region Using directives

using System;
using System.Collections;
using System.Collections.Generic;


using System.Linq;

using syvelio.Ufebs;

#endregion

namespace beltatra.Stg
{
  public class FilterAttributes
  {
    /// <summary>
    /// Keyed by attribute, so a later record for the same attribute replaces the earlier one.
    /// </summary>
    private readonly Dictionary<StorageAttribute, AFilterRecord> _filters = new Dictionary<StorageAttribute, AFilterRecord>();

    private bool _noFilters = true;
    private IEnumerable<AFilterRecord> _filtersByWeight;
    private bool _isFilterSingle = false;
    private AFilterRecord _singleFilter;

    public string this[StorageAttribute key]
    {
      // Returns only the minimum bound, or null when the attribute has no filter.
      get => _filters.ContainsKey(key) ? _filters[key]?.MinValue : null;
      set
      {
        _filters[key] = AFilterRecord.Create(key, value);
        SortFilters();
      }
    }

    public bool IsEmpty => _noFilters;

    /// <summary>
    /// The new instance holds references to the source's records, so both share them. A null source
    /// gives a filter that accepts everything.
    /// </summary>
    public FilterAttributes(FilterAttributes filterAttributes)
    {
      if (filterAttributes == null)
        return;

      foreach (var kv in filterAttributes._filters)
      {
        _filters[kv.Key] = kv.Value;
      }

      SortFilters();
    }

    public FilterAttributes(StorageAttribute key, string value)
    {
      _noFilters = false;
      _isFilterSingle = true;
      _singleFilter = AFilterRecord.Create(key, value);
      _filters[key] = _singleFilter;
    }

    /// <summary>
    /// An empty array leaves IsEmpty true, because SortFilters returns before clearing _noFilters.
    /// </summary>
    public FilterAttributes(params AFilterRecord[] filterRecords)
    {
      foreach (AFilterRecord filterRecord in filterRecords)
      {
        _filters[filterRecord.Attribute] = filterRecord;
      }

      SortFilters();
    }

    public FilterAttributes(DocState docState)
    {
      StorageAttribute attributeCode = StorageAttribute.State;
      _noFilters = false;
      _isFilterSingle = true;
      _singleFilter = AFilterRecord.Create(attributeCode, ((int) docState).ToString());
      _filters[attributeCode] = _singleFilter;
    }

    private void SortFilters()
    {
      int filtersCount = _filters.Count;
      if (filtersCount == 0)
        return;

      _noFilters = false;

      _isFilterSingle = filtersCount == 1;

      if (_isFilterSingle)
      {
        _singleFilter = _filters.Values.First();
        return;
      }

      // OrderBy is deferred, so the ordering runs again over the dictionary's current values on
      // every ApplyFilter pass.
      _filtersByWeight = _filters.Values.OrderBy(i => i.Weight);
    }

    public bool ApplyFilter(StorageAttributes storageAttributes)
    {
      if (_noFilters)
        return true;

      if (_isFilterSingle)
        return _singleFilter.IsMatched(storageAttributes[_singleFilter.Attribute]);

      // The loop stops at the first failing filter, so low-weight filters get to reject a record
      // before the rest run.
      foreach (AFilterRecord filter in _filtersByWeight)
        if (!filter.IsMatched(storageAttributes[filter.Attribute])) 
          return false;

      return true;
    }
  }
}
