/*
 * Orders record ids by length first, then by string.Compare, so "9" sorts before "10".
 */
#region Using directives

using System.Collections.Generic;

#endregion

namespace beltatra.Stg
{
  internal class RecordIdComparer : IComparer<string>
  {
    public int Compare(string x, string y)
    {
      return x.Length > y.Length ? 1 : x.Length < y.Length ? -1 : string.Compare(x, y);
    }
  }
}
