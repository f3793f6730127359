/*
 * Shows log files in a three-level tree (day folder, group taken from the file name, file), lists
 * the records of the chosen file with per-level filters, and checks file integrity. LoadData and
 * RefreshLogTree build the tree from the hashed day counters and any error-hash files, then
 * CheckLog(false) starts bckGrnd. bckGrnd walks the tree, verifies each file and recolours its
 * icons through UpdateTreeNode. Selecting a level-2 node makes it nodeCurrent, and
 * RefreshProtocolList loads that file into listViewProtocols, where Find, F3, the filter menu and
 * Print work. Save archives day folders and error-hash files into zips, can delete them, and then
 * rebuilds the tree.
 */
using System;
using System.Windows.Forms;
using beltatra.MELNEMEX.Properties;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Globalization;

using obveza.Common.Ui.Forms;

using beltatra.Common.Tools;

using beltatra.Usr;
using System.Drawing;
using System.Linq;
using obveza.Tools;
using obveza.Tools.Extensions;
using obveza.Logs;
using beltatra.Common.UI;
using beltatra.Cfg.Helpers;

namespace beltatra.MELNEMEX
{
    public class LogCfgPageMelnemex : UserControl
    {
        #region context menu

        /// <summary>
        /// Button images for Find, Filter, Save and Print; the buttons pick them by index from
        /// their resources.
        /// </summary>
        private System.Windows.Forms.ImageList imageListFilter;

        #endregion

        #region Members

        private Label lLogName;
        private IContainer components;
        private Panel panelLog;

        #endregion

        #region Controls

        private SplitContainer split;
        private TreeView treeViewProtocols;
        private SplitContainer splitContainer1;
        /// <summary>
        /// Six columns in the order blank, time, computer, user, program, message;
        /// RefreshProtocolList fills them, and the print report and details box read them by these
        /// indexes.
        /// </summary>
        public ListView listViewProtocols;
        private ImageList imageListTreeLog;

        public Splitter splitter1;
        private TextBox textBoxProtocolDetail;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel statusLog;
        private ToolStripProgressBar statusLogProgress;
        private ToolStripStatusLabel stopLabel;
        /// <summary>
        /// Reports progress and accepts cancellation; its three handlers are wired in
        /// InitializeComponent and removed again on Disposed.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bckGrnd;
        private Panel panel2;
        private Button bFind;
        private Button bFilter;
        private ContextMenuStrip cmsFilter;
        private TextBox tbTextToFind;
        private ToolStripMenuItem tsmiError;
        private ToolStripMenuItem tsmiWarning;
        private ToolStripMenuItem tsmiInfo;
        private ToolStripMenuItem tsmiTrace;
        private ImageList imageListLog;
        private ToolTip toolTip;
        private Button bSave;
        private Button bPrint;
        #endregion

        #region Variables

        /// <summary>
        /// The level-2 file node whose records are listed; SelectBranch draws it and its two
        /// ancestors bold, and RefreshLogTree resets it to null before the nodes are cleared.
        /// </summary>
        private TreeNode nodeCurrent = null;

        #endregion

        /// <summary>
        /// Font that SelectBranch puts on the current branch; the other branches get the tree's own
        /// font back.
        /// </summary>
        private Font fontBold;
        /// <summary>
        /// Counts checked files during the background pass and is sent as the progress value; it is
        /// reset to 0 each time CheckLog(false) starts the worker.
        /// </summary>
        private int percent = 0;
        /// <summary>
        /// Row of the last match; the next search starts one row after it, and it is set back to
        /// null when a search reaches the end, so the next one starts at row 0.
        /// </summary>
        private ListViewItem itemFind = null;
        /// <summary>
        /// Path of the temporary report that GenerateRepLog writes and PrintLog previews and then
        /// deletes.
        /// </summary>
        private string strLogReportFileName;

        #region Instancing

        public LogCfgPageMelnemex()
        {
            InitializeComponent();
            // Gives the control an empty context menu of its own; the level menu cmsFilter is
            // attached only to bFilter.
            ContextMenuStrip = new ContextMenuStrip();
        }

        #endregion

        /// <summary>
        /// The order of the image list keys set here gives the indexes the code compares against:
        /// tree images 0 folder_dis, 1 progs_dis, 2 doc.ico, 3 folder, 4 progs, 5 doc.gif, 6
        /// folder_err, 7 progs_err, 8 doc_bad. The list rows use imageListLog, indexed by record
        /// type.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ColumnHeader columnHeader10;
            System.Windows.Forms.ColumnHeader columnHeader11;
            System.Windows.Forms.ColumnHeader columnHeader12;
            System.Windows.Forms.ColumnHeader columnHeader13;
            System.Windows.Forms.ColumnHeader columnHeader14;
            System.Windows.Forms.ColumnHeader columnHeader16;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogCfgPageMelnemex));
            this.split = new System.Windows.Forms.SplitContainer();
            this.treeViewProtocols = new System.Windows.Forms.TreeView();
            this.imageListTreeLog = new System.Windows.Forms.ImageList(this.components);
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.listViewProtocols = new System.Windows.Forms.ListView();
            this.imageListLog = new System.Windows.Forms.ImageList(this.components);
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.textBoxProtocolDetail = new System.Windows.Forms.TextBox();
            this.imageListFilter = new System.Windows.Forms.ImageList(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.tbTextToFind = new System.Windows.Forms.TextBox();
            this.lLogName = new System.Windows.Forms.Label();
            this.bFind = new System.Windows.Forms.Button();
            this.bFilter = new System.Windows.Forms.Button();
            this.cmsFilter = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiError = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiWarning = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiTrace = new System.Windows.Forms.ToolStripMenuItem();
            this.bSave = new System.Windows.Forms.Button();
            this.bPrint = new System.Windows.Forms.Button();
            this.panelLog = new System.Windows.Forms.Panel();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.statusLog = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusLogProgress = new System.Windows.Forms.ToolStripProgressBar();
            this.stopLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.bckGrnd = new System.ComponentModel.BackgroundWorker();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            columnHeader10 = new System.Windows.Forms.ColumnHeader();
            columnHeader11 = new System.Windows.Forms.ColumnHeader();
            columnHeader12 = new System.Windows.Forms.ColumnHeader();
            columnHeader13 = new System.Windows.Forms.ColumnHeader();
            columnHeader14 = new System.Windows.Forms.ColumnHeader();
            columnHeader16 = new System.Windows.Forms.ColumnHeader();
            ((System.ComponentModel.ISupportInitialize)(this.split)).BeginInit();
            this.split.Panel1.SuspendLayout();
            this.split.Panel2.SuspendLayout();
            this.split.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.cmsFilter.SuspendLayout();
            this.panelLog.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // columnHeader10
            // 
            resources.ApplyResources(columnHeader10, "columnHeader10");
            // 
            // split
            // 
            this.split.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.split, "split");
            this.split.Name = "split";
            // 
            // split.Panel1
            // 
            this.split.Panel1.Controls.Add(this.treeViewProtocols);
            // 
            // split.Panel2
            // 
            this.split.Panel2.Controls.Add(this.splitContainer1);
            resources.ApplyResources(this.split.Panel2, "split.Panel2");
            // 
            // treeViewProtocols
            // 
            this.treeViewProtocols.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.treeViewProtocols, "treeViewProtocols");
            this.treeViewProtocols.HideSelection = false;
            this.treeViewProtocols.ImageList = this.imageListTreeLog;
            this.treeViewProtocols.Name = "treeViewProtocols";
            this.treeViewProtocols.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewProtocols_AfterSelect);
            // 
            // imageListTreeLog
            // 
            this.imageListTreeLog.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListTreeLog.ImageStream")));
            this.imageListTreeLog.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListTreeLog.Images.SetKeyName(0, "folder_dis.gif");
            this.imageListTreeLog.Images.SetKeyName(1, "progs_dis.png");
            this.imageListTreeLog.Images.SetKeyName(2, "doc.ico");
            this.imageListTreeLog.Images.SetKeyName(3, "folder.ico");
            this.imageListTreeLog.Images.SetKeyName(4, "progs.ico");
            this.imageListTreeLog.Images.SetKeyName(5, "doc.gif");
            this.imageListTreeLog.Images.SetKeyName(6, "folder_err.gif");
            this.imageListTreeLog.Images.SetKeyName(7, "progs_err.gif");
            this.imageListTreeLog.Images.SetKeyName(8, "doc_bad.ico");
            this.imageListTreeLog.Images.SetKeyName(9, "warning.png");
            this.imageListTreeLog.Images.SetKeyName(10, "doc_dis.gif");
            this.imageListTreeLog.Images.SetKeyName(11, "window10e.gif");
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.listViewProtocols);
            this.splitContainer1.Panel1.Controls.Add(this.splitter1);
            this.splitContainer1.Panel1.Controls.Add(this.textBoxProtocolDetail);
            this.splitContainer1.Panel2Collapsed = true;
            // 
            // listViewProtocols
            // 
            this.listViewProtocols.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listViewProtocols.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            columnHeader10,
            columnHeader11,
            columnHeader12,
            columnHeader13,
            columnHeader14,
            columnHeader16});
            resources.ApplyResources(this.listViewProtocols, "listViewProtocols");
            this.listViewProtocols.FullRowSelect = true;
            this.listViewProtocols.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewProtocols.HideSelection = false;
            this.listViewProtocols.MultiSelect = false;
            this.listViewProtocols.Name = "listViewProtocols";
            this.listViewProtocols.SmallImageList = this.imageListLog;
            this.listViewProtocols.UseCompatibleStateImageBehavior = false;
            this.listViewProtocols.View = System.Windows.Forms.View.Details;
            this.listViewProtocols.SelectedIndexChanged += new System.EventHandler(this.OnListViewLogSelectedIndexChanged);
            this.listViewProtocols.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewProtocols_KeyDown);
            // 
            // columnHeader11
            // 
            resources.ApplyResources(columnHeader11, "columnHeader11");
            // 
            // columnHeader12
            // 
            resources.ApplyResources(columnHeader12, "columnHeader12");
            // 
            // columnHeader13
            // 
            resources.ApplyResources(columnHeader13, "columnHeader13");
            // 
            // columnHeader14
            // 
            resources.ApplyResources(columnHeader14, "columnHeader14");
            // 
            // columnHeader16
            // 
            resources.ApplyResources(columnHeader16, "columnHeader16");
            // 
            // imageListLog
            // 
            this.imageListLog.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListLog.ImageStream")));
            this.imageListLog.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListLog.Images.SetKeyName(0, "");
            this.imageListLog.Images.SetKeyName(1, "");
            this.imageListLog.Images.SetKeyName(2, "");
            this.imageListLog.Images.SetKeyName(3, "");
            // 
            // splitter1
            // 
            resources.ApplyResources(this.splitter1, "splitter1");
            this.splitter1.Name = "splitter1";
            this.splitter1.TabStop = false;
            // 
            // textBoxProtocolDetail
            // 
            resources.ApplyResources(this.textBoxProtocolDetail, "textBoxProtocolDetail");
            this.textBoxProtocolDetail.Name = "textBoxProtocolDetail";
            // 
            // imageListFilter
            // 
            this.imageListFilter.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListFilter.ImageStream")));
            this.imageListFilter.TransparentColor = System.Drawing.Color.White;
            this.imageListFilter.Images.SetKeyName(0, "filter.ico");
            this.imageListFilter.Images.SetKeyName(1, "filter_on.ico");
            this.imageListFilter.Images.SetKeyName(2, "restart.gif");
            this.imageListFilter.Images.SetKeyName(3, "print.ico");
            this.imageListFilter.Images.SetKeyName(4, "save.ico");
            this.imageListFilter.Images.SetKeyName(5, "search.ico");
            this.imageListFilter.Images.SetKeyName(6, "print_save.ico");
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.tbTextToFind);
            this.panel2.Controls.Add(this.lLogName);
            this.panel2.Controls.Add(this.bFind);
            this.panel2.Controls.Add(this.bFilter);
            this.panel2.Controls.Add(this.bSave);
            this.panel2.Controls.Add(this.bPrint);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // tbTextToFind
            // 
            resources.ApplyResources(this.tbTextToFind, "tbTextToFind");
            this.tbTextToFind.Name = "tbTextToFind";
            // 
            // lLogName
            // 
            resources.ApplyResources(this.lLogName, "lLogName");
            this.lLogName.Name = "lLogName";
            // 
            // bFind
            // 
            resources.ApplyResources(this.bFind, "bFind");
            this.bFind.ImageList = this.imageListFilter;
            this.bFind.Name = "bFind";
            this.toolTip.SetToolTip(this.bFind, resources.GetString("bFind.ToolTip"));
            this.bFind.UseVisualStyleBackColor = true;
            this.bFind.Click += new System.EventHandler(this.bClick);
            // 
            // bFilter
            // 
            this.bFilter.ContextMenuStrip = this.cmsFilter;
            resources.ApplyResources(this.bFilter, "bFilter");
            this.bFilter.ImageList = this.imageListFilter;
            this.bFilter.Name = "bFilter";
            this.toolTip.SetToolTip(this.bFilter, resources.GetString("bFilter.ToolTip"));
            this.bFilter.UseVisualStyleBackColor = true;
            this.bFilter.Click += new System.EventHandler(this.bClick);
            // 
            // cmsFilter
            // 
            this.cmsFilter.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.cmsFilter.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiError,
            this.tsmiWarning,
            this.tsmiInfo,
            this.tsmiTrace});
            this.cmsFilter.Name = "cmsFilter";
            resources.ApplyResources(this.cmsFilter, "cmsFilter");
            // 
            // tsmiError
            // 
            this.tsmiError.Checked = true;
            this.tsmiError.CheckOnClick = true;
            this.tsmiError.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsmiError.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsmiError.Name = "tsmiError";
            resources.ApplyResources(this.tsmiError, "tsmiError");
            this.tsmiError.CheckedChanged += new System.EventHandler(this.tsmiError_CheckedChanged);
            // 
            // tsmiWarning
            // 
            this.tsmiWarning.Checked = true;
            this.tsmiWarning.CheckOnClick = true;
            this.tsmiWarning.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsmiWarning.Name = "tsmiWarning";
            resources.ApplyResources(this.tsmiWarning, "tsmiWarning");
            this.tsmiWarning.CheckedChanged += new System.EventHandler(this.tsmiError_CheckedChanged);
            // 
            // tsmiInfo
            // 
            this.tsmiInfo.Checked = true;
            this.tsmiInfo.CheckOnClick = true;
            this.tsmiInfo.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsmiInfo.Name = "tsmiInfo";
            resources.ApplyResources(this.tsmiInfo, "tsmiInfo");
            this.tsmiInfo.CheckedChanged += new System.EventHandler(this.tsmiError_CheckedChanged);
            // 
            // tsmiTrace
            // 
            this.tsmiTrace.Checked = true;
            this.tsmiTrace.CheckOnClick = true;
            this.tsmiTrace.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsmiTrace.Name = "tsmiTrace";
            resources.ApplyResources(this.tsmiTrace, "tsmiTrace");
            this.tsmiTrace.CheckedChanged += new System.EventHandler(this.tsmiError_CheckedChanged);
            // 
            // bSave
            // 
            resources.ApplyResources(this.bSave, "bSave");
            this.bSave.ImageList = this.imageListFilter;
            this.bSave.Name = "bSave";
            this.toolTip.SetToolTip(this.bSave, resources.GetString("bSave.ToolTip"));
            this.bSave.UseVisualStyleBackColor = true;
            this.bSave.Click += new System.EventHandler(this.bClick);
            // 
            // bPrint
            // 
            resources.ApplyResources(this.bPrint, "bPrint");
            this.bPrint.ImageList = this.imageListFilter;
            this.bPrint.Name = "bPrint";
            this.toolTip.SetToolTip(this.bPrint, resources.GetString("bPrint.ToolTip"));
            this.bPrint.UseVisualStyleBackColor = true;
            this.bPrint.Click += new System.EventHandler(this.bClick);
            // 
            // panelLog
            // 
            this.panelLog.Controls.Add(this.split);
            this.panelLog.Controls.Add(this.statusStrip1);
            resources.ApplyResources(this.panelLog, "panelLog");
            this.panelLog.Name = "panelLog";
            // 
            // statusStrip1
            // 
            this.statusStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLog,
            this.statusLogProgress,
            this.stopLabel});
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.ShowItemToolTips = true;
            this.statusStrip1.SizingGrip = false;
            // 
            // statusLog
            // 
            this.statusLog.Name = "statusLog";
            resources.ApplyResources(this.statusLog, "statusLog");
            this.statusLog.Spring = true;
            // 
            // statusLogProgress
            // 
            this.statusLogProgress.Name = "statusLogProgress";
            resources.ApplyResources(this.statusLogProgress, "statusLogProgress");
            this.statusLogProgress.Value = 30;
            // 
            // stopLabel
            // 
            this.stopLabel.Name = "stopLabel";
            resources.ApplyResources(this.stopLabel, "stopLabel");
            this.stopLabel.Click += new System.EventHandler(this.stopLabel_Click);
            // 
            // bckGrnd
            // 
            this.bckGrnd.WorkerReportsProgress = true;
            this.bckGrnd.WorkerSupportsCancellation = true;
            this.bckGrnd.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bckGrnd_DoWork);
            this.bckGrnd.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bckGrnd_ProgressChanged);
            this.bckGrnd.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bckGrnd_RunWorkerCompleted);
            // 
            // toolTip
            // 
            this.toolTip.AutoPopDelay = 15000;
            this.toolTip.InitialDelay = 500;
            this.toolTip.ReshowDelay = 100;
            // 
            // LogCfgPageMelnemex
            // 
            this.Controls.Add(this.panelLog);
            this.Controls.Add(this.panel2);
            this.Name = "LogCfgPageMelnemex";
            resources.ApplyResources(this, "$this");
            this.Disposed += new System.EventHandler(this.LogPageMelnemex_Disposed);
            this.split.Panel1.ResumeLayout(false);
            this.split.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.split)).EndInit();
            this.split.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.cmsFilter.ResumeLayout(false);
            this.panelLog.ResumeLayout(false);
            this.panelLog.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Asks the worker to stop at its next CancellationPending check, then removes the three
        /// handlers so no progress or completion callback reaches the disposed control.
        /// </summary>
        private void LogPageMelnemex_Disposed(object sender, EventArgs e)
        {
            bckGrnd.CancelAsync();
            bckGrnd.DoWork -= new DoWorkEventHandler(this.bckGrnd_DoWork);
            bckGrnd.ProgressChanged -= new ProgressChangedEventHandler(this.bckGrnd_ProgressChanged);
            bckGrnd.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(this.bckGrnd_RunWorkerCompleted);
        }

        #region Events

        /// <summary>
        /// Print, Save, Find and Filter share this handler, which compares the sender with each
        /// button and runs exactly one action.
        /// </summary>
        private void bClick(object sender, EventArgs e)
        {
            if (sender == bPrint)
            {
                PrintLog();
                return;
            }
            
            if (sender == bSave)
            {
                BackupLogNew();
                return;
            }
            if (sender == bFind)
            {
                FindInLog();
                return;
            }
            if (sender == bFilter)
                LogFilterList();
        }

        /// <summary>
        /// Fills the details box with the selected row's message, or clears it when nothing is
        /// selected.
        /// </summary>
        private void OnListViewLogSelectedIndexChanged(object sender, EventArgs e)
        {
            ListViewItem item = GetLogSelectedItem();
            string strItemText = string.Empty;
            if (item != null)
            {
                // The last subitem is the message column; ShowNewLines turns back the HideNewLines
                // applied when the row was built, so multi-line messages show in full here.
                strItemText = item.SubItems[item.SubItems.Count - 1].Text;
                strItemText = strItemText.ShowNewLines();
            }
            textBoxProtocolDetail.Text = strItemText;
        }

        /// <summary>
        /// Switches the listed file first, so the Print check in OnUpdateProtocolUI sees the new
        /// row count.
        /// </summary>
        private void treeViewProtocols_AfterSelect(object sender, TreeViewEventArgs e)
        {
            SwitchViewLog();
            OnUpdateProtocolUI();
        }

        /// <summary>
        /// Has no effect when the selected node is already current, because SwitchViewLog compares
        /// against nodeCurrent.
        /// </summary>
        private void treeViewProtocols_DoubleClick(object sender, EventArgs e)
        {
            SwitchViewLog();
        }
        /// <summary>
        /// Same as the double-click handler: SwitchViewLog only acts on a new level-2 node.
        /// </summary>
        private void treeViewProtocols_Click(object sender, EventArgs e)
        {
            SwitchViewLog();
        }

        /// <summary>
        /// Print is enabled only when a file node (level 2) is selected and its list has at least
        /// one row; GenerateRepLog reads Items[0] for the page header, so it needs that row.
        /// </summary>
        private void OnUpdateProtocolUI()
        {
            bool bCondition = false;
            TreeNode node = treeViewProtocols.SelectedNode;
            if (node != null)
            {
                bCondition = node.Level == 2;
            }
            bPrint.Enabled = bCondition && listViewProtocols.Items.Count > 0;

            // Keeps the second pane of the inner splitter hidden, so the list and details box fill
            // the area.
            splitContainer1.Panel2Collapsed = true;
        }

        #endregion

        #region Methods

        // TreeView switching

        private void SwitchViewLog()
        {
            // GetSelectedNode returns null for day and group nodes, so clicking them leaves the
            // listed file as it was.
            TreeNode node = GetSelectedNode();
            if (node != null && node != nodeCurrent)
            {
                treeViewProtocols.BeginUpdate();
                // The old branch loses its bold font before nodeCurrent moves; SelectBranch
                // ignores null on the first switch.
                SelectBranch(nodeCurrent, false);
                nodeCurrent = node;
                SelectBranch(nodeCurrent, true);
                treeViewProtocols.EndUpdate();

                // Reloads the list for the new file, with the current level filters applied.
                RefreshProtocolList();
            }
        }

        // ListView

        private ListViewItem GetLogSelectedItem()
        {
            // MultiSelect is off, so at most one row is selected and index 0 is that row.
            if (listViewProtocols.SelectedItems == null || listViewProtocols.SelectedItems.Count <= 0)
            {
                return null;
            }

            return listViewProtocols.SelectedItems[0];
        }

        // TreeView

        private TreeNode GetSelectedNode()
        {
            // Only level-2 nodes carry a file path in Tag, so any other node gives null.
            TreeNode node = treeViewProtocols.SelectedNode;
            if (node != null && node.Level == 2)
            {
                return node;
            }
            return null;
        }

        #endregion

        #region Events

        /// <summary>
        /// Does nothing while the worker runs, because DoWork walks treeViewProtocols.Nodes and
        /// reads its Tags; clearing and refilling the tree under it would change the collection it
        /// is enumerating.
        /// </summary>
        private void RefreshLogTree()
        {
            if (bckGrnd.IsBusy)
            {
                return;
            }

            // With nodeCurrent null, the RefreshProtocolList call below empties the list and
            // details box instead of reading a file.
            nodeCurrent = null;
            WaitBox.Show(Resources.melnemexReadingOperProtList, 0);
            // addFilesToNode adds one for each file node, so Maximum ends up equal to the number
            // of files the worker will check, and percent counts up to it.
            statusLogProgress.Maximum = 0;


            RefreshProtocolList();
            treeViewProtocols.BeginUpdate();
            treeViewProtocols.Nodes.Clear();

            // Each day counter gets its own root node, added in the order GetDateRecordCounters
            // returns.
            foreach (LogsCounter counter in (ObvezaLog.MainLogsDirectory as HashedMainLogsDirectory).GetDateRecordCounters())
            {
                ReadDirLogs(counter.Directory);
            }
            // The ErrorHash root is added after the day folders, and only when error-hash files
            // exist.
            if (ErrorHashFile.exists())
            {
                ReadErrorHashesLogs();
            }

            treeViewProtocols.EndUpdate();
            OnUpdateProtocolUI();
            WaitBox.Close();

            // The integrity pass is started only after the tree is complete, because the worker
            // takes its file list from the tree.
            CheckLog(false);
        }

        /// <summary>
        /// Turns an eight-digit yyyyMMdd folder name into yyyy.MM.dd, e.g. "12345678" becomes
        /// "1234.56.78". A shorter string makes Substring throw. BackupLogNew parses this same
        /// format back, and DoWork converts it back to yyyyMMdd.
        /// </summary>
        string ToDateFormat(string str)
        {
            return String.Format("{0}.{1}.{2}", str.Substring(0, 4), str.Substring(4, 2), str.Substring(6, 2));
        }

        #endregion

        #region Log tree processing

        /// <summary>
        /// A day with no files from the hash gets the folder_err image and returns before any Tag
        /// is set. DoWork treats such a null-Tag root as a day whose records are all missing.
        /// </summary>
        private void ReadDirLogs(HashedDateLogsDirectory dir)
        {
            List<string> listFiles = new List<string>();

            // The recovery flag is set before the hash's file list is read, and stays set after
            // this method.
            LogHash.IsMELNEMEXRecoveryState = true;

            listFiles.AddRange(dir.GetLogFilesFromHash());

            TreeNode nodeDate = treeViewProtocols.Nodes.Add(ToDateFormat(dir.FolderName));
            if (listFiles.Count == 0)
            {
                nodeDate.SelectedImageIndex = nodeDate.ImageIndex = 6; // folder_err
                return;
            }
            else
            {
                nodeDate.SelectedImageIndex = nodeDate.ImageIndex = 0; // folder_dis
            }

            // The folder name is only a first value; addFilesToNode replaces it with the group
            // map, which is what DoWork looks for.
            nodeDate.Tag = dir.FolderName;

            addFilesToNode(nodeDate, listFiles, dir.FullFolderPath);
        }

        private void ReadErrorHashesLogs()
        {
            TreeNode nodeErrorHash = null;
            List<string> listFiles = new List<string>();
            // Collects the full names of all error-hash files; the root node is created only when
            // at least one exists.
            IEnumerable<string> list = ErrorHashFile.getAll().Select<ErrorHashFile, string>((ErrorHashFile hash) => hash.FullFileName);
            if (list.Any())
            {
                listFiles.AddRange(list);
                nodeErrorHash = treeViewProtocols.Nodes.Add("ErrorHash");
                nodeErrorHash.SelectedImageIndex = nodeErrorHash.ImageIndex = 1; // progs_dis
                // Like a day node, this Tag is replaced by the group map in addFilesToNode.
                nodeErrorHash.Tag = ObvezaLog.MainLogsDirectory.FolderName;

                //construct a map for every logfile name with tree node
                //if node doesn't contain such name then we must create branch in node tree
                //if node exists we use the same node
                addFilesToNode(nodeErrorHash, listFiles, ObvezaLog.MainLogsDirectory.FolderName);
            }
        }

        /// <summary>
        /// Each file name (without extension) is split on '_'. Names with three or fewer parts
        /// after the split, e.g. "a_b", are skipped. With exactly three parts, "a_b_c" goes under
        /// group "b" as node "c". With four or more, "a_b_c_d" goes under group "c" as node
        /// "a_b_c_d". The finished group map is stored on the root's Tag for DoWork.
        /// </summary>
        private void addFilesToNode(TreeNode node, List<string> files, string folder_name)
        {
            Dictionary<string, TreeNode> mapLog = new Dictionary<string, TreeNode>();
            foreach (var fileName in files)
            {
                string fileNameWithoutExt = Path.GetFileNameWithoutExtension(fileName);
                string[] words = fileNameWithoutExt.Split('_');
                if (words == null || words.Length <= 2)
                {
                    continue;
                }
                
                // createLogNode reuses the group node for a name already in mapLog, so files with
                // the same group part share one parent.
                var computerNode = words.Length < 4 ? createLogNode(node, mapLog, words[1], words[2]) : createLogNode(node, mapLog, words[2], fileNameWithoutExt);

                // Path.Combine returns the second argument unchanged when it is already rooted, so
                // full file names pass through and bare names get the folder prefix.
                computerNode.Tag = Path.Combine(folder_name, fileName);

                WaitBox.Set(String.Format(Resources.melnemexReadingOperProt, fileNameWithoutExt), 0);
                // One more file for the worker to check; setVisible hides the bar again once the
                // progress value reaches this Maximum.
                ++ statusLogProgress.Maximum;
                
                // The plain document icon is only the starting state; UpdateTreeNode replaces it
                // with doc.gif or doc_bad once the file is checked.
                computerNode.ImageIndex =  computerNode.SelectedImageIndex =  2;  // doc.ico
            }
            // The dictionary keys are the group names and the values their nodes. DoWork walks the
            // file nodes through this map rather than through the root's Nodes.
            node.Tag = mapLog;
        }

        /// <summary>
        /// Creates the group node on the first use of parentName under this root and stores it in
        /// mapLog. Later calls with the same name add under it, so two files with identical node
        /// text become two sibling nodes.
        /// </summary>
        private TreeNode createLogNode(TreeNode grandParentNode, Dictionary<string, TreeNode> mapLog, string parentName, string nodeName)
        {
            if (!mapLog.ContainsKey(parentName))
            {
                var computerNode = grandParentNode.Nodes.Add(parentName);
                computerNode.SelectedImageIndex = computerNode.ImageIndex = 1;  // progs_dis
                mapLog.Add(parentName, computerNode);
            }

            return mapLog[parentName].Nodes.Add(nodeName);
        }

        /// <summary>
        /// Only a level-2 node changes font, and with it its group and day ancestors; null or other
        /// levels are ignored.
        /// </summary>
        private void SelectBranch(TreeNode lognode, bool bold)
        {
            if (lognode != null)
            {
                if (lognode.Level == 2)
                {
                    Font font = bold ? fontBold : treeViewProtocols.Font;
                    lognode.NodeFont = font;
                    lognode.Parent.NodeFont = font;
                    lognode.Parent.Parent.NodeFont = font;
                }
            }
        }

        #endregion


        #region Background work

        /// <summary>
        /// Only sets CancellationPending; DoWork stops after the file it is on.
        /// </summary>
        private void stopLabel_Click(object sender, EventArgs e)
        {
            bckGrnd.CancelAsync();
        }

        /// <summary>
        /// Runs on the worker thread. Each file node counts once in the total. A missing file
        /// counts as not found; a failed hash check or an exception counts as bad. The file
        /// currently being logged to is taken as valid without a check. A day root without files
        /// adds its record count to both total and not found.
        /// </summary>
        private void bckGrnd_DoWork(object sender, DoWorkEventArgs e)
        {
            // The buffer CheckHash fills is kept across files and used in the damaged-file message
            // as hex.
            byte[] hash = null;

            BackgroundWorker worker = sender as BackgroundWorker;
            int nFilesCount = 0;
            int nFilesBadCount = 0;
            int nFilesNotFoundCount = 0;
            int nFilesCheckedCount = 0;

            foreach (TreeNode nodeDate in treeViewProtocols.Nodes)
            {
                if (!(nodeDate.Tag is Dictionary<string, TreeNode>))
                {
                    // Converts the yyyy.MM.dd node text back to yyyyMMdd to find that day's
                    // counter. Single needs exactly one match; otherwise the exception ends the
                    // worker and reaches RunWorkerCompleted as e.Error.
                    int dayRecords = (ObvezaLog.MainLogsDirectory as HashedMainLogsDirectory).GetDateRecordCounters().Where((LogsCounter counter) => counter.Date == DateTime.Parse(nodeDate.Text).ToString("yyyyMMdd")).Select(counter => counter.Value).Single();
                    nFilesNotFoundCount += dayRecords;
                    nFilesCount += dayRecords;
                    continue;

                }

                Dictionary<string, TreeNode> mapDayLogsFiles = (Dictionary<string, TreeNode>)nodeDate.Tag;
                foreach (var logFileName in mapDayLogsFiles.Keys)
                {
                    TreeNode nodeFileName = mapDayLogsFiles[logFileName];
                    foreach (TreeNode nodeMachine in nodeFileName.Nodes)
                    {
                        ++nFilesCount;

                        string fileName = (string)nodeMachine.Tag;

                        bool bValid = false;

                        // A missing file is logged with its path and stays invalid, so it gets the
                        // bad icon.
                        if (!File.Exists(fileName))
                        {
                            ObvezaLog.PrintFileName(LogMsgTypes.Error, Resources.melnemexCheckingOperProt, fileName, Resources.melnemexOperProtFileIsMissing, new object[]
                            {
                                fileName,
                                
                            });


                            ++nFilesNotFoundCount;
                        }
                        else if (fileName.Equals(ObvezaLog.LogFileName, StringComparison.OrdinalIgnoreCase))
                        {
                            bValid = true;
                        }
                        else
                        {
                            try
                            {
                                // false means the stored and computed hashes differ; hash then
                                // holds the value that goes into the message.
                                bValid = LogHashes.CheckHash(fileName, ref hash);
                                if (!bValid)
                                {
                                    ObvezaLog.PrintFileName(LogMsgTypes.Error, Resources.melnemexCheckingOperProt, fileName, Resources.melnemexOperProtFileIsDamaged, new object[]
                                    {
                                        fileName,
                                LogHashes.HashToHexString(hash)
                                    });

                                    ++nFilesBadCount;
                                }
                            }
                            catch (Exception exc)
                            {
                                // Any exception from the check counts the file as bad. The message
                                // goes to an Error entry and the stack to a Trace entry.
                                string msg, stack;
                                exc.Parse(out msg, out stack);

                                ObvezaLog.PrintFileName(LogMsgTypes.Error, Resources.melnemexCheckingOperProt, fileName, Resources.melnemexOperFileIntegrityCheckError, new object[]
                                {
                                    fileName,
                                    msg
                            });
                                ObvezaLog.PrintArgs(LogMsgTypes.Trace, Resources.melnemexCheckingOperProt, stack, new object[0]);
                                ++nFilesBadCount;
                            }
                        }

                        // Marshalled to the UI thread inside UpdateTreeNode. The group node goes
                        // in the machinenode slot and the file node in the lognode slot.
                        UpdateTreeNode(nodeDate, nodeFileName, nodeMachine, bValid);

                        // Checked after the icon update, so the file just examined keeps its
                        // result but is not counted in the progress value.
                        if (worker.CancellationPending)
                        {
                            break;
                        }

                        ++nFilesCheckedCount;
                        //Update progress bar
                        ++percent;
                        // The value sent is a file count, not a percentage; setVisible compares it
                        // with Maximum, which is the number of file nodes.
                        worker.ReportProgress(percent);
                    }

                    if (worker.CancellationPending)
                    {
                        break;
                    }
                }
                // The inner loops only break; this outer check is where e.Cancel is set, so
                // RunWorkerCompleted sees Cancelled.
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    break;
                }
            }

            // A value of 0 hides the progress bar and stop label in setVisible.
            worker.ReportProgress(0);

            // The three counts travel as one space-separated string, e.g. "12 1 3" for 12 files, 1
            // bad and 3 not found; RunWorkerCompleted splits it on spaces.
            e.Result = (Object)(nFilesCount + " " + nFilesBadCount + " " + nFilesNotFoundCount);
        }

        private delegate void onUpdateTreeNodeHandler(TreeNode datenode, TreeNode machinenode, TreeNode lognode, bool bValid);

        /// <summary>
        /// The error images are sticky. A group already at progs_err (7) or a day at folder_err (6)
        /// is not set back by a later valid file. For example, files valid, bad, valid leave the
        /// group at 7 and the day at 6.
        /// </summary>
        private void UpdateTreeNode(TreeNode datenode, TreeNode machinenode, TreeNode lognode, bool bValid)
        {
            if (InvokeRequired)
            {
                Invoke(new onUpdateTreeNodeHandler(UpdateTreeNode), new object[] { datenode, machinenode, lognode, bValid });
                return;
            }

            lognode.SelectedImageIndex = lognode.ImageIndex = bValid ? 5 : 8;  // doc : doc_bad
            if (machinenode.ImageIndex != 7)  // progs_err
            {
                machinenode.ImageIndex = machinenode.SelectedImageIndex = !bValid ? 7 : 4; // progs_err : progs
            }
            if (datenode.ImageIndex != 6)  // folder_err
            {
                datenode.ImageIndex = datenode.SelectedImageIndex = !bValid ? 6 : 3; // folder_err : folder 
            }

            // Shows the file path from Tag; the concatenated node texts are used only when Tag is
            // null.
            statusLog.Text = Resources.melnemexCheckingOperProt + ": " + (lognode.Tag != null ? lognode.Tag.ToString() : datenode.Text + machinenode.Text + lognode.Text);
            statusLog.ForeColor = bValid ? SystemColors.ControlText : Color.Red;
        }

        private delegate void SetVisibleDelegate(int percent);
        /// <summary>
        /// The bar and the stop label are shown only while 0 &lt; value &lt; Maximum. They show
        /// during the pass and hide at the first or last file, or at the final report of 0.
        /// </summary>
        private void setVisible(int percent)
        {
            statusLogProgress.Value = percent;
            stopLabel.Visible = statusLogProgress.Visible = statusLogProgress.Value > 0 && statusLogProgress.Value < statusLogProgress.Maximum;       
        }
        /// <summary>
        /// Invokes onto the UI thread when called from another thread; otherwise it updates
        /// directly.
        /// </summary>
        private void bckGrnd_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if(InvokeRequired)
            {
                Invoke(new SetVisibleDelegate(setVisible), e.ProgressPercentage);
                return;
            }

            setVisible(e.ProgressPercentage);
        }

        private delegate void setTextDelegate(String text, System.Drawing.Color color);
        private void setText(String text, System.Drawing.Color color)
        {
            statusLog.Text = text;
            statusLog.ForeColor = color;
        }

        /// <summary>
        /// Reads e.Result only in the success branch, since BackgroundWorker throws when Result is
        /// read after an error or a cancel. With "12 1 3", bHasErrors is true. The summary goes
        /// into the tooltip and the log as an Error, and the status text turns red.
        /// </summary>
        private void bckGrnd_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            string strResult = "";
            Color color = SystemColors.ControlText;
            if (e.Error != null)
            {
                strResult = e.Error.Message;
                MsgBox.Show(e.Error.Message, "", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
            else if (e.Cancelled)
            {
                strResult = Resources.melnemexInterrupted;
            }
            else
            {
                String[] words = e.Result.ToString().Split(' ');
                // A result that does not split into three parts is shown as it is, without a
                // summary or colour.
                if (words.Length != 3)
                {
                    strResult = e.Result.ToString();
                }
                else
                {
                    int nCount = 0;
                    int nInvalidFilesCount = 0;
                    int nNotFoundFilesCount = 0;
                    int.TryParse(words[0], out nCount);
                    int.TryParse(words[1], out nInvalidFilesCount);
                    int.TryParse(words[2], out nNotFoundFilesCount);
                    bool bHasErrors = nInvalidFilesCount != 0 || nNotFoundFilesCount != 0;

                    strResult = statusLog.ToolTipText = String.Format(Resources.melnemexCheckingReport, new object[] {
                        (!bHasErrors) ? Resources.melnemexCheckingResultSuccess : Resources.melnemexCheckingResultErrors,
                        nCount,
                        nInvalidFilesCount,
                        nNotFoundFilesCount
                    });
                    // Logs an Info summary when all counts of bad and missing files are zero, and
                    // an Error summary otherwise.
                    ObvezaLog.Print(bHasErrors ? LogMsgTypes.Error : LogMsgTypes.Info, Resources.melnemexCheckingOperProt, strResult);

                    if (bHasErrors)
                    {
                        color = Color.Red;
                    }
                }
            }

            // Marshals the status text update when not on the UI thread.
            if(InvokeRequired)
            {
                Invoke(new setTextDelegate(setText), strResult, color);
                return;
            }
            setText(strResult, color);
        }

        #endregion
        /// <summary>
        /// Searches forward from the row after the last match, case-insensitively, over the row
        /// text and every non-empty subitem. A hit selects, focuses and scrolls to the row and
        /// keeps it in itemFind, so the next Find or F3 goes on from there. Reaching the end clears
        /// itemFind and shows a message, so the next search starts at row 0.
        /// </summary>
        private void FindInLog()
        {
            string strFind = tbTextToFind.Text;
            if (listViewProtocols.Items.Count <= 0 || string.IsNullOrEmpty(strFind))
            {
                return;
            }
            // Moves focus to the list so the selected match shows as selected.
            listViewProtocols.Select();
            int iNext = itemFind == null ? 0 : itemFind.Index + 1;
            do
            {
                if (iNext < listViewProtocols.Items.Count)
                {
                    itemFind = listViewProtocols.Items[iNext++];
                }
                else
                {
                    itemFind = null;
                    break;
                }
                // The first column holds the empty string, so with a non-empty search text a hit
                // comes from the subitem loop.
                if (itemFind.Text.IndexOf(strFind, StringComparison.InvariantCultureIgnoreCase) >= 0)
                {
                    itemFind.EnsureVisible();
                    itemFind.Focused = itemFind.Selected = true;
                    break;
                }
                foreach (ListViewItem.ListViewSubItem subItem in itemFind.SubItems)
                {
                    if (string.IsNullOrEmpty(subItem.Text))
                    {
                        continue;
                    }
                    if (subItem.Text.IndexOf(strFind, StringComparison.InvariantCultureIgnoreCase) >= 0)
                    {
                        itemFind.EnsureVisible();
                        itemFind.Focused = itemFind.Selected = true;
                        return;
                    }
                }

            } while (itemFind != null);
            if (itemFind == null)
            {
                MsgBox.Show(String.Format(Resources.melnemexSearchInProtFinished, strFind), Resources.melnemexSearch, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }         
        }
        /// <summary>
        /// Opens the level menu at the button's lower-right corner; the button's own size gives the
        /// offset.
        /// </summary>
        private void LogFilterList()
        {
            this.cmsFilter.Show(this.bFilter, new Point(this.bFilter.Width, this.bFilter.Height));
        }

        /// <summary>
        /// Shared by all four level items; CheckOnClick has already flipped the check, so reloading
        /// applies the new set.
        /// </summary>
        private void tsmiError_CheckedChanged(object sender, EventArgs e)
        {
            RefreshProtocolList();
        }

        /// <summary>
        /// A record passes unless its type is one of the four levels and that level's menu item is
        /// unchecked; any other type always passes.
        /// </summary>
        private bool CheckFilter(LogRecord rec)
        {
            switch (rec.Type)
            {
                case LogMsgTypes.Error:
                    if (!tsmiError.Checked)
                    {
                        return false;
                    }
                    break;
                case LogMsgTypes.Warning:
                    if (!tsmiWarning.Checked)
                    {
                        return false;
                    }
                    break;
                case LogMsgTypes.Info:
                    if (!tsmiInfo.Checked)
                    {
                        return false;
                    }
                    break;
                case LogMsgTypes.Trace:
                    if (!tsmiTrace.Checked)
                    {
                        return false;
                    }
                    break;
            }
            return true;
        }

        #region Log reading

        /// <summary>
        /// Reads a file only when nodeCurrent's Tag is a string path, which holds for file nodes.
        /// Records are filtered as they are loaded, so a filter change reloads the whole file. The
        /// list stays empty when the file no longer exists.
        /// </summary>
        private void RefreshProtocolList()
        {
            try
            {
                split.Panel2.BackColor = SystemColors.Window;
                listViewProtocols.BeginUpdate();
                listViewProtocols.Items.Clear();
                textBoxProtocolDetail.Text = null;
                if (nodeCurrent != null && nodeCurrent.Tag != null && nodeCurrent.Tag is String)
                {
                    string strFileName = (String)nodeCurrent.Tag;

                    if (File.Exists(strFileName))
                    {
                        var list = LogWriter.ReadLog(strFileName, 0, false);
                        foreach (LogRecord rec in list)
                        {
                            string item3 = rec.Text;
                            item3 = item3.HideNewLines();
                            // Column order must match the indexes used by the details box (last),
                            // printPageHeader (1 to 3) and GenerateRepLog (1, 4, 5); the first
                            // column stays blank and only the icon shows there.
                            ListViewItem item = new ListViewItem(new[] { "", rec.Time, rec.Comp, rec.User, rec.Prog, item3 });
                            // The record type number picks the row icon, and TranslateType later
                            // maps this same ImageIndex back to a level name for printing.
                            item.ImageIndex = (int)rec.Type;
                            if (CheckFilter(rec))
                            {
                                listViewProtocols.Items.Add(item);
                            }

                        }
                        // A file the worker marked doc_bad gets a red background behind its list.
                        if (nodeCurrent.ImageIndex == 8) // doc_bad
                        {
                            split.Panel2.BackColor = Color.Red;
                        }

                    }
                }
            }
            catch (Exception exc)
            {
                ErrorBox.Show(exc, true);
            }
            finally
            {
                // Runs even after an exception, so the list is never left with updates suspended.
                listViewProtocols.EndUpdate();
            }
        }

        private void listViewProtocols_KeyDown(object sender, KeyEventArgs e)
        {
            // F3 repeats the search with the text already in the search box, going on after the
            // last match.
            if (e.KeyCode == Keys.F3)
            {
                FindInLog();
            }
        }
        private void PrintLog()
        {
            try
            {
                // Builds the report file and sets strLogReportFileName, which the preview and the
                // delete then use.
                GenerateRepLog();
                BeltatraPrint.preview(strLogReportFileName, false);
                if (File.Exists(strLogReportFileName))
                {
                    File.Delete(strLogReportFileName);
                }
            }
            catch (Exception exc)
            {
                ErrorBox.Show(exc, true);
            }
        }

        #region Helper for print
        /// <summary>
        /// Writes an XML report in code page 1251, matching its declaration. The header holds page
        /// parameters and a title; the data holds the table. Both text blocks are in CDATA, and the
        /// page header repeats at the top of the data. Needs at least one row in the list, because
        /// the header values come from Items[0].
        /// </summary>
        private void GenerateRepLog()
        {
            // A random name in the common temp folder, so each print gets its own file.
            strLogReportFileName = Path.Combine(Directories.Common.Tmp, Path.GetRandomFileName() + ".tmp");
            StreamWriter sw = new StreamWriter(strLogReportFileName, false, System.Text.Encoding.GetEncoding(1251));
            sw.WriteLine("<?xml version=\"1.0\" encoding=\"WINDOWS-1251\"?>");
            sw.WriteLine("<report>");

            sw.WriteLine("<header>");

            sw.WriteLine("<parameters>");
            sw.WriteLine("<reportId>{0}</reportId>", "reportLog");
            sw.WriteLine("<media>A4</media>");
            sw.WriteLine("<orientation>land</orientation>");
            sw.WriteLine("<fontsize>9</fontsize>");
            sw.WriteLine("<top>10</top>");
            sw.WriteLine("<bottom>10</bottom>");
            sw.WriteLine("<left>10</left>");
            sw.WriteLine("<right>5</right>");
            sw.WriteLine("<repname>{0}</repname>", Resources.melnemexProtFile);
            sw.WriteLine("</parameters>");

            sw.WriteLine("<pagetitle>");
            sw.WriteLine("<![CDATA[");

            ListViewItem rowForGetInfo = listViewProtocols.Items[0];
            printPageHeader(sw, rowForGetInfo);

            sw.WriteLine("]]>");
            sw.WriteLine("</pagetitle>");

            sw.WriteLine("</header>");

            sw.WriteLine("<data>");
            sw.WriteLine("<![CDATA[");

            printPageHeader(sw, rowForGetInfo);
            
            sw.WriteLine();


            // Wrap widths per column index; 0 means not wrapped, so columns 2 and 3 become a
            // single empty line. Only type, time, operation (30) and message (75) are printed,
            // matching the line format below.
            int[] lengthForCols = { 7, 12, 0, 0, 30, 75 };
            
            String[][] cols = new String[lengthForCols.Length][];
            foreach (ListViewItem item in listViewProtocols.Items)
            {
                
                cols[ 0] = new String[]{TranslateType(item.ImageIndex)};
                // The time column is taken as "date time": part 0 is the date in the page header
                // and part 1 the time on each row. Text without a space has no part 1.
                cols[ 1] = item.SubItems[ 1].Text.Split( ' ' );
                

                // A row takes as many lines as its longest wrapped column. E.g. a message wrapped
                // into three pieces gives three lines, with type and time only on the first.
                int nRowsCount = 1;
                for (int i = 2; i < lengthForCols.Length; ++i)
                {
                    if (!string.IsNullOrEmpty(item.SubItems[i].Text) && lengthForCols[i] != 0)
                    {
                        cols[i] = GenerateReportsHelper.StrSplit200(item.SubItems[i].Text, lengthForCols[i]);
                    }
                    else
                    {
                        cols[i] = new []{""};
                    }

                    if (nRowsCount < cols[i].Length)
                    {
                        nRowsCount = cols[i].Length;
                    }
                }

                for (int i = 0; i < nRowsCount; ++i)
                {
                    sw.WriteLine("{0,7}|{1,12}| {2,-30}| {3,-75}",
                                        (i == 0 ? TranslateType(item.ImageIndex) : ""),
                                        (i == 0 ? cols[1][1] : ""),
                                        (i < cols[4].Length ? cols[4][i] : ""),
                                        (i < cols[5].Length ? cols[5][i] : ""));
                }
            }
            sw.WriteLine("]]>");
            sw.WriteLine("</data>");

            sw.WriteLine("</report>");

            sw.Flush();
            sw.Close();
        }

        /// <summary>
        /// Header values come from the given row: the date part of its time column, its computer
        /// and its user. The dash line ends without a line break. In the data block the caller's
        /// following WriteLine ends it; in the title block the closing ]]&gt; comes on the same
        /// line.
        /// </summary>
        private void printPageHeader(StreamWriter sw, ListViewItem row)
        {
            sw.Write(Resources.melnemexRepLogHeaderDate + ": " + row.SubItems[1].Text.Split(' ')[0] + ", ");
            sw.Write(Resources.melnemexRepLogHeaderComputer + ": " + row.SubItems[2].Text + ", ");
            sw.WriteLine(Resources.melnemexRepLogHeaderUser + ": " + row.SubItems[3].Text);
            sw.WriteLine();

            sw.WriteLine("{0,-7}| {1,-11}| {2,-30}| {3,-75}", Resources.melnemexRepLogHeaderType, Resources.melnemexRepLogHeaderTime, Resources.melnemexRepLogHeaderOperation, Resources.melnemexRepLogHeaderMessage);
            sw.Write("----------------------------------------------------------------------------------------------------------------------------------");
        }

        /// <summary>
        /// Maps a row's ImageIndex, which holds the record type number, back to a level name; any
        /// other value prints as "???".
        /// </summary>
        private string TranslateType(int nType)
        {
            switch (nType)
            {
                case (int)LogMsgTypes.Error:
                    return "Error";
                case (int)LogMsgTypes.Warning:
                    return "Warning";
                case (int)LogMsgTypes.Info:
                    return "Info";
                case (int)LogMsgTypes.Trace:
                    return "Trace";
            }
            return "???";
        }
        #endregion
        #endregion

        #region Retreiving logs health

        /// <summary>
        /// With withUI false it only resets percent and starts the background pass. With true it
        /// checks every day synchronously on the UI thread under a wait box and shows a summary
        /// message. That message lists at most five entries of each kind, followed by one "...".
        /// </summary>
        private void CheckLog(bool withUI)
        {
            if (!withUI)
            {
                percent = 0;
                bckGrnd.RunWorkerAsync();
                return;
            }
            try
            {

                int nCount = 0;
                int nInvalidFilesCount = 0;
                int nNotFoundFilesCount = 0;

                StringBuilder sb = new StringBuilder();

                WaitBox.Show(Resources.logCfgCheckingOperProt, 0);
                foreach (LogsCounter counter in (ObvezaLog.MainLogsDirectory as HashedMainLogsDirectory).GetDateRecordCounters())
                {
                    int dayRecords = counter.Value;

                    string[] logFiles = counter.Directory.GetLogFilesFromHash();
                    // A day with no files from the hash adds its record count to not found, that
                    // count plus one to invalid, and that count plus one to the total. E.g. 4
                    // records add 4, 5 and 5.
                    if (logFiles.Length == 0)
                    {
                        // The line added here depends on the counts before this day is added: an
                        // entry while fewer than five are missing, then "..." at exactly five, and
                        // the same check on the invalid count.
                        if (nNotFoundFilesCount < 5)
                            sb.AppendLine(string.Format(Resources.melnemexOperProtIsMissing, counter.Date));
                        if (nNotFoundFilesCount == 5)
                            sb.AppendLine("...");
                        if (nInvalidFilesCount == 5)
                            sb.AppendLine("...");
                        if (nInvalidFilesCount < 5)
                            sb.AppendLine();

                        nNotFoundFilesCount += dayRecords;
                        nInvalidFilesCount += dayRecords + 1;
                        nCount += dayRecords + 1;
                        continue;

                    }
                    WaitBox.Show(string.Format(Resources.logCfgCheckingOperProtByDate, counter.Date), logFiles.Length);
                    foreach (string logFile in logFiles)
                    {
                        ++nCount;

                        WaitBox.Step();

                        // The path is rebuilt from the log root, the day folder name and the file
                        // name from the hash.
                        string filePath = Path.Combine(Directories.Common.Log, counter.Directory.FolderName, logFile);//let it be absolute file path

                        if (!File.Exists(filePath))
                        {
                            ObvezaLog.PrintFileName(LogMsgTypes.Error, Resources.melnemexCheckingOperProt, filePath, Resources.logCfgOperProtFileNotFound, new object[]
                        {
                            filePath
                        });

                            if (nNotFoundFilesCount < 5)
                            {
                                sb.AppendLine(string.Format(Resources.logCfgOperProtFileNotFound, filePath));
                            }

                            if (nNotFoundFilesCount == 5)
                            {
                                sb.AppendLine("...");
                            }

                            ++nNotFoundFilesCount;
                            continue;
                        }

                        // The current log file is counted in the total and checked for existence,
                        // but is not validated.
                        if (string.Compare(filePath, ObvezaLog.LogFileName, true) == 0)
                        {
                            continue;
                        }

                        try
                        {
                            // Only ApplicationException counts as an invalid file; any other
                            // exception leaves both loops and is reported by the outer catch.
                            LogWriter.Check(filePath);
                        }
                        catch (ApplicationException exc)
                        {
                            ObvezaLog.Print(LogMsgTypes.Error, Resources.melnemexCheckingOperProt, exc.Message);

                            if (nInvalidFilesCount == 5)
                            {
                                sb.AppendLine("...");
                            }
                            if (nInvalidFilesCount < 5)
                            {
                                sb.AppendLine(exc.Message);
                            }

                            ++nInvalidFilesCount;
                        }
                    }
                }

                if (sb.Length != 0)
                {
                    sb.AppendLine();
                }
                bool bHasErrors = nInvalidFilesCount != 0 || nNotFoundFilesCount != 0;

                string str = string.Format(Resources.melnemexCheckingReport, new object[]
                {
                (!bHasErrors) ? Resources.melnemexCheckingResultSuccess : Resources.melnemexCheckingResultErrors,
                nCount,
                nInvalidFilesCount,
                nNotFoundFilesCount
                });
                sb.Append(str);

                // The same summary text goes to the log as Error or Info, depending on whether
                // anything was bad or missing.
                ObvezaLog.Print(bHasErrors ? LogMsgTypes.Error : LogMsgTypes.Info, Resources.melnemexCheckingOperProt, String.Format(Resources.melnemexCheckingReport, (!bHasErrors) ? Resources.melnemexCheckingResultSuccess : Resources.melnemexCheckingResultErrors, nCount, nInvalidFilesCount, nNotFoundFilesCount));
                MsgBox.Show(sb.ToString(), Resources.melnemexCheckingOperProtHealth, MessageBoxButtons.OK, bHasErrors ? MessageBoxIcon.Hand : MessageBoxIcon.Asterisk);

            }
            catch (Exception exc)
            {
                ObvezaLog.Print(LogMsgTypes.Error, Resources.melnemexCheckingOperProt, exc.Message);
                ErrorBox.Show(exc, false);
            }
            finally
            {
                // The wait box closes on success and on failure alike.
                WaitBox.Close();
            }
        }

        #endregion

        #region Logs backup

        /// <summary>
        /// Checks the day folders, fills the backup dialog from saved options and the selected day,
        /// and archives the chosen days or all folders. It rebuilds the hash list when a day folder
        /// had no files, then archives the error-hash files. The tree is rebuilt at the end, also
        /// after an exception, but not when the dialog is cancelled, since that return leaves
        /// before RefreshLogTree.
        /// </summary>
        private void BackupLogNew()
        {
            try
            {
                // The flag is cleared before the folders are checked, so a damaged log fails the
                // check, and set again below only if a hashed folder still exists on disk.
                LogHash.IsMELNEMEXRecoveryState = false;
                bool bLogFilesExist = CheckLogFolder();
                bool bErrHashExist = ErrorHashFile.exists();
                TreeNode selectedNode = treeViewProtocols.SelectedNode;
                DateTime dtSelected = DateTime.Now;

                // The date comes from a selected day root only when no error-hash files exist; the
                // ErrorHash root's text is not a date. The format matches ToDateFormat.
                if (selectedNode != null && selectedNode.Level == 0 && !bErrHashExist)
                    dtSelected = DateTime.ParseExact(selectedNode.Text, "yyyy.MM.dd", null);

                string strDir = string.Empty;
                bool bClearLogs = false;
                DateTime dtFrom = dtSelected, dtTo = dtSelected;

                BackupLogDialog dlg = new BackupLogDialog();
                dlg.DateFrom = dtFrom;
                dlg.DateTo = dtTo;
                // Directory and clear choice are read from and saved back to user options, so the
                // dialog reopens with the last values.
                dlg.Dir = BeltatraUsr.Options["Melnemex\\LogBackup\\Directory"];
                dlg.DoClear = BeltatraUsr.Options["Melnemex\\LogBackup\\Clear"] == "1";


                //если нету папки с логами или выдается ошибка хеша, то даты не можем менять
                if (bErrHashExist || !bLogFilesExist)
                {
                    dlg.DatesEnabled = false;
                    dlg.DoClear = true;
                    dlg.DoClearEnabled = false;
                }

                // Cancelling leaves at once, with the recovery flag still cleared and the tree not
                // rebuilt.
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                strDir = dlg.Dir;
                bClearLogs = dlg.DoClear;
                dtFrom = dlg.DateFrom;
                dtTo = dlg.DateTo;
                BeltatraUsr.Options["Melnemex\\LogBackup\\Directory"] = strDir;
                BeltatraUsr.Options["Melnemex\\LogBackup\\Clear"] = bClearLogs ? "1" : "0";

                bool badDirs = false;

                IEnumerable<HashedDateLogsDirectory> hashedDateLogsDirectories = (ObvezaLog.MainLogsDirectory as HashedMainLogsDirectory).GetDateRecordCounters().Select((LogsCounter counter) => (counter.Directory));

                // Archiving runs only if at least one counted day folder is on disk; only then is
                // the recovery flag set again.
                if (hashedDateLogsDirectories.Any((HashedDateLogsDirectory o) => o.IsFolderExists()))
                {
                    LogHash.IsMELNEMEXRecoveryState = true;

                    // Walks day by day from dtFrom to dtTo inclusive and archives days that have a
                    // counter. E.g. From D to D+2 handles D, D+1, D+2; dtFrom then becomes D+3 and
                    // ts.Days is -1. The body runs once before the test, so dtFrom is always
                    // handled.
                    if (bLogFilesExist)
                    {
                        //pack logs by day from date ot date to
                        do
                        {
                            HashedDateLogsDirectory date_logs_directory = new HashedDateLogsDirectory(dtFrom.ToString("yyyyMMdd"));

                            if (hashedDateLogsDirectories.Any(o => o.FolderName == date_logs_directory.FolderName))
                            {
                                ArchiveAndDelLogs(strDir, date_logs_directory, bClearLogs, ref badDirs );
                            }

                            dtFrom = dtFrom.AddDays(1);
                            TimeSpan ts = dtTo.Subtract(dtFrom);
                            if (ts.Days < 0)
                            {
                                break;
                            }
                        } while (true);
                    }
                    else
                    {
                        // When the folder check failed, the dialog dates are locked and every
                        // subfolder of the log root that has a counter is archived.
                        DirectoryInfo dirOper = new DirectoryInfo(Directories.Common.Log);
                        foreach (DirectoryInfo dirDate in dirOper.GetDirectories())
                        {
                            HashedDateLogsDirectory date_logs_directory = new HashedDateLogsDirectory(dirDate.Name);

                            if (hashedDateLogsDirectories.Any(o => o.FolderName == date_logs_directory.FolderName))
                            {
                                ArchiveAndDelLogs(strDir, date_logs_directory, bClearLogs, ref badDirs);
                            }
                        }
                    }

                    if (badDirs) //hills logs hash if some folder damaged (empty)
                    {
                        List<string> sortedLogsDates = new List<string>();
                        // Keeps only eight-character folders that have a counter and exactly one
                        // "20??????.hash" file. These names are handed to HillLogHash.
                        foreach (DirectoryInfo CheckingDir in new DirectoryInfo(Directories.Common.Log).GetDirectories("????????"))
                        {
                            if (!hashedDateLogsDirectories.Any(record => record.FolderName == CheckingDir.Name) || CheckingDir.GetFiles("20??????.hash").Length != 1)
                            {
                                continue;
                            }

                            // Strips the log root and its separator from the full path and keeps
                            // eight characters, which is the folder name itself.
                            sortedLogsDates.Add(CheckingDir.FullName.Substring(Directories.Common.Log.Length + 1).Substring(0, 8));

                        }
                        // clear errHash file and write hash of good directory in it
                        (ObvezaLog.MainLogsDirectory as HashedMainLogsDirectory).HillLogHash(sortedLogsDates);
                        //if ErrorHash_log folder did not exist start new log (write log.hash...)
                        if (!bErrHashExist)
                        {
                            ObvezaLog.startNewLog();
                            ObvezaLog.Print(LogMsgTypes.Info, Resources.melnemexOperProtDescrRepairCaption, Resources.melnemexOperProtDescrRepairDetails);

                        }
                    }

                }

                //If we delete errorHash_log folder, we should re-create logs folder (Because this Folder is NOT static member of ObvezaLog and its not refreshed in our previous steps (deleting errHashLogFolder))
                //Also if we compressed all files in today log (date selected = current date (log checked till current time))
                //So after compressing we should create new file log.log (if it wasn't created, when errHashLog was deleted) and write hash of 
                // to log.hash file
                if (bErrHashExist)
                {                    
                    DirectoryInfo dirOper = new DirectoryInfo(Directories.Common.Log);
                    // Today's folder, if present, found by its yyyyMMdd name.
                    var dir = dirOper.GetDirectories(DateTime.Now.ToString("yyyyMMdd"));

                    if (!dirOper.GetFiles("log.hash").Any())
                    {
                        if (dir.Length != 0)
                        {
                            // With no log.hash in the root, today's folder is deleted recursively
                            // before a new log starts.
                            dir[0].Delete(true);
                        }
                        if (!LogHash.IsMELNEMEXRecoveryState)
                        {
                            dirOper.GetFiles("log.hash").FirstOrDefault()?.Delete();
                        }

                        LogHash.IsMELNEMEXRecoveryState = true;
                        ObvezaLog.startNewLog();
                    }
                    else
                    {
                        //Delete log.hash file only for new log (not recovery state)
                        if (!LogHash.IsMELNEMEXRecoveryState)
                        {
                            dirOper.GetFiles("log.hash").FirstOrDefault()?.Delete();
                        }
                        
                        HashedDateLogsDirectory todayFolder = new HashedDateLogsDirectory(DateTime.Now.ToString("yyyyMMdd"));
                        // A new log starts only when today's folder holds no log files; a missing
                        // today hash is created afterwards.
                        if (!todayFolder.GetLogFiles(false).Any())
                        {
                            LogHash.IsMELNEMEXRecoveryState = true;
                            ObvezaLog.startNewLog();
                        }
                      
                        if ( !File.Exists(todayFolder.HashName))
                        {
                            todayFolder.CreateHashForToday();
                            
                        }
                    }

                    if (badDirs)
                    {
                        ObvezaLog.Print(LogMsgTypes.Info, Resources.melnemexOperProtDescrRepairCaption, Resources.melnemexOperProtDescrRepairDetails);
                    }

                    // All root files whose names start with "Error" go into one zip in the chosen
                    // directory, named with a timestamp down to the second.
                    FileInfo[] filesErr = dirOper.GetFiles("Error*");
                    string strFileZip = Path.Combine(strDir, "kbrn_ErrorHash_log_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".zip");
                    using (UarmZip arm = new UarmZip(strFileZip))
                    {
                        WaitBox.Step();
                        WaitBox.Show(string.Format(Resources.melnemexOperProtCompressing, dirOper.Name), filesErr.Length);
                        foreach (FileInfo fileErr in filesErr)
                        {
                            WaitBox.Step();
                            arm.WriteFile(fileErr.FullName, "", "");
                        }
                    }
                    // The log entry records the file count, the zip path and the current user.
                    ObvezaLog.PrintFileName(LogMsgTypes.Info, Resources.melnemexProtUploadingCaption, strFileZip, Resources.melnemexProtUploadingDetails, new object[]
                    {
                        filesErr.Length,
                        strFileZip,
                        BeltatraUsr.UserName
                    });

                    // The error-hash files are deleted only after the zip is closed, and only when
                    // clearing was chosen.
                    if (bClearLogs)
                    {
                        foreach (FileInfo fileErr in filesErr)
                        {
                            fileErr.Delete();
                        }
                        ObvezaLog.Print(LogMsgTypes.Info, Resources.melnemexProtRemoveCaption, Resources.melnemexProtRemoveDetails);
                    }
                    // logs have been compressed and will be delete
                    // so we need to clean logs hash
                    // that file we will create after first log message
                    LogHash.IsMELNEMEXRecoveryState = false;
                }
            }
            catch (Exception exc)
            {
                // The error is shown, and the tree is still rebuilt below.
                ErrorBox.Show(exc, true);
            }

            RefreshLogTree();
            WaitBox.Close();
        }

        /// <summary>
        /// A folder with log files is zipped with its hash file first and then each log, and
        /// deleted afterwards if bClear is set. A folder without log files only sets badDirs, which
        /// makes BackupLogNew rebuild the hash list.
        /// </summary>
        private void ArchiveAndDelLogs(string bckdir, HashedDateLogsDirectory date_logs_directory, bool bClear, ref bool badDirs)
        {
            string dayName = date_logs_directory.FolderName;
            int size = 0;
            if (date_logs_directory.CountLogFiles() > 0)
            {
                // The file list is taken before startNewLog, so files the new log creates
                // afterwards are not in this archive.
                string[] logsToPack = date_logs_directory.GetLogFiles(false);
                string hashFile = date_logs_directory.HashName;

                if (date_logs_directory.IsTodayFolder)
                {
                    ObvezaLog.startNewLog();
                }

                // One more step than the number of logs, for the Step taken before the hash file
                // is written.
                WaitBox.Show(String.Format(Resources.melnemexOperProtCompressing, date_logs_directory.FullFolderPath), logsToPack.Length+1);
                int i = 0;
                string strFileZip = string.Empty;
                // Tries the suffixes 001, 002 and so on after the day name until the name is free,
                // so earlier archives of the same day are kept.
                do
                {
                    strFileZip = Path.Combine(bckdir, "kbrspfs_log_" + dayName + (++i).ToString("D3") + ".zip");
                }
                while (File.Exists(strFileZip));

                using (UarmZip arm = new UarmZip(strFileZip))
                {
                    WaitBox.Step();
                    if (File.Exists(hashFile))
                    {
                        arm.WriteFile(hashFile, "", "");
                    }
                    foreach (string fileLog in logsToPack)
                    {
                        WaitBox.Step();
                        arm.WriteFile(fileLog, "", "");
                        // size counts only log files, not the hash file, and goes into the upload
                        // report.
                        ++size;
                    }

                }
                ObvezaLog.PrintFileName(LogMsgTypes.Info, Resources.melnemexProtUploadingCaption, strFileZip, Resources.logCfgProtUploadingReport, new object[]
                {
                    Convertor.ConvertDate(dayName),
                    size,
                    strFileZip,
                    BeltatraUsr.UserName
                });


                if (bClear)
                {
                    // Today's folder is cleared with its own call; any other day folder is deleted
                    // as a whole.
                    if (date_logs_directory.IsTodayFolder)
                    {
                        ObvezaLog.MainLogsDirectory.DeleteDateLogsForToday(date_logs_directory);
                    }
                    else
                    {
                        ObvezaLog.MainLogsDirectory.DeleteDateFolder(date_logs_directory);
                        DateTime dt;
                        // The dated removal message is used when the folder name parses as
                        // yyyyMMdd; otherwise a generic one is logged.
                        if (DateTime.TryParseExact(dayName, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
                        {
                            ObvezaLog.Print(LogMsgTypes.Info, Resources.melnemexProtRemoveCaption1, string.Format(Resources.melnemexDatedProtRemoveDetails, dt.ToString("dd.MM.yyyy")));
                        }
                        else
                        {
                            ObvezaLog.Print(LogMsgTypes.Info, Resources.melnemexProtRemoveCaption1, Resources.melnemexProtRemoveDetails1);
                        }
                    }
                }
            }
            else
            {
                badDirs = true;
            }
        }

        /// <summary>
        /// Returns false at the first day folder with no .hash file, or at the first .log file
        /// other than the current log that fails LogWriter.Check. That failure is logged as a
        /// Warning. A log root with no subfolders gives true.
        /// </summary>
        private bool CheckLogFolder()
        {
            DirectoryInfo dirOper = new DirectoryInfo(Directories.Common.Log);
            foreach (DirectoryInfo dirDate in dirOper.GetDirectories())
            {
                if (!dirDate.GetFiles("*.hash").Any())
                {
                    return false;
                }
                foreach (FileInfo fileLog in dirDate.GetFiles("*.log"))
                {
                    if (String.Compare(fileLog.FullName, ObvezaLog.LogFileName) != 0)
                    {
                        try
                        {
                            LogWriter.Check(fileLog.FullName);
                        }
                        catch (Exception exception)
                        {
                            ObvezaLog.Print(LogMsgTypes.Warning, Resources.melnemexCheckingOperProt + ".", exception.Message);
                            return false;
                        }
                    }
                }
            }

            return true;
        }


        #region Oper tab cache

        /// <summary>
        /// Builds the tree on first display only; once it has nodes, showing the panel again does
        /// not re-read the logs.
        /// </summary>
        private void panelLog_VisibleChanged(object sender, EventArgs e)
        {
            if (panelLog.Visible && treeViewProtocols.Nodes.Count == 0)
            {
                RefreshLogTree();
            }
        }

        #endregion

        #endregion


        #region ITab implementation

        /// <summary>
        /// Rebuilds the tree and starts the background check; RefreshLogTree does nothing while a
        /// check is still running.
        /// </summary>
        public void LoadData()
        {
            RefreshLogTree();
        }

        /// <summary>
        /// Page title, taken from the resources.
        /// </summary>
        public String PageName
        {
            get { return Resources.LogCfgPageName; }
        }

        /// <summary>
        /// Short label, taken from the resources.
        /// </summary>
        public String labelText
        {
            get { return Resources.LogCfgShortName; }
        }

        #endregion
    }
}
