/*
 * Lets an administrator pick the work mode from a five-entry drop-down and, depending on that
 * mode, maintain one of two lists: UIC/number pairs for the standalone modes (lvUIS) or service
 * office clients with UIC, number, SWIFT BIC, received-files folder and AMQP queue. LoadConfig
 * fills the drop-down and both lists from the shared ConfigMappers.beltatraCfg object, and
 * SaveConfig writes them back. Changing the mode swaps the visible panel, writes the mode into the
 * config at once and raises OnModeChanged. OnChannelTypeChanged stores the interface type, which
 * decides which of the folder and queue columns is visible and whether empty queue names block
 * leaving the page. Add and edit go through modal dialogs, then duplicate checks against the list
 * and the envelope sender address.
 */
using System.Windows.Forms;
using System.Linq;
using obveza.Common.Ui.Forms;
using beltatra.Admin;
using beltatra.Admin.ConfigurationPages;
using beltatra.Cfg;
using obveza.Tools;
using beltatra.Admin.Properties;
using beltatra.Common.UI;
using beltatra.Cfg.Constants;
using ConfigMappers = beltatra.Cfg.ConfigMappers;
using EnumTypes = beltatra.Cfg.EnumTypes;

namespace beltatra.MELNEMEX
{
    public partial class ModeCfgPage : UserControl, IChannelTypesObserver, IConfigPageValidator, IConfigPage
    {
        public ModeCfgPage()
        {
            // InitializeComponent must run first, because the column-width handler below is
            // attached to a list view that it creates.
            InitializeComponent();

            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            BackColor = System.Drawing.Color.Transparent;
            AutoScroll = true;

            // Without this handler a user could drag open the zero-width columns that
            // UpdateListViewColumnVisibility hides.
            serviceOfficeClientListView.ColumnWidthChanging += OnColumnWidthChanging;
        }

        /// <summary>
        /// Cancels resizing of the folder column unless the interface is Grpc, and of the queue
        /// column unless it is Amqp, and pins the width at 0. A column that is visible for the
        /// current interface type resizes normally.
        /// </summary>
        private void OnColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            bool atChangeAmqpQueueColumn = e.ColumnIndex == AmqpQueueHeader.Index && _interfaceType != InterfaceType.Amqp;

            if ((e.ColumnIndex == chPathSO.Index && _interfaceType != InterfaceType.Grpc) || atChangeAmqpQueueColumn)
            {
                e.Cancel = true;
                e.NewWidth = 0;
            }
        }

        public void LoadConfig()
        {
            int index = 0;

            // The mode is mapped to a drop-down position here but only applied at the end, after
            // both lists are filled.
            var mode = ConfigMappers.beltatraCfg.BeltatraWorkMode;

            // These indices must follow the order of cbMode.Items and mirror GetBELTATRAModeFromIndex.
            // A mode not listed here leaves index 0, which is Isolated.
            switch (mode)
            {
                case EnumTypes.BeltatraWorkMode.Isolated:
                    index = 0;
                    break;
                case EnumTypes.BeltatraWorkMode.StandaloneMaster:
                    index = 1;
                    break;
                case EnumTypes.BeltatraWorkMode.StandaloneSlave:
                    index = 2;
                    break;
                case EnumTypes.BeltatraWorkMode.ServiceOfficeClient:
                    index = 3;
                    break;
                case EnumTypes.BeltatraWorkMode.ServiceOfficeServer:
                    index = 4;
                    break;
            }

            // Each standalone entry is stored as "UIC#number" and split on '#'. For example,
            // "123#05" gives a row "123" with number "05". An entry with no '#' gives a row with
            // only the UIC column, and any parts after a second '#' are dropped.
            foreach (var uic in ConfigMappers.beltatraCfg.UicMatchingGuide.UicList)
            {
                string[] strings = uic.Split("#".ToCharArray());

                ListViewItem lvi = new ListViewItem(strings[0]); //UIC
                if (strings.Length > 1)
                    lvi.SubItems.Add(strings[1]); //number
                lvUIS.Items.Add(lvi);
            }

            // Each client becomes a five-column row in the header order (UIC, number, SWIFT BIC,
            // folder, queue). SaveConfig and the edit code read the columns back by these
            // positions.
            foreach (ServiceOfficeClientInfo sOClient in ConfigMappers.beltatraCfg.ServiceOfficeClients.UicList)
            {
                ListViewItem lvi = new ListViewItem(sOClient.UIC);
                lvi.SubItems.Add(sOClient.WorkplaceNumber);
                lvi.SubItems.Add(sOClient.SwiftBic);
                lvi.SubItems.Add(sOClient.FolderForReceived);
                lvi.SubItems.Add(sOClient.AmqpReceivingQueue);
                serviceOfficeClientListView.Items.Add(lvi);
            }

            // When this changes the index (the first time it goes from -1), it fires
            // cbMode_SelectedIndexChanged. That shows the matching panel, selects the first row,
            // writes the mode back into the config and raises OnModeChanged. It runs after the
            // lists are filled so the first-row selection finds items.
            cbMode.SelectedIndex = index;

            cbKA.Checked = ConfigMappers.beltatraCfg.ServiceOffice.UnloadToSigEnvelope;
        }

        /// <summary>
        /// Inverse of the switch in LoadConfig, so the two must keep the same order as
        /// cbMode.Items. No selection (-1) or any index past 4 falls back to Isolated.
        /// </summary>
        private EnumTypes.BeltatraWorkMode GetBELTATRAModeFromIndex(int index)
        {
            switch (index)
            {
                case 0: return EnumTypes.BeltatraWorkMode.Isolated;
                case 1: return EnumTypes.BeltatraWorkMode.StandaloneMaster;
                case 2: return EnumTypes.BeltatraWorkMode.StandaloneSlave;
                case 3: return EnumTypes.BeltatraWorkMode.ServiceOfficeClient;
                case 4: return EnumTypes.BeltatraWorkMode.ServiceOfficeServer;
                default:
                    return EnumTypes.BeltatraWorkMode.Isolated;
            }
        }

        public void SaveConfig()
        {
            // The mode is read back from the drop-down position, so an unselected drop-down saves
            // Isolated.
            ConfigMappers.beltatraCfg.BeltatraWorkMode = GetBELTATRAModeFromIndex(cbMode.SelectedIndex);

            // An empty list removes the whole section rather than storing an empty array.
            if (lvUIS.Items.Count > 0)
            {
                // Each row is joined back as "UIC#number", or as the bare UIC when the row has no
                // second column, mirroring the split in LoadConfig.
                string[] uicMatchingList = new string[lvUIS.Items.Count];
                for (int i = 0; i < lvUIS.Items.Count; i++)
                    uicMatchingList[i] = lvUIS.Items[i].SubItems.Count > 1
                        ? lvUIS.Items[i].Text + "#" + lvUIS.Items[i].SubItems[1].Text
                        : lvUIS.Items[i].Text;

                ConfigMappers.beltatraCfg.UicMatchingGuide.UicList = uicMatchingList;
            }
            else
                ConfigMappers.beltatraCfg.UicMatchingGuide.RemoveSection();

            if (serviceOfficeClientListView.Items.Count > 0)
            {
                var uicList = new System.Collections.Generic.LinkedList<ServiceOfficeClientInfo>();
                for (int i = 0; i < serviceOfficeClientListView.Items.Count; i++)
                {
                    // SubItems already includes the first column, so for a five-column row the
                    // array has 6 slots. Slot 0 takes the row text, the loop fills slots 1 to 4,
                    // and slot 5 stays null.
                    string[] serviceOfficeClientInfo = new string[serviceOfficeClientListView.Items[i].SubItems.Count + 1];
                    serviceOfficeClientInfo[0] = serviceOfficeClientListView.Items[i].Text;
                    for (int j = 1; j < serviceOfficeClientListView.Items[i].SubItems.Count; j++)
                        serviceOfficeClientInfo[j] = serviceOfficeClientListView.Items[i].SubItems[j].Text;
                    uicList.AddLast(new ServiceOfficeClientInfo(serviceOfficeClientInfo));
                }

                ConfigMappers.beltatraCfg.ServiceOfficeClients.UicList = uicList;
            }
            else
                ConfigMappers.beltatraCfg.ServiceOfficeClients.RemoveSection();

            // The checkbox is saved regardless of the mode.
            ConfigMappers.beltatraCfg.ServiceOffice.UnloadToSigEnvelope = cbKA.Checked;
        }

        public string PageName
        {
            get { return Resources.ClientModeName; }
        }

        public string ShortName
        {
            get { return Resources.ClientModeShortName; }
        }

        #region IConfigPage Members

        public string TreeImageKey
        {
            get { return "Mode"; }
        }

        #endregion

        /// <summary>
        /// Raised at the end of every mode switch, after the new mode is already in the config.
        /// </summary>
        public event ModeChanged OnModeChanged;

        /// <summary>
        /// Set only by OnChannelTypeChanged and holds the enum default until then. It drives column
        /// visibility, the width lock, the add/edit dialogs and IsSwitchedToInvalidField.
        /// </summary>
        private InterfaceType _interfaceType; 

        /// <summary>
        /// Both panels' New buttons share this handler, and the current mode picks the dialog. In
        /// Isolated mode nothing happens.
        /// </summary>
        private void bNew_Click(object sender, System.EventArgs e)
        {
            EnumTypes.BeltatraWorkMode swm = GetBELTATRAModeFromIndex(cbMode.SelectedIndex);

            switch (swm)
            {
                case EnumTypes.BeltatraWorkMode.StandaloneMaster:
                case EnumTypes.BeltatraWorkMode.StandaloneSlave:
                    var addDialog = new AddParticipantUicDlg();
                    if (addDialog.ShowDialog() == DialogResult.OK)
                        addUIC(addDialog.tbUIS.Text, addDialog.tbNumber.Text);
                    break;
                case EnumTypes.BeltatraWorkMode.ServiceOfficeClient:
                case EnumTypes.BeltatraWorkMode.ServiceOfficeServer:
                    var addServiceOfficeUiSDialog = new AddServiceOfficeUIS(_interfaceType);
                    if (addServiceOfficeUiSDialog.ShowDialog() == DialogResult.OK)
                        addServiceOfficeUIC(addServiceOfficeUiSDialog.tbUIS.Text,
                            addServiceOfficeUiSDialog.tbNumber.Text,
                            addServiceOfficeUiSDialog.tbSwiftbic.Text,
                            addServiceOfficeUiSDialog.tbPathEs.Text,
                            addServiceOfficeUiSDialog.amqpQueueTextBox.Text);
                    break;
            }
        }

        private void cbMode_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Shared by both panels' buttons, like the other click handlers, so the mode decides
            // which list is affected.
            EnumTypes.BeltatraWorkMode swm = GetBELTATRAModeFromIndex(cbMode.SelectedIndex);
            Panel panelToShow = null;
            switch (swm)
            {
                case EnumTypes.BeltatraWorkMode.Isolated:
                    // Isolated hides both panels and leaves panelToShow null, so no row gets
                    // selected below.
                    pAgent.Visible = pServiceOffice.Visible = false;
                    break;
                case EnumTypes.BeltatraWorkMode.StandaloneMaster:
                case EnumTypes.BeltatraWorkMode.StandaloneSlave:
                    pServiceOffice.Visible = false;
                    panelToShow = pAgent;
                    break;
                case EnumTypes.BeltatraWorkMode.ServiceOfficeClient:
                case EnumTypes.BeltatraWorkMode.ServiceOfficeServer:
                    pAgent.Visible = false;
                    panelToShow = pServiceOffice;
                    break;
            }

            if (panelToShow != null)
            {
                panelToShow.Visible = true;
                // Dock Fill makes the panel take the client area left over by the docked mode bar.
                panelToShow.Location = new System.Drawing.Point(0, 30);
                panelToShow.Dock = DockStyle.Fill;
            }

            // Selecting the first row when nothing is selected gives Edit and Delete a target
            // straight away.
            if (panelToShow == pAgent)
            {
                if ((lvUIS.SelectedItems.Count == 0) && (lvUIS.Items.Count >0))
                    lvUIS.Items[0].Selected = true;
            }
            else if (panelToShow == pServiceOffice)
            {
                if ((serviceOfficeClientListView.SelectedItems.Count == 0) && (serviceOfficeClientListView.Items.Count > 0))
                    serviceOfficeClientListView.Items[0].Selected = true;
            }

            ChangeLvItemsForeColor();

            // The mode goes into the shared config immediately instead of waiting for SaveConfig.
            // This way OnModeChanged subscribers and IsSwitchedToInvalidField, which reads
            // IsServiceOfficeWorkMode from the config, see the new mode.
            ConfigMappers.beltatraCfg.BeltatraWorkMode = swm;

            OnModeChanged?.Invoke();
        }

        /// <summary>
        /// Greys out a list's text whenever that list is disabled.
        /// </summary>
        private void ChangeLvItemsForeColor()
        {
            lvUIS.ForeColor = lvUIS.Enabled ? System.Drawing.Color.Black : System.Drawing.Color.LightGray;
            serviceOfficeClientListView.ForeColor = serviceOfficeClientListView.Enabled ? System.Drawing.Color.Black : System.Drawing.Color.LightGray;
        }

        private void bDel_Click(object sender, System.EventArgs e)
        {
            EnumTypes.BeltatraWorkMode swm = GetBELTATRAModeFromIndex(cbMode.SelectedIndex);

            switch (swm)
            {
                case EnumTypes.BeltatraWorkMode.StandaloneMaster:
                case EnumTypes.BeltatraWorkMode.StandaloneSlave:
                    // Nothing is selected, so there is nothing to confirm or delete.
                    if (lvUIS.SelectedItems.Count == 0) return;

                    // The confirmation names the selected row's UIC, and only Yes deletes it.
                    if (MsgBox.Show(string.Format(Resources.DeleteUICText, lvUIS.SelectedItems[0].Text),
                            Resources.DeleteUICCaption, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        deleteSelectedIsolatedUser();
                    }
                    break;

                case EnumTypes.BeltatraWorkMode.ServiceOfficeClient:
                case EnumTypes.BeltatraWorkMode.ServiceOfficeServer:
                    if (serviceOfficeClientListView.SelectedItems.Count == 0) return;

                    if (MsgBox.Show(string.Format(Resources.DeleteClientServiceOfficeText, serviceOfficeClientListView.SelectedItems[0].Text),
                            Resources.DeleteUICCaption, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        deleteSelectedServiceOfficeClient();
                    }
                    break;
            }
        }

        /// <summary>
        /// Keeps a selection after removal. It selects the row that moved into the removed slot, or
        /// the previous row if the last one was removed. With 3 rows, deleting index 2 leaves Count
        /// 2, so index 1 is selected. Deleting the only row leaves nothing selected.
        /// </summary>
        private void deleteSelectedIsolatedUser()
        {
            int index = lvUIS.Items.IndexOf(lvUIS.SelectedItems[0]);
            lvUIS.Items.Remove(lvUIS.SelectedItems[0]);
            if (index < lvUIS.Items.Count)
                lvUIS.Items[index].Selected = true;
            else if (lvUIS.Items.Count > 0)
                lvUIS.Items[(index - 1)].Selected = true;
        }

        /// <summary>
        /// Same selection rule as deleteSelectedIsolatedUser, applied to the service office list.
        /// </summary>
        private void deleteSelectedServiceOfficeClient()
        {
            int index = serviceOfficeClientListView.Items.IndexOf(serviceOfficeClientListView.SelectedItems[0]);
            serviceOfficeClientListView.Items.Remove(serviceOfficeClientListView.SelectedItems[0]);
            if (index < serviceOfficeClientListView.Items.Count)
                serviceOfficeClientListView.Items[index].Selected = true;
            else if(serviceOfficeClientListView.Items.Count > 0)
                serviceOfficeClientListView.Items[(index - 1)].Selected = true;
        }

        private void bEdit_Click(object sender, System.EventArgs e)
        {
            EnumTypes.BeltatraWorkMode swm = GetBELTATRAModeFromIndex(cbMode.SelectedIndex);

            switch (swm)
            {
                case EnumTypes.BeltatraWorkMode.StandaloneMaster:
                case EnumTypes.BeltatraWorkMode.StandaloneSlave:
                    ShowAndEditIsolated();
                    break;
                case EnumTypes.BeltatraWorkMode.ServiceOfficeClient:
                case EnumTypes.BeltatraWorkMode.ServiceOfficeServer:
                    ShowAndEditServiceOfficeUic();
                    break;
            }
        }

        /// <summary>
        /// Prefills the dialog from the selected row, using an empty number when the row has only a
        /// UIC column. Changes are applied only on OK and after the duplicate check.
        /// </summary>
        private void ShowAndEditIsolated()
        {
            if (lvUIS.SelectedItems.Count == 0) return;

            ListViewItem lviEdit = lvUIS.SelectedItems[0];

            AddParticipantUicDlg addDialog = new AddParticipantUicDlg();
            addDialog.tbUIS.Text = lviEdit.Text;
            addDialog.tbNumber.Text = lviEdit.SubItems.Count > 1 ? lviEdit.SubItems[1].Text : string.Empty;
            if (addDialog.ShowDialog() == DialogResult.OK)
                editUIC(lviEdit, addDialog.tbUIS.Text, addDialog.tbNumber.Text);
        }

        /// <summary>
        /// Each dialog field is prefilled only if the row has that column, so shorter rows leave
        /// the later fields at the dialog's defaults.
        /// </summary>
        private void ShowAndEditServiceOfficeUic()
        {
            if (serviceOfficeClientListView.SelectedItems.Count == 0) return;

            var editableItem = serviceOfficeClientListView.SelectedItems[0];
            int subItemCount = editableItem.SubItems.Count;
            var dialog = new AddServiceOfficeUIS(_interfaceType);
            dialog.tbUIS.Text = editableItem.Text;
            if (subItemCount > 1)
            {
                dialog.tbNumber.Text = editableItem.SubItems[1].Text;
            }
            if (subItemCount > 2)
            {
                dialog.tbSwiftbic.Text = editableItem.SubItems[2].Text;
            }
            if (subItemCount > 3)
            {
                dialog.tbPathEs.Text = editableItem.SubItems[3].Text;
            }
            if (subItemCount > 4)
            {
                dialog.amqpQueueTextBox.Text = editableItem.SubItems[4].Text;
            }
            
            if (dialog.ShowDialog() == DialogResult.OK)
                EditServiceOfficeUic(editableItem, dialog.tbUIS.Text, dialog.tbNumber.Text, 
                    dialog.tbSwiftbic.Text, dialog.tbPathEs.Text, dialog.amqpQueueTextBox.Text);
        }

        /// <summary>
        /// Returns an error message, or an empty string when there is no conflict. A clash with
        /// this workplace's own sender address is reported before any duplicate in the current
        /// mode's list. In Isolated mode only the address check applies.
        /// </summary>
        private string IsAlreadyExistsUIC_NumberTuple(string UIC, string Number, ListViewItem lviEdit)
        {
            string res = checkOurAddress(UIC, Number);
            if (!string.IsNullOrEmpty(res))
                return res;

            EnumTypes.BeltatraWorkMode swm = GetBELTATRAModeFromIndex(cbMode.SelectedIndex);

            switch (swm)
            {
                case EnumTypes.BeltatraWorkMode.StandaloneMaster:
                case EnumTypes.BeltatraWorkMode.StandaloneSlave:
                    return checkLvItemsForUisAndNumber(UIC, Number, lvUIS.Items, lviEdit);

                case EnumTypes.BeltatraWorkMode.ServiceOfficeClient:
                case EnumTypes.BeltatraWorkMode.ServiceOfficeServer:
                    return checkLvItemsForUisAndNumber(UIC, Number, serviceOfficeClientListView.Items, lviEdit); 
            }
            return res;
        }

        private string checkOurAddress(string UIC, string Number)
        {
            // A missing sender address, or one no longer than prefix plus UIC length, skips the
            // check entirely.
            if (ConfigMappers.beltatraCfg.Envelope.From == null || ConfigMappers.beltatraCfg.Envelope.From.Length <= UicConst.UIC_PREFIX_LENGTH + UicConst.UIC_LENGTH)
                return string.Empty;

            var workplaceAddress = SoapAddress.TryParse(ConfigMappers.beltatraCfg.Envelope.From);
            if (workplaceAddress == null)
                return string.Empty;

            // The UIC is compared before the number, so only the first conflict is reported.
            if (UIC == workplaceAddress.UIC)
                return string.Format(Resources.UICEqualsEnvelopeFromUIC, UIC);
            if (Number == workplaceAddress.WPNumber)
                return string.Format(Resources.ARMNumberEqualsEnvelopeFromARMNumber, Number);

            return string.Empty;
        }

        /// <summary>
        /// Skips the row being edited so its unchanged values do not clash with themselves; lviEdit
        /// is null when adding. The first row that matches wins, and within a row the UIC is
        /// checked before the number.
        /// </summary>
        private string checkLvItemsForUisAndNumber(string UIC, string Number, ListView.ListViewItemCollection items, ListViewItem lviEdit)
        {
            foreach (ListViewItem item in items)
                if (lviEdit == null || item != lviEdit)
                {
                    if (item.Text == UIC)
                        return string.Format(Resources.UicAlreadyExist, UIC);
                    if (item.SubItems.Count > 1 && item.SubItems[1].Text == Number)
                        return string.Format(Resources.ARMNumberAlreadyExist, Number);
                }

            return string.Empty;
        }

        /// <summary>
        /// Shows the conflict message and returns true when the pair must be rejected; returns
        /// false silently otherwise.
        /// </summary>
        private bool IsAlreadyExistsUIC_Number(string UIC, string Number, ListViewItem lviEdit)
        {
            string res = IsAlreadyExistsUIC_NumberTuple(UIC, Number, lviEdit);
            if (string.IsNullOrEmpty(res))
                return false;

            MsgBox.Show(res, "", MessageBoxButtons.OK);
            return true;
        }

        private void addUIC(string UIC, string Number)
        {
            // The new row has two columns and becomes selected.
            if (!IsAlreadyExistsUIC_Number(UIC, Number, null))
                lvUIS.Items.Add(new ListViewItem(new string[] { UIC, Number })).Selected = true;
        }

        private void editUIC(ListViewItem lviEdit, string UIC, string Number)
        {
            if (!IsAlreadyExistsUIC_Number(UIC, Number, lviEdit))
            {
                lviEdit.Text = UIC;
                // Rows loaded from a "UIC"-only entry lack the number column, so it is added
                // instead of indexed.
                if (lviEdit.SubItems.Count > 1)
                    lviEdit.SubItems[1].Text = Number;
                else
                    lviEdit.SubItems.Add(Number);
            }
        }

        private void addServiceOfficeUIC(string UIC, string Number, string Swiftbic, string PathEs, string amqpQueueName)
        {
            // The row is built in header order so SaveConfig and the edit prefill read the same
            // positions.
            if (!IsSOClientAlreadyExists(UIC, Number, Swiftbic, null))
            {
                serviceOfficeClientListView.Items.Add(new ListViewItem(new string[] { UIC, Number, Swiftbic, PathEs, amqpQueueName })).Selected = true;
            }
        }

        private void EditServiceOfficeUic(ListViewItem updatedListViewItem,  string uic, string number, 
            string swiftBic, string inputPath, string amqpQueueName)
        {
            if (IsSOClientAlreadyExists(uic, number, swiftBic,  updatedListViewItem))
                return;

            updatedListViewItem.Text = uic;
            // Columns 1 to 3 are written by index, so the row must already have at least four
            // columns. Only the queue column is appended when missing.
            updatedListViewItem.SubItems[1].Text = number;
            updatedListViewItem.SubItems[2].Text = swiftBic;
            updatedListViewItem.SubItems[3].Text = inputPath;
            if (updatedListViewItem.SubItems.Count < 5)
            {
                updatedListViewItem.SubItems.Add(new ListViewItem.ListViewSubItem()
                {
                    Text = amqpQueueName
                });
                return;
            }
            updatedListViewItem.SubItems[4].Text = amqpQueueName;
        }

        /// <summary>
        /// Same message-and-bool wrapper as IsAlreadyExistsUIC_Number, but for service office
        /// clients.
        /// </summary>
        private bool IsSOClientAlreadyExists(string UIC, string Number, string SWIFTBIC, ListViewItem lviEdit)
        {
            string res = IsSOClientAlreadyExists_NumberTuple(UIC, Number, SWIFTBIC, lviEdit);
            if (string.IsNullOrEmpty(res))
                return false;

            MsgBox.Show(res, "", MessageBoxButtons.OK);
            return true;
        }

        /// <summary>
        /// Checks the sender address, then only SWIFT BIC uniqueness across all rows, skipping the
        /// row being edited. UIC and number duplicates among clients are not checked here. No
        /// conflict yields null, and callers treat that like empty.
        /// </summary>
        private string IsSOClientAlreadyExists_NumberTuple(string UIC, string Number, string SWIFTBIC, ListViewItem lviEdit)
        {
            string res = checkOurAddress(UIC, Number);
            if (!string.IsNullOrEmpty(res))
                return res;

            foreach (ListViewItem item in serviceOfficeClientListView.Items)
                if (item.SubItems[2].Text == SWIFTBIC)
                {
                    if (lviEdit == null || item != lviEdit)
                        return string.Format(Resources.SwiftBicAlreadyExist, SWIFTBIC);
                }

            return null;
        }

        /// <summary>
        /// Receives channel type changes as an IChannelTypesObserver and re-applies column widths
        /// for the new type.
        /// </summary>
        public void OnChannelTypeChanged(object sender, InterfaceType interfaceType)
        {
            _interfaceType = interfaceType;
            UpdateListViewColumnVisibility(); 
        }

        /// <summary>
        /// Width given to whichever receive column (folder or queue) is shown.
        /// </summary>
        private const int RECEIVED_SOURCE_COLUMN_WIDTH = 185;

        /// <summary>
        /// Shows the queue column only for Amqp and the folder column only for Grpc; any other type
        /// hides both. OnColumnWidthChanging keeps the hidden ones at zero width.
        /// </summary>
        private void UpdateListViewColumnVisibility()
        {
            foreach (ColumnHeader column in serviceOfficeClientListView.Columns)
            {
                if (column.Equals(AmqpQueueHeader))
                {
                    column.Width = _interfaceType == InterfaceType.Amqp ? RECEIVED_SOURCE_COLUMN_WIDTH : 0;
                }
                if (column.Equals(chPathSO))
                {
                    column.Width = _interfaceType == InterfaceType.Grpc ? RECEIVED_SOURCE_COLUMN_WIDTH : 0;
                }
            }
        }

        /// <summary>
        /// Validation runs only in a service office mode over Amqp. If any row has an empty or
        /// whitespace-only queue (for example "  ", which trims to ""), it switches to this page
        /// when a switcher is given, shows a message and returns true so the caller stays.
        /// Otherwise it returns false.
        /// </summary>
        public bool IsSwitchedToInvalidField(IConfigPageSwitcher pageSwitcher)
        {
            if (!ConfigMappers.beltatraCfg.IsServiceOfficeWorkMode() || _interfaceType != InterfaceType.Amqp)
            {
                return false;
            }

            // The queue is read at AmqpQueueHeader's column index, the same position that
            // addServiceOfficeUIC and EditServiceOfficeUic write it to.
            var isInvalidField = serviceOfficeClientListView.Items.Cast<ListViewItem>().Select(c => c.SubItems[AmqpQueueHeader.Index].Text).Any(t => string.IsNullOrEmpty(t?.Trim())); 
            if (!isInvalidField)
            {
                return false;
            }

            pageSwitcher?.SwitchTo(this);
            
            MsgBox.Show(this, Resources.EmptyQueueNameForParticipant, Resources.EmptyAmqpQueue, MessageBoxButtons.OK);

            return true;
        }
    }
}
