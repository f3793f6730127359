/*
 * Bundles storage attributes, a storage interface and an ArrayList of objects. All three are
 * readonly and set once by the constructor.
 */
using System.Collections;
using beltatra.Stg;

namespace beltatra.Oper
{
    public class ObjAttrsArr
    {
        public readonly StorageAttributes Attrs;
        public readonly ArrayList ArrObj;
        public readonly IStorageForGui Stg;

        public ObjAttrsArr(StorageAttributes attrs, IStorageForGui stg, ArrayList arrObj)
        {
            Attrs = attrs;
            Stg = stg;
            ArrObj = arrObj;
        }
    }
}
