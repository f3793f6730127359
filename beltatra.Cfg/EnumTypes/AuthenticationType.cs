/*
 * Two authentication kinds, Windows (zero) and SqlServer (one).
 */
namespace beltatra.Cfg.EnumTypes
{
	public enum AuthenticationType
	{
		Windows,
		SqlServer
	}
}
