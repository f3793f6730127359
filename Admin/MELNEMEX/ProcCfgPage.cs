/*
 * Edits the client entries kept in beltatraCfg.ClientInfo.ClientList, each stored as a UIC
 * optionally followed by '#' and a name, and shown as one row of lvUIS. LoadConfig fills the list,
 * falling back to the operator's UIC and client name when no entries are stored. The add, edit and
 * delete buttons change only the list view. SaveConfig writes the rows back and keeps the operator
 * UIC pointing at one of them, and IsSwitchedToInvalidField lets the host refuse an empty list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using obveza.Common.Ui.Forms;
using beltatra.Admin;
using beltatra.Admin.ConfigurationPages;
using beltatra.Common.UI;
using beltatra.Cfg.ConfigMappers;

namespace beltatra.MELNEMEX
{
    public partial class ProcCfgPage : UserControl, IConfigPageValidator, IConfigPage
    {
        public ProcCfgPage()
        {
            InitializeComponent();

            // The style has to be enabled before a transparent BackColor is assigned, since a
            // control without it rejects Color.Transparent.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            BackColor = System.Drawing.Color.Transparent;
            this.AutoScroll = true;
        }

        /// <summary>
        /// Returns true, after showing this page and a message, when no entries exist; false means
        /// the page is valid.
        /// </summary>
        public bool IsSwitchedToInvalidField(IConfigPageSwitcher pageSwitcher)
        {
            if (lvUIS.Items.Count == 0)
            {
                pageSwitcher.SwitchTo(this);
                MsgBox.Show(Admin.Properties.Resources.DivisionListMustBeSpecified, "", MessageBoxButtons.OK, MessageBoxIcon.None);
                return true;
            }
            return false;
        }

        #region IConfigPage Members

        public void LoadConfig()
        {
            if (beltatraCfg.ClientInfo.ClientList.Length > 0)
            {
                string[] arUisList = beltatraCfg.ClientInfo.ClientList;
                foreach (string strUis in arUisList)
                {
                    // "123#Branch" yields a row with UIC 123 and name Branch, while "123" yields a
                    // row with no name column; text after a second '#' is not shown.
                    string[] uis = strUis.Split('#');
                    var lviUis = new ListViewItem(uis[0]);
                    if (uis.Length > 1)
                        lviUis.SubItems.Add(uis[1]);
                    lvUIS.Items.Add(lviUis);
                }
            }
            else
            {
                // This branch runs only when the stored list is empty; with no operator UIC the
                // list stays empty, and the page then fails validation.
                if (!string.IsNullOrEmpty(OperatorConfigMapper.ClientInfo.Uic))
                {
                    var lviUis = new ListViewItem(new string[] { OperatorConfigMapper.ClientInfo.Uic, beltatraCfg.ClientInfo.ClientName });
                    lvUIS.Items.Add(lviUis);
                }
            }
        }

        public void SaveConfig()
        {
            string[] arUisList = new string[lvUIS.Items.Count];
            // Rows with a name are joined back as UIC#name and rows without one as the bare UIC,
            // the same shape LoadConfig splits.
            for (int i = 0; i < lvUIS.Items.Count; i++)
                arUisList[i] = lvUIS.Items[i].SubItems.Count > 1 ? lvUIS.Items[i].Text + '#' + lvUIS.Items[i].SubItems[1].Text : lvUIS.Items[i].Text;
            beltatraCfg.ClientInfo.ClientList = arUisList;

            //Также сохраняем UIC в Operator.config, чтобы он был правильно заполнен в отправляемых документах
            if (arUisList.Length > 0)
            {
                // Keeps the operator UIC when it matches any entry's UIC; otherwise the first
                // entry's UIC is taken, so with entries 111#A and 222#B and operator UIC 333 it
                // becomes 111. An empty list leaves it unchanged.
                if (!Array.Exists(arUisList, key => key.Split('#')[0] == OperatorConfigMapper.ClientInfo.Uic))
                {
                    string[] uisUic = arUisList[0].Split('#');
                    OperatorConfigMapper.ClientInfo.Uic = uisUic[0];
                }
            }
        }

        public string PageName
        {
            get { return Admin.Properties.Resources.ClientPageName; }
        }
        public string ShortName
        {
            get { return Admin.Properties.Resources.ClientPageShortName; }
        }
        public string TreeImageKey
        {
            get { return "Client"; }
        }

        #endregion

        private void bNew_Click(object sender, EventArgs e)
        {
            var dlgAddBranch = new addBranchDlg();
            if (dlgAddBranch.ShowDialog() == DialogResult.OK)
                addBranch(dlgAddBranch.tbUIS.Text, dlgAddBranch.tbName.Text);
        }

        private void bDel_Click(object sender, EventArgs e)
        {
            // Only the first selected row is considered; the list allows a single selection.
            if (lvUIS.SelectedItems.Count == 0)
                return;

            if (MsgBox.Show(
                    String.Format(Admin.Properties.Resources.DeleteBranchText, lvUIS.SelectedItems[0].Text),
                    Admin.Properties.Resources.DeleteBranchCaption, MessageBoxButtons.YesNo, MessageBoxIcon.None) == DialogResult.Yes)
            {
                lvUIS.Items.Remove(lvUIS.SelectedItems[0]);
            }
        }

        private void bEdit_Click(object sender, EventArgs e)
        {
            if (lvUIS.SelectedItems.Count == 0)
                return;

            var dlgAddBranch = new addBranchDlg();
            // The dialog is prefilled with the selected row so the user edits the current values;
            // a row without a name column gets an empty name.
            dlgAddBranch.tbUIS.Text = lvUIS.SelectedItems[0].Text;
            dlgAddBranch.tbName.Text = lvUIS.SelectedItems[0].SubItems.Count > 1 ? lvUIS.SelectedItems[0].SubItems[1].Text : string.Empty;
            if (dlgAddBranch.ShowDialog() == DialogResult.OK)
                editBranch(lvUIS.SelectedItems[0], dlgAddBranch.tbUIS.Text, dlgAddBranch.tbName.Text);
        }

        /// <summary>
        /// UICs are compared as exact strings against the first column; a duplicate is reported and
        /// nothing is added.
        /// </summary>
        private void addBranch(string UIC, string name)
        {
            bool bFind = false;
            foreach (var lvUIC in lvUIS.Items)
            {
                if (((ListViewItem)lvUIC).Text == UIC)
                {
                    bFind = true;
                    break;
                }
            }

            if (bFind)
            {
                MsgBox.Show(string.Format(Admin.Properties.Resources.UicAlreadyExist, UIC), "",
                    MessageBoxButtons.OK, MessageBoxIcon.None);
            }
            else
            {
                var lviUis = new ListViewItem(new[] { UIC, name });
                lvUIS.Items.Add(lviUis);
            }
        }

        private void editBranch(ListViewItem lviEdit, string UIC, string name)
        {
            ListViewItem lviFind = null;
            foreach (ListViewItem lvUIC in lvUIS.Items)
            {
                if (lvUIC.Text == UIC)
                {
                    lviFind = lvUIC;
                    break;
                }
            }

            // Finding the edited row itself is allowed, so its name can change while the UIC stays
            // the same; any other row with that UIC blocks the edit.
            if ((lviFind != null) && (lviFind != lviEdit))
            {
                MsgBox.Show(string.Format(Admin.Properties.Resources.BranchAlreadyExist, UIC), "",
                    MessageBoxButtons.OK, MessageBoxIcon.None);
            }
            else
            {
                lviEdit.Text = UIC;
                // Rows loaded without a name have only one subitem, so the name column is added
                // rather than overwritten.
                if (lviEdit.SubItems.Count <= 1)
                    lviEdit.SubItems.Add(name);
                else
                    lviEdit.SubItems[1].Text = name;
            }
        }
    }
}
