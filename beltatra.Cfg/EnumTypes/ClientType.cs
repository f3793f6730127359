/*
 * Two client kinds, LendingAgency (zero) and SpecialClient (one).
 */
namespace beltatra.Cfg.EnumTypes
{
    public enum ClientType
    {
        LendingAgency,
        SpecialClient
    }
}
