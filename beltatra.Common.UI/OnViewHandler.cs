/*
 * Void callback type taking a storage object and a key, for viewing.
 */
using beltatra.Stg;
using System.Windows.Forms;
namespace beltatra.Common.UI
{
	public delegate void OnViewHandler(IStorageForGui stg, string key);
}
