using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using beltatra.Common.Tools;

namespace beltatra.Oper.Data
{
    /// <summary>
    /// Pieces of the ED512 sender dialogs: the participants offered as senders, and the list box
    /// that a drop-down menu shows.
    /// </summary>
    internal static class ED512ModPart
    {
        /// <summary>
        /// One entry per participant of the directory, shown by its UIS.
        /// </summary>
        internal static List<UisItem> GetUISItems()
        {
            var swiftBic = SwiftBic.Instance;
            swiftBic.checkActual();
            return swiftBic.itemsUIS.Values.Select(i => new UisItem { UIS = i.UIS, Name = i.Name }).ToList();
        }

        internal class UisItem
        {
            public string UIS { get; set; }
            public string Name { get; set; }

            public override string ToString()
            {
                return UIS;
            }
        }

        /// <summary>
        /// A list box as a menu item. SelectedIndexChanged is raised when an entry is chosen, not
        /// when the choice is cleared.
        /// </summary>
        internal class ToolStripMenuListItem : ToolStripControlHost
        {
            public ToolStripMenuListItem() : base(new ListBox())
            {
                ListBoxControl.SelectedIndexChanged += (sender, e) =>
                {
                    if (ListBoxControl.SelectedIndex >= 0)
                        SelectedIndexChanged?.Invoke(this, e);
                };
            }

            public ListBox ListBoxControl => (ListBox)Control;

            public event EventHandler SelectedIndexChanged;
        }
    }
}
