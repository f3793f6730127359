/*
 * A WinForms user control that lists the records of an IStorageForGui in a details ListView and
 * lets the user view, delete, back up to a file, restore from a file and sort them by column.
 * LoadData binds the control to BeltatraStg.Storages.Error and calls FillStorage, which rebuilds
 * every row from the storage keys and keeps each key in the row's Tag. Selection changes drive
 * which context-menu items are enabled and what the reason box shows. Delete and backup collect
 * the text of sub-item 1 of the rows as the keys they pass on, and restore first clears the
 * storage. LoadData must run before the menu handlers, since only FillStorage checks Storage for
 * null.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using obveza.Common.Ui.Forms;
using obveza.Logs;
using obveza.Ufebs;
using obveza.Ufebs.Enums;

using beltatra.Common.Tools;
using beltatra.Common.UI;
using beltatra.Stg;

namespace beltatra.MELNEMEX
{
    /// <summary>
    /// Алгоритмы для представления объекта Storage
    /// </summary>
    public class Storage_View : UserControl
    {
        /// <summary>
        /// Set only by LoadData; while it is null FillStorage does nothing, but the view, delete,
        /// backup and restore paths dereference it directly.
        /// </summary>
        private IStorageForGui Storage;

        /// <summary>
        /// Sort direction passed to the comparer: true means ascending. It flips on every column
        /// click, so the first click sorts descending.
        /// </summary>
        private bool Current = true;
        /// <summary>
        /// Comparison kind for the comparer: 1 text, 2 integer, 3 decimal. A click on column 0 does
        /// not change it, so it keeps the previous kind, or 0 before any other click.
        /// </summary>
        private int TypeSort = 0;

        /// <summary>
        /// Both dialogs are created once and reused on every call: the save dialog picks the backup
        /// target and the open dialog picks the restore source.
        /// </summary>
        private readonly OpenFileDialog _openFileDialogStg = obveza.Tools.LocalizedOpenFileDialog.Create();
        private readonly SaveFileDialog _saveFileDialogStg = obveza.Tools.LocalizedSaveFileDialog.Create();

        private System.Windows.Forms.ContextMenu contextMenuStorage;
        private System.Windows.Forms.MenuItem menuItemLook;
        private System.Windows.Forms.MenuItem menuItemUnload;
        private System.Windows.Forms.ImageList imageListStorage;
        private System.Windows.Forms.MenuItem menuItemDel;
        private System.Windows.Forms.MenuItem menuItemRenew;
        private System.Windows.Forms.MenuItem menuItemMove;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialogStg;
        private System.Windows.Forms.MenuItem menuItemLoad;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.Panel panelStg;

        private System.Windows.Forms.TextBox textBoxReason;
        public System.Windows.Forms.Splitter splitter1;
        internal System.Windows.Forms.ListView listViewStorage;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeaderFileName;
        private System.Windows.Forms.ColumnHeader columnHeaderType;
        private System.Windows.Forms.ColumnHeader columnHeaderNumber;
        private System.Windows.Forms.ColumnHeader columnHeaderDate;
        private System.Windows.Forms.ColumnHeader columnHeaderAuthor;
        private System.Windows.Forms.ColumnHeader columnHeaderSumma;
        private System.Windows.Forms.ColumnHeader columnHeaderMotive;
        public Storage_View()
        {
            InitializeComponent();
        }

        #region Главная форма

        /// <summary>
        /// Data binding
        /// </summary>
        public void LoadData()
        {
            // The control always shows this one storage; the list is rebuilt at once.
            Storage = BeltatraStg.Storages.Error;
            FillStorage();
        }

        public void FillStorage()
        {
            if (Storage != null)
            {
                // Layout is suspended while the list is cleared and refilled, and resumed at the
                // end.
                listViewStorage.SuspendLayout();
                listViewStorage.Items.Clear();

                // Each key returned by Find(null) becomes one row.
                foreach (string recKey in Storage.Find(null))
                {
                    ListViewItem tItem = GetRecordInfo(recKey);
                    if (tItem != null)
                    {
                        listViewStorage.Items.Add(tItem);
                    }
                }

                listViewStorage.ResumeLayout();
            }
        }

        private ListViewItem GetRecordInfo(string key)
        {
            StorageAttributes o;
            Storage.SelectAttributes(key, out o);
            // Sub-item order is blank, file name, type description, number, date, reason, then two
            // empty cells; procLookItemStg reads index 5 and the delete and backup paths read
            // index 1.
            var item = new ListViewItem(new[] { "", o.FileName, BaseDocType.GetDocumentDescription(o.DocType), o.EDNo, o.EDDate, o.Reason, "", "" })
                       {
                           Tag = key
                       };

            // Ed rows get image 4 and Pm rows image 5; any other type keeps the default index of
            // -1 and shows no icon.
            switch (o.DocType)
            {
                case DocTypes.Ed:
                    item.ImageIndex = 4;
                    break;
                case DocTypes.Pm:
                    item.ImageIndex = 5;
                    break;
            }

            return item;
        }

        /// <summary>
        /// Событие: "Просмотр выбранного сообщения"
        /// </summary>
        private void listViewStorage_DoubleClick(object sender, EventArgs e)
        {
            procShowDocument();
        }

        /// <summary>
        /// Copies the focused record into a temporary file from DocBrowser.GetTmpFName, shows that
        /// file, then calls FreeMemory. With several rows selected, the focused row is the one
        /// shown.
        /// </summary>
        private void procShowDocument()
        {
            if ((listViewStorage.SelectedItems != null) && (listViewStorage.SelectedItems.Count > 0))
            {
                string tKey = listViewStorage.FocusedItem.Tag.ToString();
                string tFName = DocBrowser.GetTmpFName();
                Storage.SelectFile(tKey, tFName);

                DocBrowser.ShowFile(tFName);
                DocBrowser.FreeMemory();
            }
        }

        /// <summary>
        /// Событие: "Просмотр выбранного сообщения"
        /// </summary>
        private void menuItemLook_Click(object sender, EventArgs e)
        {
            procShowDocument();
        }

        /// <summary>
        /// Событие: "Удалить выбранные сообщения из Хранилища"
        /// </summary>
        private void menuItemDel_Click(object sender, EventArgs e)
        {
            // The list has been rebuilt by then, so the enabled states are worked out again from
            // the new selection.
            procDelItems();
            MenuActivStorage();
        }

        /// <summary>
        /// Удалить отмеченные сообщения из Хранилища
        /// </summary>
        private void procDelItems()
        {
            try
            {
                string[] arrSelected = new string[listViewStorage.SelectedItems.Count];
                for (int i = 0; i < arrSelected.Length; i++)
                {
                    arrSelected[i] = listViewStorage.SelectedItems[i].SubItems[1].Text;
                }

                DialogResult tResult;
                if (arrSelected.Length == 1)
                {
                    tResult = MsgBox.Show(Properties.Resources.melnemexDeleteMessageQuestion,
                                          Properties.Resources.melnemexDeleteMessageCaption,
                                          MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                }
                else
                {
                    tResult = MsgBox.Show(Properties.Resources.melnemexDeleteMessagesQuestion,
                                          Properties.Resources.melnemexDeleteMessagesCaption,
                                          MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                }

                if (tResult == DialogResult.Yes)
                {
                    foreach (string key in arrSelected)
                    {
                        Storage.Delete(key);
                    }
                    // For example, two rows a.xml and b.xml give the log text "a.xml, b.xml" with
                    // a count of 2.
                    string strLog = string.Join(", ", arrSelected);
                    ObvezaLog.Print(LogMsgTypes.Info, Properties.Resources.melnemexStorage,
                                 String.Format(Properties.Resources.melnemexMessDeleted, arrSelected.Length, strLog));
                    
                    listViewStorage.Items.Clear();
                    FillStorage();
                }
            }
            catch (Exception E)
            {
                // Covers the question, the deletes and the logging. Keys deleted before an
                // exception stay deleted, and the list is not refilled in that case.
                ErrorBox.Show(E, Properties.Resources.melnemexDeleteMessFromStorage, true);
            }
        }

        /// <summary>
        /// Выгрузить Storage в файл
        /// </summary>
        private void menuItemUnload_Click(object sender, EventArgs e)
        {
            UnloadStorage(0);
            MenuActivStorage();
        }

        /// <summary>
        /// count picks the mode. 0 backs up the selected rows and then asks whether to delete them.
        /// 1 backs up every row and deletes them all without asking. Any other value backs up every
        /// row and deletes nothing. Cancelling the save dialog, or getting an empty file name,
        /// returns before anything is written.
        /// </summary>
        private void UnloadStorage(int count)
        {
            try
            {
                string destFName;
                string[] arrSelected;

                if (_saveFileDialogStg.ShowDialog() != DialogResult.OK
                    || string.IsNullOrEmpty(_saveFileDialogStg.FileName))
                {
                    return;
                }

                if (count == 0)
                {
                    arrSelected = new string[listViewStorage.SelectedItems.Count];
                    for (int i = 0; i < arrSelected.Length; i++)
                    {
                        arrSelected[i] = listViewStorage.SelectedItems[i].SubItems[1].Text;
                    }
                }
                else
                {
                    arrSelected = new string[listViewStorage.Items.Count];
                    for (int i = 0; i < arrSelected.Length; i++)
                    {
                        arrSelected[i] = listViewStorage.Items[i].SubItems[1].Text;
                    }
                }

                destFName = _saveFileDialogStg.FileName;
                // The backup is written before any delete, so if BackupStorage throws, the outer
                // catch reports it and no record is removed.
                StorageBackup.BackupStorage(Storage, destFName, arrSelected);

                if (count == 0)
                {
                    // Answering No keeps the records and only refreshes the list.
                    if (
                        MsgBox.Show(String.Format(Properties.Resources.melnemexDeleteMessageQuestion, arrSelected.Length),
                                    Properties.Resources.melnemexDeleteMessageCaption, MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Question) != DialogResult.Yes)
                    {
                        listViewStorage.Items.Clear();
                        FillStorage();
                        return;
                    }

                    // This inner catch reports a failed delete or log step separately from a
                    // failed backup.
                    try
                    {
                        foreach (string key in arrSelected)
                        {
                            Storage.Delete(key);
                        }
                        string strLog = string.Join(", ", arrSelected);
                        ObvezaLog.Print(LogMsgTypes.Info, Properties.Resources.melnemexStorage,
                                     String.Format(Properties.Resources.melnemexMessUploadedAndDeleted, arrSelected.Length, strLog));
                        listViewStorage.Items.Clear();
                        FillStorage();
                    }
                    catch (Exception E)
                    {
                        ErrorBox.Show(E, Properties.Resources.melnemexDeleteMessFromStorage, true);
                        return;
                    }
                }
                else if (count == 1)
                {
                    try
                    {
                        foreach (string key in arrSelected)
                        {
                            Storage.Delete(key);
                        }
                        string strLog = string.Join(", ", arrSelected);
                        ObvezaLog.Print(LogMsgTypes.Info, Properties.Resources.melnemexStorage,
                                     String.Format(Properties.Resources.melnemexMessUploadedAndDeleted, arrSelected.Length, strLog));
                        listViewStorage.Items.Clear();
                        FillStorage();
                    }
                    catch (Exception E)
                    {
                        ErrorBox.Show(E, Properties.Resources.melnemexDeleteMessFromStorage, true);
                    }
                }
            }
            catch (Exception E)
            {
                ErrorBox.Show(E, Properties.Resources.melnemexDeleteMessFromStorage, true);
            }
        }

        /// <summary>
        /// Событие: "Вход в окно Хранилища"
        /// </summary>
        private void listViewStorage_Enter(object sender, EventArgs e)
        {
            MenuActivStorage();
        }

        /// <summary>
        /// При выборе в окне Хранилища
        /// </summary>
        private void procLookItemStg()
        {
            // Cleared first, so the box stays empty when no row or more than one row is selected.
            textBoxReason.Text = "";

            var tItem = GetSelectedStgItem();
            if (tItem != null)
            {
                textBoxReason.Text = tItem.SubItems[5].Text;
            }
        }

        private ListViewItem GetSelectedStgItem()
        {
            ListViewItem tItem = null;

            // Возвращаем tItem только, когда выделен только 1 item.
            // В других случаях tItem = null
            if ((listViewStorage.SelectedItems != null) && (listViewStorage.SelectedItems.Count == 1))
            {
                // Indexing back into Items returns the same item as SelectedItems[0].
                tItem = listViewStorage.Items[listViewStorage.SelectedItems[0].Index];
            }

            return tItem;
        }

        /// <summary>
        /// Событие: "При выборе в окне Хранилища"
        /// </summary>
        private void listViewStorage_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The menu state is updated before the reason text is refreshed from the new
            // selection.
            MenuActivStorage();
            procLookItemStg();
        }

        /// <summary>
        /// Обновить
        /// </summary>
        internal void procRefresh()
        {
            FillStorage();
        }

        /// <summary>
        /// Признаки активности для меню
        /// </summary>
        private void MenuActivStorage()
        {
            // Viewing needs exactly one selected row, while delete, backup and move need at least
            // one.
            menuItemLook.Enabled = (listViewStorage.SelectedItems.Count == 1);
            bool tBool = (listViewStorage.SelectedItems.Count != 0);
            menuItemDel.Enabled = tBool;
            menuItemUnload.Enabled = tBool;
            menuItemMove.Enabled = tBool;
        }

        private void menuItemMove_Click(object sender, EventArgs e)
        {
            MenuActivStorage();
        }

        /// <summary>
        /// Загрузить Storage из файла
        /// </summary>
        private void menuItemLoad_Click(object sender, EventArgs e)
        {
            // A non-empty list asks first. Yes runs UnloadStorage(1) to back up and delete all
            // rows before the restore. procLoadStr still runs if the save dialog was cancelled
            // inside UnloadStorage. No, or an empty list, goes straight to the restore.
            if (listViewStorage.Items.Count != 0)
            {
                if (MsgBox.Show(Properties.Resources.melnemexRestoreStorageQuestion,
                        Properties.Resources.melnemexRestoreStorageCaption, MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    UnloadStorage(1);
                    procLoadStr();
                }
                else
                {
                    procLoadStr();
                }
            }
            else
            {
                procLoadStr();
            }
        }

        /// <summary>
        /// Clear runs only after a file is chosen with a non-empty name. MsgBox.Show is handed to
        /// RestoreStorage as a delegate. The list is refilled even when the dialog is cancelled.
        /// </summary>
        private void procLoadStr()
        {
            try
            {
                if (_openFileDialogStg.ShowDialog() == DialogResult.OK)
                {
                    if (_openFileDialogStg.FileName != "")
                    {
                        Storage.Clear();
                        StorageBackup.RestoreStorage(Storage, _openFileDialogStg.FileName, MsgBox.Show);
                        ObvezaLog.PrintFileName(LogMsgTypes.Info, Properties.Resources.melnemexStorage, _openFileDialogStg.FileName,
                                             Properties.Resources.melnemexRestoreStorageCaption + " " + _openFileDialogStg.FileName);
                    }
                }
                FillStorage();
            }
            catch (Exception ex)
            {
                ErrorBox.Show(ex, Properties.Resources.melnemexRestoreStorageCaption, true);
            }
        }

        /// <summary>
        /// Rebuilds the rows from the storage without changing it.
        /// </summary>
        private void menuItemRenew_Click(object sender, EventArgs e)
        {
            FillStorage();
        }

        /// <summary>
        /// Column 3 (number) compares as integers, column 6 as decimals, and columns 1, 2, 4, 5 and
        /// 7 as text. Direction is one shared flag, so clicking a different column still flips it.
        /// Assigning a new ListViewItemSorter makes the ListView sort again at once.
        /// </summary>
        private void listViewStorage_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            switch (e.Column)
            {
                case 1:
                    TypeSort = 1;
                    break;
                case 2:
                    TypeSort = 1;
                    break;
                case 3:
                    TypeSort = 2;
                    break;
                case 4:
                    TypeSort = 1;
                    break;
                case 5:
                    TypeSort = 1;
                    break;
                case 6:
                    TypeSort = 3;
                    break;
                case 7:
                    TypeSort = 1;
                    break;
            }

            Current = !Current;
            this.listViewStorage.ListViewItemSorter = new ListViewItemComparer(e.Column, Current, TypeSort);
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the two dialogs created at the field
            // initializers are not added to it.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Storage_View));
            this.imageListStorage = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuStorage = new System.Windows.Forms.ContextMenu();
            this.menuItemRenew = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItemLook = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItemMove = new System.Windows.Forms.MenuItem();
            this.menuItemUnload = new System.Windows.Forms.MenuItem();
            this.menuItemLoad = new System.Windows.Forms.MenuItem();
            this.menuItemDel = new System.Windows.Forms.MenuItem();
            this.folderBrowserDialogStg = new System.Windows.Forms.FolderBrowserDialog();
            this.panelStg = new System.Windows.Forms.Panel();
            this.textBoxReason = new System.Windows.Forms.TextBox();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.listViewStorage = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderFileName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderType = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderNumber = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderDate = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderAuthor = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderSumma = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderMotive = new System.Windows.Forms.ColumnHeader();
            this.panelStg.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageListStorage
            // 
            this.imageListStorage.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListStorage.ImageStream")));
            this.imageListStorage.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListStorage.Images.SetKeyName(0, "");
            this.imageListStorage.Images.SetKeyName(1, "");
            this.imageListStorage.Images.SetKeyName(2, "");
            this.imageListStorage.Images.SetKeyName(3, "");
            this.imageListStorage.Images.SetKeyName(4, "");
            this.imageListStorage.Images.SetKeyName(5, "");
            // 
            // contextMenuStorage
            // 
            this.contextMenuStorage.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemRenew,
            this.menuItem1,
            this.menuItemLook,
            this.menuItem2,
            this.menuItemMove,
            this.menuItemUnload,
            this.menuItemLoad,
            this.menuItemDel});
            // 
            // menuItemRenew
            // 
            this.menuItemRenew.Index = 0;
            resources.ApplyResources(this.menuItemRenew, "menuItemRenew");
            this.menuItemRenew.Click += new System.EventHandler(this.menuItemRenew_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 1;
            resources.ApplyResources(this.menuItem1, "menuItem1");
            // 
            // menuItemLook
            // 
            this.menuItemLook.Index = 2;
            resources.ApplyResources(this.menuItemLook, "menuItemLook");
            this.menuItemLook.Click += new System.EventHandler(this.menuItemLook_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 3;
            resources.ApplyResources(this.menuItem2, "menuItem2");
            // 
            // menuItemMove
            // 
            this.menuItemMove.Index = 4;
            resources.ApplyResources(this.menuItemMove, "menuItemMove");
            this.menuItemMove.Click += new System.EventHandler(this.menuItemMove_Click);
            // 
            // menuItemUnload
            // 
            this.menuItemUnload.Index = 5;
            resources.ApplyResources(this.menuItemUnload, "menuItemUnload");
            this.menuItemUnload.Click += new System.EventHandler(this.menuItemUnload_Click);
            // 
            // menuItemLoad
            // 
            this.menuItemLoad.Index = 6;
            resources.ApplyResources(this.menuItemLoad, "menuItemLoad");
            this.menuItemLoad.Click += new System.EventHandler(this.menuItemLoad_Click);
            // 
            // menuItemDel
            // 
            this.menuItemDel.Index = 7;
            resources.ApplyResources(this.menuItemDel, "menuItemDel");
            this.menuItemDel.Click += new System.EventHandler(this.menuItemDel_Click);
            // 
            // folderBrowserDialogStg
            // 
            resources.ApplyResources(this.folderBrowserDialogStg, "folderBrowserDialogStg");
            // 
            // panelStg
            // 
            this.panelStg.Controls.Add(this.textBoxReason);
            resources.ApplyResources(this.panelStg, "panelStg");
            this.panelStg.Name = "panelStg";
            // 
            // textBoxReason
            // 
            this.textBoxReason.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.textBoxReason, "textBoxReason");
            this.textBoxReason.Name = "textBoxReason";
            this.textBoxReason.ReadOnly = true;
            // 
            // splitter1
            // 
            resources.ApplyResources(this.splitter1, "splitter1");
            this.splitter1.Name = "splitter1";
            this.splitter1.TabStop = false;
            // 
            // listViewStorage
            // 
            this.listViewStorage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listViewStorage.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeaderFileName,
            this.columnHeaderType,
            this.columnHeaderNumber,
            this.columnHeaderDate,
            this.columnHeaderAuthor,
            this.columnHeaderSumma,
            this.columnHeaderMotive});
            resources.ApplyResources(this.listViewStorage, "listViewStorage");
            this.listViewStorage.FullRowSelect = true;
            this.listViewStorage.GridLines = true;
            this.listViewStorage.Name = "listViewStorage";
            this.listViewStorage.SmallImageList = this.imageListStorage;
            this.listViewStorage.UseCompatibleStateImageBehavior = false;
            this.listViewStorage.View = System.Windows.Forms.View.Details;
            this.listViewStorage.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewStorage_ColumnClick);
            this.listViewStorage.SelectedIndexChanged += new System.EventHandler(this.listViewStorage_SelectedIndexChanged);
            this.listViewStorage.DoubleClick += new System.EventHandler(this.listViewStorage_DoubleClick);
            this.listViewStorage.Enter += new System.EventHandler(this.listViewStorage_Enter);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeaderFileName
            // 
            resources.ApplyResources(this.columnHeaderFileName, "columnHeaderFileName");
            // 
            // columnHeaderType
            // 
            resources.ApplyResources(this.columnHeaderType, "columnHeaderType");
            // 
            // columnHeaderNumber
            // 
            resources.ApplyResources(this.columnHeaderNumber, "columnHeaderNumber");
            // 
            // columnHeaderDate
            // 
            resources.ApplyResources(this.columnHeaderDate, "columnHeaderDate");
            // 
            // columnHeaderAuthor
            // 
            resources.ApplyResources(this.columnHeaderAuthor, "columnHeaderAuthor");
            // 
            // columnHeaderSumma
            // 
            resources.ApplyResources(this.columnHeaderSumma, "columnHeaderSumma");
            // 
            // columnHeaderMotive
            // 
            resources.ApplyResources(this.columnHeaderMotive, "columnHeaderMotive");
            // 
            // Storage_View
            // 
            this.ContextMenu = this.contextMenuStorage;
            this.Controls.Add(this.listViewStorage);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panelStg);
            this.Name = "Storage_View";
            resources.ApplyResources(this, "$this");
            this.panelStg.ResumeLayout(false);
            this.panelStg.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Compares two ListViewItems by the text of sub-item col, using the kind chosen in
        /// listViewStorage_ColumnClick. cur true gives ascending order and false reverses the
        /// arguments.
        /// </summary>
        private class ListViewItemComparer : IComparer
        {
            private readonly int col;
            private readonly bool cur;
            private readonly int type;

            /// <summary>
            /// Leaves type at 0, so Compare always falls to the default case and returns -1.
            /// </summary>
            public ListViewItemComparer()
            {
                col = 0;
            }

            public ListViewItemComparer(int column, bool current, int typeSort)
            {
                col = column;
                cur = current;
                type = typeSort;
            }

            public int Compare(object x, object y)
            {
                switch (type)
                {
                    case 1:
                        if (cur)
                        {
                            return String.Compare(((ListViewItem)x).SubItems[col].Text, ((ListViewItem)y).SubItems[col].Text);
                        }
                        else
                        {
                            return String.Compare(((ListViewItem)y).SubItems[col].Text, ((ListViewItem)x).SubItems[col].Text);
                        }
                    case 2:
                        // An empty cell becomes int.MinValue, so with cur true comparing ""
                        // against "12" gives -1 and empty cells come first. Text that is not an
                        // integer makes Int32.Parse throw out of the sort.
                        int tx = ((ListViewItem)x).SubItems[col].Text == "" ? int.MinValue : Int32.Parse(((ListViewItem)x).SubItems[col].Text);
                        int ty = ((ListViewItem)y).SubItems[col].Text == "" ? int.MinValue : Int32.Parse(((ListViewItem)y).SubItems[col].Text);
                        if (tx == ty)
                            return 0;
                        if (cur)
                            if (tx <= ty)
                                return -1;
                            else
                                return 1;
                        else if (tx >= ty)
                            return -1;
                        else
                            return 1;
                    case 3:
                        // Empty cells become decimal.MinValue in the same way. Decimal.Parse uses
                        // the current culture, so the separator in the cell must match it.
                        decimal ax = ((ListViewItem)x).SubItems[col].Text == "" ? decimal.MinValue : Decimal.Parse(((ListViewItem)x).SubItems[col].Text);
                        decimal ay = ((ListViewItem)y).SubItems[col].Text == "" ? decimal.MinValue : Decimal.Parse(((ListViewItem)y).SubItems[col].Text);
                        if (cur)
                            return Decimal.Compare(ax, ay);
                        else
                            return Decimal.Compare(ay, ax);
                    // Reached when type is 0, which happens after clicking column 0 before any
                    // other column; every pair then compares as -1.
                    default:
                        return -1;
                }
            }
        }
    }
}
