/*
 * Shows the records of a storage in an owner-drawn, sortable, filterable list view, with a toolbar
 * and context menu for refreshing, choosing columns, filtering, viewing, printing, saving and
 * deleting records. A full refresh asks the storage for the keys that match the filter, builds the
 * rows on a worker thread and swaps them in while a progress bar tracks the count. Between
 * refreshes, storage change notifications are marshalled to the UI thread and queued as inserts,
 * updates or deletes, and a two-second timer applies them in batches. A key-to-row dictionary
 * backs row lookups by key and must stay in step with the list's items. Column layout, toolbar
 * visibility and the last save folder persist through user options.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using syvelio.Ufebs;
using obveza.Common.Ui.Forms;
using obveza.Logs;
using obveza.Tools;
using obveza.Tools.Extensions;
using obveza.Ufebs.Enums;
using beltatra.Cfg.Helpers;
using beltatra.Common.Tools;
using beltatra.Common.UI.ExtendedControls;
using beltatra.Common.UI.FilterTools;
using beltatra.Stg;
using beltatra.Usr;
using Column = beltatra.Common.UI.FilterTools.Column;
using ListViewItemSorting = beltatra.Common.UI.FilterTools.ListViewItemSorting;
using Res = beltatra.Common.UI.Properties.Resources;

namespace beltatra.Common.UI
{
    /// <summary>
    /// State is touched from the UI thread, from the worker that builds rows during a full refresh,
    /// and from thread-pool callbacks of the update timer and the selection finalizer; _insertKeys
    /// is swapped and cleared under lockThis.
    /// </summary>
    public class StgControl : UserControl
    {
        //@formatter:off
		private static readonly int _timerPeriod = 2000;
		/// <summary>
		/// Total width of the fixed toolbar items; the progress bar gets whatever toolbar width
		/// remains beyond it.
		/// </summary>
		private readonly int _width;
		/// <summary>
		/// X position where the progress bar starts during a refresh, just past the buttons and the
		/// status label.
		/// </summary>
		private readonly int _left;
		/// <summary>
		/// Subitem name that marks Reason cells, so the Mono tooltip can turn their non-breaking
		/// spaces back into line breaks.
		/// </summary>
		private static readonly string _reasonColumnName = "Reason";
		/// <summary>
		/// Toolbar panel visibility as last requested; it is reapplied to the panel each time the
		/// control becomes visible.
		/// </summary>
		private bool bVisibleDopBtn;
		/// <summary>
		/// Kept in a field so that the Storage setter removes the very delegate instance it added.
		/// </summary>
		private EventHandler<NotifyEventArgs> stgDelegate;
		/// <summary>
		/// Date filter supplied from outside through SetFilter; ParseFilterToFilterAttributes
		/// copies its EDDate entry over the user's filter records.
		/// </summary>
		private FilterAttributes _dateAutoFilter;
		/// <summary>
		/// Thread-pool timer that drives ProcessStorageKeys; it is created on first show, paused
		/// during a full refresh and stopped while the control is hidden.
		/// </summary>
		private System.Threading.Timer _updateTimer;
		/// <summary>
		/// Merges bursts of selection events into runs of SelectionChangedFinalAction; it is
		/// created on first show, so the selection handlers expect the control to have been shown.
		/// </summary>
		private SelectionChangeFinalizer _selectionChangeFinalizer;
		private IStorageForGui _storage;
		/// <summary>
		/// Becomes true the first time OnDataLoaded fires, because the constructor subscribes
		/// setDataLoaded, so the event is raised once per control.
		/// </summary>
		private bool _dataLoaded;
		/// <summary>
		/// Created only on Mono, where tooltips are drawn by the mouse handlers instead of
		/// ShowItemToolTips.
		/// </summary>
		private readonly ToolTip _toolTip;
		/// <summary>
		/// Set by the break button or by Escape; a finished refresh shows it through the count
		/// label's icon and then clears it.
		/// </summary>
		private volatile bool bTerminateRefresh;
		/// <summary>
		/// The running full refresh, or a finished one that CheckRefreshTask hasn't cleared yet; it
		/// is read and written under _refreshTaskLock.
		/// </summary>
		private Task _refreshTask;
		/// <summary>
		/// True while a full refresh is in progress; the incremental inserts, updates and deletes
		/// check it and back off, because the rebuild replaces the rows anyway.
		/// </summary>
		private volatile bool _refreshing;
		/// <summary>
		/// Set when a refresh is requested while one is running, or when a notification batch
		/// contains 'r'; ProcessStorageKeys then calls RefreshList on a later tick.
		/// </summary>
		private volatile bool _needRefresh;
		/// <summary>
		/// Subitem under the mouse at the last MouseMove, so the tooltip is rebuilt only when the
		/// pointer enters another cell.
		/// </summary>
		private ListViewItem.ListViewSubItem _mouseCell;
		/// <summary>
		/// Cached delegate for procOnStorageChanged; it is created on the first notification and
		/// reused for every Invoke.
		/// </summary>
		private OnStorageChangedDelegate dlgStgChanged;
		/// <summary>
		/// Whether the update timer is meant to run; VisibleChanged and ProcessStorageKeys use it
		/// to avoid starting or stopping the timer twice.
		/// </summary>
		private bool _updateTimerEnabled;
		/// <summary>
		/// Guards _insertKeys, the Storage swap, changes to focus and selection, list clearing and
		/// column rebuilds.
		/// </summary>
		private object lockThis = new object();
		/// <summary>
		/// Number of rows the worker has built so far during a full refresh; progressBarTimer_Tick
		/// copies it to the bar.
		/// </summary>
		private int _progressBarValue;
		/// <summary>
		/// Filter conditions from the filter dialog; the dialog edits a deep copy, which replaces
		/// this list unless the dialog is cancelled.
		/// </summary>
		private List<AFilterRecord> _filterRecordList = new List<AFilterRecord>();
		/// <summary>
		/// Options section name, also passed to the column dialog and the filter dialog.
		/// </summary>
		private string _sectionName = string.Empty;
		/// <summary>
		/// Prefix of the option keys; for example, prefix "In" gives the keys "InColumns",
		/// "InToolbar" and "InFolderDialogPath".
		/// </summary>
		private string _storageType = string.Empty;
		/// <summary>
		/// Last folder chosen when saving several records; StoreOptionsControl persists it, and it
		/// is offered as the start folder next time.
		/// </summary>
		private string _folderDialogPath = string.Empty;
		/// <summary>
		/// Combined filter passed to the storage's Find and used for per-record checks; when
		/// IsEmpty is true, the per-record checks are skipped.
		/// </summary>
		private FilterAttributes _filterAttributes = new FilterAttributes(new AFilterRecord[0]);
		/// <summary>
		/// Keys of created records waiting to be added; they are added on the UI thread and swapped
		/// out by ProcessStorageKeys under lockThis.
		/// </summary>
		private List<string> _insertKeys = new List<string>();
		/// <summary>
		/// Keys of changed records waiting for procUpdates; a full refresh and a pending 'r'
		/// replace it with an empty queue.
		/// </summary>
		private ConcurrentQueue<string> _updateKeys = new ConcurrentQueue<string>();
		/// <summary>
		/// Key-to-row index behind FindItem; every path that adds or removes rows must update it as
		/// well, or lookups miss rows or return stale ones.
		/// </summary>
		private readonly ConcurrentDictionary<string, ListViewItem> _lvIndexes = new ConcurrentDictionary<string, ListViewItem>();
		/// <summary>
		/// Guards _refreshTask, which both the UI thread and the timer callbacks check.
		/// </summary>
		private readonly object _refreshTaskLock = new object();

		private ImageList imageList;
		private ImageList imageListED;
		private IContainer components;
		/// <summary>
		/// Owner-drawn details view; column 0 is an icon column with no data, and data columns
		/// start at index 1.
		/// </summary>
		private DoubleBufferedListView lvStorage;
		private ContextMenuStrip ctxMenu;
		private ToolStripMenuItem mIRefresh;
		private ToolStripMenuItem mILook;
		private ToolStripMenuItem mICase;
		private ToolStripMenuItem mISave;
		private ToolStripMenuItem mIDel;
		private ToolStripSeparator menuItem1;
		private ToolStripSeparator menuItem2;
		private ToolStripSeparator menuItem3;
		private ToolStripMenuItem mIToolBar;
		private ToolStripMenuItem mIPrint;
		private ToolStripSeparator menuItem5;
		private ToolStripMenuItem mIFilter;
		private ToolStripMenuItem mITT;
		private ImageList imageListState;
		private ProgressBar progressBar;
		private System.Windows.Forms.Timer progressBarTimer;
		private ToolStrip toolBar;
		private ToolStripButton toolBarBtnRefresh;
		private ToolStripButton toolBarBtnCase;
		private ToolStripButton toolBarBtnTT;
		private ToolStripButton toolBarBtnFilter;
		private ToolStripSeparator toolBarBtnSep1;
		private ToolStripButton toolBarBtnLook;
		private ToolStripButton toolBarBtnPrint;
		private ToolStripSeparator toolBarBtnSep5;
		private ToolStripButton toolBarBtnSave;
		private ToolStripSeparator tbDiv;
		private ToolStripButton toolBarBtnDel;
		private ToolStripLabel labelText;
		private ToolStripLabel labelCount;
		private ToolStripButton btnBreak;
		private Panel panel;
		private ToolStripLabel labelSel;
		public static ToolBarButton toolBarBtnF;
		private ToolTip toolTip1;

#pragma warning disable 67
		/// <summary>
		/// Raised by fireChanged, from the SelectedKeys setter and from the selection finalizer's
		/// final action.
		/// </summary>
		[Browsable(true), Description("Indicated change of selected items collection"), 
		 Category("Misc")]
		public event EventHandler SelectedRecordsChanged;
#pragma warning restore 67

		/// <summary>
		/// Raised by procPrintDoc with the storage and the focused key; without a handler, printing
		/// does nothing.
		/// </summary>
		public event OnPrintHandler PrintRecord;
		/// <summary>
		/// When handled, this replaces the default _storage.Delete for each confirmed record.
		/// </summary>
		public event OnDeleteHandler DeleteRecord;
		/// <summary>
		/// Raised for a key that the storage reports as deleted, just before its row is removed.
		/// </summary>
		public event OnAfterDeleteHandler AfterDeleteRecord;
		/// <summary>
		/// Asked for each selected record before it is deleted; returning false keeps that record.
		/// </summary>
		public event OnBeforeDeleteHandler BeforeDeleteRecord;
		/// <summary>
		/// When handled, viewing goes through it with the focused key instead of through the
		/// built-in document browser.
		/// </summary>
		public event OnViewHandler ViewHandler;
		/// <summary>
		/// Raised for a created record while IsActive is false, in place of adding its row.
		/// </summary>
		public event OnInsert InsertRecord;

		/// <summary>
		/// Subscribed in the constructor, so the first OnDataLoaded sets _dataLoaded and later
		/// refreshes don't raise the event again.
		/// </summary>
		private void setDataLoaded(object sender)
		{
			_dataLoaded = true;
		}

		public delegate void DataLoadedEventHandler(object sender);

		/// <summary>
		/// Signature used to marshal a notification batch to the UI thread; the batch holds one
		/// state character per key.
		/// </summary>
		private delegate void OnStorageChangedDelegate(string[] keys, char[] states);

		public event DataLoadedEventHandler OnDataLoaded;
		
		/// <summary>
		/// While this is false, created records raise InsertRecord and updated records are ignored;
		/// deletes are applied either way.
		/// </summary>
		public bool IsActive { get; set; }

		/// <summary>
		/// Swapping the storage moves the change subscription: the old storage's OnChanged loses
		/// stgDelegate before the new one gains it, so notifications come only from the current
		/// storage. Setting null just unsubscribes. The list isn't reloaded here.
		/// </summary>
		public IStorageForGui Storage
		{
			get { return _storage; }
			set
			{
				lock (lockThis)
				{
					if (_storage != null)
					{
						_storage.OnChanged -= stgDelegate;
					}
					_storage = value;
					if (_storage != null)
					{
						_storage.OnChanged += stgDelegate;
					}
				}
			}
		}

		/// <summary>
		/// panel holds both the toolbar and the progress bar, so hiding it hides both; the menu
		/// item's check mark follows the value.
		/// </summary>
		public bool ToolBarVisible
		{
			get { return bVisibleDopBtn; }
			set
			{
				bVisibleDopBtn = value;
				panel.Visible = bVisibleDopBtn;
				mIToolBar.Checked = value;
			}
		}

		public string StatusBarText
		{
			get { return labelText.Text; }
			set { labelText.Text = value; }
		}

		/// <summary>
		/// Drives the view button and its menu item together; procLookDoc1 returns early when this
		/// is false.
		/// </summary>
		public bool ViewEnabled
		{
			get { return toolBarBtnLook.Enabled; }
			set
			{
				toolBarBtnLook.Enabled = value;
				mILook.Enabled = value;
			}
		}

		public bool PrintEnabled
		{
			get { return toolBarBtnPrint.Enabled; }
			set
			{
				toolBarBtnPrint.Enabled = value;
				mIPrint.Enabled = value;
			}
		}

		public bool SaveEnabled
		{
			get { return toolBarBtnSave.Enabled; }
			set
			{
				toolBarBtnSave.Enabled = value;
				mISave.Enabled = value;
			}
		}

		/// <summary>
		/// Drives the delete button and its menu item together; procDelete reads the button's
		/// Enabled and returns early when it is false.
		/// </summary>
		public bool DelEnabled
		{
			get { return toolBarBtnDel.Enabled; }
			set
			{
				toolBarBtnDel.Enabled = value;
				mIDel.Enabled = value;
			}
		}

		/// <summary>
		/// Reads the record key stored in the focused row's Tag. Setting it clears the current
		/// focus first and then focuses the row found by key; a null or unknown key leaves nothing
		/// focused.
		/// </summary>
		public string FocusedKey
		{
			get
			{
				string key = null;
				if (lvStorage.FocusedItem != null)
					key = (string)lvStorage.FocusedItem.Tag;
				return key;
			}
			set
			{
				lock (lockThis)
				{
					string key = value;
					lvStorage.BeginUpdate();
					if (lvStorage.FocusedItem != null)
					{
						lvStorage.FocusedItem.Focused = false;
					}
					if (key != null)
					{
						ListViewItem item = FindItem(key);
						if (item != null)
						{
							item.Focused = true;
						}
					}
					lvStorage.EndUpdate();
				}
			}
		}

		/// <summary>
		/// The getter returns null both when nothing is selected and when the monitor on this can't
		/// be taken at once, so callers must treat null as no keys. The setter selects each key
		/// found in the index, and the last one found gets focus and is scrolled into view.
		/// </summary>
		public string[] SelectedKeys
		{
			get
			{
				// TryEnter fails at once instead of blocking while another thread holds the
				// monitor on this.
				bool lockWasTaken = Monitor.TryEnter(this);
				if (!lockWasTaken) 
				{
					return null;
				}
				
				ListView.SelectedListViewItemCollection items = lvStorage.SelectedItems;
				int count = (items != null) ? items.Count : 0;
				string[] keysSelected = null;

				if (items != null && count > 0)
				{
					keysSelected = new string[count];
					int i = 0;

					foreach (ListViewItem item in items)
					{
						keysSelected[i] = (string)item.Tag;
						i++;
					}
				}

				Monitor.Exit(this);
				
				return keysSelected;
			}
			set
			{
				ListViewItem focusedItem = null;
				lock (lockThis)
				{
					string[] keys = value;

					lvStorage.BeginUpdate();
					if (lvStorage.SelectedItems != null)
					{
						lvStorage.SelectedItems.Clear();
					}

					if (keys != null && keys.Length > 0)
					{
						foreach (string key in keys)
						{
							focusedItem = FindItem(key);
							if (focusedItem != null)
							{
								focusedItem.Selected = true;
							}
						}
					}

					// Index -1 means the row belongs to no list view, so it can't be focused or
					// scrolled to.
					if (focusedItem != null && focusedItem.Index != -1)
					{
						focusedItem.Focused = true;
						lvStorage.EnsureVisible(focusedItem.Index);
					}

					lvStorage.EndUpdate();
					// Fires when the selection doesn't match the request; for example, asking for
					// three keys when one is no longer listed leaves two selected and fires. A
					// null key array fires as well.
					if (lvStorage.SelectedItems == null || keys == null || lvStorage.SelectedItems.Count != keys.Length)
					{
						fireChanged();
					}
				}
			}
		}

		public int RecordsCount
		{
			get { return lvStorage.Items.Count; }
		}

		/// <summary>
		/// Rebuilds the combined filter and the header filter icons; the list isn't reloaded here.
		/// </summary>
		public void SetFilter(FilterAttributes filter)
		{
			_dateAutoFilter = filter;
			_filterAttributes = ParseFilterToFilterAttributes();

			for (int i = 0; i < lvStorage.Columns.Count; i++)
			{
				SetFilterIcon(lvStorage.Columns[i]);
			}
		}

		public bool MultiSelect
		{
			get { return lvStorage.MultiSelect; }
			set { lvStorage.MultiSelect = value; }
		}

		/// <summary>
		/// Every known column, checked or not, in display order; the checked ones map to list
		/// columns 1, 2 and so on, in the same order.
		/// </summary>
		internal List<Column> ColumnList { get; private set; } = new List<Column>();
		/// <summary>
		/// Working copy edited by the column dialog; ColumnList takes it over only when the dialog
		/// returns OK.
		/// </summary>
		internal List<Column> ColumnCloneList { get; private set; } = new List<Column>();

		public ContextMenuStrip contextMenu
		{
			get { return ContextMenuStrip; }
		}

		public void fireChanged()
		{
			if (SelectedRecordsChanged != null)
			{
				SelectedRecordsChanged(this, EventArgs.Empty);
			}
		}

		public bool TerminateRefresh
		{
			get { return bTerminateRefresh; }
			set { bTerminateRefresh = value; }
		}

		private void SetBtnFilterChecked(bool state)
		{
			toolBarBtnFilter.Checked = state;
			mIFilter.Checked = state;
			return;
		}

		/// <summary>
		/// The sorter starts ascending on column 1 with the name RECID, so restoreSorting can find
		/// that column again by name.
		/// </summary>
		public StgControl()
		{
			InitializeComponent();
			CreateControl();
			lvStorage.SetDoubleBuffered();
			lvStorage.HideSelection = false;
			lvStorage.ListViewItemSorter = new ListViewItemSorting();
			ListViewItemSorting sorting = (ListViewItemSorting)lvStorage.ListViewItemSorter;
			sorting.Ascending = true;
			sorting.Column = 1;
			sorting.ColumnName = "RECID";
			lvStorage.Sort();
			if (RuntimeChecker.IsRunningOnMono())
			{
				_toolTip = new ToolTip();
			}
			stgDelegate = OnRefreshStorage;
			// Worked example: with buttons 23 px wide, separators 6 px wide and a 100 px label,
			// this gives 23×8 + 6×3 + 100 + 2 = 304 px for the progress bar's left edge.
			_left = toolBarBtnDel.Width * 8 + tbDiv.Size.Width * 3 + labelText.Width + 2;
			_width = _left + btnBreak.Size.Width + labelSel.Size.Width + labelCount.Size.Width + 4;
			// Leaves room for the fixed toolbar items, at least 100 px of progress bar and some
			// list height below the toolbar.
			MinimumSize = new Size(_width + 100, toolBar.Height + 50);
			OnDataLoaded += setDataLoaded;
		}

		/// <summary>
		/// Initialises the storage on first use and then starts a refresh, which returns before the
		/// rows arrive.
		/// </summary>
		public void LoadData()
		{
			if (_storage != null && !_storage.IsInited)
			{
				_storage.Init();
			}
			RefreshList();
		}

		public void ShowDoc()
		{
			procLookDoc();
		}

		public void SavePrintingForm(string fileName)
		{
			procSaveFormForPrint(fileName);
		}

		public void PrintDoc()
		{
			procPrintDoc();
		}

		/// <summary>
		/// Widths are copied from the list first by walking ColumnList and advancing the list index
		/// only on checked columns; for example, A checked, B unchecked and C checked read their
		/// widths from list columns 1 and 2.
		/// </summary>
		public void StoreOptionsControl(string section, string stg)
		{
			_sectionName = section;
			int columnIndex = 1;
			foreach (Column column in ColumnList)
			{
				if (column.IsChecked)
				{
					column.Width = lvStorage.Columns[columnIndex].Width;
					columnIndex++;
				}
			}
			BeltatraUsr.Options.Set(section, stg + "Columns", ListExtensions.ListToString(ColumnList));
			BeltatraUsr.Options.Set(section, stg + "Toolbar", ToolBarVisible ? "1" : "0");
			BeltatraUsr.Options.Set(section, stg + "FolderDialogPath", _folderDialogPath);
		}

		/// <summary>
		/// Must run after Storage is set, because merging the columns reads the storage's column
		/// names.
		/// </summary>
		public void ApplyOptionsControl(string section, string stg)
		{
			_sectionName = section;
			_storageType = stg;
			ApplyOptionsControl();
		}

		/// <summary>
		/// Stored columns keep their saved order, checks and widths, and storage columns missing
		/// from them are appended unchecked. Without saved columns, every typed storage column is
		/// shown at width 70. The toolbar defaults to visible.
		/// </summary>
		private void ApplyOptionsControl()
		{
			string option = BeltatraUsr.Options.Get(_sectionName, _storageType + "Columns", string.Empty);
			if (!string.IsNullOrEmpty(option))
			{
				ColumnList = ListExtensions.GetList(option, listFromStorage => new Column(listFromStorage));
				AddColumnListFromStorageDescription(ColumnList);
			}
			else
			{
				procFillArrayList();
			}
			procDrawColumns();
			restoreSorting();
			option = BeltatraUsr.Options.Get(_sectionName, _storageType + "Toolbar", "1");
			ToolBarVisible = option == "1";
			_folderDialogPath = BeltatraUsr.Options.Get(_sectionName, _storageType + "FolderDialogPath", "");
		}

		/// <summary>
		/// Descriptors with DataType None are skipped here and in procFillArrayList, so such
		/// attributes never become columns.
		/// </summary>
		private void AddColumnListFromStorageDescription(List<Column> columnList)
		{
			foreach (string columnName in _storage.ColumnNames)
			{
				StorageAttributeDescriptor descriptor = StorageAttributes.GetDescriptor(columnName);
				if (descriptor.DataType != AttributeType.None && !columnList.Any(col => col.AttributeName == columnName))
				{
					columnList.Add(new Column(descriptor, false, 70));
				}
			}
		}

		/// <summary>
		/// Clears the index along with the items, which keeps FindItem in step with the list.
		/// </summary>
		public void ClearList()
		{
			lock (lockThis)
			{
				lvStorage.BeginUpdate();
				lvStorage.Items.Clear();
				lvStorage.EndUpdate();
				_lvIndexes.Clear();
				labelCount.Text = "0";
				labelSel.Text = "0";
			}
		}

		/// <summary>
		/// Returns true only while a refresh task is running. A finished task is logged if it
		/// faulted, then disposed and forgotten, so the next call can start a new refresh.
		/// </summary>
		private bool CheckRefreshTask()
		{
			lock (_refreshTaskLock)
			{
				if (_refreshTask == null)
					return false;
				if (!_refreshTask.IsCompleted)
					return true;
				if (_refreshTask.IsFaulted)
				{
					string source = "RefreshList (storage " + (_storage?.NickName ?? "---") + ")";
					ObvezaLog.Print(LogMsgTypes.Warning, source, string.Format("RefreshList error: {0}", _refreshTask.Exception));
				}
				_refreshTask.Dispose();
				_refreshTask = null;
				return false;
			}
		}

		/// <summary>
		/// A request that arrives during a refresh isn't dropped: it sets _needRefresh, and
		/// ProcessStorageKeys calls RefreshList again after the current refresh ends.
		/// </summary>
		public void RefreshList()
		{
			if (_storage == null)
				return;
			if (CheckRefreshTask())
			{
				_needRefresh = true;
				return;
			}
			_needRefresh = false;
			// The task runs synchronously up to its first await, so when Find returns no keys it
			// is already complete when stored; CheckRefreshTask clears it on the next call.
			Task task = RefreshListAsync();
			lock (_refreshTaskLock)
			{
				_refreshTask = task;
			}
		}

		/// <summary>
		/// Find runs on the calling thread; only row building is moved to a worker.
		/// </summary>
		private async Task RefreshListAsync()
		{
			string[] keys = _storage.Find(_filterAttributes);
			if (keys.Length != 0)
			{
				await RefreshListAsync(keys);
			}
			else
			{
				labelCount.Text = "0";
				labelSel.Text = "0";
				_lvIndexes.Clear();
				lvStorage.Items.Clear();
				if (!_dataLoaded)
				{
					OnDataLoaded?.Invoke(this);
				}
			}
		}

		/// <summary>
		/// Pauses the update timer and drops queued inserts and updates before rebuilding. The
		/// finally block resets the flag and the cursor and restarts the timer at once, even when
		/// row building throws.
		/// </summary>
		private async Task RefreshListAsync(string[] strKeys)
		{
			try
			{
				_refreshing = true;
				Cursor = Cursors.WaitCursor;
				_updateTimer?.Change(-1, -1);
				_insertKeys = new List<string>();
				_updateKeys = new ConcurrentQueue<string>();
				bTerminateRefresh = false;
				// The selection is taken before the rows are replaced and reapplied by key
				// afterwards.
				string[] keysSelected = SelectedKeys;
				labelText.Visible = true;
				labelText.Enabled = true;
				progressBar.Visible = true;
				progressBar.Enabled = true;
				progressBar.Left = _left;
				progressBar.Value = 0;
				progressBar.Maximum = strKeys.Length;
				_progressBarValue = 0;
				progressBarTimer.Enabled = true;
				btnBreak.Visible = true;
				btnBreak.Enabled = true;

				// The rows and the index are built off the UI thread; the await resumes on the UI
				// thread, where the items are swapped in.
				ListViewItem[] items = await Task.Factory.StartNew(() => refreshAttributesAndIndex(strKeys));

				lvStorage.BeginUpdate();
				lvStorage.Items.Clear();
				lvStorage.AddRangeTrue(items);
				// In the toolbar image list, index 12 is doc_bad.ico and index 11 is doc.ico; the
				// choice shows whether the user asked to break.
				labelCount.ImageIndex = bTerminateRefresh ? 12 : 11;
				bTerminateRefresh = false;
				SelectedKeys = keysSelected;
				if (keysSelected != null && keysSelected.Length != 0)
				{
					ListViewItem item = FindItem(keysSelected[0]);
					if (item != null && item.Index != -1)
					{
						lvStorage.EnsureVisible(item.Index);
					}
				}
				labelCount.Text = lvStorage.Items.Count.ToString();
				labelSel.Text = lvStorage.SelectedItems.Count.ToString();
				progressBar.Value = 0;
				labelText.Visible = false;
				labelText.Enabled = false;
				progressBar.Visible = false;
				progressBar.Enabled = false;
				progressBarTimer.Enabled = false;
				btnBreak.Visible = false;
				btnBreak.Enabled = false;
				// Clears the task here already; CheckRefreshTask handles both a cleared and a
				// stored task.
				lock (_refreshTaskLock)
				{
					_refreshTask = null;
				}
			}
			finally
			{
				_refreshing = false;
				Cursor = Cursors.Default;
				_updateTimer?.Change(0, _timerPeriod);
				if (!_dataLoaded)
				{
					OnDataLoaded?.Invoke(this);
				}
			}
		}

		/// <summary>
		/// Runs on a worker thread. It only updates _progressBarValue, which the progress timer
		/// copies to the bar every 250 ms. The index is keyed by each row's record key.
		/// </summary>
		private ListViewItem[] refreshAttributesAndIndex(string[] strKeys)
		{
			// _lvIndexes is cleared and refilled only after every row is built; while it refills,
			// the incremental paths check _refreshing and stay out.
			ListViewItem[] items = new ListViewItem[strKeys.Length];
			for (int i = 0; i < strKeys.Length; i++)
			{
				string key = strKeys[i];
				StorageAttributes attributes;
				((IStorage)_storage).SelectAttributes(key, out attributes);
				ListViewItem item = GetRecordInfo(key, attributes);
				if (item != null)
				{
					items[i] = item;
				}
				_progressBarValue++;
			}
			_progressBarValue = strKeys.Length;
			_lvIndexes.Clear();
			foreach (ListViewItem item in items)
			{
				_lvIndexes.TryAdd((string)item.Tag, item);
			}
			return items;
		}

		/// <summary>
		/// Rebuilds ColumnList from the storage with every typed column checked at width 70;
		/// without a storage, the list is left as it is.
		/// </summary>
		private void procFillArrayList()
		{
			if (_storage != null)
			{
				ColumnList.Clear();
				foreach (string columnName in _storage.ColumnNames)
				{
					StorageAttributeDescriptor descriptor = StorageAttributes.GetDescriptor(columnName);
					if (descriptor.DataType != AttributeType.None)
					{
						ColumnList.Add(new Column(descriptor, true, 70));
					}
				}
			}
		}

		/// <summary>
		/// A date column shows the filter icon (imageListED index 21, filter.ico) when an EDDate
		/// condition exists. A string column whose header contains the author ID name shows it for
		/// an AuthorUniqueID condition. Headers with that icon ignore sort clicks.
		/// </summary>
		private void SetFilterIcon(ColumnHeader header)
		{
			if ((AttributeType)header.Tag == AttributeType.Date)
			{
				header.ImageIndex = _filterAttributes[StorageAttribute.EDDate] != null ? 21 : -1;
				return;
			}
			if ((AttributeType)header.Tag == AttributeType.String && header.Text.Contains(Res.stgCntrlAuthorUniqueID))
			{
				header.ImageIndex = _filterAttributes[StorageAttribute.AuthorUniqueID] != null ? 21 : -1;
			}
		}

		/// <summary>
		/// Rows are cleared along with the columns, because their subitems follow the old layout.
		/// Column 0 is the 40 px icon column tagged None. Each data header carries its data type in
		/// Tag and its attribute name in Name, which restoreSorting matches on.
		/// </summary>
		public void procDrawColumns()
		{
			if (_storage == null)
				return;
			lock (lockThis)
			{
				lvStorage.Items.Clear();
				lvStorage.Columns.Clear();
				lvStorage.Columns.Add(new ColumnHeader
				{
					Text = "",
					Width = 40,
					Tag = AttributeType.None,
					TextAlign = HorizontalAlignment.Left
				});
				foreach (Column column in ColumnList)
				{
					if (column.IsChecked)
					{
						StorageAttributeDescriptor descriptor = StorageAttributes.GetDescriptor(column.Attribute);
						lvStorage.Columns.Add(new ColumnHeader
						{
							Name = column.AttributeName,
							Width = column.Width,
							Text = descriptor.LocalizedName,
							TextAlign = descriptor.Alignment,
							Tag = descriptor.DataType
						});
					}
				}
			}
		}

		/// <summary>
		/// One subitem for each checked column plus one for the icon column; for example, three
		/// checked columns give four empty strings to fill.
		/// </summary>
		private ListViewItem GetRecordInfo(string key, StorageAttributes attrs)
		{
			int count = 0;
			foreach (Column column in ColumnList)
			{
				if (column.IsChecked)
				{
					count++;
				}
			}
			ListViewItem item = new ListViewItem(new string[count + 1]);
			UpdateRow(item, key, attrs);
			return item;
		}

		/// <summary>
		/// Cells are filled in ColumnList order starting at subitem 1, so the row must have been
		/// built for the current column layout. Each cell's Tag holds a numeric form of the value,
		/// such as ticks, an enum code or a record number, beside its display text. Null attributes
		/// leave the row untouched and without a key in its Tag.
		/// </summary>
		private void UpdateRow(ListViewItem row, string key, StorageAttributes messageAttributes)
		{
			if (messageAttributes == null)
				return;
			DocTypes docType = messageAttributes.DocType;
			int cellIndex = 1;
			foreach (Column column in ColumnList)
			{
				if (!column.IsChecked)
					continue;
				ListViewItem.ListViewSubItem cell = row.SubItems[cellIndex];
				cell.Text = string.Empty;
				cell.Tag = null;
				if (column.Attribute == StorageAttribute.RecId)
				{
					cell.Text = messageAttributes.RecId;
					long recId;
					// Key "42" gives Tag 42; a key that isn't a number gives long.MinValue.
					cell.Tag = long.TryParse(key, out recId) ? recId : long.MinValue;
				}
				else if (column.Attribute == StorageAttribute.DocType)
				{
					cell.Text = DocType.GetTypeName(docType);
					cell.Tag = (long)docType;
				}
				else
				{
					UpdateCell(column.Attribute, messageAttributes, cell);
				}
				cellIndex++;
			}
			row.Tag = key;
			// -1 leaves the row's previous image in place.
			int iconIndex = getIconIndex(messageAttributes, docType);
			if (iconIndex != -1)
			{
				row.ImageIndex = iconIndex;
			}
			row.StateImageIndex = getStateImageIndex(messageAttributes.State);
		}

		/// <summary>
		/// Sets the shown text and the Tag for one attribute; attributes without a case show their
		/// raw string and leave Tag null.
		/// </summary>
		private void UpdateCell(StorageAttribute attributeCode, StorageAttributes attributes, ListViewItem.ListViewSubItem cell)
		{
			switch (attributeCode)
			{
				case StorageAttribute.TimeStamp:
					DateTime timeStamp = attributes.TimeStamp;
					// Only the time of day is shown, while Tag keeps the full ticks.
					cell.Text = timeStamp.ToString("HH:mm:ss");
					cell.Tag = timeStamp.Ticks;
					break;
				case StorageAttribute.CreateDateTime:
				case StorageAttribute.SendDateTime:
				case StorageAttribute.ReceiveDateTime:
					long ticks;
					cell.Text = getDateTimeFieldValue(attributes[attributeCode], out ticks);
					cell.Tag = ticks;
					break;
				case StorageAttribute.EDDate:
					DateTime edDate = DateTime.MinValue;
					string strDate = attributes.EDDate;
					// An empty date gives empty text and the ticks of DateTime.MinValue, which are
					// 0.
					cell.Text = string.IsNullOrEmpty(strDate) ? string.Empty : Convertor.ConvertDate(strDate, out edDate);
					cell.Tag = edDate.Ticks;
					break;
				case StorageAttribute.Control:
					bool control = attributes.Control;
					cell.Text = control ? Res.stgCntrlProcessing : string.Empty;
					cell.Tag = control ? 1L : 0L;
					break;
				case StorageAttribute.Source:
					cell.Tag = (long)attributes.Source;
					cell.Text = DocInquirer.GetSourceDescription(attributes.Source);
					break;
				case StorageAttribute.State:
					cell.Tag = (long)attributes.State;
					cell.Text = DocInquirer.GetDocStateDescription(attributes.State);
					break;
				case StorageAttribute.PartInfo:
					cell.Text = attributes.PartInfo;
					break;
				case StorageAttribute.UserName:
					cell.Text = attributes.UserName;
					break;
				case StorageAttribute.Reason:
					// Line breaks become non-breaking spaces so that the reason fits on one row;
					// the Mono tooltip reverses this for cells with this name.
					cell.Text = attributes.Reason.Replace("\n", "\u00A0").Replace("\r", string.Empty);
					cell.Name = _reasonColumnName;
					break;
				default:
					cell.Text = attributes[attributeCode];
					break;
			}
		}

		/// <summary>
		/// Expects day, month and year separated by dots followed by hours, minutes and seconds
		/// separated by colons, and shows only the time. Empty input gives empty text, and
		/// unparsable input is shown wrapped as [? value ?]; in both cases the ticks stay at
		/// long.MinValue.
		/// </summary>
		private string getDateTimeFieldValue(string strDateTime, out long dateTimeTicks)
		{
			dateTimeTicks = long.MinValue;
			if (string.IsNullOrEmpty(strDateTime))
				return string.Empty;
			try
			{
				DateTime dateTime = DateTime.ParseExact(strDateTime, "dd.MM.yyyy HH:mm:ss", null);
				dateTimeTicks = dateTime.Ticks;
				return dateTime.ToString("HH:mm:ss");
			}
			catch (Exception)
			{
				return string.Format("[? {0} ?]", strDateTime);
			}
		}

		/// <summary>
		/// ESID types pick the part icon, then the NSI icon, then a source-based icon, in that
		/// priority. Other types map to fixed icons, and unknown types give -1, which leaves the
		/// row image unchanged.
		/// </summary>
		private int getIconIndex(StorageAttributes attrs, DocTypes dt)
		{
			if (DocType.IsESID(dt))
			{
				if (!string.IsNullOrEmpty(attrs.PartInfo))
					return 17;
				if (attrs.NSI)
					return 18;
				// An incoming source or an incoming packet gives 4, an outgoing source gives 5,
				// and any other source gives 3.
				return getEsidIconId(attrs.Source) + 3;
			}
			switch (dt)
			{
				case DocTypes.Ticket:
					return 12;
				case DocTypes.Statement:
					return 13;
				case DocTypes.StatementPart:
					return 14;
				case DocTypes.Request:
					return 15;
				case DocTypes.Response:
					return 16;
				case DocTypes.Info:
					return 20;
				default:
					return -1;
			}
		}

		private int getEsidIconId(DocSource source)
		{
			if (source == DocSource.Incoming || source == DocSource.IncomingPacket)
				return 1;
			if (source == DocSource.Outgoing)
				return 2;
			return 0;
		}

		/// <summary>
		/// Indexes into imageListState. An unlisted state whose numeric value lies between 4 and
		/// 19, for example 12, gets image 3; an unlisted value of 25 gives -1 and no state image.
		/// </summary>
		private int getStateImageIndex(DocState state)
		{
			switch (state)
			{
				case DocState.Delivered:
				case DocState.Processed:
					return 0;
				case DocState.Created:
				case DocState.Sent:
				case DocState.Accepted:
					return 1;
				case DocState.Rejected:
				case DocState.Refused:
					return 2;
				case DocState.Cancelled:
					return 4;
				case DocState.SignError:
				case DocState.ControlError:
				case DocState.FormatError:
					return 5;
				case DocState.Signed:
					return 6;
				case DocState.Controlled:
					return 7;
				case DocState.Packed:
					return 8;
				case DocState.Indeterminate:
					return 9;
				case DocState.Returned:
					return 10;
				default:
					if ((int)state > 3 && (int)state < 20)
						return 3;
					return -1;
			}
		}

		/// <summary>
		/// Dispatches on the clicked item's position in toolBar.Items, so reordering the items in
		/// InitializeComponent changes which action runs. Positions 4, 7 and 9 are separators, and
		/// positions 11 onward are the labels and the break button, which fall through.
		/// </summary>
		private void toolBar_ButtonClick(object sender, ToolStripItemClickedEventArgs e)
		{
			switch (toolBar.Items.IndexOf(e.ClickedItem))
			{
				case 0:
					procRefresh();
					break;
				case 1:
					procWinCaseColumns();
					break;
				case 2:
					procShowToolTip();
					break;
				case 3:
					procWinFilter();
					break;
				case 5:
					procLookDoc1();
					break;
				case 6:
					procPrintDoc();
					break;
				case 8:
					ProcSave();
					break;
				case 10:
					procDelete();
					break;
			}
		}

		/// <summary>
		/// Doesn't call RefreshList; any change to the list arrives through the storage's OnChanged
		/// notifications.
		/// </summary>
		public void procRefresh()
		{
			if (_storage != null)
			{
				_storage.BeginUpdate();
				_storage.EndUpdate();
			}
		}

		/// <summary>
		/// A ViewHandler gets the focused key and nothing happens without one; with no ViewHandler,
		/// the built-in viewer shows all selected records.
		/// </summary>
		public void procLookDoc1()
		{
			string key = FocusedKey;
			if (!ViewEnabled)
				return;
			if (ViewHandler != null)
			{
				if (key != null)
				{
					ViewHandler(_storage, key);
				}
			}
			else
			{
				procLookDoc();
			}
		}

		/// <summary>
		/// A single selected key is extracted to a uniquely named temp file and shown directly,
		/// while several keys go into one generated report. Errors show an error box, and the
		/// cursor and the browser memory are reset either way.
		/// </summary>
		public void procLookDoc()
		{
			string[] keys = SelectedKeys;
			if (keys == null || keys.Length == 0)
				return;
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				string fileName = Path.Combine(Directories.Common.Tmp, "docBrow_" + Path.GetRandomFileName() + ".tmp");
				DocBrowser.PrintWithPreview = true;
				if (keys.Length == 1)
				{
					((IStorage)_storage).SelectFile(keys[0], fileName);
					DocBrowser.ShowFile(fileName, false, true);
				}
				else if (GenerateReports.GenRepSelectDoc(keys, _storage, fileName))
				{
					DocBrowser.ShowReport(fileName, true);
				}
				else
				{
					ErrorBox.Show(Res.stgCntrlViewReportError, LogMsgTypes.Error, true);
				}
			}
			catch (Exception ex)
			{
				ErrorBox.Show(ex, Res.stgCntrlReportGenerating, true);
			}
			Cursor.Current = Cursors.Default;
			DocBrowser.FreeMemory();
		}

		/// <summary>
		/// Builds a report of the selected records in a temp file and writes only its text
		/// fragments to FileName.
		/// </summary>
		private void procSaveFormForPrint(string FileName)
		{
			if (lvStorage.SelectedItems == null || lvStorage.SelectedItems.Count == 0)
				return;
			string reportFile = Path.Combine(Directories.Common.Tmp, "SelRepSave_" + Path.GetRandomFileName() + ".tmp");
			string[] keys = SelectedKeys;
			if (keys == null || keys.Length == 0)
				return;
			Cursor.Current = Cursors.WaitCursor;
			using (new TempFile(reportFile))
			{
				if (GenerateReports.GenRepSelectDoc(keys, _storage, reportFile))
				{
					procWriteCDATA(reportFile, FileName);
				}
				else
				{
					ErrorBox.Show(Res.stgCntrlSaveReportError, LogMsgTypes.Error, true);
				}
			}
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Tracks the most recent element name and copies the CDATA found under data or fragment
		/// elements, line by line, into a Windows-1251 file, dropping $newPage markers. From the
		/// second fragment on, a row of asterisks framed by blank lines separates the fragments;
		/// for example, three fragments yield two separators.
		/// </summary>
		private void procWriteCDATA(string ParsingFile, string SavingFile)
		{
			string elementName = "";
			using (XmlReader reader = XmlReader.Create(ParsingFile))
			using (StreamWriter writer = new StreamWriter(SavingFile, false, Encoding.GetEncoding(1251)))
			{
				int fragmentCount = 0;
				while (reader.Read())
				{
					switch (reader.NodeType)
					{
						case XmlNodeType.Element:
							elementName = reader.LocalName;
							break;
						case XmlNodeType.CDATA:
							if (elementName == "data" || elementName == "fragment")
							{
								fragmentCount++;
								if (fragmentCount != 1)
								{
									writer.WriteLine();
									writer.WriteLine("********************************************************************************");
									writer.WriteLine();
								}
								ArrayList lines = new ArrayList();
								using (StringReader stringReader = new StringReader(reader.Value))
								{
									while (stringReader.Peek() > 0)
									{
										string line = stringReader.ReadLine().Replace("$newPage", "");
										if (line != null)
										{
											lines.Add(line);
										}
									}
								}
								foreach (string line in lines)
								{
									writer.WriteLine(line);
								}
							}
							break;
					}
				}
			}
		}

		/// <summary>
		/// Hands the focused key to PrintRecord; with no focused row or no handler, it does
		/// nothing.
		/// </summary>
		public void procPrintDoc()
		{
			string key = FocusedKey;
			if (key != null && PrintRecord != null)
			{
				PrintRecord(_storage, key);
			}
		}

		/// <summary>
		/// Replaces ColumnList with clones whose Description is the localized attribute name; an
		/// exception shows a message box instead of propagating.
		/// </summary>
		private void updateColumnsDescription()
		{
			try
			{
				if (ColumnList != null && ColumnList.Count > 0)
				{
					ColumnCloneList = new List<Column>();
					foreach (Column column in ColumnList)
					{
						Column clone = new Column(column);
						clone.Description = StorageAttributes.GetLocalizedName(column.Attribute);
						ColumnCloneList.Add(clone);
					}
					ColumnList = ColumnCloneList;
				}
			}
			catch (Exception ex)
			{
				MsgBox.Show(ex.Message, "Epic Fail :-(", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// Widths are captured from the list, with the same walk over checked columns as
		/// StoreOptionsControl, before the dialog edits a deep copy held in ColumnCloneList. Only
		/// OK adopts the copy, redraws the headers, finds the sort column again by name, reloads
		/// the list and reapplies the selection.
		/// </summary>
		private void procWinCaseColumns()
		{
			if (_storage == null)
				return;
			int columnIndex = 1;
			updateColumnsDescription();
			foreach (Column column in ColumnList)
			{
				if (column.IsChecked)
				{
					column.Width = lvStorage.Columns[columnIndex].Width;
					columnIndex++;
				}
			}
			ColumnCloneList = ListExtensions.DeepClone(ColumnList, column => new Column(column));
			CaseColumnsDialog dialog = new CaseColumnsDialog(this, _sectionName);
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				ColumnList = ColumnCloneList;
				string[] keys = SelectedKeys;
				procDrawColumns();
				restoreSorting();
				RefreshList();
				SelectedKeys = keys;
			}
		}

		/// <summary>
		/// Redrawn columns can shift indexes, so the sort column is found again by its Name. If it
		/// is gone, sorting is switched off; otherwise the index and the header arrow are updated.
		/// Column -1 means unsorted.
		/// </summary>
		private void restoreSorting()
		{
			ListViewItemSorting sort = (ListViewItemSorting)lvStorage.ListViewItemSorter;
			if (sort.Column == -1)
				return;
			ColumnHeader header = lvStorage.Columns.Cast<ColumnHeader>().FirstOrDefault(c => c.Name == sort.ColumnName);
			if (header == null || header.Name == string.Empty)
			{
				sort.Column = -1;
				sort.ColumnName = string.Empty;
				return;
			}
			int columnIndex = lvStorage.Columns.IndexOf(header);
			sort.Column = columnIndex;
			SetSortImage(sort, columnIndex);
		}

		/// <summary>
		/// On Mono, tooltips come from the mouse handlers, which are attached or detached together
		/// with the button; on other runtimes, the list's own item tooltips are toggled. The button
		/// check and the menu check are flipped independently, so they must start in the same
		/// state.
		/// </summary>
		private void procShowToolTip()
		{
			toolBarBtnTT.Checked = !toolBarBtnTT.Checked;
			mITT.Checked = !mITT.Checked;
			if (RuntimeChecker.IsRunningOnMono())
			{
				if (toolBarBtnTT.Checked)
				{
					lvStorage.MouseMove += lvStorage_MouseMove;
					lvStorage.MouseLeave += lvStorage_MouseLeave;
				}
				else
				{
					lvStorage.MouseMove -= lvStorage_MouseMove;
					lvStorage.MouseLeave -= lvStorage_MouseLeave;
				}
				return;
			}
			lvStorage.ShowItemToolTips = toolBarBtnTT.Checked;
		}

		/// <summary>
		/// The tooltip appears only for cells whose text doesn't fit the column; moving onto a cell
		/// whose text fits hides it.
		/// </summary>
		private void lvStorage_MouseMove(object sender, MouseEventArgs e)
		{
			if (!toolBarBtnTT.Checked)
				return;
			Point location = e.Location;
			ListViewItem.ListViewSubItem cell = null;
			if (lvStorage.Bounds.Contains(location))
			{
				cell = lvStorage.HitTest(location).SubItem;
			}
			if (cell == _mouseCell)
				return;
			_mouseCell = cell;
			string text = cell?.Text;
			if (text != null && !TestWidth(text, cell.Bounds.Width))
			{
				if (cell.Name != null && _reasonColumnName.Equals(cell.Name))
				{
					text = text.Replace("\u00A0", "\n");
				}
				if (_toolTip.Active)
				{
					_toolTip.Hide(lvStorage);
					_toolTip.Active = true;
				}
				_toolTip.SetToolTip(lvStorage, text);
				return;
			}
			_toolTip.Hide(lvStorage);
		}

		private void lvStorage_MouseLeave(object sender, EventArgs e)
		{
			_mouseCell = null;
			_toolTip.Hide(lvStorage);
		}

		/// <summary>
		/// One selected record opens a save dialog named from the record's FileName attribute, or
		/// EDNo + ".xml" when that is empty. Several selected records open a folder dialog and are
		/// saved under their own names, stopping at the first one that fails or is cancelled. On
		/// Mono, this method asks about overwriting itself.
		/// </summary>
		private void ProcSave()
		{
			if (lvStorage.SelectedItems.Count == 1)
			{
				SaveFileDialog dialog = LocalizedSaveFileDialog.Create();
				string fileName = GetFileName(lvStorage.SelectedItems[0]);
				if (fileName == "")
				{
					string key = (string)lvStorage.SelectedItems[0].Tag;
					StorageAttributes attributes;
					((IStorage)_storage).SelectAttributes(key, out attributes);
					fileName = attributes.EDNo + ".xml";
				}
				dialog.FileName = fileName;
				if (dialog.ShowDialog() != DialogResult.OK || string.IsNullOrEmpty(dialog.FileName))
					return;
				if (RuntimeChecker.IsRunningOnMono() && File.Exists(dialog.FileName) &&
				    MsgBox.Show(this, string.Format(Res.stgCntrlOverwriteFileQuestion, dialog.FileName), Res.uiSave,
					    MessageBoxButtons.OKCancel, MessageBoxIcon.None) == DialogResult.Cancel)
					return;
				SaveRecord(lvStorage.SelectedItems[0], dialog.FileName);
				return;
			}
			if (lvStorage.SelectedItems.Count > 1)
			{
				FolderBrowserDialog folderDialog = new FolderBrowserDialog();
				if (_folderDialogPath != "")
				{
					folderDialog.SelectedPath = _folderDialogPath;
				}
				if (folderDialog.ShowDialog() == DialogResult.OK && folderDialog.SelectedPath != "")
				{
					_folderDialogPath = folderDialog.SelectedPath;
					for (int i = 0; i < lvStorage.SelectedItems.Count; i++)
					{
						if (!SaveRecords(lvStorage.SelectedItems[i], folderDialog.SelectedPath, GetFileName(lvStorage.SelectedItems[i])))
							return;
					}
				}
			}
		}

		/// <summary>
		/// Asks once for all the selected records, then lets BeforeDeleteRecord veto each one. Rows
		/// aren't removed here; they go when the storage reports 'd' for their key. Afterwards, the
		/// row at the last visited index is selected.
		/// </summary>
		private void procDelete()
		{
			if (!toolBarBtnDel.Enabled)
				return;
			ListView.SelectedListViewItemCollection items = lvStorage.SelectedItems;
			if (items == null || items.Count <= 0)
				return;
			DialogResult result;
			if (items.Count == 1)
			{
				result = MsgBox.Show(Res.stgCntrlDeleteRecordQuestion, Res.stgCntrlDeleteRecordCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			}
			else
			{
				result = MsgBox.Show(Res.stgCntrlDeleteRecordsQuestion, Res.stgCntrlDeleteRecordsCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			}
			if (result != DialogResult.Yes)
				return;
			int lastIndex = -1;
			foreach (ListViewItem item in items)
			{
				lastIndex = item.Index;
				if (BeforeDeleteRecord == null || BeforeDeleteRecord(_storage, (string)item.Tag))
				{
					if (DeleteRecord != null)
					{
						DeleteRecord(_storage, (string)item.Tag);
					}
					else
					{
						_storage.Delete((string)item.Tag);
					}
				}
			}
			if (lastIndex != -1)
			{
				lvStorage.Items[lastIndex].Selected = true;
			}
		}

		/// <summary>
		/// Cancel changes nothing. OK turns the filter button on and No turns it off; in both
		/// cases, and for any other result, the edited copy is adopted and the list is reloaded.
		/// </summary>
		private void procWinFilter()
		{
			List<AFilterRecord> filterRecords = ListExtensions.DeepClone(_filterRecordList, item => item.Clone());
			MessageFilterDialog dialog = new MessageFilterDialog(ColumnList, filterRecords, _sectionName);
			switch (dialog.ShowDialog())
			{
				case DialogResult.Cancel:
					return;
				case DialogResult.OK:
					SetBtnFilterChecked(true);
					break;
				case DialogResult.No:
					SetBtnFilterChecked(false);
					break;
			}
			_filterRecordList = filterRecords;
			_filterAttributes = ParseFilterToFilterAttributes();
			RefreshList();
		}

		/// <summary>
		/// The user's conditions form the base, and the external date filter, when set, overrides
		/// the EDDate entry. If that assignment throws ObvezaApplicationException, the error is
		/// shown and the filter is returned as built so far.
		/// </summary>
		private FilterAttributes ParseFilterToFilterAttributes()
		{
			FilterAttributes filter = new FilterAttributes(_filterRecordList.ToArray());
			try
			{
				if (_dateAutoFilter != null)
				{
					filter[StorageAttribute.EDDate] = _dateAutoFilter[StorageAttribute.EDDate];
				}
			}
			catch (ObvezaApplicationException ex)
			{
				ErrorBox.Show(ex, true);
			}
			return filter;
		}

		/// <summary>
		/// Called on whatever thread the storage raises OnChanged from; Invoke blocks until the UI
		/// thread has handled the batch. Notifications that arrive before the handle exists are
		/// dropped. The caught exceptions are logged only while the control still has a handle and
		/// a storage.
		/// </summary>
		private void OnRefreshStorage(object sender, NotifyEventArgs notifyEvent)
		{
			try
			{
				if (IsHandleCreated)
				{
					if (dlgStgChanged == null)
					{
						dlgStgChanged = procOnStorageChanged;
					}
					Invoke(dlgStgChanged, notifyEvent.Keys, notifyEvent.States);
				}
			}
			catch (Exception ex) when (ex is InvalidAsynchronousStateException || ex is ObjectDisposedException)
			{
				if (IsHandleCreated && Storage != null)
				{
					ObvezaLog.Print(LogMsgTypes.Warning, "OnRefreshStorage", ex.ToString());
				}
			}
		}

		/// <summary>
		/// Update timer callback, running on a thread-pool thread. InvokeRequired is false on the
		/// UI thread and also while no handle exists, so the pass is skipped in those cases, as it
		/// is while a full refresh runs. The work moves into a task that stops the timer and then
		/// handles a pending refresh, inserts and updates in that order, so updates find rows
		/// inserted in the same pass.
		/// </summary>
		private void ProcessStorageKeys(object status)
		{
			if (!InvokeRequired || CheckRefreshTask())
				return;
			Task.Run(() =>
			{
				try
				{
					_updateTimerEnabled = false;
					_updateTimer?.Change(-1, -1);
					// A full reload makes the queued inserts and updates redundant, so they are
					// discarded.
					if (_needRefresh)
					{
						lock (lockThis)
						{
							_insertKeys.Clear();
						}
						_updateKeys = new ConcurrentQueue<string>();
						Invoke(new Action(RefreshList));
						return;
					}
					if (_insertKeys.Count > 0 && !_refreshing)
					{
						// Swapped under the lock that the UI thread adds under.
						List<string> keys;
						lock (lockThis)
						{
							keys = _insertKeys;
							_insertKeys = new List<string>();
						}
						procInserts(keys);
					}
					if (_updateKeys.Count > 0 && !_refreshing)
					{
						Invoke(new Action(procUpdates));
					}
				}
				finally
				{
					// The timer resumes here only while the control is visible; otherwise
					// VisibleChanged restarts it on the next show.
					if (Visible)
					{
						_updateTimer?.Change(_timerPeriod, _timerPeriod);
						_updateTimerEnabled = true;
					}
				}
			}).ConfigureAwait(false);
		}

		/// <summary>
		/// Runs on the UI thread through OnRefreshStorage. Any 'r' in the batch requests a full
		/// refresh and skips the rest. With a filter active, created or updated records that don't
		/// match it are skipped, so an updated row that stops matching keeps its old content. The
		/// count label is refreshed even when processing throws.
		/// </summary>
		private void procOnStorageChanged(string[] keys, char[] states)
		{
			lock (lockThis)
			{
				try
				{
					if (Input.IsCharContain(states, 'r'))
					{
						_needRefresh = true;
						return;
					}
					for (int i = 0; i < keys.Length; i++)
					{
						// states[i] belongs to keys[i]; the loop indexes both arrays by the key
						// count.
						if (!_filterAttributes.IsEmpty && _storage != null && (states[i] == 'c' || states[i] == 'u'))
						{
							StorageAttributes attributes;
							((IStorage)_storage).SelectAttributes(keys[i], out attributes);
							if (attributes == null || !_filterAttributes.ApplyFilter(attributes))
								continue;
						}
						procRecordState(states[i], keys[i]);
					}
				}
				finally
				{
					labelCount.Text = lvStorage.Items.Count.ToString();
				}
			}
		}

		/// <summary>
		/// 'c' queues the key for insertion and 'u' queues it for an update, while 'd' removes the
		/// row at once; other characters are ignored.
		/// </summary>
		private void procRecordState(char state, string key)
		{
			switch (state)
			{
				case 'c':
					if (IsActive)
					{
						_insertKeys.Add(key);
					}
					else
					{
						InsertRecord?.Invoke();
					}
					break;
				case 'u':
					if (IsActive)
					{
						_updateKeys.Enqueue(key);
					}
					break;
				case 'd':
					AfterDeleteRecord?.Invoke(_storage, key);
					procDel(key);
					break;
			}
		}

		/// <summary>
		/// Runs on the timer's task thread: attributes are read and rows are built off the UI
		/// thread, then added in one Invoke. Keys that are already indexed or fail the filter are
		/// skipped, and TryAdd keeps a key from being inserted twice. If a full refresh starts
		/// midway, the batch is abandoned.
		/// </summary>
		private void procInserts(List<string> keys)
		{
			try
			{
				DateTime startTime = DateTime.UtcNow;
				ObvezaLog.Print(LogMsgTypes.Debug, "Refresh", string.Format("insert {0} records", keys.Count));
				List<ListViewItem> newItems = new List<ListViewItem>(keys.Count);
				foreach (string key in keys)
				{
					if (_refreshing)
						return;
					ListViewItem item = FindItem(key);
					if (item == null && _storage != null)
					{
						StorageAttributes attributes;
						((IStorage)_storage).SelectAttributes(key, out attributes);
						if (_filterAttributes.IsEmpty || _filterAttributes.ApplyFilter(attributes))
						{
							item = GetRecordInfo(key, attributes);
							if (_lvIndexes.TryAdd(key, item))
							{
								newItems.Add(item);
							}
						}
					}
				}
				if (_refreshing)
					return;
				ListViewItem[] resultArray = newItems.ToArray();
				double duration = (DateTime.UtcNow - startTime).TotalMilliseconds;
				ObvezaLog.Print(LogMsgTypes.Debug, "Refresh", string.Format("insert {0} records ({1} ms)", resultArray.Length, duration));
				Invoke(new Action(() =>
				{
					DateTime addStartTime = DateTime.UtcNow;
					lvStorage.AddRangeTrue(resultArray);
					labelCount.Text = lvStorage.Items.Count.ToString();
					duration = (DateTime.UtcNow - startTime).TotalMilliseconds;
					ObvezaLog.Print(LogMsgTypes.Debug, "Refresh", string.Format("insert {0} records - done ({1} ms)", resultArray.Length, duration));
					duration = (DateTime.UtcNow - addStartTime).TotalMilliseconds;
					ObvezaLog.Print(LogMsgTypes.Debug, "Refresh", string.Format("add range duration: {0} ms", duration));
				}));
			}
			catch (Exception ex)
			{
				ErrorBox.Show(ex, Res.stgCntrlRecordInsertingError, true);
			}
		}

		/// <summary>
		/// Runs on the UI thread. Keys are peeked and removed only after their row is repainted.
		/// The pass stops at a key whose row isn't inserted yet, keeping it for a later pass; a key
		/// with no row and no insert pending is dropped. It also stops after 500 ms so a large
		/// backlog doesn't freeze the UI.
		/// </summary>
		private void procUpdates()
		{
			int total = _updateKeys.Count;
			DateTime startTime = DateTime.UtcNow;
			ObvezaLog.Print(LogMsgTypes.Debug, "Refresh", string.Format("update {0} records", total));
			int updated = 0;
			try
			{
				lvStorage.BeginUpdate();
				string key;
				while (_updateKeys.TryPeek(out key))
				{
					if (_refreshing)
					{
						ObvezaLog.Print(LogMsgTypes.Debug, "Refresh", "stop updating while refreshing.");
						break;
					}
					ListViewItem item = FindItem(key);
					if (item == null)
					{
						lock (lockThis)
						{
							if (_insertKeys.Contains(key))
							{
								ObvezaLog.Print(LogMsgTypes.Debug, "Refresh", "update: record " + key + " has not yet inserted to ListView.");
								break;
							}
						}
						_updateKeys.TryDequeue(out key);
						continue;
					}
					// An error while selecting attributes drops the key, so one bad record doesn't
					// hold up the keys behind it.
					try
					{
						StorageAttributes attributes;
						((IStorage)_storage).SelectAttributes(key, out attributes);
						UpdateRow(item, key, attributes);
					}
					catch
					{
						ObvezaLog.Print(LogMsgTypes.Warning, "Refresh", "update record " + key + " - attributes selecting error");
						_updateKeys.TryDequeue(out key);
						continue;
					}
					updated++;
					_updateKeys.TryDequeue(out key);
					if ((DateTime.UtcNow - startTime).TotalMilliseconds > 500d)
						break;
				}
			}
			catch (Exception ex)
			{
				ErrorBox.Show(ex, Res.stgCntrlRecordUpdatingError, true);
			}
			finally
			{
				lvStorage.EndUpdate();
				double duration = (DateTime.UtcNow - startTime).TotalMilliseconds;
				ObvezaLog.Print(LogMsgTypes.Debug, "Refresh", string.Format("update {0} from {1} records - done ({2} ms)", updated, total, duration));
			}
		}

		/// <summary>
		/// Ignored during a full refresh; a key that isn't in the index changes nothing.
		/// </summary>
		private void procDel(string key)
		{
			try
			{
				if (_refreshing)
					return;
				ListViewItem item;
				if (_lvIndexes.TryRemove(key, out item))
				{
					lvStorage.Items.Remove(item);
				}
			}
			catch (Exception ex)
			{
				ErrorBox.Show(ex, Res.stgCntrlRecordDeletingError, true);
			}
		}

		/// <summary>
		/// Looks the key up in the dictionary instead of scanning the list; keys that aren't
		/// indexed give null.
		/// </summary>
		private ListViewItem FindItem(string key)
		{
			ListViewItem item;
			if (_lvIndexes.TryGetValue(key, out item))
				return item;
			return null;
		}

		/// <summary>
		/// Returns an empty string when the record has no FileName attribute; callers then fall
		/// back to EDNo + ".xml".
		/// </summary>
		private string GetFileName(ListViewItem lvi)
		{
			string key = lvi.Tag?.ToString();
			StorageAttributes attributes;
			((IStorage)_storage).SelectAttributes(key, out attributes);
			return attributes.FileName ?? string.Empty;
		}

		/// <summary>
		/// A record without data raises an error that ends in the error box below; an existing file
		/// is overwritten.
		/// </summary>
		private void SaveRecord(ListViewItem lvi, string fileName)
		{
			try
			{
				string key = lvi.Tag?.ToString();
				byte[] data;
				if (!((IStorage)_storage).SelectData(key, out data))
				{
					throw new ObvezaApplicationException(string.Format(Res.stgCntrlEmptyRecordError, key, fileName));
				}
				using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
				{
					stream.Write(data, 0, data.Length);
				}
			}
			catch (Exception ex)
			{
				ErrorBox.Show(ex, Res.stgCntrlSaveRecordCaption, true);
			}
		}

		/// <summary>
		/// Returns false to stop the batch, on Cancel at the overwrite prompt or on any error. No
		/// skips this record and returns true, so the batch continues.
		/// </summary>
		private bool SaveRecords(ListViewItem lvi, string path, string fileName)
		{
			try
			{
				string key = lvi.Tag?.ToString();
				if (string.IsNullOrEmpty(fileName))
				{
					StorageAttributes attributes;
					((IStorage)_storage).SelectAttributes(key, out attributes);
					fileName = attributes.EDNo + ".xml";
				}
				if (File.Exists(Path.Combine(path, fileName)))
				{
					string message = string.Format(Res.stgCntrlOverwriteFileQuestion, fileName);
					string caption = Res.stgCntrlSaveRecord;
					DialogResult result = MsgBox.Show(message, caption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
					if (result == DialogResult.No)
						return true;
					if (result == DialogResult.Cancel)
						return false;
				}
				byte[] data;
				if (!((IStorage)_storage).SelectData(key, out data))
				{
					throw new ObvezaApplicationException(string.Format(Res.stgCntrlEmptyRecordError, key, fileName));
				}
				using (FileStream stream = new FileStream(Path.Combine(path, fileName), FileMode.Create, FileAccess.Write))
				{
					stream.Write(data, 0, data.Length);
				}
				return true;
			}
			catch (Exception ex)
			{
				ErrorBox.Show(ex, Res.stgCntrlSaveRecordsCaption, true);
				return false;
			}
		}

		private void lvStorage_DoubleClick(object sender, EventArgs e)
		{
			procLookDoc1();
		}

		private void mIRefresh_Click(object sender, EventArgs e)
		{
			procRefresh();
		}

		private void mILook_Click(object sender, EventArgs e)
		{
			procLookDoc1();
		}

		private void mICase_Click(object sender, EventArgs e)
		{
			procWinCaseColumns();
		}

		private void mISave_Click(object sender, EventArgs e)
		{
			ProcSave();
		}

		private void mIDel_Click(object sender, EventArgs e)
		{
			procDelete();
		}

		/// <summary>
		/// Each column cycles through three states: the first click sorts ascending, the second
		/// descending and the third turns sorting off (Column -1). The icon column 0 and filtered
		/// columns (icon 21) don't sort.
		/// </summary>
		private void lvStorage_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			if (lvStorage.Columns[e.Column].ImageIndex == 21)
				return;
			if (e.Column == 0)
				return;
			ListViewItemSorting sorting = (ListViewItemSorting)lvStorage.ListViewItemSorter;
			if (sorting.Column != e.Column)
			{
				sorting.Column = e.Column;
				sorting.Ascending = true;
				sorting.ColumnName = lvStorage.Columns[e.Column].Name;
			}
			else if (sorting.Ascending)
			{
				sorting.Ascending = false;
			}
			else
			{
				sorting.Column = -1;
			}
			lvStorage.Sort();
			SetSortImage(sorting, e.Column);
		}

		/// <summary>
		/// Filter icons are left alone. The sorted column gets sortAsc.gif (23) or sortDesc.gif
		/// (22), and other headers lose their icon; when nothing is sorted, every header without a
		/// filter icon is cleared.
		/// </summary>
		private void SetSortImage(ListViewItemSorting sort, int columnIndex)
		{
			foreach (ColumnHeader header in lvStorage.Columns)
			{
				if (header.ImageIndex == 21)
					continue;
				if (header.Index != columnIndex || sort.Column == -1)
				{
					header.ImageIndex = -1;
				}
				else
				{
					header.ImageIndex = sort.Ascending ? 23 : 22;
				}
			}
		}

		private void lvStorage_DrawItem(object sender, DrawListViewItemEventArgs e)
		{
			e.DrawDefault = lvStorage.DefaultItemDraw;
		}

		/// <summary>
		/// Column 0 is painted by hand: the state image sits at the left edge and the document icon
		/// one icon-width further right, both centred vertically. Other columns use default
		/// drawing.
		/// </summary>
		private void lvStorage_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
		{
			e.DrawDefault = e.ColumnIndex != 0;
			if (e.DrawDefault)
				return;
			Rectangle bounds = e.Bounds;
			if (e.Item.StateImageIndex != -1)
			{
				Image stateImage = imageListState.Images[e.Item.StateImageIndex];
				e.Graphics.DrawImage(stateImage, bounds.Left, bounds.Top + bounds.Height / 2 - stateImage.Height / 2);
			}
			if (e.Item.ImageIndex != -1)
			{
				Image image = imageListED.Images[e.Item.ImageIndex];
				e.Graphics.DrawImage(image, bounds.Left + image.Width, bounds.Top + bounds.Height / 2 - image.Height / 2);
			}
		}

		/// <summary>
		/// A header image, either the filter icon or a sort arrow from imageListED, is drawn first
		/// and the text area shifts right by its width. The text stays on one line and ends in an
		/// ellipsis when it is too long.
		/// </summary>
		private void lvStorage_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
		{
			Rectangle bounds = e.Bounds;
			e.DrawBackground();
			if (e.Header.ImageIndex >= 0 && e.Header.ImageIndex < imageListED.Images.Count)
			{
				Image image = imageListED.Images[e.Header.ImageIndex];
				e.Graphics.DrawImage(image, bounds.Left, bounds.Top + bounds.Height / 2 - image.Height / 2);
				bounds.Offset(image.Width, 0);
				bounds.Width -= image.Width;
			}
			using (StringFormat format = new StringFormat())
			{
				format.LineAlignment = StringAlignment.Center;
				format.Alignment = StringAlignment.Near;
				format.FormatFlags = StringFormatFlags.NoWrap;
				format.Trimming = StringTrimming.EllipsisCharacter;
				e.Graphics.DrawString(e.Header.Text, e.Font, new SolidBrush(e.ForeColor), bounds, format);
			}
		}

		/// <summary>
		/// True when the text plus a 5 px margin fits; for example, 95 px of text fits a 100 px
		/// column, while 96 px doesn't.
		/// </summary>
		private bool TestWidth(string text, int widthColumn)
		{
			return TextRenderer.MeasureText(text, lvStorage.Font).Width + 5 <= widthColumn;
		}

		private void lvStorage_SelectedIndexChanged(object sender, EventArgs e)
		{
			_selectionChangeFinalizer.Start();
		}

		private void mIToolBar_Click(object sender, EventArgs e)
		{
			ToolBarVisible = !ToolBarVisible;
		}

		private void mIFilter_Click(object sender, EventArgs e)
		{
			procWinFilter();
		}

		private void mITT_Click(object sender, EventArgs e)
		{
			procShowToolTip();
		}

		private void mIPrint_Click(object sender, EventArgs e)
		{
			procPrintDoc();
		}

		/// <summary>
		/// On show, this reapplies the toolbar panel state, creates the selection finalizer once
		/// and starts the update timer at once; on hide, it stops the timer. Without a storage, the
		/// timer isn't touched.
		/// </summary>
		private void StgControl_VisibleChanged(object sender, EventArgs e)
		{
			if (Visible)
			{
				panel.Visible = bVisibleDopBtn;
				if (_selectionChangeFinalizer == null)
				{
					_selectionChangeFinalizer = new SelectionChangeFinalizer(this, SelectionChangedFinalAction);
				}
			}
			if (_storage == null)
				return;
			if (Visible)
			{
				if (!_updateTimerEnabled)
				{
					if (_updateTimer == null)
					{
						_updateTimer = new System.Threading.Timer(ProcessStorageKeys);
					}
					_updateTimer.Change(0, _timerPeriod);
					_updateTimerEnabled = true;
				}
			}
			else if (_updateTimerEnabled)
			{
				_updateTimerEnabled = false;
				_updateTimer?.Change(-1, -1);
			}
		}

		/// <summary>
		/// Moves the focus to the first selected row, raises SelectedRecordsChanged and updates the
		/// selected count.
		/// </summary>
		private void SelectionChangedFinalAction()
		{
			if (lvStorage.SelectedItems != null && lvStorage.SelectedItems.Count > 0)
			{
				lvStorage.SelectedItems[0].Focused = true;
				lvStorage.FocusedItem = lvStorage.SelectedItems[0];
			}
			fireChanged();
			labelSel.Text = lvStorage.SelectedItems.Count.ToString();
		}

		private void btnBreak_Click(object sender, EventArgs e)
		{
			bTerminateRefresh = true;
		}

		/// <summary>
		/// Besides its own keys, this clicks any context menu item whose ShortcutKeys equals the
		/// key code. It is subscribed on the control, the list and the toolbar.
		/// </summary>
		private void StgControl_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				bTerminateRefresh = true;
			}
			else if (e.KeyCode == Keys.Return)
			{
				procLookDoc1();
			}
			else if (e.KeyCode == Keys.A && e.Control)
			{
				SelectAll(true);
			}
			else if (e.KeyCode == Keys.D && e.Control)
			{
				SelectAll(false);
			}
			ContextMenuStrip.Items.OfType<ToolStripMenuItem>().FirstOrDefault(item => item.ShortcutKeys == e.KeyCode)?.PerformClick();
		}

		/// <summary>
		/// The selection handler is detached during the loop so that the finalizer isn't started
		/// once per row, then it is run once by hand.
		/// </summary>
		private void SelectAll(bool bAll)
		{
			lvStorage.SelectedIndexChanged -= lvStorage_SelectedIndexChanged;
			for (int i = 0; i < lvStorage.Items.Count; i++)
			{
				lvStorage.Items[i].Selected = bAll;
			}
			lvStorage.SelectedIndexChanged += lvStorage_SelectedIndexChanged;
			lvStorage_SelectedIndexChanged(null, null);
		}

		/// <summary>
		/// The progress bar takes the toolbar width left over after the fixed items.
		/// </summary>
		private void toolBar_Resize(object sender, EventArgs e)
		{
			progressBar.Width = toolBar.Width - _width;
		}

		/// <summary>
		/// Selecting a row focuses it, while deselecting unfocuses it and starts the finalizer.
		/// </summary>
		private void lvStorage_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
			if (e.IsSelected)
			{
				e.Item.Focused = true;
				return;
			}
			e.Item.Focused = false;
			_selectionChangeFinalizer.Start();
		}

		private void lvStorage_MouseClick(object sender, MouseEventArgs e)
		{
			lvStorage.Focus();
		}

		/// <summary>
		/// Copies the worker's count to the bar; the count never exceeds Maximum, which is the
		/// number of keys.
		/// </summary>
		private void progressBarTimer_Tick(object sender, EventArgs e)
		{
			progressBar.Value = _progressBarValue;
		}

		/// <summary>
		/// Keeps every column at least 10 px wide; for example, dragging a column down to 4 px
		/// snaps it back to 10.
		/// </summary>
		private void lvStorage_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
		{
			if (lvStorage.Columns[e.ColumnIndex].Width < 10)
			{
				lvStorage.Columns[e.ColumnIndex].Width = 10;
			}
		}

		/// <summary>
		/// Also disposes the update timer, which isn't part of components.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				components?.Dispose();
				_updateTimer?.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the child controls. The order of toolBar.Items fixes the positions that
		/// toolBar_ButtonClick switches on, and ctxMenu becomes ContextMenuStrip, which
		/// StgControl_KeyDown scans for shortcuts. lvStorage is owner-drawn, so its draw handlers
		/// paint the headers and the icon column.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(StgControl));
			progressBarTimer = new System.Windows.Forms.Timer(components);
			imageList = new ImageList(components);
			imageListED = new ImageList(components);
			panel = new Panel();
			progressBar = new ProgressBar();
			toolBar = new ToolStrip();
			toolBarBtnRefresh = new ToolStripButton();
			toolBarBtnCase = new ToolStripButton();
			toolBarBtnTT = new ToolStripButton();
			toolBarBtnFilter = new ToolStripButton();
			toolBarBtnSep1 = new ToolStripSeparator();
			toolBarBtnLook = new ToolStripButton();
			toolBarBtnPrint = new ToolStripButton();
			toolBarBtnSep5 = new ToolStripSeparator();
			toolBarBtnSave = new ToolStripButton();
			tbDiv = new ToolStripSeparator();
			toolBarBtnDel = new ToolStripButton();
			labelText = new ToolStripLabel();
			labelCount = new ToolStripLabel();
			labelSel = new ToolStripLabel();
			btnBreak = new ToolStripButton();
			lvStorage = new DoubleBufferedListView();
			imageListState = new ImageList(components);
			ctxMenu = new ContextMenuStrip(components);
			mIRefresh = new ToolStripMenuItem();
			menuItem1 = new ToolStripSeparator();
			mILook = new ToolStripMenuItem();
			mIPrint = new ToolStripMenuItem();
			menuItem2 = new ToolStripSeparator();
			mICase = new ToolStripMenuItem();
			mITT = new ToolStripMenuItem();
			mIFilter = new ToolStripMenuItem();
			mIToolBar = new ToolStripMenuItem();
			menuItem3 = new ToolStripSeparator();
			mISave = new ToolStripMenuItem();
			menuItem5 = new ToolStripSeparator();
			mIDel = new ToolStripMenuItem();
			toolTip1 = new ToolTip(components);
			panel.SuspendLayout();
			toolBar.SuspendLayout();
			ctxMenu.SuspendLayout();
			SuspendLayout();
			// 
			// progressBarTimer
			// 
			progressBarTimer.Interval = 250;
			progressBarTimer.Tick += progressBarTimer_Tick;
			// 
			// imageList
			// 
			imageList.ImageStream = (ImageListStreamer)resources.GetObject("imageList.ImageStream");
			imageList.TransparentColor = Color.Transparent;
			imageList.Images.SetKeyName(0, "");
			imageList.Images.SetKeyName(1, "");
			imageList.Images.SetKeyName(2, "");
			imageList.Images.SetKeyName(3, "");
			imageList.Images.SetKeyName(4, "");
			imageList.Images.SetKeyName(5, "");
			imageList.Images.SetKeyName(6, "");
			imageList.Images.SetKeyName(7, "");
			imageList.Images.SetKeyName(8, "");
			imageList.Images.SetKeyName(9, "");
			imageList.Images.SetKeyName(10, "sum.ico");
			imageList.Images.SetKeyName(11, "doc.ico");
			imageList.Images.SetKeyName(12, "doc_bad.ico");
			imageList.Images.SetKeyName(13, "doc_sel.ico");
			// 
			// imageListED
			// 
			imageListED.ImageStream = (ImageListStreamer)resources.GetObject("imageListED.ImageStream");
			imageListED.TransparentColor = Color.Transparent;
			imageListED.Images.SetKeyName(0, "");
			imageListED.Images.SetKeyName(1, "");
			imageListED.Images.SetKeyName(2, "");
			imageListED.Images.SetKeyName(3, "");
			imageListED.Images.SetKeyName(4, "");
			imageListED.Images.SetKeyName(5, "");
			imageListED.Images.SetKeyName(6, "");
			imageListED.Images.SetKeyName(7, "");
			imageListED.Images.SetKeyName(8, "");
			imageListED.Images.SetKeyName(9, "");
			imageListED.Images.SetKeyName(10, "");
			imageListED.Images.SetKeyName(11, "");
			imageListED.Images.SetKeyName(12, "");
			imageListED.Images.SetKeyName(13, "");
			imageListED.Images.SetKeyName(14, "");
			imageListED.Images.SetKeyName(15, "");
			imageListED.Images.SetKeyName(16, "");
			imageListED.Images.SetKeyName(17, "esid_part_lilac.ico");
			imageListED.Images.SetKeyName(18, "esid_nsi_2.ico");
			imageListED.Images.SetKeyName(19, "esidpack_nsi_2.ico");
			imageListED.Images.SetKeyName(20, "info.ico");
			imageListED.Images.SetKeyName(21, "filter.ico");
			imageListED.Images.SetKeyName(22, "sortDesc.gif");
			imageListED.Images.SetKeyName(23, "sortAsc.gif");
			// 
			// panel
			// 
			panel.Controls.Add(progressBar);
			panel.Controls.Add(toolBar);
			resources.ApplyResources(panel, "panel");
			panel.Name = "panel";
			// 
			// progressBar
			// 
			resources.ApplyResources(progressBar, "progressBar");
			progressBar.Name = "progressBar";
			progressBar.Step = 1;
			// 
			// toolBar
			// 
			resources.ApplyResources(toolBar, "toolBar");
			toolBar.GripStyle = ToolStripGripStyle.Hidden;
			toolBar.ImageList = imageList;
			toolBar.ImageScalingSize = new Size(20, 20);
			toolBar.Items.AddRange(new ToolStripItem[]
			{
				toolBarBtnRefresh,
				toolBarBtnCase,
				toolBarBtnTT,
				toolBarBtnFilter,
				toolBarBtnSep1,
				toolBarBtnLook,
				toolBarBtnPrint,
				toolBarBtnSep5,
				toolBarBtnSave,
				tbDiv,
				toolBarBtnDel,
				labelText,
				labelCount,
				labelSel,
				btnBreak
			});
			toolBar.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
			toolBar.Name = "toolBar";
			toolBar.Stretch = true;
			toolBar.ItemClicked += toolBar_ButtonClick;
			toolBar.KeyDown += StgControl_KeyDown;
			toolBar.Resize += toolBar_Resize;
			// 
			// toolBarBtnRefresh
			// 
			resources.ApplyResources(toolBarBtnRefresh, "toolBarBtnRefresh");
			toolBarBtnRefresh.Name = "toolBarBtnRefresh";
			// 
			// toolBarBtnCase
			// 
			resources.ApplyResources(toolBarBtnCase, "toolBarBtnCase");
			toolBarBtnCase.Name = "toolBarBtnCase";
			// 
			// toolBarBtnTT
			// 
			resources.ApplyResources(toolBarBtnTT, "toolBarBtnTT");
			toolBarBtnTT.Name = "toolBarBtnTT";
			// 
			// toolBarBtnFilter
			// 
			resources.ApplyResources(toolBarBtnFilter, "toolBarBtnFilter");
			toolBarBtnFilter.Name = "toolBarBtnFilter";
			// 
			// toolBarBtnSep1
			// 
			toolBarBtnSep1.Name = "toolBarBtnSep1";
			resources.ApplyResources(toolBarBtnSep1, "toolBarBtnSep1");
			// 
			// toolBarBtnLook
			// 
			resources.ApplyResources(toolBarBtnLook, "toolBarBtnLook");
			toolBarBtnLook.Name = "toolBarBtnLook";
			// 
			// toolBarBtnPrint
			// 
			resources.ApplyResources(toolBarBtnPrint, "toolBarBtnPrint");
			toolBarBtnPrint.Name = "toolBarBtnPrint";
			// 
			// toolBarBtnSep5
			// 
			toolBarBtnSep5.Name = "toolBarBtnSep5";
			resources.ApplyResources(toolBarBtnSep5, "toolBarBtnSep5");
			// 
			// toolBarBtnSave
			// 
			resources.ApplyResources(toolBarBtnSave, "toolBarBtnSave");
			toolBarBtnSave.Name = "toolBarBtnSave";
			// 
			// tbDiv
			// 
			tbDiv.Name = "tbDiv";
			resources.ApplyResources(tbDiv, "tbDiv");
			// 
			// toolBarBtnDel
			// 
			resources.ApplyResources(toolBarBtnDel, "toolBarBtnDel");
			toolBarBtnDel.Name = "toolBarBtnDel";
			// 
			// labelText
			// 
			labelText.Name = "labelText";
			resources.ApplyResources(labelText, "labelText");
			// 
			// labelCount
			// 
			labelCount.Alignment = ToolStripItemAlignment.Right;
			resources.ApplyResources(labelCount, "labelCount");
			labelCount.Name = "labelCount";
			// 
			// labelSel
			// 
			labelSel.Alignment = ToolStripItemAlignment.Right;
			resources.ApplyResources(labelSel, "labelSel");
			labelSel.Name = "labelSel";
			// 
			// btnBreak
			// 
			btnBreak.Alignment = ToolStripItemAlignment.Right;
			btnBreak.DisplayStyle = ToolStripItemDisplayStyle.Image;
			resources.ApplyResources(btnBreak, "btnBreak");
			btnBreak.Name = "btnBreak";
			btnBreak.Click += btnBreak_Click;
			// 
			// lvStorage
			// 
			lvStorage.BackColor = SystemColors.Window;
			lvStorage.BorderStyle = BorderStyle.FixedSingle;
			resources.ApplyResources(lvStorage, "lvStorage");
			lvStorage.FullRowSelect = true;
			lvStorage.GridLines = true;
			lvStorage.HideSelection = false;
			lvStorage.Name = "lvStorage";
			lvStorage.OwnerDraw = true;
			lvStorage.SmallImageList = imageListED;
			lvStorage.Sorting = SortOrder.Ascending;
			lvStorage.StateImageList = imageListState;
			lvStorage.UseCompatibleStateImageBehavior = false;
			lvStorage.View = View.Details;
			lvStorage.ColumnClick += lvStorage_ColumnClick;
			lvStorage.ColumnWidthChanged += lvStorage_ColumnWidthChanged;
			lvStorage.DrawColumnHeader += lvStorage_DrawColumnHeader;
			lvStorage.DrawItem += lvStorage_DrawItem;
			lvStorage.DrawSubItem += lvStorage_DrawSubItem;
			lvStorage.ItemSelectionChanged += lvStorage_ItemSelectionChanged;
			lvStorage.SelectedIndexChanged += lvStorage_SelectedIndexChanged;
			lvStorage.DoubleClick += lvStorage_DoubleClick;
			lvStorage.KeyDown += StgControl_KeyDown;
			lvStorage.MouseClick += lvStorage_MouseClick;
			// 
			// imageListState
			// 
			imageListState.ImageStream = (ImageListStreamer)resources.GetObject("imageListState.ImageStream");
			imageListState.TransparentColor = Color.Transparent;
			imageListState.Images.SetKeyName(0, "");
			imageListState.Images.SetKeyName(1, "");
			imageListState.Images.SetKeyName(2, "");
			imageListState.Images.SetKeyName(3, "");
			imageListState.Images.SetKeyName(4, "");
			imageListState.Images.SetKeyName(5, "");
			imageListState.Images.SetKeyName(6, "");
			imageListState.Images.SetKeyName(7, "");
			imageListState.Images.SetKeyName(8, "");
			imageListState.Images.SetKeyName(9, "state_indeterminate.ico");
			imageListState.Images.SetKeyName(10, "");
			// 
			// ctxMenu
			// 
			ctxMenu.ImageScalingSize = new Size(20, 20);
			ctxMenu.Items.AddRange(new ToolStripItem[]
			{
				mIRefresh,
				menuItem1,
				mILook,
				mIPrint,
				menuItem2,
				mICase,
				mITT,
				mIFilter,
				mIToolBar,
				menuItem3,
				mISave,
				menuItem5,
				mIDel
			});
			ctxMenu.Name = "contextMenu";
			resources.ApplyResources(ctxMenu, "ctxMenu");
			// 
			// mIRefresh
			// 
			resources.ApplyResources(mIRefresh, "mIRefresh");
			mIRefresh.Name = "mIRefresh";
			mIRefresh.Click += mIRefresh_Click;
			// 
			// menuItem1
			// 
			menuItem1.Name = "menuItem1";
			resources.ApplyResources(menuItem1, "menuItem1");
			// 
			// mILook
			// 
			resources.ApplyResources(mILook, "mILook");
			mILook.Name = "mILook";
			mILook.Click += mILook_Click;
			// 
			// mIPrint
			// 
			resources.ApplyResources(mIPrint, "mIPrint");
			mIPrint.Name = "mIPrint";
			mIPrint.Click += mIPrint_Click;
			// 
			// menuItem2
			// 
			menuItem2.Name = "menuItem2";
			resources.ApplyResources(menuItem2, "menuItem2");
			// 
			// mICase
			// 
			resources.ApplyResources(mICase, "mICase");
			mICase.Name = "mICase";
			mICase.Click += mICase_Click;
			// 
			// mITT
			// 
			resources.ApplyResources(mITT, "mITT");
			mITT.Name = "mITT";
			mITT.Click += mITT_Click;
			// 
			// mIFilter
			// 
			resources.ApplyResources(mIFilter, "mIFilter");
			mIFilter.Name = "mIFilter";
			mIFilter.Click += mIFilter_Click;
			// 
			// mIToolBar
			// 
			mIToolBar.Name = "mIToolBar";
			resources.ApplyResources(mIToolBar, "mIToolBar");
			mIToolBar.Click += mIToolBar_Click;
			// 
			// menuItem3
			// 
			menuItem3.Name = "menuItem3";
			resources.ApplyResources(menuItem3, "menuItem3");
			// 
			// mISave
			// 
			resources.ApplyResources(mISave, "mISave");
			mISave.Name = "mISave";
			mISave.Click += mISave_Click;
			// 
			// menuItem5
			// 
			menuItem5.Name = "menuItem5";
			resources.ApplyResources(menuItem5, "menuItem5");
			// 
			// mIDel
			// 
			resources.ApplyResources(mIDel, "mIDel");
			mIDel.Name = "mIDel";
			mIDel.Click += mIDel_Click;
			// 
			// StgControl
			// 
			AutoScaleMode = AutoScaleMode.Inherit;
			ContextMenuStrip = ctxMenu;
			Controls.Add(lvStorage);
			Controls.Add(panel);
			Name = "StgControl";
			resources.ApplyResources(this, "$this");
			VisibleChanged += StgControl_VisibleChanged;
			KeyDown += StgControl_KeyDown;
			panel.ResumeLayout(false);
			toolBar.ResumeLayout(false);
			toolBar.PerformLayout();
			ctxMenu.ResumeLayout(false);
			ResumeLayout(false);
		}

		/// <summary>
		/// Runs an action on the owner's UI thread from a thread-pool timer, and turns calls to
		/// Start made while a run is pending or in progress into repeat runs.
		/// </summary>
		private sealed class SelectionChangeFinalizer
		{
			private const int SELECTION_CHANGE_DELAY = 200;
			private readonly System.Threading.Timer _timer;
			private readonly Action _tickAction;
			private readonly Control _owner;
			private bool _needRepeat;

			public bool IsEnabled { get; private set; }

			public SelectionChangeFinalizer(Control owner, Action action)
			{
				_tickAction = action;
				_owner = owner;
				_timer = new System.Threading.Timer(Tick);
			}

			/// <summary>
			/// When idle, it marks itself enabled and fires the timer immediately; when already
			/// enabled, it only asks the running tick for one more pass.
			/// </summary>
			public void Start()
			{
				if (!IsEnabled)
				{
					IsEnabled = true;
					_timer.Change(0, SELECTION_CHANGE_DELAY);
					return;
				}
				_needRepeat = true;
			}

			/// <summary>
			/// Stops the timer and then invokes the action on the UI thread, looping while Start
			/// asked for a repeat during the run. A request that slips in after the loop but before
			/// IsEnabled clears is caught by the final check.
			/// </summary>
			private void Tick(object state)
			{
				_timer.Change(-1, -1);
				try
				{
					do
					{
						_needRepeat = false;
						_owner?.Invoke(_tickAction);
					} while (_needRepeat);
				}
				finally
				{
					IsEnabled = false;
				}
				if (_needRepeat)
				{
					Start();
				}
			}
		}
	//@formatter:on
	}
}
