/*
 * Shows the program's log in a single, non-modal grid window that is fed both from a full read of
 * the log file and from live print events. On load, saved user options are applied and the whole
 * log is read: records come from the file on the UI thread, a BackgroundWorker appends them as
 * rows, and its completion sizes the virtual grid and only then attaches the live ObvezaLog
 * handlers. Live records are appended under _recordQueueLock from the printing thread, and a 200
 * ms timer picks them up on the UI thread by comparing RecordsCacheSize with the row count. Cells
 * are filled on demand from _dataGridViewRows, because the grid runs in virtual mode. Closing
 * detaches the handlers, saves the options and forwards the close to static subscribers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using obveza.Common.Ui.Forms;
using obveza.Logs;
using beltatra.Cfg.ConfigMappers;
using beltatra.Common.UI;
using beltatra.Usr;
using obveza.Tools;
using beltatra.Log.UI.Properties;
using obveza.Tools.Extensions;

namespace beltatra.Log.UI
{
    public partial class LogFormRev3 : BaseForm
    {
        /// <summary>
        /// Backing store for the virtual grid. It is filled by AddRecords and read by
        /// CellValueNeeded, CellFormatting and the detail panel. Its UserCapacity caps how many
        /// rows the grid shows.
        /// </summary>
        private readonly LogViewRows _dataGridViewRows = new LogViewRows();
        
        /// <summary>
        /// Guards appends from the live print handler against the row-count rebuild in
        /// ChangeListBoxRowCountSize.
        /// </summary>
        private readonly object _recordQueueLock = new object();

        /// <summary>
        /// Set while the rows are cleared and reloaded, and reset in
        /// backgroundWorker1_RunWorkerCompleted, so that cell callbacks skip rows that do not exist
        /// yet.
        /// </summary>
        private bool _isDisableEvents;

        /// <summary>
        /// Display option per message type, including Enabled, Font and Color. AddRecords skips
        /// disabled types, and the formatting code reads the font and color from here.
        /// </summary>
        private readonly Dictionary<LogMsgTypes, LogMsgOption> _lmoOptions = new Dictionary<LogMsgTypes, LogMsgOption>();
        private readonly Image _errorImage;
        private readonly Image _infoImage;
        private readonly Image _warningImage;
        private readonly Image _traceImage;
        private readonly Image _okImage;
        /// <summary>
        /// Per-type counters indexed by the LogMsgTypes value cast to int. Index 4 is the running
        /// total of records accepted by AddRecords.
        /// </summary>
        private readonly int[] _counters = new int[5];

        /// <summary>
        /// Character length of the longest text measured so far. CalcTextColumnWidth measures a new
        /// string in pixels only when it is longer than this.
        /// </summary>
        private int _longestStringLength;
        private int _textColumnMinimalWidth;

        /// <summary>
        /// Lower bound for the minimum width of grid column 3, used when _textColumnMinimalWidth is
        /// smaller or negative.
        /// </summary>
        private const int MIN_LISTBOX_COLUMN_WIDTH = 2;
        /// <summary>
        /// Owner passed to Start. It is static, so it is shared by whichever instance is current
        /// and is used at close to marshal the StateFormClosing event.
        /// </summary>
        private static Form parentForm;

        /// <summary>
        /// True while the selection should follow new rows. ChangeListBoxRowCountSize then moves
        /// the current cell to the last row after each resize.
        /// </summary>
        private bool ScrollToEnd { get; set; }
        /// <summary>
        /// Row count that the grid was last sized to. TableRefreshTimer_Tick compares it with the
        /// store count to tell whether rows arrived since the last tick.
        /// </summary>
        private int RecordsCacheSize { get; set; }

        /// <summary>
        /// True only when the bottom panel is shown and a cell is selected. The detail panel and
        /// the Escape key both depend on it.
        /// </summary>
        private bool IsDetailedPanelExpanded
        {
            get
            {
                return splitContainer1.Panel2Collapsed == false
                       && listBox.CurrentCell != null;
            }
        }

        /// <summary>
        /// Formats one counter with no decimals or separators, e.g. 1234 becomes "1234".
        /// </summary>
        private string GetCounter(LogMsgTypes type)
        {
            return _counters[(int)type].ToString("0");
        }

        /// <summary>
        /// Created in the Load handler and used by cutTextForColumn to measure cell text.
        /// </summary>
        private Graphics _listBoxGraphics;

        /// <summary>
        /// Builds the controls, sets the title and icon, gives each status label its image with a
        /// starting count of "0", and caches the row images. The indices follow the designer image
        /// keys: 0 error, 1 warning, 2 info, 3 trustedhidden, 4 ok.
        /// </summary>
        public LogFormRev3()
        {
            InitializeComponent();
            Icon = beltatraRes.TitleIcon;
            Text = Resources.beltatraLogOperProt;

            SetupToolStripStatusLabel(tssError , 0);
            SetupToolStripStatusLabel(tssWarn, 1);
            SetupToolStripStatusLabel(tssInfo, 2);
            SetupToolStripStatusLabel(tssTrace, 3);

            listBox.SetupListBox();

            _errorImage = imageList1.Images[0];
            _infoImage = imageList1.Images[2];
            _traceImage = imageList1.Images[3];
            _warningImage = imageList1.Images[1];
            _okImage = imageList1.Images[4];

            splitContainer1.Panel2.Controls.Add(textBoxDetailText);
        }

        private void SetupToolStripStatusLabel(ToolStripStatusLabel label, int imageIndex)
        {
            label.Image = imageList1.Images[imageIndex];
            label.Text = "0";
        }

        #region Public Methods

        /// <summary>
        /// Opens the log window with no owner.
        /// </summary>
        public static void Start()
        {
            Start(null);
        }

        /// <summary>
        /// Keeps at most one visible window: any open one is closed through Stop before a new one
        /// is created and shown modeless over the owner. The owner is kept for forwarding the close
        /// event later.
        /// </summary>
        public static void Start(Form owner)
        {
            parentForm = owner;
            Stop();
            ObvezaLog.Print(LogMsgTypes.Info, Resources.beltatraLogWindow, Resources.beltatraLogWindowOpen);
            formState = new LogFormRev3();
            formState.Show(owner);
            IsInited = true;
        }

        /// <summary>
        /// Closes and forgets the current window only if its handle exists. A form that was never
        /// shown is left as it is.
        /// </summary>
        public static void Stop()
        {
            if (formState != null
                && formState.IsHandleCreated)
            {
                formState.Close();
                formState = null;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Options must be applied before ProcessLog, because AddRecords filters by _lmoOptions and
        /// fails on a type that has no entry.
        /// </summary>
        private void LogFormRev3_Load(object sender, EventArgs e)
        {
            ApplyOptions();
            ProcessLog();
            IsInited = true;

            _listBoxGraphics = listBox.CreateGraphics();
        }

        /// <summary>
        /// The single current window, replaced by Start and cleared by Stop.
        /// </summary>
        private static LogFormRev3 formState;
        public static bool IsInited { get; private set; }

        #region Log Obveza events

        /// <summary>
        /// Delegates are kept in fields so the same instances are added in RunWorkerCompleted and
        /// removed later. Removing a fresh delegate made from the method would work too, but these
        /// fields also mark whether anything was ever attached.
        /// </summary>
        private ObvezaLog.PrintRecordHandler onLogPrintHandler;
        private EventHandler onLogNameChanged;

        private static event FormClosingEventHandler onFormClosing;

        /// <summary>
        /// Static, so subscribers receive the close of whichever window is current. Start and Stop
        /// replace the instance but keep the subscriptions.
        /// </summary>
        public static event FormClosingEventHandler StateFormClosing
        {
            add { onFormClosing += value; }
            remove { onFormClosing -= value; }
        }

        #endregion

        /// <summary>
        /// Stops the timer and detaches the live handlers first, so no more records or reloads
        /// arrive while the form is closing. It then cancels a running reload and saves the
        /// options.
        /// </summary>
        private void LogFormRev3_FormClosing(object sender, FormClosingEventArgs e)
        {
            TableRefreshTimer.Stop();
            ObvezaLog.Print(LogMsgTypes.Info, Resources.beltatraLogWindow, Resources.beltatraLogWindowClose);
            if (onLogPrintHandler != null)
            {
                ObvezaLog.OnPrint -= onLogPrintHandler;
            }
            onLogPrintHandler = null;
            
            if (onLogNameChanged != null)
            {
                ObvezaLog.OnLogNameChanged -= onLogNameChanged;
            }
            onLogNameChanged = null;
            
            if (backgroundWorker1.IsBusy)
            {
                backgroundWorker1.CancelAsync();
            }
            
            StoreOptions();
            IsInited = false;

            try
            {
                // With an owner, the event is queued on the owner's UI thread, and only if that
                // form still has a handle. Without an owner, it is raised directly on this thread.
                if (parentForm != null)
                {
                    if (parentForm.IsHandleCreated
                        && onFormClosing != null)
                    {
                        parentForm.BeginInvoke(onFormClosing, sender, e);
                    }
                }
                else
                {
                    if (onFormClosing != null)
                    {
                        onFormClosing(sender, e);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failing subscriber or a BeginInvoke failure is logged as a warning and does
                // not stop the close.
                ObvezaLog.PrintEx(LogMsgTypes.Warning, Resources.beltatraLogClosing + ex.Message);
            }
        }

        /// <summary>
        /// Saves window placement and display options under the form's Name as the section. The
        /// matching ApplyOptions reads the same keys.
        /// </summary>
        private void StoreOptions()
        {
            Cursor = Cursors.WaitCursor;
            // Position is saved only in the normal state, so a minimized or maximized window does
            // not overwrite the last normal bounds.
            if (WindowState != FormWindowState.Minimized
                && WindowState != FormWindowState.Maximized)
            {
                BeltatraUsr.Options.Set(Name, "FormPosition",
                    UserOptions.MergeParamString(Left, Top, Width, Height));
            }

            BeltatraUsr.Options.Set(Name, "TopMost", TopMost ? "1" : "0");
            BeltatraUsr.Options.Set(Name, "Grid", listBox.CellBorderStyle == DataGridViewCellBorderStyle.Single ? "1" : "0");
            BeltatraUsr.Options.Set(Name, "Capacity", _dataGridViewRows.UserCapacity.ToString());

            BeltatraUsr.Options.Set(Name, "ErrorOption", _lmoOptions[LogMsgTypes.Error].ToString());
            BeltatraUsr.Options.Set(Name, "WarningOption", _lmoOptions[LogMsgTypes.Warning].ToString());
            BeltatraUsr.Options.Set(Name, "InfoOption", _lmoOptions[LogMsgTypes.Info].ToString());
            BeltatraUsr.Options.Set(Name, "TraceOption", _lmoOptions[LogMsgTypes.Trace].ToString());
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Reads the saved options back, using defaults when a key is missing. Position defaults to
        /// left 20, top 20, width 800, height 400, the grid lines to off, and the capacity to 1000
        /// rows.
        /// </summary>
        private void ApplyOptions()
        {
            int[] formPositionParams = UserOptions.ParseParamString(BeltatraUsr.Options.Get(Name, "FormPosition", "20, 20, 800, 400"));
            // A stored position that does not parse into exactly four numbers is ignored, and the
            // designer bounds stay in effect.
            if (formPositionParams.Length == 4)
            {
                SuspendLayout();
                Left = formPositionParams[0];
                Top = formPositionParams[1];
                Width = formPositionParams[2];
                Height = formPositionParams[3];
                ResumeLayout();
            }
            string topMostValue = BeltatraUsr.Options.Get(Name, "TopMost", "0");
            TopMost = topMostValue != "0";

            bool isGridVisible = BeltatraUsr.Options.Get(Name, "Grid", "0") != "0";
            listBox.CellBorderStyle = isGridVisible
                                          ? DataGridViewCellBorderStyle.Single
                                          : DataGridViewCellBorderStyle.None;

            string capacity = BeltatraUsr.Options.Get(Name, "Capacity", "1000");
            _dataGridViewRows.UserCapacity = int.Parse(capacity);

            // A missing per-type option is passed as null to LogMsgOption.FromString, which
            // decides the fallback.
            string errorOption = BeltatraUsr.Options.Get(Name, "ErrorOption", null);
            SetOption(LogMsgTypes.Error, LogMsgOption.FromString(errorOption));

            string warningOption = BeltatraUsr.Options.Get(Name, "WarningOption", null);
            SetOption(LogMsgTypes.Warning, LogMsgOption.FromString(warningOption));

            string infoOption = BeltatraUsr.Options.Get(Name, "InfoOption", null);
            SetOption(LogMsgTypes.Info, LogMsgOption.FromString(infoOption));

            string traceOption = BeltatraUsr.Options.Get(Name, "TraceOption", null);
            SetOption(LogMsgTypes.Trace, LogMsgOption.FromString(traceOption));
        }

        #region Refreshing logic

        /// <summary>
        /// Full reload: the live handlers are detached, the counters and rows are cleared, and a
        /// background read is started. The handlers are attached again when that read completes.
        /// </summary>
        private void ProcessLog()
        {
            try
            {
                UnboundEventsFromObvezaLog();
                for (int i = 0; i < _counters.Length; i++)
                {
                    _counters[i] = 0;
                }
                ClearCacheAndRows();

                ReadWholeLog();

                // Selects the last row if any rows already exist at this point. The background
                // read adds its rows later.
                if (_dataGridViewRows.Count > 0)
                {
                    listBox.CurrentCell = listBox.Rows[_dataGridViewRows.Count - 1].Cells[0];
                }
            }
            catch (Exception ex)
            {
                // A reload error is shown in red in the status bar instead of being thrown.
                statusLabel.Text = ex.Message;
                statusLabel.BackColor = Color.Red;
            }
            finally
            {
                UpdateUi();
            }
        }

        /// <summary>
        /// Resizes the virtual grid to match the store, then keeps the selection at the end if
        /// needed and widens the text column's minimum width. It runs on the UI thread from the
        /// timer and from the worker's completion.
        /// </summary>
        private void ChangeListBoxRowCountSize()
        {
            lock (_recordQueueLock)
            {
                // A capacity of 0 means no cap: all stored rows are shown and the existing rows
                // are kept.
                if (_dataGridViewRows.UserCapacity == 0)
                {
                    listBox.RowCount = _dataGridViewRows.Count;
                }
                else
                {
                    listBox.Rows.Clear();
                    // With a cap, the grid shows the smaller of the capacity and the stored count.
                    // With capacity 1000, 300 stored rows give 300 grid rows and 1500 give 1000.
                    listBox.RowCount = (_dataGridViewRows.UserCapacity > _dataGridViewRows.Count)
                                           ? _dataGridViewRows.Count
                                           : _dataGridViewRows.UserCapacity;
                }

                if (ScrollToEnd
                    && listBox.Rows.Count > 0)
                {
                    listBox.CurrentCell = listBox.Rows[listBox.Rows.Count - 1].Cells[0];
                }

                // With a minimal width of 120 the minimum becomes 120. With a negative width, e.g.
                // from a short text, it stays at 2.
                var result = Math.Max(_textColumnMinimalWidth, MIN_LISTBOX_COLUMN_WIDTH);
                if (listBox.Columns[3].MinimumWidth != result)
                {
                    listBox.Columns[3].MinimumWidth = result;
                }
                UpdateUi();
            }
        }

        /// <summary>
        /// Appends records to the store, skipping disabled types. Each accepted record is numbered
        /// with its position in the store, counted per type and in total, and measured for the text
        /// column width.
        /// </summary>
        private void AddRecords(List<LogRecord> recs, BackgroundWorker backgroundWorker = null)
        {
            var recNo = _dataGridViewRows.Count;

            // If the current row holds the record just before the first new number, i.e. the last
            // existing record, new rows should keep scrolling into view.
            if (!ScrollToEnd
                && listBox.CurrentCell != null
                && _dataGridViewRows.GetProperLogRecord(listBox.CurrentCell.RowIndex).Count == recNo - 1)
            {
                ScrollToEnd = true;
            }

            foreach (var rec in recs)
            {
                if (!_lmoOptions[rec.Type].Enabled)
                {
                    continue;
                }
                _counters[(int)rec.Type]++;
                _counters[4]++;

                // Each accepted record gets the next sequence number. With 10 stored rows the next
                // record gets 10, and a filtered record does not use up a number.
                rec.Count = recNo;
                recNo++;
                CalcTextColumnWidth(rec.Text);
                _dataGridViewRows.Add(CreateDataGridRow(rec));
            }

            if (backgroundWorker != null)
            {
                backgroundWorker.CancelAsync();
            }
        }

        /// <summary>
        /// Builds the display row for a record. The Time field must contain a space, because only
        /// the part after the first space is shown.
        /// </summary>
        private LogRow CreateDataGridRow(LogRecord record)
        {
            return new LogRow()
            {
                Image = GetRowLogImage(record.Type),
                Time = record.Time.Split(" ".ToCharArray())[1],
                Action = record.Prog,
                Text = record.Text.HideNewLines(),
                LogRecord = record
            };
        }

        /// <summary>
        /// Any type other than the four listed gets the ok image.
        /// </summary>
        private Image GetRowLogImage(LogMsgTypes type)
        {
            switch (type)
            {
                case LogMsgTypes.Error:
                    return _errorImage;
                case LogMsgTypes.Info:
                    return _infoImage;
                case LogMsgTypes.Trace:
                    return _traceImage;
                case LogMsgTypes.Warning:
                    return _warningImage;
                default:
                    return _okImage;
            }
        }

        /// <summary>
        /// Computes the pixel width of the longest text seen so far, less 55. Shorter or equal
        /// texts return early by character count, so a narrower long string can keep a smaller
        /// width than an earlier wider short one.
        /// </summary>
        private void CalcTextColumnWidth(string text)
        {
            var textLength = text.Length;
            if (_longestStringLength >= textLength)
            {
                return; //no need to recalculate
            }
            _longestStringLength = textLength;
            var bitmap = new Bitmap(1, 1);
            var graphics = Graphics.FromImage(bitmap);
            var size = graphics.MeasureString(text, listBox.Font).ToSize();
            _textColumnMinimalWidth = size.Width - 55;
        }

        #endregion

        /// <summary>
        /// Live print handler, attached only after the initial load completes.
        /// </summary>
        private void uarmLog_OnPrint(object sender, ObvezaLog.PrintRecordEventArgs e)
        {
            // Runs on whatever thread ObvezaLog prints from. The grid picks up new rows later, on
            // TableRefreshTimer_Tick.
            lock (_recordQueueLock)
            {
                AddRecords(e.Records);
            }
        }

        private void uarmLog_OnNameChanged(object sender, EventArgs e)
        {
            // ObvezaLog may raise this event off the UI thread, so the call is marshalled to the UI
            // thread before the grid is rebuilt.
            if (InvokeRequired
                && IsHandleCreated
                && !IsDisposed)
            {
                Invoke(new EventHandler(uarmLog_OnNameChanged), sender, e);
                return;
            }
            // A log name change triggers a full reload from the new file.
            ProcessLog();
        }

        #region UI

        /// <summary>
        /// Refreshes the per-type and total counters, greys out the trace counter when tracing is
        /// off, and updates the detail panel for the current row.
        /// </summary>
        private void UpdateUi()
        {
            tssError.Text = GetCounter(LogMsgTypes.Error);
            tssWarn.Text = GetCounter(LogMsgTypes.Warning);
            tssInfo.Text = GetCounter(LogMsgTypes.Info);
            tssTrace.Enabled = ObvezaLog.UseTrace;
            tssTrace.Text = GetCounter(LogMsgTypes.Trace);
            tssCount.Text = _counters[4].ToString("0");

            UpdateLogRecordDetailPanel(listBox.CurrentRow);
        }

        /// <summary>
        /// Fills the bottom panel with the selected record: its icon, its type color, a header of
        /// type, time, Comp, User and Prog, and then the text with line breaks restored. Nothing
        /// happens while the panel is collapsed or no cell is selected.
        /// </summary>
        private void UpdateLogRecordDetailPanel(DataGridViewRow row)
        {
            if (!IsDetailedPanelExpanded)
            {
                return;
            }
            var rec = _dataGridViewRows.GetProperLogRecord(row.Index);
            pictureBoxIcon.Image = GetRowLogImage(rec.Type);
            textBoxDetailText.ForeColor = _lmoOptions[rec.Type].Color;
            var text = rec.Text;
            text = text.ShowNewLines();
            textBoxDetailText.Text = String.Format("{0} {1} {2} {3} {4}{5}{6}", rec.Type, rec.Time, rec.Comp, rec.User, rec.Prog, Environment.NewLine, text);
            textBoxDetailText.Height = splitContainer1.Panel2.Height;
        }

        /// <summary>
        /// Escape steps back one level: with the detail panel open it collapses the panel,
        /// otherwise it closes the window.
        /// </summary>
        private void LogFormRev3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Escape)
            {
                return;
            }
            if (!IsDetailedPanelExpanded)
            {
                formState.Close();
            }
            else
            {
                splitContainer1.Panel2Collapsed = true;
            }
        }

        #region ListBox events

        /// <summary>
        /// Grid data errors are shown in the status bar instead of as the default dialog.
        /// </summary>
        private void listBox_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            statusLabel.Text = e.Exception.Message;
        }

        /// <summary>
        /// Applies the record type's font and color to each cell and shortens long Action or Text
        /// values to fit. It is skipped during a reload and for rows with no record.
        /// </summary>
        private void listBox_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (_isDisableEvents)
            {
                return;
            }
            var rec = _dataGridViewRows.GetProperLogRecord(e.RowIndex);
            if (rec == null)
            {
                return;
            }
            e.CellStyle.Font = _lmoOptions[rec.Type].Font;
            e.CellStyle.ForeColor = _lmoOptions[rec.Type].Color;
            // The shortened value replaces the cell value only when cutRecordFieldIfTooLong
            // returns one, so short fields and other columns keep their values.
            e.Value = cutRecordFieldIfTooLong(rec, e) ?? e.Value;
        }

        /// <summary>
        /// Chooses the raw field for the column by name. Other columns, and empty fields, return
        /// null to leave the value unchanged.
        /// </summary>
        private string cutRecordFieldIfTooLong(LogRecord rec, DataGridViewCellFormattingEventArgs e)
        {
            var columnName = listBox.Columns[e.ColumnIndex].Name;
            string field = null;
            if(columnName == "clmnAction")
            {
                field = rec.Prog;
            }
            else if(columnName == "clmnText")
            {
                field = rec.Text;
            }
            if(String.IsNullOrEmpty(field))
            {
                return null;
            }
            return cutTextForColumn(listBox.Columns[e.ColumnIndex], e.CellStyle.Font, field);
        }

        /// <summary>
        /// Returns null if the text fits. Otherwise it trims the end of the text until the text
        /// plus the width of "...__" fits the column, and appends "...".
        /// </summary>
        private string cutTextForColumn(DataGridViewColumn column, Font font, string text)
        {
            const string emptyText = "..."; //cell is reserved 3 chars size = "...__" + text
            float emptySize = _listBoxGraphics.MeasureString(emptyText + "__", font).Width;
            float textSize = _listBoxGraphics.MeasureString(text, font).Width + emptySize;
            if(textSize < column.Width)
            {
                return null;
            }
            var cutedText = new StringBuilder(text);
            do
            {
                int charDelCount = 1;
                // The trim is coarse while far too wide: with more than 5 characters and a
                // measured width above twice the column width, half the characters go at once.
                // Otherwise one character goes per measurement. A 40-character text in a 100 px
                // column measuring 300 px loses 20 characters, then single characters.
                if(cutedText.Length > 5
                    && textSize > column.Width + column.Width)
                {
                    charDelCount = cutedText.Length >> 1;
                }
                cutedText.Remove(cutedText.Length - charDelCount, charDelCount);
                textSize = _listBoxGraphics.MeasureString(cutedText.ToString(), font).Width + emptySize;
            }
            while(textSize > column.Width && cutedText.Length > 0);
            return cutedText.ToString() + emptyText;
        }

        #endregion

        /// <summary>
        /// Adds the option for a type or replaces an existing one.
        /// </summary>
        private void SetOption(LogMsgTypes mt, LogMsgOption mo)
        {
            if (!_lmoOptions.ContainsKey(mt))
            {
                _lmoOptions.Add(mt, mo);
            }
            else
            {
                _lmoOptions[mt] = mo;
            }
        }

        /// <summary>
        /// Flips global tracing, saves it under the log parameters section as "1" or "0", and
        /// refreshes the counters so the trace label's enabled state follows.
        /// </summary>
        private void ProcTraceSwitch()
        {
            ObvezaLog.UseTrace = !ObvezaLog.UseTrace;
            BeltatraUsr.Options.Set(beltatraCfg.LogParams.SectionName, "Tracing",
                                ObvezaLog.UseTrace ? "1" : "0");
            UpdateUi();
        }

        /// <summary>
        /// Opens the options dialog. On OK it applies the new options and reloads the whole log,
        /// because the filters and formatting affect rows that are already loaded.
        /// </summary>
        private void toolStripStatusLabel5_Click(object sender, EventArgs e)
        {
            // The timer is restarted at once if the dialog is cancelled. Otherwise it is restarted when
            // the reload completes.
            TableRefreshTimer.Enabled = false;
            LogOptionsDialog ldfrm = GetDisplayOptions();
            if (ldfrm.ShowDialog(this) != DialogResult.OK)
            {
                TableRefreshTimer.Enabled = true;
                return;
            }
            // The handlers are detached before the reload, and RunWorkerCompleted attaches them
            // again after it.
            UnboundEventsFromObvezaLog();
            SetDisplayOptions(ldfrm);
            // Resetting to 0 makes the next timer tick resize the grid even if the row count ends
            // up the same.
            RecordsCacheSize = 0;
            TopMost = ldfrm.LogTopMost;
            _dataGridViewRows.UserCapacity = ldfrm.Capacity;
            listBox.CellBorderStyle = ldfrm.GridVisible
                                          ? DataGridViewCellBorderStyle.Single
                                          : DataGridViewCellBorderStyle.None;
            if (ObvezaLog.UseTrace != ldfrm.Tracing)
            {
                ProcTraceSwitch();
            }
            listBox.Invalidate(true);
            ClearCacheAndRows();
            for (int i = 0; i < _counters.Length; i++)
            {
                _counters[i] = 0;
            }

            ReadWholeLog();
        }

        /// <summary>
        /// Detaches both ObvezaLog handlers and creates the delegates on first use. Because the same
        /// delegate instances are kept, the later += and -= pair up.
        /// </summary>
        private void UnboundEventsFromObvezaLog()
        {
            if (onLogPrintHandler == null)
            {
                onLogPrintHandler = uarmLog_OnPrint;
            }
            ObvezaLog.OnPrint -= onLogPrintHandler;
            if (onLogNameChanged == null)
            {
                onLogNameChanged = uarmLog_OnNameChanged;
            }
            ObvezaLog.OnLogNameChanged -= onLogNameChanged;
        }

        /// <summary>
        /// Prefills the dialog from the current options, capacity, top-most state, grid lines and
        /// tracing flag.
        /// </summary>
        private LogOptionsDialog GetDisplayOptions()
        {
            return new LogOptionsDialog
                       {
                           lmocError = { Option = _lmoOptions[LogMsgTypes.Error] },
                           lmocWarn = { Option = _lmoOptions[LogMsgTypes.Warning] },
                           lmocInfo = { Option = _lmoOptions[LogMsgTypes.Info] },
                           lmocTrace = { Option = _lmoOptions[LogMsgTypes.Trace] },
                           Capacity = _dataGridViewRows.UserCapacity,
                           LogTopMost = TopMost,
                           GridVisible = listBox.CellBorderStyle == DataGridViewCellBorderStyle.Single,
                           Tracing = ObvezaLog.UseTrace
                       };
        }

        /// <summary>
        /// Copies the four per-type options back from the dialog.
        /// </summary>
        private void SetDisplayOptions(LogOptionsDialog lmod)
        {
            SetOption(LogMsgTypes.Error, lmod.lmocError.Option);
            SetOption(LogMsgTypes.Warning, lmod.lmocWarn.Option);
            SetOption(LogMsgTypes.Info, lmod.lmocInfo.Option);
            SetOption(LogMsgTypes.Trace, lmod.lmocTrace.Option);
        }

        /// <summary>
        /// Double-clicking a data row toggles the detail panel. Header clicks (row -1) are ignored.
        /// </summary>
        private void listBox_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (listBox.CurrentCell == null
                || e.RowIndex == -1)
            {
                return;
            }
            splitContainer1.Panel2Collapsed = !splitContainer1.Panel2Collapsed;
            UpdateUi();

            // Sizes the panel to the detail text: one line height per text line plus one. With a
            // height of 400, a line height of 20 and 3 lines, the splitter sits at 400 - 20 * 4 =
            // 320.
            splitContainer1.SplitterDistance = splitContainer1.Height
                                               - textBoxDetailText.PreferredHeight*(textBoxDetailText.Lines.Length + 1);
        }

        private void listBox_CurrentCellChanged(object sender, EventArgs e)
        {
            if (listBox.CurrentCell != null
                && listBox.CurrentRow?.Index == _dataGridViewRows.Count)
            {
                ScrollToEnd = true;
            }
            // Keeps the detail panel in step with the selection.
            UpdateLogRecordDetailPanel(listBox.CurrentRow);
        }

        /// <summary>
        /// Double-clicking the splitter collapses the detail panel.
        /// </summary>
        private void splitContainer1_DoubleClick(object sender, EventArgs e)
        {
            splitContainer1.Panel2Collapsed = true;
        }

        /// <summary>
        /// The timer is disabled while a tick runs and re-enabled at the end, so a slow resize
        /// cannot overlap the next tick. Errors during the resize are ignored, and the next tick
        /// tries again.
        /// </summary>
        private void TableRefreshTimer_Tick(object sender, EventArgs e)
        {
            TableRefreshTimer.Enabled = false;
            try
            {
                // New live rows are noticed only here, by the count differing from the size at the
                // last resize.
                if (RecordsCacheSize != _dataGridViewRows.Count)
                {
                    ChangeListBoxRowCountSize();
                    RecordsCacheSize = _dataGridViewRows.Count;
                }
            }
            catch (Exception)
            {
            }
            // Restores widths 20 and 50 to columns 0 and 2 if column 0 has collapsed below 10
            // pixels.
            if (listBox.Columns[0].Width < 10)
            {
                listBox.Columns[0].Width = 20;
                listBox.Columns[2].Width = 50;
            }
            TableRefreshTimer.Enabled = true;
        }

        /// <summary>
        /// Home stops following new rows and selects the first row.
        /// </summary>
        private void ToFirst()
        {
            ScrollToEnd = false;
            listBox.CurrentCell = listBox.Rows[0].Cells[0];
        }

        /// <summary>
        /// End selects the last grid row and follows new rows again.
        /// </summary>
        private void ToEnd()
        {
            listBox.CurrentCell = listBox.Rows[listBox.RowCount - 1].Cells[0];
            ScrollToEnd = true;
        }

        /// <summary>
        /// Handles Home and End when the grid has rows. Navigation errors are logged as warnings.
        /// </summary>
        private void listBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (listBox.Rows.Count == 0)
            {
                return;
            }

            try
            {
                switch (e.KeyData)
                {
                    case Keys.End:
                        ToEnd();
                        break;
                    case Keys.Home:
                        ToFirst();
                        break;
                }
            }
            catch (Exception ex)
            {
                ObvezaLog.Print(LogMsgTypes.Warning, Resources.beltatraLogWindow, ex.ToString());
            }
        }

        /// <summary>
        /// Clicking any row other than the last stops following. Clicking the last row re-checks
        /// whether it holds the newest record.
        /// </summary>
        private void listBox_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex == listBox.Rows.Count - 1)
            {
                RefreshScrollToEnd();
            }
            else
            {
                ScrollToEnd = false;
            }
        }

        /// <summary>
        /// Following resumes only when the selected row's record number equals the stored count.
        /// </summary>
        private void RefreshScrollToEnd()
        {
            if (listBox.CurrentRow == null)
            {
                return;
            }
            var rec = _dataGridViewRows[listBox.CurrentRow.Index].LogRecord;
            ScrollToEnd = rec.Count == _dataGridViewRows.Count;
        }

        /// <summary>
        /// A mouse-down on the row whose index equals the last sized count re-checks following. Any
        /// other row stops it.
        /// </summary>
        private void listBox_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex == RecordsCacheSize)
            {
                RefreshScrollToEnd();
            }
            else
            {
                ScrollToEnd = false;
            }
        }

        #endregion

        #region BackgroundWorker Read log data

        /// <summary>
        /// Disables cell callbacks before clearing, so the grid does not ask for rows that are
        /// gone. The flag is reset only in RunWorkerCompleted.
        /// </summary>
        private void ClearCacheAndRows()
        {
            _isDisableEvents = true;
            listBox.Rows.Clear();
            _dataGridViewRows.Clear();
        }

        /// <summary>
        /// Shows the file name in the status bar, sets following and a wait cursor, and starts the
        /// worker. The records are read from the file on this thread, as the argument to
        /// RunWorkerAsync, and only the appending runs on the worker.
        /// </summary>
        private void ReadWholeLog()
        {
            var logFileName = ObvezaLog.LogFileName;
            statusLabel.Text = logFileName;
            ScrollToEnd = true;
            listBox.UseWaitCursor = true;
            backgroundWorker1.RunWorkerAsync(LogWriter.ReadLogLastRecs(logFileName, 0));
        }

        /// <summary>
        /// Runs on the worker thread and appends the records read in ReadWholeLog.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            AddRecords(e.Argument as List<LogRecord>, sender as BackgroundWorker);
        }

        /// <summary>
        /// Runs on the UI thread after the worker finishes. It sizes the grid to the loaded rows
        /// and records that size for the timer.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ChangeListBoxRowCountSize();
            listBox.UseWaitCursor = false;
            RecordsCacheSize = _dataGridViewRows.Count;

            // Live handlers are attached only after the whole log is loaded, so records printed
            // during the load are not added twice. UnboundEventsFromObvezaLog must run before every
            // reload, or a handler would be attached a second time.
            ObvezaLog.OnPrint += onLogPrintHandler;
            ObvezaLog.OnLogNameChanged += onLogNameChanged;

            // The timer starts and the cell callbacks are enabled only once the rows exist.
            TableRefreshTimer.Enabled = true;
            _isDisableEvents = false;
        }

        /// <summary>
        /// Virtual-mode cell source: maps the column name to the matching field of the stored row.
        /// Columns with other names get no value.
        /// </summary>
        private void listBox_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            if (_isDisableEvents)
                return;

            var rec = _dataGridViewRows.GetProperLogRow(e.RowIndex);

            switch (listBox.Columns[e.ColumnIndex].Name)
            {
                case "":
                    e.Value = rec.Image;
                    break;
                case "time":
                    e.Value = rec.Time;
                    break;
                case "action":
                    e.Value = rec.Action;
                    break;
                case "text":
                    e.Value = rec.Text;
                    break;
            }
        }

        #endregion

        #endregion

    }
}
