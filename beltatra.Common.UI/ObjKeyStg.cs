using System;
using beltatra.Stg;

namespace beltatra.Common.UI
{

  /// <summary>
  /// Reference to Storage object
  /// </summary>
  public class ObjKeyStg
  {
    /// <summary>
    /// Object key
    /// </summary>
    public readonly string Key;
    /// <summary>
    /// Storage interface
    /// </summary>
    public readonly IStorageForGui Stg;
    /// <summary>
    /// Create new object
    /// </summary>
    /// <param name="key">Object key</param>
    /// <param name="stg">Storage</param>
    public ObjKeyStg(string key, IStorageForGui stg)
    {
      // The key and storage are fixed at construction; neither is checked, so either may be null.
      Key = key;
      Stg = stg;
    }
  }
}
