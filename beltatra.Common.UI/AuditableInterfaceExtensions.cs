using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace beltatra.Common.UI
{
  /// <summary>
  /// Extension methods to IAuditable interface
  /// </summary>
  public static class AuditableInterfaceExtensions
  {
    /// <summary>
    /// Switches to config page, so the first invalid value becomes visible, and then focuses it.
    /// </summary>
    /// <param name="controlCollection">A collection of controls to auditing.</param>
    /// <param name="pageSwitcher">Switcher of config pages.</param>
    /// <param name="configPage">A config page to switch.</param>
    /// <returns>True if an invalid value was found.</returns>
    public static bool SwitchToInvalid(this IReadOnlyCollection<IAuditable> controlCollection, 
      IConfigPageSwitcher pageSwitcher, Control configPage)
    {
      // Controls are checked in collection order and only the first invalid one is shown; an empty
      // collection returns false.
      var invalidValue = controlCollection.FirstOrDefault(x => x.IsValueInvalid);
      if (invalidValue == null)
      {
        return false;
      }
      // The switcher is optional: with null, no page changes, but focus is still set.
      if (pageSwitcher != null)
      {
        // The page is switched before focusing, because a control on a hidden page cannot take
        // focus.
        pageSwitcher.SwitchTo(configPage);
      }
      invalidValue.SetFocus();
      return true;
    }
  }
}
