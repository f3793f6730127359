/*
 * Parameterless void callback type for insert notifications.
 */
namespace beltatra.Common.UI
{
    public delegate void OnInsert();   
}
