/*
 * Previews and applies a bulk prefix replacement of exchange folder paths stored in beltatraCfg.
 * _folders holds one row per fixed folder setting, followed by one row per service-office client.
 * The constructor appends the client rows before it sets the virtual list size to the final count.
 * Each edit of either text box re-runs TryReplace on every row, repaints the list and shows how
 * many rows would change. A path is replaced only when it starts with the search text and the
 * resulting folder exists. ButtonOk_Click applies the same rule to the live config values rather
 * than to the rows, then saves the client list and the config.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using beltatra.Cfg.ConfigMappers;

namespace beltatra.Admin
{
    /// <summary>
    ///     Форма для массового изменения каталогов обменов.
    /// </summary>
    public class ChangeFoldersForm : Common.UI.GradientDialog
    {
        /// <summary>
        /// The 16 fixed rows capture the config values at the moment the form is created. Field
        /// initializers run before the constructor body, so client rows are appended after these
        /// 16.
        /// </summary>
        private readonly List<ChangesVirtualItem> _folders = new List<ChangesVirtualItem>
        {
            new ChangesVirtualItem(Properties.Resources.ExchangeDir_AgentIn,
                beltatraCfg.Agent.In),
            new ChangesVirtualItem(Properties.Resources.ExchangeDir_AgentOut,
                beltatraCfg.Agent.Out),
            new ChangesVirtualItem(Properties.Resources.ExchangeDir_OwnIn,
                beltatraCfg.Own.In),
            new ChangesVirtualItem(Properties.Resources.ExchangeDir_OwnOut,
                beltatraCfg.Own.Out),
            new ChangesVirtualItem(Properties.Resources.ExchangeDir_SwiftIn,
                beltatraCfg.Swift.In),
            new ChangesVirtualItem(Properties.Resources.ExchangeDir_SwiftOut,
                beltatraCfg.Swift.Out),
            new ChangesVirtualItem(Properties.Resources.ExchangeDir_SwiftMxIn,
                beltatraCfg.SwiftMx.In),
            new ChangesVirtualItem(Properties.Resources.ExchangeDir_SwiftMxOut,
                beltatraCfg.SwiftMx.Out),
            new ChangesVirtualItem(Properties.Resources.ExchangeDir_TransportIn,
                beltatraCfg.Transport.In),
            new ChangesVirtualItem(Properties.Resources.ExchangeDir_TransportOut,
                beltatraCfg.Transport.Out),
            new ChangesVirtualItem(Properties.Resources.ExchangeDir_UfebsIn,
                beltatraCfg.Ufebs.In),
            new ChangesVirtualItem(Properties.Resources.ExchangeDir_UfebsOut,
                beltatraCfg.Ufebs.Out),
            new ChangesVirtualItem(Properties.Resources.ExchangeDir_ServiceOffice_OwnIn,
                beltatraCfg.ServiceOffice.Own.In),
            new ChangesVirtualItem(Properties.Resources.ExchangeDir_ServiceOffice_SwiftIn,
                beltatraCfg.ServiceOffice.SwiftMt.In),
            new ChangesVirtualItem(Properties.Resources.ExchangeDir_ServiceOffice_SwiftMx506In,
                beltatraCfg.ServiceOffice.SwiftMx506.In),
            new ChangesVirtualItem(Properties.Resources.ExchangeDir_ServiceOffice_SwiftMx514In,
                beltatraCfg.ServiceOffice.SwiftMx514.In)
        };

        public ChangeFoldersForm()
        {
            // Each client row is labelled from a resource format filled with the client's UIC,
            // workplace number and SWIFT BIC, and shows the client's received-files folder.
            foreach (var clientInfo in beltatraCfg.ServiceOfficeClients.UicList)
            {
                var virtualItem = new ChangesVirtualItem(
                    string.Format(
                        Properties.Resources.ExchangeDir_ServiceOffice_Out,
                        clientInfo.UIC,
                        clientInfo.WorkplaceNumber,
                        clientInfo.SwiftBic),
                    clientInfo.FolderForReceived);
                _folders.Add(virtualItem);
            }

            InitializeComponent();
            Caption = Properties.Resources.ChangeExchangeDirectories;
            btnOk.Text = Properties.Resources.Apply;
            btnCancel.Text = Properties.Resources.Cancel;

            // Virtual mode draws rows only through RetrieveVirtualItem. The size is taken after
            // all rows are added, and _folders never grows afterwards, so every index requested
            // stays in range.
            listViewChanges.VirtualMode = true;
            listViewChanges.VirtualListSize = _folders.Count;
            listViewChanges.RetrieveVirtualItem += Changes_RetrieveVirtualItem;

            SetTotal(0);
        }

        #region Event handler

        private void TextBoxReplace_TextChanged(object sender, EventArgs e)
        {
            RefreshChanges();
        }

        private void TextBoxReplaceFor_TextChanged(object sender, EventArgs e)
        {
            RefreshChanges();
        }

        /// <summary>
        /// Each TryReplace call also stores the row's prospective name. Refresh then repaints the
        /// list, which requests the visible rows again through Changes_RetrieveVirtualItem. The
        /// counter equals the number of rows whose name would change.
        /// </summary>
        private void RefreshChanges()
        {
            var counter = 0;
            foreach (var folder in _folders)
            {
                if (folder.TryReplace(textBoxReplace.Text, textBoxReplaceFor.Text))
                {
                    counter++;
                }
            }

            listViewChanges.Refresh();
            SetTotal(counter);
        }

        /// <summary>
        /// Appends the number to the resource text; for example, a counter of 3 adds "3" to the end
        /// of the label.
        /// </summary>
        private void SetTotal(int counter)
        {
            labelTotal.Text = Properties.Resources.ChangesInTotal + counter;
        }

        /// <summary>
        /// The dialog opens at the current replacement folder, and Cancel leaves it unchanged. The
        /// replacement text box is read-only, so this button is its only input. Assigning the
        /// chosen path raises TextChanged, which updates the preview.
        /// </summary>
        private void ButtonChooseReplaceFor_Click(object sender, EventArgs e)
        {
            var folderBrowserDialog = new FolderBrowserDialog
            {
                SelectedPath = textBoxReplaceFor.Text,
                Description = Properties.Resources.ChooseDirectoryForChange
            };
            if (folderBrowserDialog.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }

            textBoxReplaceFor.Text = folderBrowserDialog.SelectedPath;
        }

        /// <summary>
        /// A new ListViewItem is built on each request, so it always reflects the row's latest
        /// NewFolderName.
        /// </summary>
        private void Changes_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            e.Item = _folders[e.ItemIndex].CreateListViewItem();
        }

        #endregion Event handler

        #region Local methods

        /// <summary>
        /// Static, so the nested row class can call it too. For example, folder "D:\old\in" with
        /// search text "D:\old" and replacement "E:\new" gives "E:\new\in", but only when that
        /// folder exists; otherwise the input is returned unchanged. An empty search text also
        /// leaves the input unchanged. StartsWith here is case-sensitive and uses the current
        /// culture.
        /// </summary>
        private static string ReplaceFolderNameBegin(string folderName, string beenReplacedPart, string replacement)
        {
            if (!string.IsNullOrEmpty(beenReplacedPart) && folderName.StartsWith(beenReplacedPart))
            {
                var internalPart = folderName.Substring(beenReplacedPart.Length);
                var folderToChange = replacement + internalPart;
                if (Directory.Exists(folderToChange))
                {
                    return folderToChange;
                }
            }

            return folderName;
        }

        private string ChangeFolder(string folderName)
        {
            // A null setting becomes an empty string, which never starts with a non-empty search
            // text, so it is written back as an empty string.
            return ReplaceFolderNameBegin(folderName ?? string.Empty, textBoxReplace.Text, textBoxReplaceFor.Text);
        }

        /// <summary>
        /// The replacements are recomputed from the current config and text boxes rather than read
        /// from the preview rows. btnOk has DialogResult OK, so the form closes after this handler
        /// runs.
        /// </summary>
        private void ButtonOk_Click(object sender, EventArgs e)
        {
            beltatraCfg.Agent.In = ChangeFolder(beltatraCfg.Agent.In);
            beltatraCfg.Agent.Out = ChangeFolder(beltatraCfg.Agent.Out);
            beltatraCfg.Own.In = ChangeFolder(beltatraCfg.Own.In);
            beltatraCfg.Own.Out = ChangeFolder(beltatraCfg.Own.Out);
            beltatraCfg.Swift.In = ChangeFolder(beltatraCfg.Swift.In);
            beltatraCfg.Swift.Out = ChangeFolder(beltatraCfg.Swift.Out);
            beltatraCfg.SwiftMx.In = ChangeFolder(beltatraCfg.SwiftMx.In);
            beltatraCfg.SwiftMx.Out = ChangeFolder(beltatraCfg.SwiftMx.Out);
            beltatraCfg.Ufebs.In = ChangeFolder(beltatraCfg.Ufebs.In);
            beltatraCfg.Ufebs.Out = ChangeFolder(beltatraCfg.Ufebs.Out);
            beltatraCfg.Transport.In = ChangeFolder(beltatraCfg.Transport.In);
            beltatraCfg.Transport.Out = ChangeFolder(beltatraCfg.Transport.Out);

            beltatraCfg.ServiceOffice.Own.In = ChangeFolder(beltatraCfg.ServiceOffice.Own.In);
            beltatraCfg.ServiceOffice.SwiftMt.In = ChangeFolder(beltatraCfg.ServiceOffice.SwiftMt.In);
            beltatraCfg.ServiceOffice.SwiftMx506.In = ChangeFolder(beltatraCfg.ServiceOffice.SwiftMx506.In);
            beltatraCfg.ServiceOffice.SwiftMx514.In = ChangeFolder(beltatraCfg.ServiceOffice.SwiftMx514.In);
            foreach (var serviceOfficeClient in beltatraCfg.ServiceOfficeClients.UicList)
            {
                serviceOfficeClient.FolderForReceived = ChangeFolder(serviceOfficeClient.FolderForReceived);
            }

            beltatraCfg.ServiceOfficeClients.Save();
            beltatraCfg.Save();
        }

        #endregion Local methods

        #region Windows Form Designer generated code

        private IContainer components;
        private Label labelReplace;
        private TextBox textBoxReplaceFor;
        private Button buttonChooseReplaceFor;
        private Label labelReplaceFor;
        private TextBox textBoxReplace;
        private Label label2;
        private Label labelTotal;
        private ListView listViewChanges;
        private ColumnHeader columnHeaderTitle;
        private ColumnHeader columnHeaderFolder;
        private ColumnHeader columnHeaderRenamed;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangeFoldersForm));
            labelReplace = new Label();
            textBoxReplaceFor = new TextBox();
            buttonChooseReplaceFor = new Button();
            labelReplaceFor = new Label();
            textBoxReplace = new TextBox();
            label2 = new Label();
            labelTotal = new Label();
            listViewChanges = new ListView();
            columnHeaderTitle = new ColumnHeader();
            columnHeaderFolder = new ColumnHeader();
            columnHeaderRenamed = new ColumnHeader();
            panelTop.SuspendLayout();
            panelBottom.SuspendLayout();
            SuspendLayout();
            // 
            // panelTop
            // 
            resources.ApplyResources(panelTop, "panelTop");
            // 
            // panelBottom
            // 
            resources.ApplyResources(panelBottom, "panelBottom");
            // 
            // btnOk
            // 
            resources.ApplyResources(btnOk, "btnOk");
            btnOk.DialogResult = DialogResult.OK;
            btnOk.Click += ButtonOk_Click;
            // 
            // btnClose
            // 
            resources.ApplyResources(btnClose, "btnClose");
            // 
            // btnCancel
            // 
            resources.ApplyResources(btnCancel, "btnCancel");
            btnCancel.DialogResult = DialogResult.Cancel;
            // 
            // labelReplace
            // 
            resources.ApplyResources(labelReplace, "labelReplace");
            labelReplace.Name = "labelReplace";
            // 
            // textBoxReplaceFor
            // 
            resources.ApplyResources(textBoxReplaceFor, "textBoxReplaceFor");
            textBoxReplaceFor.Name = "textBoxReplaceFor";
            textBoxReplaceFor.ReadOnly = true;
            textBoxReplaceFor.TextChanged += TextBoxReplaceFor_TextChanged;
            // 
            // buttonChooseReplaceFor
            // 
            resources.ApplyResources(buttonChooseReplaceFor, "buttonChooseReplaceFor");
            buttonChooseReplaceFor.Name = "buttonChooseReplaceFor";
            buttonChooseReplaceFor.UseVisualStyleBackColor = true;
            buttonChooseReplaceFor.Click += ButtonChooseReplaceFor_Click;
            // 
            // labelReplaceFor
            // 
            resources.ApplyResources(labelReplaceFor, "labelReplaceFor");
            labelReplaceFor.Name = "labelReplaceFor";
            // 
            // textBoxReplace
            // 
            resources.ApplyResources(textBoxReplace, "textBoxReplace");
            textBoxReplace.Name = "textBoxReplace";
            textBoxReplace.TextChanged += TextBoxReplace_TextChanged;
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // labelTotal
            // 
            resources.ApplyResources(labelTotal, "labelTotal");
            labelTotal.Name = "labelTotal";
            // 
            // listViewChanges
            // 
            resources.ApplyResources(listViewChanges, "listViewChanges");
            listViewChanges.Columns.AddRange(new ColumnHeader[] {
            columnHeaderTitle,
            columnHeaderFolder,
            columnHeaderRenamed});
            listViewChanges.FullRowSelect = true;
            listViewChanges.HideSelection = false;
            listViewChanges.Name = "listViewChanges";
            listViewChanges.UseCompatibleStateImageBehavior = false;
            listViewChanges.View = View.Details;
            // 
            // columnHeaderTitle
            // 
            resources.ApplyResources(columnHeaderTitle, "columnHeaderTitle");
            // 
            // columnHeaderFolder
            // 
            resources.ApplyResources(columnHeaderFolder, "columnHeaderFolder");
            // 
            // columnHeaderRenamed
            // 
            resources.ApplyResources(columnHeaderRenamed, "columnHeaderRenamed");
            // 
            // ChangeFoldersForm
            // 
            AcceptButtonText = "Применить";
            AcceptButtonVisible = true;
            resources.ApplyResources(this, "$this");
            CancelButtonText = "Отмена";
            Caption = "Изменение каталогов обмена";
            Controls.Add(listViewChanges);
            Controls.Add(labelTotal);
            Controls.Add(label2);
            Controls.Add(textBoxReplace);
            Controls.Add(labelReplaceFor);
            Controls.Add(textBoxReplaceFor);
            Controls.Add(buttonChooseReplaceFor);
            Controls.Add(labelReplace);
            Name = "ChangeFoldersForm";
            Controls.SetChildIndex(panelBottom, 0);
            Controls.SetChildIndex(panelTop, 0);
            Controls.SetChildIndex(labelReplace, 0);
            Controls.SetChildIndex(buttonChooseReplaceFor, 0);
            Controls.SetChildIndex(textBoxReplaceFor, 0);
            Controls.SetChildIndex(labelReplaceFor, 0);
            Controls.SetChildIndex(textBoxReplace, 0);
            Controls.SetChildIndex(label2, 0);
            Controls.SetChildIndex(labelTotal, 0);
            Controls.SetChildIndex(listViewChanges, 0);
            panelTop.ResumeLayout(false);
            panelBottom.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion Windows Form Designer generated code

        /// <summary>
        /// A preview row with a fixed purpose and original path; TryReplace updates the third
        /// column, which shows NO_NEW_NAME when the path would not change.
        /// </summary>
        private class ChangesVirtualItem
        {
            public const string NO_NEW_NAME = "---";

            public ChangesVirtualItem(string purpose, string folder)
            {
                Purpose = purpose;
                FolderName = folder ?? string.Empty;
            }

            public string Purpose { get; }

            public string FolderName { get; }

            public string NewFolderName { get; private set; } = NO_NEW_NAME;

            public ListViewItem CreateListViewItem()
            {
                return new ListViewItem(new[]
                {
                    Purpose,
                    FolderName,
                    NewFolderName
                });
            }

            /// <summary>
            /// Returns true only when the replacement gives a different path. Otherwise the row is
            /// reset to NO_NEW_NAME, so a preview from earlier text is cleared.
            /// </summary>
            public bool TryReplace(string renameText, string renameForText)
            {
                var renamedFolderName = ReplaceFolderNameBegin(FolderName, renameText, renameForText);
                var isChange = !FolderName.Equals(renamedFolderName);
                NewFolderName = isChange ? renamedFolderName : NO_NEW_NAME;
                return isChange;
            }
        }
    }
}
