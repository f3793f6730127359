/*
 * Shows six storages on six tab pages, each through its own StgControl, and runs context-menu
 * actions (clear, backup, restore, unload) against the storage of the selected tab. The
 * constructor builds the designer controls first and then the six list controls. The host then
 * calls ApplyOptions to restore per-list settings and the selected tab, and calls LoadData to fill
 * the visible list. Tab index 0 to 5 maps to Input, Accept, Send, Receive, Ticket and Error in
 * every switch here. That mapping matches the order in which the designer adds the pages. Tab
 * changes, visibility changes and selection changes funnel into procRefresh, UpdateUI and
 * procOnSelectedRecordsChanged, which keep the header text and menu items in step with the active
 * tab.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using obveza.Common.Ui.Forms;
using obveza.Logs;
using obveza.Tools;
using beltatra.Admin.Properties;
using beltatra.Cfg.Helpers;
using beltatra.Common;
using beltatra.Common.Tools;
using beltatra.Common.UI;
using beltatra.Stg;
using beltatra.Usr;

namespace beltatra.MELNEMEX
{
    public partial class StorageView : UserControl, IAdminView
    {
        #region Constants
        /// <summary>
        /// Option section for everything this view stores. Each list control keeps its settings
        /// under its own key prefix ("Inp", "Acp", "Snd", "Rcv", "Tck", "Err"), and the selected
        /// tab index goes under "CurrentStoragePage".
        /// </summary>
        private const string strOptionSection = "Admin";
        #endregion

        #region Declarations

        /// <summary>
        /// One list control per tab page. They are created in CreateControls, not by the designer,
        /// so they are null until the constructor has finished.
        /// </summary>
        private StgControl ctrInp;
        private StgControl ctrAcp;
        private StgControl ctrSnd;
        private StgControl ctrRcv;
        private StgControl ctrTck;
        private StgControl ctrErr;
        /// <summary>
        /// Menu returned by GetActionMenu; it stays null until that method is first called.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip mnuComplete;

        /// <summary>
        /// Formats and gradient brushes for the two header labels. The brushes stay null until each
        /// label's first paint and are then reused.
        /// </summary>
        private StringFormat sfTop = new StringFormat();
        private StringFormat sfBottom = new StringFormat();
        private LinearGradientBrush brTop = null;
        private LinearGradientBrush brBottom = null;
        #endregion

        #region Properties
        /// <summary>
        /// Set by the host. While it is false, procRefresh skips reloading lists but still updates
        /// the header text and menu states.
        /// </summary>
        public bool Shown { get; set; }
        #endregion

        #region Constructors
        public StorageView()
        {
            // InitializeComponent must run before CreateControls, because CreateControls adds the
            // list controls to tab pages that the designer creates.
            InitializeComponent();
            // The minimum size below reads ctrInp, so it can only be taken after this call.
            CreateControls();

            //Set minimum size
            this.MinimumSize = new Size(this.ctrInp.MinimumSize.Width, this.ctrInp.MinimumSize.Height);
        }
        #endregion
        #region Створення та встановлення властивостей для всіх контролів
        /// <summary> 
        /// Створення та встановлення властивостей для всіх контролів
        /// </summary>
        private void CreateControls()
        {
            //ctrInput
            this.ctrInp = new StgControl();
            // Binds this list to the Input storage; UpdateUI, procClear, procBackup and
            // procRestore use the same storage for tab 0.
            this.ctrInp.Storage = BeltatraStg.Storages.Input;
            this.ctrInp.Dock = DockStyle.Fill;
            this.ctrInp.PrintEnabled = false;
            // Delete requests from this list go through procOnBeforeDeleteRecord, so a subscriber
            // of BeforeDeleteRecordStgView can veto them.
            this.ctrInp.BeforeDeleteRecord += new OnBeforeDeleteHandler(procOnBeforeDeleteRecord);
            // Every list reports selection changes to one shared handler, which works on the
            // selected tab rather than on the sender.
            this.ctrInp.SelectedRecordsChanged += new EventHandler(procOnSelectedRecordsChanged);
            this.tabPageInp.Controls.Add(this.ctrInp);
            //ctrAccept
            this.ctrAcp = new StgControl();
            this.ctrAcp.Storage = BeltatraStg.Storages.Accept;
            this.ctrAcp.Dock = DockStyle.Fill;
            this.ctrAcp.PrintEnabled = false;
            this.ctrAcp.BeforeDeleteRecord += new OnBeforeDeleteHandler(procOnBeforeDeleteRecord);
            this.ctrAcp.SelectedRecordsChanged += new EventHandler(procOnSelectedRecordsChanged);
            this.tabPageAcp.Controls.Add(this.ctrAcp);
            //ctrSend
            this.ctrSnd = new StgControl();
            this.ctrSnd.Storage = BeltatraStg.Storages.Send;
            this.ctrSnd.Dock = DockStyle.Fill;
            this.ctrSnd.PrintEnabled = false;
            this.ctrSnd.BeforeDeleteRecord += new OnBeforeDeleteHandler(procOnBeforeDeleteRecord);
            this.ctrSnd.SelectedRecordsChanged += new EventHandler(procOnSelectedRecordsChanged);
            this.tabPageSnd.Controls.Add(this.ctrSnd);
            //ctrReceive
            this.ctrRcv = new StgControl();
            this.ctrRcv.Storage = BeltatraStg.Storages.Receive;
            this.ctrRcv.Dock = DockStyle.Fill;
            this.ctrRcv.PrintEnabled = false;
            this.ctrRcv.BeforeDeleteRecord += new OnBeforeDeleteHandler(procOnBeforeDeleteRecord);
            this.ctrRcv.SelectedRecordsChanged += new EventHandler(procOnSelectedRecordsChanged);
            this.tabPageRcv.Controls.Add(this.ctrRcv);
            //ctrTicket
            this.ctrTck = new StgControl();
            this.ctrTck.Storage = BeltatraStg.Storages.Ticket;
            this.ctrTck.Dock = DockStyle.Fill;
            this.ctrTck.PrintEnabled = false;
            this.ctrTck.BeforeDeleteRecord += new OnBeforeDeleteHandler(procOnBeforeDeleteRecord);
            this.ctrTck.SelectedRecordsChanged += new EventHandler(procOnSelectedRecordsChanged);
            this.tabPageTck.Controls.Add(this.ctrTck);
            //ctrError
            this.ctrErr = new StgControl();
            // The Error list gets no delete hook and starts with delete and save off.
            // setBtnCtrEnable never turns those back on for this control, so they stay off.
            this.ctrErr.Storage = BeltatraStg.Storages.Error;
            this.ctrErr.Dock = DockStyle.Fill;
            this.ctrErr.PrintEnabled = false;
            this.ctrErr.DelEnabled = false;
            this.ctrErr.SaveEnabled = false;
            this.ctrErr.SelectedRecordsChanged += new EventHandler(procOnSelectedRecordsChanged);
            this.tabPageErr.Controls.Add(this.ctrErr);
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Reloads only the list on the selected tab, and only when Shown is true and the tab
        /// control is visible. It returns true in every case.
        /// </summary>
        public bool LoadData()
        {
            procRefresh();
            return true;
        }
        /// <summary>
        /// Nothing is edited here, so there is nothing to save; it always reports success.
        /// </summary>
        public bool SaveData()
        {
            return true;
        }
        /// <summary>
        /// Restores each list's settings, then the stored tab index. For example, a stored "3"
        /// selects the Receive tab. A stored value that is not a number makes Convert.ToInt32
        /// throw.
        /// </summary>
        public void ApplyOptions()
        {
            ctrInp.ApplyOptionsControl(strOptionSection, "Inp");
            ctrAcp.ApplyOptionsControl(strOptionSection, "Acp");
            ctrSnd.ApplyOptionsControl(strOptionSection, "Snd");
            ctrRcv.ApplyOptionsControl(strOptionSection, "Rcv");
            ctrTck.ApplyOptionsControl(strOptionSection, "Tck");
            ctrErr.ApplyOptionsControl(strOptionSection, "Err");
            // Changing SelectedIndex here raises SelectedIndexChanged, which calls procRefresh for
            // the restored tab.
            tabControl.SelectedIndex = Convert.ToInt32(BeltatraUsr.Options.Get(strOptionSection, "CurrentStoragePage", "0"));
            // Visibility changes refresh the list only from this point on, because the handler is
            // attached here and not in the constructor.
            tabControl.VisibleChanged += tabControl_VisibleChanged;
            // UpdateUI is called explicitly, because the index may not have changed and then no
            // event fires.
            UpdateUI();
        }
        public void StoreOptions()
        {
            // Mirrors ApplyOptions: the tab index is written first, then each list's settings
            // under the same prefixes it was read with.
            BeltatraUsr.Options.Set(strOptionSection, "CurrentStoragePage", tabControl.SelectedIndex.ToString());
            ctrInp.StoreOptionsControl(strOptionSection, "Inp");
            ctrAcp.StoreOptionsControl(strOptionSection, "Acp");
            ctrSnd.StoreOptionsControl(strOptionSection, "Snd");
            ctrRcv.StoreOptionsControl(strOptionSection, "Rcv");
            ctrTck.StoreOptionsControl(strOptionSection, "Tck");
            ctrErr.StoreOptionsControl(strOptionSection, "Err");
        }

        /// <summary>
        /// Raised before a record is deleted from any of the five lists that have the delete hook;
        /// the Error list has none.
        /// </summary>
        public event OnBeforeDeleteHandler BeforeDeleteRecordStgView;

        /// <summary>
        /// Returns the designer-built contextMenu, so its items act on this view's selected tab.
        /// The first call caches it, and later calls return the same instance.
        /// </summary>
        public ContextMenuStrip GetActionMenu()
        {
            if (mnuComplete == null)
            {
                mnuComplete = new ContextMenuStrip();
                mnuComplete = contextMenu;
            }
            return mnuComplete;
        }
        #endregion

        #region GUI-events

        /// <summary>
        /// Delegates deleting of a record to a parent object
        /// </summary>
        private bool procOnBeforeDeleteRecord(IStorageForGui stg, string key)
        {
            // With no subscriber the delete is allowed. Otherwise the subscriber's answer decides;
            // with several subscribers, the delegate returns the last handler's result.
            return BeforeDeleteRecordStgView == null || BeforeDeleteRecordStgView.Invoke(stg, key);
        }
        private void menuItemBackup_Click(object sender, System.EventArgs e)
        {
            procBackup();
        }
        private void menuItemRestore_Click(object sender, System.EventArgs e)
        {
            procRestore();
        }
        private void menuItemClear_Click(object sender, System.EventArgs e)
        {
            procClear();
        }

        private void ToolStripMenuItemUnload_Click(object sender, EventArgs e)
        {
            procUnload();
        }

        /// <summary>
        /// A tab switch reloads the newly shown list and resets the header text and menu states for
        /// it.
        /// </summary>
        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            procRefresh();
        }

        /// <summary>
        /// Becoming visible again reloads the current list, because procRefresh skipped reloads
        /// while the tab control was hidden.
        /// </summary>
        private void tabControl_VisibleChanged(object sender, EventArgs e)
        {
            procRefresh();
        }

        private void labelTop_Paint(object sender, PaintEventArgs e)
        {
            if (brTop == null)
            {
                // Built once, with the label's client area at the first paint. The gradient runs
                // from ControlLightLight at the top to Control at the bottom.
                brTop = new LinearGradientBrush(labelTop.ClientRectangle
                                                    , SystemColors.ControlLightLight
                                                    , SystemColors.Control
                                                    , LinearGradientMode.Vertical);
                // Text is vertically centred; horizontal alignment keeps the StringFormat default.
                sfTop.LineAlignment = StringAlignment.Center;
            }
            e.Graphics.FillRectangle(brTop, labelTop.ClientRectangle);
            RectangleF rect = labelTop.ClientRectangle;
            e.Graphics.DrawString(labelTop.Text, labelTop.Font, SystemBrushes.ControlText, rect, sfTop);
        }

        private void labelBottom_Paint(object sender, PaintEventArgs e)
        {
            if (brBottom == null)
            {
                // Same scheme as the top label, but the gradient is reversed, running from Control
                // at the top to ControlLightLight at the bottom.
                brBottom = new LinearGradientBrush(labelBottom.ClientRectangle
                                                    , SystemColors.Control
                                                    , SystemColors.ControlLightLight
                                                    , LinearGradientMode.Vertical);
                // Text is anchored to the top-left corner of the label.
                sfBottom.LineAlignment = StringAlignment.Near;
                sfBottom.Alignment= StringAlignment.Near;
            }
            e.Graphics.FillRectangle(brBottom, labelBottom.ClientRectangle);
            RectangleF rect = labelBottom.ClientRectangle;
            e.Graphics.DrawString(labelBottom.Text, labelBottom.Font, SystemBrushes.ControlText, rect, sfBottom);
        } 
        #endregion

        #region Private methods
        /// <summary>
        /// Sets the header to the selected storage's name and sets the menu items the tab allows.
        /// For example, index 4 gives the Ticket name, with Unload off and Clear and Restore on;
        /// index 5 turns all three off. procOnSelectedRecordsChanged later sets Unload again from
        /// the current selection.
        /// </summary>
        private void UpdateUI()
        {
            var newText = "";
            // Unload starts enabled, and only the Ticket and Error cases turn it off.
            ToolStripMenuItemUnload.Enabled = true;

            switch (tabControl.SelectedIndex)
            {
                case 0:
                    newText = BeltatraStg.Storages.Input.Name;
                    break;
                case 1:
                    newText = BeltatraStg.Storages.Accept.Name;
                    break;
                case 2:
                    newText = BeltatraStg.Storages.Send.Name;
                    break;
                case 3:
                    newText = BeltatraStg.Storages.Receive.Name;
                    break;
                case 4:
                    newText = BeltatraStg.Storages.Ticket.Name;
                    ToolStripMenuItemUnload.Enabled = false;
                    break;
                case 5:
                    newText = BeltatraStg.Storages.Error.Name;
                    ToolStripMenuItemUnload.Enabled = false;
                    break;
            }

            labelTop.Text = newText;
            // Clear and Restore are unavailable only on the Error tab; Backup stays available on
            // every tab.
            menuItemClear.Enabled = menuItemRestore.Enabled = tabControl.SelectedIndex != 5;
        }

        /// <summary>
        /// Прописывает в контрол ctrlist
        /// </summary>
        private void procRefresh()
        {
            // Both checks must pass for a reload; a hidden view or tab control skips the list but
            // still reaches UpdateUI.
            if (this.Shown && tabControl.Visible)
                switch (tabControl.SelectedIndex)
                {
                    case 0:
                        ctrInp.RefreshList();
                        break;
                    case 1:
                        ctrAcp.RefreshList();
                        break;
                    case 2:
                        ctrSnd.RefreshList();
                        break;
                    case 3:
                        ctrRcv.RefreshList();
                        break;
                    case 4:
                        ctrTck.RefreshList();
                        break;
                    case 5:
                        ctrErr.RefreshList();
                        break;
                }
            // Runs whether or not a list was reloaded, so the header always matches the selected
            // tab.
            UpdateUI();
        }

        private void procClear()
        {
            // Stays null until a case below assigns the storage for the selected tab.
            IStorageForGui master = null;
            switch (tabControl.SelectedIndex)
            {
                case 0:
                    master = BeltatraStg.Storages.Input;
                    break;
                case 1:
                    master = BeltatraStg.Storages.Accept;
                    break;
                case 2:
                    master = BeltatraStg.Storages.Send;
                    break;
                case 3:
                    master = BeltatraStg.Storages.Receive;
                    break;
                case 4:
                    master = BeltatraStg.Storages.Ticket;
                    break;
                // The Error storage cannot be cleared from here. The user gets an explanatory
                // message, and the method returns without asking for confirmation.
                case 5:
                    MsgBox.Show(Resources.StorageViewMelnemexOnly, "",
                    MessageBoxButtons.OK, MessageBoxIcon.None);
                    return;
            }
            try
            {
                // The storage is cleared only on an explicit Yes. Failures from the clear are
                // shown in the error box instead of propagating.
                if (MsgBox.Show(Resources.StorageViewClearQuestion, Resources.StorageViewClearAction,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    procClearStorage(master);
                }
            }
            catch (Exception rrEx)
            {
                ErrorBox.Show(rrEx, true);
            }
        }

        private void procClearStorage(IStorageForGui master)
        {
            // Does not ask for confirmation; both callers, procClear and procRestore, ask before
            // calling it. The log entry records the cleared storage's name.
            master.Clear();
            ObvezaLog.PrintArgs(LogMsgTypes.System, Resources.StorageViewClearAction, Resources.StorageViewClearingFinishedReport, master.Name);
        }

        /// <summary>
        /// Архивирует содержимое выделенного хранилища
        /// </summary>
        private void procBackup()
        {
            // Unlike clear and restore, backup also accepts the Error tab.
            IStorageForGui stgActive = null;
            switch (tabControl.SelectedIndex)
            {
                case 0:
                    stgActive = BeltatraStg.Storages.Input;
                    break;
                case 1:
                    stgActive = BeltatraStg.Storages.Accept;
                    break;
                case 2:
                    stgActive = BeltatraStg.Storages.Send;
                    break;
                case 3:
                    stgActive = BeltatraStg.Storages.Receive;
                    break;
                case 4:
                    stgActive = BeltatraStg.Storages.Ticket;
                    break;
                case 5:
                    stgActive = BeltatraStg.Storages.Error;
                    break;
                default:
                    // A selected index outside 0 to 5 throws here, before any dialog is shown.
                    throw new ObvezaApplicationException(Resources.StorageUnknownException);
            }
            if (stgActive != null) procBackupStorage(stgActive);
        }

        /// <summary>
        /// Asks for a target file, then archives the storage into it. procBackup uses this, and so
        /// does procRestore for a backup before restoring.
        /// </summary>
        private void procBackupStorage(IStorageForGui stg)
        {
            var dlgFile = LocalizedSaveFileDialog.Create();
            dlgFile.InitialDirectory = Directories.Common.Bck;
            // The suggested file name is the storage's nick name. With AddExtension and DefaultExt
            // set, a nick name of X is saved as X.zip.
            dlgFile.FileName = stg.NickName;
            dlgFile.DefaultExt = "zip";
            dlgFile.AddExtension = true;

            // A cancelled dialog or an empty file name ends the backup without logging anything.
            if (dlgFile.ShowDialog(this) != DialogResult.OK
                || dlgFile.FileName == "")
                return;

            // On Mono an existing target file needs its own overwrite confirmation; choosing
            // Cancel stops the backup.
            if (RuntimeChecker.IsRunningOnMono() && File.Exists(dlgFile.FileName))
            {
                if (MsgBox.Show(this, string.Format(Resources.odayStoresArchivingOverwriteWarning, dlgFile.FileName), Resources.uiSave,
                    MessageBoxButtons.OKCancel, MessageBoxIcon.None) == DialogResult.Cancel) return;

            }

            var strfilename = dlgFile.FileName;
            // The wait box is shown before logging and archiving. It is closed after the catch
            // block, so it closes after both success and failure.
            WaitBox.Show(Resources.StorageViewArchivingInProcess, 0);

            ObvezaLog.PrintFileName(LogMsgTypes.Information, Resources.StorageViewArchiving, strfilename,
                                            Resources.StorageViewArchivingDetails, stg.Name, strfilename);
            try
            {
                StorageBackup.BackupStorage(stg, strfilename);
                // The finished message is logged only when BackupStorage returns without throwing.
                ObvezaLog.PrintArgs(LogMsgTypes.Information, Resources.StorageViewArchiving, Resources.StorageViewArchivingFinished, stg.Name);
            }
            catch (Exception rrEx)
            {
                ErrorBox.Show(rrEx, true);
            }

            WaitBox.Close();
        }

        /// <summary>
        /// Восстанавливает содержимое выделенного хранилища
        /// </summary>
        private void procRestore()
        {
            IStorageForGui stgActive = null;
            // Everything runs inside one try block. The finally block closes the wait box on every
            // exit, including early returns taken before the wait box is shown.
            try
            {
                switch (tabControl.SelectedIndex)
                {
                    case 0:
                        stgActive = BeltatraStg.Storages.Input;
                        break;
                    case 1:
                        stgActive = BeltatraStg.Storages.Accept;
                        break;
                    case 2:
                        stgActive = BeltatraStg.Storages.Send;
                        break;
                    case 3:
                        stgActive = BeltatraStg.Storages.Receive;
                        break;
                    case 4:
                        stgActive = BeltatraStg.Storages.Ticket;
                        break;
                    case 5:
                        // The Error storage cannot be restored; the user is told so, and the
                        // method returns before any dialog opens.
                        MsgBox.Show(Resources.StorageViewMelnemexOnly, "",
                        MessageBoxButtons.OK, MessageBoxIcon.None);
                        return;
                    default:
                        throw new ObvezaApplicationException(Resources.StorageUnknownException);
                }

                var dlgRes = DialogResult.OK;
                var strfilename = string.Empty;
                var dlgFile = LocalizedOpenFileDialog.Create();

                dlgFile.Title = Resources.StorageViewRestoreAction;
                dlgFile.Multiselect = false;
                dlgFile.InitialDirectory = Directories.Common.Bck;
                // Pre-fills the name a backup of this storage gets by default, so a matching
                // archive is easy to pick.
                dlgFile.FileName = stgActive.NickName + ".zip";

                dlgRes = dlgFile.ShowDialog();

                // A cancelled dialog or an empty file name stops the restore with no changes made.
                if (dlgRes == DialogResult.Cancel || dlgFile.FileName == "") return;

                strfilename = dlgFile.FileName;

                var strDescription = StorageBackup.GetBackupDescription(strfilename);

                var info = Resources.StorageViewDescrFileNotFound + "\n";

                if (!string.IsNullOrEmpty(strDescription))
                {
                    // The archive description is split on line breaks and needs at least four
                    // lines. The second, third and fourth lines, trimmed, fill the details text,
                    // and the first line is ignored. For example, "a\nb \nc\nd" gives b, c and d.
                    var strings = strDescription.Split('\n');
                    if (strings != null && strings.Length >= 4)
                    {
                        info = string.Format(Resources.StorageSavedDetails, strings[1].Trim(), strings[2].Trim(), strings[3].Trim()) + "\n";
                    }
                }

                // If the description is missing or too short, the question follows the
                // "description not found" notice instead of the details.
                info += Resources.StorageViewRestoreQuestion;

                dlgRes = MsgBox.Show(info, Resources.StorageViewRestoreAction, MessageBoxButtons.YesNo, MessageBoxIcon.None);


                if (dlgRes != DialogResult.Yes)
                {
                    return;
                }

                // A non-empty storage first gets an offer to back it up. Yes runs the normal
                // backup dialog, No skips it, and Cancel abandons the restore. Cancelling inside
                // the backup dialog itself does not stop the restore.
                if (stgActive.Count > 0)
                {
                    dlgRes = MsgBox.Show(Resources.StorageViewArchBeforeQuestion, Resources.StorageViewRestoreAction,
                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.None);

                    if (dlgRes == DialogResult.Cancel)
                    {
                        return;
                    }
                    if (dlgRes == DialogResult.Yes)
                    {
                        procBackupStorage(stgActive);
                    }

                }

                // The storage is still non-empty here, so the user chooses whether to clear it
                // first. Yes clears it, No keeps the current records, and Cancel abandons the
                // restore.
                if (stgActive.Count > 0)
                {

                    dlgRes = MsgBox.Show(Resources.StorageViewClearBeforeQuestion, Resources.StorageViewRestoreAction,
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.None);

                    if (dlgRes == DialogResult.Cancel)
                    {
                        return;
                    }
                    if (dlgRes == DialogResult.Yes)
                    {
                        procClearStorage(stgActive);
                    }
                }


                WaitBox.Show(Resources.StorageViewRestoreInProcess, 0);

                ObvezaLog.PrintFileName(LogMsgTypes.Information, Resources.StorageViewRestoreAction, strfilename,
                    Resources.StorageViewLoadingInProcess, stgActive.Name, strfilename);


                // MsgBox.Show is passed as a delegate, so RestoreStorage can show message boxes
                // while restoring. Any exception reaches the catch below, and the finished message
                // is then not logged.
                StorageBackup.RestoreStorage(stgActive, strfilename, MsgBox.Show);

                ObvezaLog.PrintArgs(LogMsgTypes.Information, Resources.StorageViewRestoreAction, Resources.StorageViewLoadingFinishedReport, stgActive.Name);
            }
            catch (Exception rrEx)
            {
                ErrorBox.Show(rrEx, true);
            }
            finally
            {
                WaitBox.Close();
            }
        }

        /// <summary>
        /// Показать выбранный объект хранилища в интерпретации UnlDoc
        /// </summary>
        private void procUnload()
        {
            // Both values stay null unless exactly one record is selected on the current tab;
            // otherwise nothing is opened.
            IStorageForGui stg = null;
            String recordId = null;

            switch (this.tabControl.SelectedIndex)
            {
                case 0:
                    stg = this.ctrInp.Storage;
                    recordId = this.ctrInp.SelectedKeys != null && this.ctrInp.SelectedKeys.Length == 1
                            ? this.ctrInp.SelectedKeys[0]
                            : null;
                    break;
                case 1:
                    stg = this.ctrAcp.Storage;
                    recordId = this.ctrAcp.SelectedKeys != null && this.ctrAcp.SelectedKeys.Length == 1
                            ? this.ctrAcp.SelectedKeys[0]
                            : null;
                    break;
                case 2:
                    stg = this.ctrSnd.Storage;
                    recordId = this.ctrSnd.SelectedKeys != null && this.ctrSnd.SelectedKeys.Length == 1
                            ? this.ctrSnd.SelectedKeys[0]
                            : null;
                    break;
                case 3:
                    stg = this.ctrRcv.Storage;
                    recordId = this.ctrRcv.SelectedKeys != null && this.ctrRcv.SelectedKeys.Length == 1
                            ? this.ctrRcv.SelectedKeys[0]
                            : null;
                    break;
                case 4:
                    stg = this.ctrTck.Storage;
                    recordId = this.ctrTck.SelectedKeys != null && this.ctrTck.SelectedKeys.Length == 1
                            ? this.ctrTck.SelectedKeys[0]
                            : null;
                    break;
                case 5:
                    stg = this.ctrErr.Storage;
                    recordId = this.ctrErr.SelectedKeys != null && this.ctrErr.SelectedKeys.Length == 1
                        ? this.ctrErr.SelectedKeys[0]
                        : null;
                    break;
            }

            if (stg != null && recordId != null)
            {
                // A random name in the common temp directory receives a copy of the record's
                // content.
                var tmpfile = Path.Combine(Directories.Common.Tmp, Path.GetRandomFileName());

                try
                {
                    // The TempFile wrapper covers the whole read. The inner file stream closes
                    // before the wrapper is disposed at the end of this block.
                    using (new TempFile(tmpfile))
                    {
                        stg.SelectFile(recordId, tmpfile);

                        StorageAttributes storageAttributes;
                        // The record's stored attributes supply the original file name, which is
                        // passed to the parsed document.
                        stg.SelectAttributes(recordId, out storageAttributes);

                        using (var file = File.OpenRead(tmpfile))
                        {
                            var unlDoc = new UnlDoc { Filename = storageAttributes.FileName };

                            // Parses the copied content from the open stream, and the result is
                            // shown in a modal dialog. Any failure in copying, parsing or showing
                            // goes to the error box.
                            unlDoc.Preparse(file);

                            var unlDocDialog = new UnlDocDialog(unlDoc);

                            unlDocDialog.ShowDialog();
                        }
                    }
                }
                catch (Exception ex)
                {
                    ErrorBox.Show(ex, true);
                }
            }
        }
        #endregion

        #region Активизация клавиш в зависимости от состояния
        /// <summary>
        /// Sets a list control's buttons from its current selection. Only the tab's StgControl is
        /// passed in here, and null is ignored.
        /// </summary>
        private void setBtnCtrEnable(object objCtr)
        {
            if (objCtr == null)
                return;

            // The MasterDetailControl test comes first, so a control that is both types takes that
            // branch.
            MasterDetailControl ctrltmp = objCtr as MasterDetailControl;
            StgControl cmb2Tmp;
            if (ctrltmp != null)
            {
                bool temp;
                // The chained assignment gives DelEnabled, temp and SaveEnabled the same value,
                // and ViewEnabled then copies it. All four are true only when the master is active
                // and has keys.
                ctrltmp.SaveEnabled = temp = ctrltmp.DelEnabled = ctrltmp.MasterActive && ctrltmp.MasterKeys != null;
                ctrltmp.ViewEnabled = temp;
            }
            else if ((cmb2Tmp = objCtr as StgControl) != null)
            {
                // View is allowed whenever any keys are selected, whether one or many.
                cmb2Tmp.ViewEnabled = cmb2Tmp.SelectedKeys != null;
                // The Error list never has save or delete turned on here, which keeps the setting
                // made in CreateControls.
                if (objCtr != ctrErr)
                {
                    cmb2Tmp.SaveEnabled = cmb2Tmp.DelEnabled = cmb2Tmp.ViewEnabled;
                }
                // Send and Receive allow saving but never deleting, whatever the selection.
                if (objCtr == ctrSnd || objCtr == ctrRcv)
                    cmb2Tmp.DelEnabled = false;
            }
        }

        /// <summary>
        /// Works on the control of the currently selected tab, not on the sender, then sets Unload
        /// from that control's selection.
        /// </summary>
        private void procOnSelectedRecordsChanged(object sender, EventArgs e)
        {
            String recordId = null;

            switch (this.tabControl.SelectedIndex)
            {
                case 0:
                    this.setBtnCtrEnable(this.ctrInp);
                    // Unload needs exactly one selected key; no keys, or several, leave recordId
                    // null.
                    recordId = this.ctrInp.SelectedKeys != null && this.ctrInp.SelectedKeys.Length == 1
                            ? this.ctrInp.SelectedKeys[0]
                            : null;
                    break;
                case 1:
                    this.setBtnCtrEnable(this.ctrAcp);
                    recordId = this.ctrAcp.SelectedKeys != null && this.ctrAcp.SelectedKeys.Length == 1
                            ? this.ctrAcp.SelectedKeys[0]
                            : null;
                    break;
                case 2:
                    this.setBtnCtrEnable(this.ctrSnd);
                    recordId = this.ctrSnd.SelectedKeys != null && this.ctrSnd.SelectedKeys.Length == 1
                            ? this.ctrSnd.SelectedKeys[0]
                            : null;
                    break;
                case 3:
                    this.setBtnCtrEnable(this.ctrRcv);
                    recordId = this.ctrRcv.SelectedKeys != null && this.ctrRcv.SelectedKeys.Length == 1
                            ? this.ctrRcv.SelectedKeys[0]
                            : null;
                    break;
                case 4:
                    this.setBtnCtrEnable(this.ctrTck);
                    // Ticket and Error never enable Unload from here, which matches UpdateUI
                    // turning it off on those tabs.
                    recordId = null;
                    break;
                case 5:
                    this.setBtnCtrEnable(this.ctrErr);
                    recordId = null;
                    break;
            }

            // The result overrides UpdateUI's setting. On tabs 0 to 3, Unload is on only while
            // exactly one record is selected.
            if (recordId != null)
            {
                this.ToolStripMenuItemUnload.Enabled = true;
            }
            else
            {
                this.ToolStripMenuItemUnload.Enabled = false;

            }
        }
        #endregion
    }
}
