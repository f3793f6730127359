/*
 * Contract for switching a configuration view to a given page control.
 */
using System.Windows.Forms;

namespace beltatra.Common.UI
{
	public interface IConfigPageSwitcher
	{
		void SwitchTo(Control pageToSwitch);
	}
}
