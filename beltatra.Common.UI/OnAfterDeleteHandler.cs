/*
 * Void callback type taking a storage object and a key, for after deletion.
 */
using beltatra.Stg;

namespace beltatra.Common.UI
{
	public delegate void OnAfterDeleteHandler(IStorageForGui stg, string key);
}
