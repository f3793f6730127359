/*
 * Callback contract for observers told when a sender's interface type changes.
 */
using beltatra.Cfg.Constants;

namespace beltatra.Admin.ConfigurationPages
{
    internal interface IChannelTypesObserver
    {
        void OnChannelTypeChanged(object sender, InterfaceType interfaceType);
    }
}
