/*
 * Shows a single tool window that lists messages from the Send, Ticket and Receive storages. Init
 * and Done open and close the one static instance. Load applies saved options, which may start
 * monitoring, and Closing saves options and stops it. While monitoring, storage change events are
 * marshalled to the UI thread and either rebuild the list or apply per-key deletes, creates and
 * updates. Column 0 is owner-drawn so each row shows two images, indented for replies.
 */
using System;
using System.Text;
using System.Windows.Forms;

using obveza.Ufebs.Enums;
using obveza.Tools;
using obveza.Logs;
using beltatra.Stg;
using beltatra.Usr;
using beltatra.Common.UI;
using obveza.Ufebs;

namespace beltatra.Mon
{
    public partial class MsgView : Form
    {
        /// <summary>
        /// Built over listView in the constructor; every add, delete, update, clear and selection
        /// query goes through it.
        /// </summary>
        private MsgRecordCollectionManager recMan;
        /// <summary>
        /// True while not subscribed to storage events; saved inverted as the "Auto" option.
        /// </summary>
        private volatile bool bPaused;
        /// <summary>
        /// Widest state image, used both as the indent step and as the offset of the second image
        /// in column 0.
        /// </summary>
        private int _maxImageWidth;
        private static MsgView _instance;
        /// <summary>
        /// Handler instances kept so StopMonitoring can unsubscribe exactly the delegates that were
        /// added.
        /// </summary>
        private EventHandler<NotifyEventArgs> sneh;
        private EventHandler<NotifyEventArgs> rneh;
        private EventHandler<NotifyEventArgs> tneh;

        private string SectionName = "MsgView";
        /// <summary>
        /// Serialises list rebuilds with reading the selected record in procView.
        /// </summary>
        private readonly object listViewLock = new object();

        public MsgView()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            Text = Properties.Resources.msgMonMess;

            notifyIcon.Text = Text;
            recMan = new MsgRecordCollectionManager(listView);

            _maxImageWidth = 0;
            for (int i = 0; i < listView.StateImageList.Images.Count; i++)
            {
                int w = listView.StateImageList.Images[i].Width;
                if (_maxImageWidth < w)
                    _maxImageWidth = w;
            }

            // Owner drawing is switched on here rather than in the designer, after the widest
            // image width is known.
            listView.OwnerDraw = true;

            listView.DrawItem += new DrawListViewItemEventHandler(listView_DrawItem);
            listView.DrawSubItem += new DrawListViewSubItemEventHandler(listView_DrawSubItem);
        }

        public static bool IsInited { get { return _instance != null; } }

        /// <summary>
        /// Closes any existing window before creating the new one, so only one MsgView is kept in
        /// _instance. The optional handler is attached before Show, so it also sees this window's
        /// close.
        /// </summary>
        public static void Init(Form owner, FormClosingEventHandler OnCloseView)
        {
            if (_instance != null)
                Done();

            ObvezaLog.Print(LogMsgTypes.Info, Properties.Resources.msgMonMess, Properties.Resources.monOpening);

            _instance = new MsgView();

            if (OnCloseView != null)
                _instance.FormClosing += OnCloseView;

            _instance.Show(owner);
        }

        public static void Done()
        { 
            if (_instance != null)
                _instance.Close();
        }

        /// <summary>
        /// Called from Closing so IsInited turns false as soon as the window starts closing.
        /// </summary>
        private static void ClearInstance() { _instance = null; }

        private void UpdateUI()
        {
            tbbPin.Checked = this.TopMost;
            tbbPin.ImageIndex = TopMost ? 1 : 2;

            // View is only usable while a record is selected.
            tbbView.Enabled = recMan.ItemSelected;
        }

        private void StoreOptions()
        {
            try
            {
                BeltatraUsr.Options.Set(SectionName, "FramePosition", UserOptions.MergeParamString(new int[] { Left, Top, Width, Height }));

                BeltatraUsr.Options.Set(SectionName, "Topmost", TopMost ? "1" : "0");
                BeltatraUsr.Options.Set(SectionName, "Auto", bPaused ? "0" : "1");

                // Column 0 is saved as at least 56 wide, and widths and display orders are joined
                // into comma-separated lists in column order.
                StringBuilder sbw = new StringBuilder(listView.Columns[0].Width < 56 ? "56" : listView.Columns[0].Width.ToString());
                StringBuilder sbo = new StringBuilder(listView.Columns[0].DisplayIndex.ToString());
                for (int i = 1; i < listView.Columns.Count; i++)
                {
                    sbw.Append("," + listView.Columns[i].Width.ToString());
                    sbo.Append("," + listView.Columns[i].DisplayIndex.ToString());
                }

                BeltatraUsr.Options.Set(SectionName, "Columns", sbw.ToString());
                BeltatraUsr.Options.Set(SectionName, "ColumnsInd", sbo.ToString());
            }
            catch (Exception E) { ObvezaLog.PrintArgs(LogMsgTypes.Info, ApplicationState.Name, Properties.Resources.monErrorFormat, "StoreOptions", E.Message, E.StackTrace); }
        }

        /// <summary>
        /// Reads back what StoreOptions wrote, with defaults when missing. Any failure is logged,
        /// and the settings already applied stay in place.
        /// </summary>
        private void ApplyOptions()
        {
            try
            {
                int[] rc = UserOptions.ParseParamString(BeltatraUsr.Options.Get(SectionName, "FramePosition", "100,100,300,200"));
                // Frame position is applied only when exactly four numbers were parsed.
                if (rc.Length == 4)
                {
                    SuspendLayout();

                    Left = rc[0];
                    Top = rc[1];
                    Width = rc[2];
                    Height = rc[3];

                    ResumeLayout();
                }

                TopMost = BeltatraUsr.Options.Get(SectionName, "Topmost", "0") == "1";

                bPaused = BeltatraUsr.Options.Get(SectionName, "Auto", "1") == "0";

                // The loop is bounded by both the column count and the parsed count, so a longer
                // or shorter saved list is cut or partly applied.
                rc = UserOptions.ParseParamString(BeltatraUsr.Options.Get(SectionName, "Columns", "56,62,135,180,89,87,88,85,101"));
                for (int i = 0; i < listView.Columns.Count && i < rc.Length; i++)
                    listView.Columns[i].Width = rc[i];
                rc = UserOptions.ParseParamString(BeltatraUsr.Options.Get(SectionName, "ColumnsInd", "0,1,2,3,4,5,6,7,8"));
                for (int i = 0; i < listView.Columns.Count && i < rc.Length; i++)
                    listView.Columns[i].DisplayIndex = rc[i];

                UpdateUI();

                // Monitoring starts only if it was running when options were last saved.
                if (!bPaused)
                    StartMonitoring();
            }
            catch (Exception E) { ObvezaLog.PrintArgs(LogMsgTypes.Info, ApplicationState.Name, Properties.Resources.monErrorFormat, "ApplyOptions", E.Message, E.StackTrace); }
        }

        private void procOnTop() { TopMost = !TopMost; UpdateUI(); }

        /// <summary>
        /// The record's file is copied to a temporary path while holding the lock. The viewer opens
        /// outside the lock, so a long view does not block list refreshes.
        /// </summary>
        private void procView()
        {
            string tmpPath = null;
            lock (listViewLock)
            {
                try
                {
                    MsgRecord rec = recMan.GetSelectedRecord();
                    if (rec != null)
                    {
                        tmpPath = DocBrowser.GetTmpFName();
                        rec.Storage.SelectFile(rec.strRecID, tmpPath);
                    }
                }
                catch (Exception E) { ErrorBox.Show(E); return; }
            }

            if (tmpPath != null)
            {
                DocBrowser.ShowFile(tmpPath);
                DocBrowser.FreeMemory();
            }
        }

        private void RefreshList() { RefreshList(true); }

        /// <summary>
        /// bDubl is passed straight to each AddRecord call. The Refresh button and 'r'
        /// notifications pass true, and StartMonitoring passes false.
        /// </summary>
        private void RefreshList(bool bDubl)
        {
            lock (listViewLock)
            {
                Cursor.Current = Cursors.WaitCursor;
                listView.BeginUpdate();
                // Records are added in the order Send, Ticket, Receive before RefillList fills the
                // control. Ticket keys are not filtered.
                recMan.Clear();
                try
                {
                    string[] keys = filterKeys(BeltatraStg.Storages.Send);
                    foreach (string key in keys)
                        recMan.AddRecord(BeltatraStg.Storages.Send, key, bDubl);

                    keys = BeltatraStg.Storages.Ticket.Find(null);
                    foreach (string key in keys)
                        recMan.AddRecord(BeltatraStg.Storages.Ticket, key, bDubl);

                    keys = filterKeys(BeltatraStg.Storages.Receive);
                    foreach (string key in keys)
                        recMan.AddRecord(BeltatraStg.Storages.Receive, key, bDubl);

                    recMan.RefillList();
                }
                catch (Exception E) { ErrorBox.Show(E, Properties.Resources.msgMonMess + ": " + Properties.Resources.monUpdate); }
                // EndUpdate and the cursor reset run after the catch, so a failed load still
                // leaves the list redrawing.
                listView.EndUpdate();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Returns every key of the storage except those whose DocType attribute equals the number
        /// of Doc1Service. Example: Find gives {a,b,c} and the filter matches {b}, so {a,c} is
        /// returned. An empty first result or an empty filter result returns the full list
        /// unchanged.
        /// </summary>
        private string[] filterKeys(IStorageForGui storage)
        {
            string[] retVal = storage.Find();
            if (retVal.Length == 0)
                return retVal;

            string[] su_keys = storage.Find(new FilterAttributes(StorageAttribute.DocType, ((int)DocTypes.Doc1Service).ToString("d")));
            if (su_keys.Length == 0)
                return retVal;

            return Array.FindAll(retVal, key => Array.IndexOf(su_keys, key) == -1);
        }

        private delegate void OnStorageChange(IStorageForGui storage, string[] keys, char[] states);

        private OnStorageChange _storageChangedDelegate;
        /// <summary>
        /// Created on first use and then reused for every Invoke.
        /// </summary>
        private OnStorageChange StorageChangedDelegate { get { if (_storageChangedDelegate == null) 
                    _storageChangedDelegate = new OnStorageChange(procStorageChange); return _storageChangedDelegate; } }

        /// <summary>
        /// The list is filled before subscribing, so changes from then on are applied to a full
        /// list.
        /// </summary>
        private void StartMonitoring()
        {
            RefreshList(false);

            sneh = new EventHandler<NotifyEventArgs>(OnSndChange);
            rneh = new EventHandler<NotifyEventArgs>(OnRcvChange);
            tneh = new EventHandler<NotifyEventArgs>(OnTckChange);
            BeltatraStg.Storages.Send.OnChanged += sneh;
            BeltatraStg.Storages.Receive.OnChanged += rneh;
            BeltatraStg.Storages.Ticket.OnChanged += tneh;
            bPaused = false;
            UpdateUI();
        }

        /// <summary>
        /// Unsubscribes in reverse order, clears the handlers and the list, and marks the view
        /// paused.
        /// </summary>
        private void StopMonitoring()
        {
            BeltatraStg.Storages.Ticket.OnChanged -= tneh;
            BeltatraStg.Storages.Receive.OnChanged -= rneh;
            BeltatraStg.Storages.Send.OnChanged -= sneh;
            sneh = null;
            rneh = null;
            tneh = null;
            bPaused = true;
            recMan.Clear();
            UpdateUI();
        }

        /// <summary>
        /// Invoke blocks the storage's thread until procStorageChange finishes on the UI thread.
        /// Events arriving before the window handle exists are dropped.
        /// </summary>
        private void OnSndChange(object sender, NotifyEventArgs notifyEvent) { if (IsHandleCreated) Invoke(StorageChangedDelegate, BeltatraStg.Storages.Send, notifyEvent.Keys, notifyEvent.States); }
        private void OnRcvChange(object sender, NotifyEventArgs notifyEvent) { if (IsHandleCreated) Invoke(StorageChangedDelegate, BeltatraStg.Storages.Receive, notifyEvent.Keys, notifyEvent.States); }
        private void OnTckChange(object sender, NotifyEventArgs notifyEvent) { if (IsHandleCreated) Invoke(StorageChangedDelegate, BeltatraStg.Storages.Ticket, notifyEvent.Keys, notifyEvent.States); }

        /// <summary>
        /// keys and states are parallel arrays. An 'r' anywhere in states triggers a full rebuild
        /// and the keys are ignored. Otherwise 'd', 'c' and 'u' delete, add or update one record,
        /// and other codes are skipped.
        /// </summary>
        private void procStorageChange(IStorageForGui storage, string[] keys, char[] states)
        {
            if (Input.IsCharContain(states, 'r'))
            {
                RefreshList();
                return;
            }

            listView.BeginUpdate();
            for (int i = 0; i < keys.Length; i++)
            {
                int state = (int)states[i];
                string key = keys[i];

                switch (state)
                {
                    case 'd': recMan.DelRecord(storage, key); break;
                    case 'c': recMan.AddRecord(storage, key); break;
                    case 'u': recMan.UpdRecord(storage, key); break;
                }
            }
            listView.EndUpdate();
        }

        private void MsgView_Load(object sender, EventArgs e)
        {
            ApplyOptions();
        }

        /// <summary>
        /// Clears the instance first, then saves options while the columns still exist, then
        /// unsubscribes.
        /// </summary>
        private void MsgView_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ObvezaLog.Print(LogMsgTypes.Info, Properties.Resources.msgMonMess, Properties.Resources.monClosing);
            ClearInstance();
            StoreOptions();
            StopMonitoring();
        }

        private void notifyIcon_Click(object sender, EventArgs e) { Activate(); }

        private void listView_SelectedIndexChanged(object sender, EventArgs e) { recMan.OnChangeSelected(); UpdateUI(); }
        private void listView_DoubleClick(object sender, EventArgs e) { procView(); }
        private void listView_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            // Columns are kept at least 10 pixels wide, so none can be dragged down to nothing.
            if (listView.Columns[e.ColumnIndex].Width < 10)
                listView.Columns[e.ColumnIndex].Width = 10;
        }

        private void tbbClose_Click(object sender, EventArgs e) { Close(); }
        private void tbbPin_Click(object sender, EventArgs e) { procOnTop(); }
        private void tbbRefresh_Click(object sender, EventArgs e) { RefreshList(); }
        private void tbbView_Click(object sender, EventArgs e) { procView(); }

        private void listView_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            // Turning default item drawing off hands each cell to listView_DrawSubItem.
            e.DrawDefault = false;
        }

        private void listView_DrawSubItem(object g, DrawListViewSubItemEventArgs e)
        {
            // Only column 0 is custom-drawn; the other columns use default drawing.
            e.DrawDefault = e.ColumnIndex != 0;
            if (e.DrawDefault)
                return;

            // Example: with _maxImageWidth 16 and IndentCount 1, the state image is drawn at
            // Left+16 and the small image at Left+32, both centred vertically.
            int indent = 0;
            if (e.Item.IndentCount > 0)
                indent = e.Item.IndentCount * _maxImageWidth;

            System.Drawing.Rectangle r = e.Bounds;

            int iadd = e.Item.StateImageIndex;
            // Index -1 means no image, and out-of-range indexes are skipped instead of drawn.
            if (iadd != -1 && iadd < listView.StateImageList.Images.Count)
            {
                System.Drawing.Image img = listView.StateImageList.Images[iadd];
                e.Graphics.DrawImage(img, r.Left + indent, r.Top + r.Height / 2 - img.Height / 2);
            }

            iadd = e.Item.ImageIndex;
            if (iadd != -1 && iadd < listView.SmallImageList.Images.Count)
            {
                System.Drawing.Image img = listView.SmallImageList.Images[iadd];
                e.Graphics.DrawImage(img, r.Left + indent + _maxImageWidth, r.Top + r.Height / 2 - img.Height / 2);
            }
        }
    }
}
