using beltatra.Stg;

namespace beltatra.Common.UI
{
  /// <summary>
  /// Reference to Storage object with attributes
  /// </summary>
  public class ObjAttrsStg
  {
    /// <summary>
    /// Storage iterface
    /// </summary>
    public readonly IStorageForGui Stg;
    /// <summary>
    /// Storage attributes
    /// </summary>
    public readonly StorageAttributes Attrs;
    /// <summary>
    /// Create new object
    /// </summary>
    /// <param name="attrs">Storage attibutes</param>
    /// <param name="stg">Storage interface</param>
    public ObjAttrsStg(StorageAttributes attrs, IStorageForGui stg)
    {
      // Both values are stored as given, without null checks; the fields are readonly, so the pair
      // never changes later.
      Attrs = attrs;
      Stg = stg;
    }
  }
}
