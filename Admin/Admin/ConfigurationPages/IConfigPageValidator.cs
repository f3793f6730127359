/*
 * Extends the page contract with a boolean check that receives a page switcher.
 */
using beltatra.Common.UI;

namespace beltatra.Admin.ConfigurationPages
{
    public interface IConfigPageValidator : IConfigPage
    {
        bool IsSwitchedToInvalidField(IConfigPageSwitcher pageSwitcher);
    }
}
