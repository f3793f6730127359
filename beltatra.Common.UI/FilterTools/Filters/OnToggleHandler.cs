/*
 * Parameterless void callback type for toggle notifications.
 */
namespace beltatra.Common.UI.FilterTools.Filters
{
	public delegate void OnToggleHandler();
}
