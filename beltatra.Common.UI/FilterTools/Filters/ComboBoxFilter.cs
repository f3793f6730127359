/*
 * Single-choice filter row whose value control is an editable combo box filled from the given
 * items. The combo box text is the filter's MinValue, and with no second control MaxValue is
 * empty.
 */
using System.Drawing;
using System.Windows.Forms;
using beltatra.Stg;

namespace beltatra.Common.UI.FilterTools.Filters
{
    internal class ComboBoxFilter: StgFilter
    {
        public ComboBoxFilter(in AFilterRecord savedFilterRecord, in StorageAttributeDescriptor filterAttributeDescription, in object[] comboBoxItemList): base(in savedFilterRecord, in filterAttributeDescription)
        {
            _firstFilterControl = CreateComboBox(in comboBoxItemList);
            Controls.Add(_firstFilterControl);
        }

        private ComboBox CreateComboBox(in object[] comboBoxItemList)
        {
            // DropDown style lets the user type a value that is not in the list as well as pick
            // one.
            ComboBox comboBox = new ComboBox {DropDownStyle = ComboBoxStyle.DropDown};
            comboBox.Items.AddRange(comboBoxItemList);
            comboBox.Location = new Point(_topX, 6);
            return comboBox;
        }
    }
}
