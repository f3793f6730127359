/*
 * Callback type taking storage and a key before deletion; it returns a bool.
 */
using beltatra.Stg;

namespace beltatra.Common.UI
{
	public delegate bool OnBeforeDeleteHandler(IStorageForGui stg, string key);
}
