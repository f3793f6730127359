/*
 * Void callback type taking a storage object and a key, for printing.
 */
using beltatra.Stg;

namespace beltatra.Common.UI
{
	public delegate void OnPrintHandler(IStorageForGui stg, string key);
}
