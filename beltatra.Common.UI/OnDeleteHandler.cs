/*
 * Void callback type taking a storage object and a string key, for deletion.
 */
using beltatra.Stg;

namespace beltatra.Common.UI
{
	public delegate void OnDeleteHandler(IStorageForGui stg, string key);
}
