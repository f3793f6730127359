/*
 * Multi-choice variant of the overlapped combo box: each pick toggles the item in a list, and the
 * text box shows the list joined by commas, which becomes MinValue. When the handle is created,
 * the restored text is split back into the list.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using System.Windows.Forms;
using beltatra.Stg;

namespace beltatra.Common.UI.FilterTools.Filters
{
	internal sealed class OverlappedMultiChoiceComboboxFilter : OverlappedComboboxFilter
	{
		private readonly IList<string> _comboboxSelectedItemList = new List<string>(30);

		public OverlappedMultiChoiceComboboxFilter(in AFilterRecord savedFilterRecord, in StorageAttributeDescriptor filterAttributeDescription, in object[] comboBoxItemList) : base(in savedFilterRecord, in filterAttributeDescription, in comboBoxItemList)
		{
		}

		protected override void OnItemSelected(object sender, EventArgs e)
		{
			string selectedItem = ((sender as ComboBox)?.SelectedItem)?.ToString();
			if (string.IsNullOrEmpty(selectedItem))
			{
				// Also reached when SelectedIndex is reset to -1 below, since there is then no
				// selected item.
				return;
			}

			if (_comboboxSelectedItemList.Contains(selectedItem))
			{
				_comboboxSelectedItemList.Remove(selectedItem);
			}
			else
			{
				_comboboxSelectedItemList.Add(selectedItem);
			}

			// Example: picking A then B shows "A,B"; picking A again leaves "B".
			_secondFilterControl.Text = string.Join(",", _comboboxSelectedItemList);

			// Clear the pick so choosing the same item again is seen as a new selection.
			if (sender is ComboBox comboBox)
			{
				comboBox.SelectedIndex = -1;
			}
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);

			// Empty pieces are dropped, so an empty restored text yields an empty list.
			string[] selectedItemList = _secondFilterControl.Text.Split(',').Where(ed => string.IsNullOrEmpty(ed) == false).ToArray();
			foreach (string item in selectedItemList)
			{
				_comboboxSelectedItemList.Add(item);
			}
		}
	}
}
