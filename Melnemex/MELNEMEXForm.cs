/*
 * The main administration window switches among four views: log, users, storage and integrity. A
 * toolbar button or menu item calls one of the proc methods, which shows one view, syncs the
 * toolbar and menu check marks, points the Action menu at that view's context menu, and records
 * the page index in nCurrentPage. On Load, ApplyOptions restores the window bounds, column widths,
 * splitters, current view and flags from BeltatraUsr.Options, and then the views load their data.
 * On Closing, StoreOptions writes the same keys back under SectionName and stops the separate log
 * window if it is running. Storage actions act on BeltatraStg.Storages.Error through stgControl:
 * restore from a zip backup, clear it, or open one record in UnlDocDialog.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

using obveza.Common.Ui.Forms;
using obveza.Logs;
using obveza.Tools;
using beltatra.MELNEMEX.Properties;
using beltatra.Cfg.Helpers;
using beltatra.Common;
using beltatra.Common.Tools;
using beltatra.Common.UI;
using beltatra.Log.UI;
using beltatra.Stg;
using beltatra.Usr;

namespace beltatra.MELNEMEX
{
	public class MELNEMEXForm : BaseMainForm
	{
		/// <summary>
		/// Caption passed to ObvezaLog when the constructor logs the application opening.
		/// </summary>
		private string ACTION = Resources.melnemexAdministratorIB;
		/// <summary>
		/// Section under which every option in StoreOptions and ApplyOptions is kept.
		/// </summary>
		private string SectionName = Resources.melnemexMELNEMEX;
		/// <summary>
		/// Persisted as "1" or "0" under FlagFilter; LogForm_StateFormClosing copies it onto the
		/// log toggle's check marks.
		/// </summary>
		private bool flagFilter;

		private StgControl stgControl;
		private Storage_View storage_View;
		/// <summary>
		/// Index of the visible view: 0 log, 1 users, 2 storage, 3 integrity. SwitchTo and
		/// procCaseRefresh branch on the same values, and StoreOptions saves it as CurrentView.
		/// </summary>
		internal int nCurrentPage;

		/// <summary>
		/// Created on first use by procLogView; its target View_FormClosing passes the closing
		/// event to UpdateUI through Invoke.
		/// </summary>
		private FormClosingEventHandler onViewFormClose = null;

		private System.Windows.Forms.ToolStripSeparator menuItem8;
		private System.Windows.Forms.ToolStripSeparator menuItem13;
		private ToolStripButton toolBarButtonExit;
		private ToolStripSeparator toolBarButtonSep1;

		private ToolStrip toolBar;

		private Panel panelView;
		private MenuStrip mainMenu;
		private User_View user_View;
		private IntegrityView integrity_view;

		private LogCfgPageMelnemex logView;
		private System.Windows.Forms.ToolStripMenuItem menuItemFile;
		private System.Windows.Forms.ToolStripMenuItem menuItemExit;
		private System.Windows.Forms.ToolStripMenuItem menuItemForm;
		private System.Windows.Forms.ToolStripMenuItem menuItemUsers;
		private System.Windows.Forms.ToolStripMenuItem menuItemLogs;
		private System.Windows.Forms.ToolStripMenuItem menuItemLog;
		private System.Windows.Forms.ToolStripMenuItem menuItemStorage;
		private System.Windows.Forms.ToolStripMenuItem menuItemHelp;
		private System.Windows.Forms.ToolStripMenuItem menuItemAbout;
		private ToolStripButton toolBarButtonLog;
		private ToolStripButton toolBarButtonLogs;
		private ToolStripButton toolBarButtonUsers;
		private ToolStripButton toolBarButtonStorage;
		private ToolStripSeparator toolBarButtonSep2;
		private ToolStripButton toolBarButtonRefresh;
		private System.Windows.Forms.ToolStripMenuItem menuItemAction;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolStripMenuItem menuItemCallHelp;
		private System.Windows.Forms.ToolStripSeparator toolBarButtonSep4;
		/// <summary>
		/// Set to this form's refresh button in the constructor, so the button can be reached
		/// through the class as well as through the form.
		/// </summary>
		public static ToolStripButton toolBarBtnR;
		public static ToolStripButton toolBarBtnF;
		public static ToolStripButton toolBarBtnNF;
		public static ToolStripButton toolBarBtnS;
		private System.Windows.Forms.Panel panelFilter;
		private System.Windows.Forms.Button buttonClear;
		private System.Windows.Forms.Button buttonC;
		private System.Windows.Forms.Button buttonF;
		public System.Windows.Forms.TextBox TB_Text;
		private System.Windows.Forms.Label label8;
		public System.Windows.Forms.TextBox TB_Action;
		private System.Windows.Forms.Label label7;
		public System.Windows.Forms.TextBox TB_User;
		private System.Windows.Forms.Label label5;
		public System.Windows.Forms.TextBox TB_Comp;
		private System.Windows.Forms.Label label6;
		public AMS.TextBox.DateTimeTextBox TB_DataTime1;
		public AMS.TextBox.DateTimeTextBox TB_DataTime;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox CB_Type;
		private System.Windows.Forms.Label label1;
		private ContextMenuStrip contextMenuStg;
		private ContextMenuStrip contextMenuIntegrity;
		private System.Windows.Forms.ToolStripMenuItem menuItemClear;
		private System.Windows.Forms.ToolStripMenuItem menuItemRestore;
		private ToolStripSeparator menuSep;
		private ToolStripMenuItem menuItemUnload;

		public static PanelsControl panelsControl1;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripMenuItem tsmBtn;
		private ToolStripButton toolBarButtonIntegrity;
		private ToolStripMenuItem menuItemIntegrity;
		private ToolStripMenuItem menuItemIntegrity_integrityButton;
		private ToolStripMenuItem menuItemUnloadRKS;


		public MELNEMEXForm()
		{
			// The designer's controls must exist before the rest of the constructor, because later
			// steps dereference stgControl and integrity_view.
			this.InitializeComponent();

			// panelsControl1 is static, so each new MELNEMEXForm replaces the shared instance. It sits
			// just under the toolbar at y 140 and stretches with the form's bottom, left and right
			// edges.
			MELNEMEXForm.panelsControl1 = new PanelsControl();
			MELNEMEXForm.panelsControl1.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left)
						| AnchorStyles.Right)));
			MELNEMEXForm.panelsControl1.Location = new System.Drawing.Point(0, 140);
			MELNEMEXForm.panelsControl1.Name = "panelsControl1";
			MELNEMEXForm.panelsControl1.Size = new System.Drawing.Size(998, 25);
			MELNEMEXForm.panelsControl1.TabIndex = 3;

			// Layout is suspended while the panel is added, and ResumeLayout(true) then lays out
			// the form once with the new child in place.
			this.SuspendLayout();
			this.Controls.Add(MELNEMEXForm.panelsControl1);
			this.ResumeLayout(true);

			ObvezaLog.Print(LogMsgTypes.Information, Resources.melnemexAppOpening, ACTION);

			toolBarBtnR = this.toolBarButtonRefresh;
			this.Icon = beltatraRes.TitleIcon;
			ApplicationIcon.Icon = this.Icon;

			// This overrides the PrintEnabled = true that InitializeComponent gives stgControl.
			this.stgControl.PrintEnabled = false;
			this.stgControl.BeforeDeleteRecord += new OnBeforeDeleteHandler(procOnBeforeDelRec);
			this.stgControl.SelectedRecordsChanged += new EventHandler(procOnSelectedRecordsChanged);

			this.contextMenuStg = new ContextMenuStrip();
			this.contextMenuIntegrity = new ContextMenuStrip();

			// The storage context menu is built in code rather than in the designer. procStorage
			// installs it as the Action menu's dropdown.
			this.menuItemClear = new ToolStripMenuItem(Resources.melnemexCleaning, null, new EventHandler(this.menuItemClear_Click));
			this.menuItemRestore = new ToolStripMenuItem(Resources.melnemexRepairing, null, new EventHandler(this.menuItemRestore_Click));
			this.menuSep = new ToolStripSeparator();
			this.menuItemUnloadRKS = new ToolStripMenuItem(Resources.melnemexUploadingToFile, null, new EventHandler(this.menuItemUnloadRKS_Click));

			// The handler is a method of integrity_view, so this line must run after
			// InitializeComponent has created that view.
			this.menuItemIntegrity_integrityButton = new ToolStripMenuItem(Resources.melnemexSoftwareChecking, null, new EventHandler(integrity_view.bCheck_Click));

			this.contextMenuStg.Items.AddRange(new ToolStripItem[]{
										this.menuItemClear,
										this.menuItemRestore,
										this.menuSep,
										this.menuItemUnloadRKS});
			this.contextMenuIntegrity.Items.AddRange(new ToolStripItem[]{
										this.menuItemIntegrity_integrityButton});
		}

		/// <summary>
		/// Starts the message loop on a new main form. An exception that escapes the form's
		/// constructor or its message loop is shown in ErrorBox instead of ending the process
		/// unhandled.
		/// </summary>
		public static void Run()
		{
			try
			{
				Application.Run(new MELNEMEXForm());
			}
			catch (Exception exc)
			{
				ErrorBox.Show(exc, true);
			}
		}

		private void StoreOptions()
		{
			// The bounds are saved only in the normal state, so a window closed minimized or
			// maximized keeps the last normal bounds saved earlier.
			if ((this.WindowState != FormWindowState.Minimized) && (this.WindowState != FormWindowState.Maximized))
			{
				BeltatraUsr.Options.Set(this.SectionName, "MainFramePosition", UserOptions.MergeParamString(new int[] {
																												this.Left, this.Top, this.Width, this.Height}));
			}
			BeltatraUsr.Options.Set(this.SectionName, "CurrentView", this.nCurrentPage.ToString());

			BeltatraUsr.Options.Set(this.SectionName, "FlagFilter", this.flagFilter ? "1" : "0");
			// Each column list is saved in the order ApplyOptions reads it back: 6 log columns, 4
			// user columns, 8 storage columns and 2 integrity columns.
			BeltatraUsr.Options.Set(this.SectionName, "LogColumns", UserOptions.MergeParamString(new int[] {
				this.logView.listViewProtocols.Columns[0].Width, this.logView.listViewProtocols.Columns[1].Width,
				this.logView.listViewProtocols.Columns[2].Width, this.logView.listViewProtocols.Columns[3].Width,
				this.logView.listViewProtocols.Columns[4].Width, this.logView.listViewProtocols.Columns[5].Width
			}));
			BeltatraUsr.Options.Set(this.SectionName, "LogPosSplitter", this.logView.splitter1.SplitPosition.ToString());
			BeltatraUsr.Options.Set(this.SectionName, "UsersColumns", UserOptions.MergeParamString(new int[] {
				this.user_View.listViewUsers.Columns[0].Width, this.user_View.listViewUsers.Columns[1].Width,
				this.user_View.listViewUsers.Columns[2].Width, this.user_View.listViewUsers.Columns[3].Width
			}));
			BeltatraUsr.Options.Set(this.SectionName, "StgPosSplitter", this.storage_View.splitter1.SplitPosition.ToString());
			BeltatraUsr.Options.Set(this.SectionName, "StorageColumns", UserOptions.MergeParamString(new int[] {
				this.storage_View.listViewStorage.Columns[0].Width, this.storage_View.listViewStorage.Columns[1].Width,
				this.storage_View.listViewStorage.Columns[2].Width, this.storage_View.listViewStorage.Columns[3].Width,
				this.storage_View.listViewStorage.Columns[4].Width, this.storage_View.listViewStorage.Columns[5].Width,
				this.storage_View.listViewStorage.Columns[6].Width, this.storage_View.listViewStorage.Columns[7].Width,
			}));
			BeltatraUsr.Options.Set(this.SectionName, "IntegrityColumns", UserOptions.MergeParamString(new int[] {
				this.integrity_view.lv1.Columns[0].Width, this.integrity_view.lv1.Columns[1].Width
			}));
			// stgControl.Storage is assigned in MELNEMEXForm_Load, so this line depends on Load
			// having run before the form closes.
			this.stgControl.StoreOptionsControl(this.SectionName, this.stgControl.Storage.NickName);
			BeltatraUsr.Options.Set(this.SectionName, "BtnText", this.tsmBtn.Checked ? "1" : "0");
			BeltatraUsr.Options.Set(this.SectionName, "ViewLog", this.toolBarButtonLog.Checked ? "1" : "0");
		}

		private void ApplyOptions()
		{
			// A stored value is used only if it parses to exactly the expected count. For example,
			// "100, 100, 500, 400" gives four ints and sets Left, Top, Width and Height; any other
			// count leaves the designer's size.
			int[] position = UserOptions.ParseParamString(BeltatraUsr.Options.Get(this.SectionName, "MainFramePosition", "100, 100, 500, 400"));
			if (position.Length == 4)
			{
				this.SuspendLayout();
				this.Left = position[0];
				this.Top = position[1];
				this.Width = position[2];
				this.Height = position[3];
				this.ResumeLayout();
			}
			int[] logColumns = UserOptions.ParseParamString(BeltatraUsr.Options.Get(this.SectionName, "LogColumns", "20, 130, 100, 100, 180, 100"));
			if (logColumns.Length == 6)
			{
				this.SuspendLayout();
				for (int i = 0; i < 6; i++)
				{
					this.logView.listViewProtocols.Columns[i].Width = logColumns[i];
				}
				this.ResumeLayout();
			}
			// Convert.ToInt32 with base 10 throws on a stored value that is not a number, and the
			// exception escapes this method into the Load handler.
			this.logView.splitter1.SplitPosition = Convert.ToInt32(BeltatraUsr.Options.Get(this.SectionName, "LogPosSplitter", "100"), 10);
			int[] usersColumns = UserOptions.ParseParamString(BeltatraUsr.Options.Get(this.SectionName, "UsersColumns", "20, 110, 160, 190"));
			if (usersColumns.Length == 4)
			{
				this.SuspendLayout();
				for (int i = 0; i < 4; i++)
				{
					this.user_View.listViewUsers.Columns[i].Width = usersColumns[i];
				}
				this.ResumeLayout();
			}
			int[] stgColumns = UserOptions.ParseParamString(BeltatraUsr.Options.Get(this.SectionName, "StorageColumns", "20, 130, 130, 60, 80, 110, 60"));
			if (stgColumns.Length == 8)
			{
				this.SuspendLayout();
				for (int i = 0; i < 8; i++)
				{
					this.storage_View.listViewStorage.Columns[i].Width = stgColumns[i];
				}
				this.ResumeLayout();
			}
			this.storage_View.splitter1.SplitPosition = Convert.ToInt32(BeltatraUsr.Options.Get(this.SectionName, "StgPosSplitter", "100"), 10);
			int[] integrityColumns = UserOptions.ParseParamString(BeltatraUsr.Options.Get(this.SectionName, "IntegrityColumns", "160, 190"));
			if (integrityColumns.Length == 2)
			{
				this.SuspendLayout();
				for (int i = 0; i < 2; i++)
				{
					this.integrity_view.lv1.Columns[i].Width = integrityColumns[i];
				}
				this.ResumeLayout();
			}
			// The view is restored only after all column widths are set. A stored index outside 0
			// to 3 matches no case in SwitchTo, so no view is switched.
			int nView = Convert.ToInt32(BeltatraUsr.Options.Get(this.SectionName, "CurrentView", "0"), 10);
			this.SwitchTo(nView);
			this.flagFilter = BeltatraUsr.Options.Get(this.SectionName, "FlagFilter", "0") == "1";

			this.toolBarButtonLog.Checked = BeltatraUsr.Options.Get(this.SectionName, "ViewLog", "0") == "1";
			// The log window is started only if it was open when the form last closed and is not
			// already running.
			if (this.toolBarButtonLog.Checked && !LogFormRev3.IsInited)
			{
				this.procLogView();
			}
			this.tsmBtn.Checked = BeltatraUsr.Options.Get(SectionName, "BtnText", "0") == "1";
			// The handler is called directly because assigning Checked its current value raises no
			// CheckedChanged, and the toolbar display style must be applied either way.
			this.tsmBtn_CheckedChanged(null, null);
		}

		/// <summary>
		/// Maps a persisted page index to its view method, using the same numbering as
		/// nCurrentPage.
		/// </summary>
		private void SwitchTo(int nIndex)
		{
			switch (nIndex)
			{
				case 0:
					this.procLog();
					break;
				case 1:
					this.procUsers();
					break;
				case 2:
					this.procStorage();
					break;
				case 3:
					this.procIntegrity();
					break;
			}
		}

		private void procExit()
		{
			this.Close();
		}

		/// <summary>
		/// Each of the four view methods below sets the same group of controls: one toolbar button
		/// and one menu item checked, the others cleared, one view visible and docked to fill, and
		/// the Action menu pointed at that view's context menu. The Action menu is enabled only
		/// when that menu has items. panelsControl1 is shown only on the log view.
		/// </summary>
		private void procLog()
		{
			this.toolBarButtonLogs.Checked = true;
			this.toolBarButtonUsers.Checked = false;
			this.toolBarButtonStorage.Checked = false;
			this.toolBarButtonIntegrity.Checked = false;
			panelsControl1.Visible = true;
			this.nCurrentPage = 0;
			this.logView.Visible = true;
			this.logView.Dock = DockStyle.Fill;
			this.user_View.Visible = false;
			this.stgControl.Visible = false;
			this.integrity_view.Visible = false;
			// The Action dropdown is replaced with the view's own context menu, so Action offers
			// the same commands as a right-click on the view.
			this.menuItemAction.DropDown = logView.ContextMenuStrip;
			this.menuItemAction.Enabled = logView.ContextMenuStrip.Items.Count > 0;
			this.menuItemLogs.Checked = true;
			this.menuItemUsers.Checked = false;
			this.menuItemStorage.Checked = false;
			this.menuItemIntegrity.Checked = false;
		}

		private void procUsers()
		{
			this.toolBarButtonUsers.Checked = true;
			this.toolBarButtonLogs.Checked = false;
			this.toolBarButtonStorage.Checked = false;
			this.toolBarButtonIntegrity.Checked = false;
			panelsControl1.Visible = false;
			this.nCurrentPage = 1;
			this.user_View.Visible = true;
			this.user_View.Dock = DockStyle.Fill;
			this.logView.Visible = false;
			this.stgControl.Visible = false;
			this.integrity_view.Visible = false;
			this.menuItemAction.DropDown = this.user_View.ContextMenuStrip;
			this.menuItemAction.Enabled = this.user_View.ContextMenuStrip.Items.Count > 0;
			this.menuItemLogs.Checked = false;
			this.menuItemUsers.Checked = true;
			this.menuItemStorage.Checked = false;
			this.menuItemIntegrity.Checked = false;
		}

		private void procStorage()
		{
			this.toolBarButtonStorage.Checked = true;
			this.toolBarButtonUsers.Checked = false;
			this.toolBarButtonLogs.Checked = false;
			this.toolBarButtonIntegrity.Checked = false;
			panelsControl1.Visible = false;
			this.nCurrentPage = 2;
			this.stgControl.Visible = true;
			this.stgControl.Dock = DockStyle.Fill;
			this.user_View.Visible = false;
			this.logView.Visible = false;
			this.integrity_view.Visible = false;
			this.menuItemAction.DropDown = this.contextMenuStg;
			this.menuItemAction.Enabled = this.contextMenuStg.Items.Count > 0;
			this.menuItemLogs.Checked = false;
			this.menuItemUsers.Checked = false;
			this.menuItemStorage.Checked = true;
			this.menuItemIntegrity.Checked = false;
		}

		private void procIntegrity()
		{
			this.toolBarButtonStorage.Checked = false;
			this.toolBarButtonUsers.Checked = false;
			this.toolBarButtonLogs.Checked = false;
			this.toolBarButtonIntegrity.Checked = true;
			panelsControl1.Visible = false;
			this.nCurrentPage = 3;
			this.integrity_view.Visible = true;
			this.integrity_view.Dock = DockStyle.Fill;
			this.stgControl.Visible = false;
			this.user_View.Visible = false;
			this.logView.Visible = false;
			this.menuItemAction.DropDown = contextMenuIntegrity;
			this.menuItemAction.Enabled = contextMenuIntegrity.Items.Count > 0;
			this.menuItemLogs.Checked = false;
			this.menuItemUsers.Checked = false;
			this.menuItemStorage.Checked = false;
			this.menuItemIntegrity.Checked = true;
		}

		private void menuItemRestore_Click(object sender, EventArgs e)
		{
			this.procRestoreStorage(this.stgControl.Storage);
		}

		private void menuItemClear_Click(object sender, EventArgs e)
		{
			this.procClearStorage();
		}

		private void menuItemUnloadRKS_Click(object sender, EventArgs e)
		{
			this.procUnloadRKS();
		}

		/// <summary>
		/// Suggests NickName + ".zip" as the file name. The action is logged before and after the
		/// restore, so a throwing RestoreStorage leaves only the first entry and shows the
		/// exception in ErrorBox. MsgBox.Show is passed through for any prompts RestoreStorage
		/// raises.
		/// </summary>
		private void procRestoreStorage(IStorageForGui stg)
		{
			try
			{
				var strTitle = Resources.melnemexRestoreStorageFromBackup;
				OpenFileDialog o_File_Dialog = obveza.Tools.LocalizedOpenFileDialog.Create();
				o_File_Dialog.Multiselect = false;
				o_File_Dialog.InitialDirectory = "";
				o_File_Dialog.FileName = stg.NickName + ".zip";
				if (o_File_Dialog.ShowDialog() == DialogResult.OK)
				{
					if (o_File_Dialog.FileName != "")
					{
						ObvezaLog.PrintFileName(LogMsgTypes.Information, strTitle, o_File_Dialog.FileName, Resources.melnemexRestoreStorageFromFile,
							stg.Name, o_File_Dialog.FileName);
						StorageBackup.RestoreStorage(stg, o_File_Dialog.FileName, MsgBox.Show);
						ObvezaLog.PrintArgs(LogMsgTypes.Information, strTitle, Resources.melnemexRestoreStorageComplete, stg.Name);
					}
				}
			}
			catch (Exception exc)
			{
				ErrorBox.Show(exc, true);
			}
		}

		/// <summary>
		/// Does nothing unless the user answers Yes. It then clears the Error storage, logs a
		/// warning with its name, and deletes files in the common log directory.
		/// </summary>
		private void procClearStorage()
		{
			string s_Caption = Resources.melnemexClearStorage;
			string s_Name = null;

			if (MsgBox.Show(Resources.melnemexClearStorageConfirmQuestion1, s_Caption,
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				BeltatraStg.Storages.Error.Clear();
				s_Name = BeltatraStg.Storages.Error.Name;
				ObvezaLog.PrintArgs(LogMsgTypes.Warning, s_Caption, Resources.melnemexClearStorageFromFile, s_Name);
				DirectoryInfo d = new DirectoryInfo(Directories.Common.Log);
				// The pattern matches names that contain a dot and end in "rpt", for example
				// "report.rpt" and "a.xrpt". Each match is deleted with no further prompt.
				FileInfo[] Files = d.GetFiles("*.*rpt");
				foreach (FileInfo file in Files)
				{
					file.Delete();
				}
			}
		}

		/// <summary>
		/// Uses the first selected key; menuItemUnloadRKS is enabled only when exactly one record
		/// is selected. The record's content is written to a randomly named file under the common
		/// Tmp directory, inside a TempFile using block.
		/// </summary>
		private void procUnloadRKS()
		{
			string key = (this.stgControl.SelectedKeys != null) ? 
										this.stgControl.SelectedKeys[0] : null;
			if (key != null)
			{
				string sTmpFile = Path.Combine(Directories.Common.Tmp, Path.GetRandomFileName());
				try
				{
					using (new TempFile(sTmpFile))
					{
						BeltatraStg.Storages.Error.SelectFile(key, sTmpFile);

						StorageAttributes attrs;
						// The attributes provide the record's original file name, which is given
						// to UnlDoc in place of the random temp name.
						BeltatraStg.Storages.Error.SelectAttributes(key, out attrs);
						using (FileStream raw_stream = File.OpenRead(sTmpFile))
						{
							UnlDoc unlDoc = new UnlDoc { Filename = attrs.FileName };
							string preparse = unlDoc.Preparse(raw_stream);
							// A non-null Preparse result is shown as an error, but the dialog
							// still opens afterwards on the same UnlDoc.
							if (preparse != null)
							{
								ErrorBox.Show(Resources.melnemexUnloadForRKS, preparse);
							}
							UnlDocDialog dialog = new UnlDocDialog(unlDoc);
							dialog.ShowDialog();
						}
					}
				}
				catch (Exception exc)
				{
					ErrorBox.Show(exc, true);
				}
			}
		}

		private void procAbout()
		{
			AboutBox.Execute();
		}

		/// <summary>
		/// Works like procUnloadRKS, but on a file the user picks. With CheckFileExists off, a name
		/// that does not exist reaches File.OpenRead, which throws FileNotFoundException; the catch
		/// shows it in ErrorBox.
		/// </summary>
		private void procUnload()
		{
			OpenFileDialog d = obveza.Tools.LocalizedOpenFileDialog.Create();
			d.RestoreDirectory = true;
			d.CheckFileExists = false;
			try
			{
				if (d.ShowDialog() == DialogResult.OK)
				{
					if (d.FileName != "")
					{
						using (FileStream raw_stream = File.OpenRead(d.FileName))
						{
							UnlDoc unlDoc = new UnlDoc { Filename = Path.GetFileName(d.FileName) };
							string preparse = unlDoc.Preparse(raw_stream);
							if (preparse != null)
							{
								ErrorBox.Show(Resources.melnemexConvertToUFEBS, preparse);
							}
							UnlDocDialog dialog = new UnlDocDialog(unlDoc);
							dialog.ShowDialog();
						}
					}
				}
			}
			catch (Exception exc)
			{
				ErrorBox.Show(exc, true);
			}
		}

		private void MELNEMEXForm_Load(object sender, EventArgs e)
		{
			// Options are applied before any data is loaded, so the restored column widths are in
			// place when the lists fill. The storage control reads its own options only after its
			// Storage is assigned.
			this.ApplyOptions();
			this.user_View.LoadData();
			this.logView.LoadData();

			this.stgControl.Storage = BeltatraStg.Storages.Error;
			this.stgControl.ApplyOptionsControl("MELNEMEX", this.stgControl.Storage.NickName);
			this.stgControl.LoadData();
		}

		private void MELNEMEXForm_Closing(object sender, CancelEventArgs e)
		{
			this.StoreOptions();
			// The separate log window is stopped only if it is running, after the options are
			// saved; StoreOptions has already recorded its state under ViewLog.
			if (LogFormRev3.IsInited)
				LogFormRev3.Stop();
		}

		private void menuItemExit_Click(object sender, EventArgs e)
		{
			this.procExit();
		}

		/// <summary>
		/// Each toolbar click is matched against the buttons by identity; the first match runs its
		/// action and returns. Separators and any other item fall through and do nothing.
		/// </summary>
		private void toolBar_ButtonClick(object sender, ToolStripItemClickedEventArgs e)
		{
			if (e.ClickedItem.Equals(this.toolBarButtonExit)) { this.procExit(); return; }
			if (e.ClickedItem.Equals(this.toolBarButtonRefresh)) { procCaseRefresh(); return; }
			if (e.ClickedItem.Equals(this.toolBarButtonLogs)) { this.procLog(); return; }
			if (e.ClickedItem.Equals(this.toolBarButtonUsers)) { this.procUsers(); return; }
			if (e.ClickedItem.Equals(this.toolBarButtonStorage)) { this.procStorage(); return; }
			// toolBarButtonIntegrity also has a Click handler that calls procIntegrity, so one
			// click runs it twice. It sets the same state both times.
			if (e.ClickedItem.Equals(this.toolBarButtonIntegrity)) { this.procIntegrity(); return; }
			if (e.ClickedItem.Equals(this.toolBarButtonLog)) { this.procLogView(); return; }
		}

		/// <summary>
		/// Refresh acts only on the view given by nCurrentPage. On the integrity page it clears the
		/// list and the status text instead of reloading anything.
		/// </summary>
		public void procCaseRefresh()
		{
			switch (nCurrentPage)
			{
				case 0: this.logView.LoadData(); break;
				case 1: this.user_View.RefreshList(); break;
				case 2: this.stgControl.procRefresh(); break;
				case 3:
					this.integrity_view.lv1.Items.Clear();
					this.integrity_view.lState.Text = "";
					break;
			}
		}

		private void menuItemUsers_Click(object sender, EventArgs e)
		{
			this.procUsers();
		}

		private void menuItemLogs_Click(object sender, EventArgs e)
		{
			this.procLog();
		}

		private void menuItemLog_Click(object sender, EventArgs e)
		{
			this.procLogView();
		}

		/// <summary>
		/// Each call toggles the separate log window: it starts the window and subscribes to its
		/// StateFormClosing if it is not running, and stops it otherwise. UpdateUI then makes both
		/// toggles show whether the window is now running.
		/// </summary>
		private void procLogView()
		{
			if (onViewFormClose == null)
				onViewFormClose = new FormClosingEventHandler(View_FormClosing);
			if (!LogFormRev3.IsInited)
			{
				LogFormRev3.Start(this);
				LogFormRev3.StateFormClosing += new FormClosingEventHandler(LogForm_StateFormClosing);
			}
			else
			{
				LogFormRev3.Stop();
			}
			UpdateUI();
		}

		private void LogForm_StateFormClosing(object sender, FormClosingEventArgs e)
		{
			// Both log toggles take the value of flagFilter, not the window's running state.
			this.menuItemLog.Checked = this.toolBarButtonLog.Checked = this.flagFilter;
		}

		private void View_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Invoke runs View_FormClosing_ on the thread that owns this form's handle and waits
			// for it to finish, so UpdateUI changes the menu and toolbar only on that thread.
			Invoke(new FormClosingEventHandler(View_FormClosing_), new Object[] { sender, e });
		}

		private void View_FormClosing_(object sender, FormClosingEventArgs e)
		{
			this.UpdateUI();
		}

		public void UpdateUI()
		{
			// The menu item and the toolbar button show the same state, taken from
			// LogFormRev3.IsInited.
			menuItemLog.Checked = toolBarButtonLog.Checked = LogFormRev3.IsInited;
		}

		private void menuItemStorage_Click(object sender, EventArgs e)
		{
			this.procStorage();
		}

		private void menuItemIntegrity_Click(object sender, EventArgs e)
		{
			this.procIntegrity();
		}

		private void menuItemAbout_Click(object sender, EventArgs e)
		{
			this.procAbout();
		}

		private void menuItemUnload_Click(object sender, EventArgs e)
		{
			this.procUnload();
		}

		/// <summary>
		/// Runs before stgControl deletes a record. It writes the record's storage name, id,
		/// document type, number, date, author and file name to the log, then returns true in every
		/// case.
		/// </summary>
		private bool procOnBeforeDelRec(IStorageForGui stg, string key)
		{
			StorageAttributes attrs;
			stg.SelectAttributes(key, out attrs);
			ObvezaLog.PrintFileName(LogMsgTypes.Information, Resources.melnemexMELNEMEX, attrs.FileName,
				Resources.melnemexMessRemovingReport,
				stg.Name, attrs.RecId, attrs.DocType, attrs.EDNo, attrs.EDDate, attrs.EDAuthor, attrs.FileName);
			return true;
		}

		private void procOnSelectedRecordsChanged(object sender, EventArgs e)
		{
			// Unloading needs exactly one selected record. Save, delete and view are enabled for
			// any non-null selection.
			this.menuItemUnloadRKS.Enabled = (stgControl.SelectedKeys != null) &&(stgControl.SelectedKeys.Length == 1);
			this.stgControl.SaveEnabled = this.stgControl.DelEnabled = this.stgControl.ViewEnabled =
					(stgControl.SelectedKeys != null);
		}

		private void tsmBtn_CheckedChanged(object sender, EventArgs e)
		{
			// Every toolbar item, separators included, gets image plus text when tsmBtn is checked
			// and image only when it is not.
			foreach (ToolStripItem item in toolBar.Items)
			{
				item.DisplayStyle = tsmBtn.Checked ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Image;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The designer's components container is disposed only when disposing is true, that is
			// on an explicit Dispose and not from a finalizer.
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new
			 System.ComponentModel.ComponentResourceManager(typeof(MELNEMEXForm));
			this.mainMenu = new System.Windows.Forms.MenuStrip();
			this.menuItemFile = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemUnload = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem13 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemExit = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemForm = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemLogs = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemUsers = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemStorage = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemIntegrity = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemLog = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmBtn = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemAction = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemHelp = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemCallHelp = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItem8 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemAbout = new System.Windows.Forms.ToolStripMenuItem();
			this.toolBar = new System.Windows.Forms.ToolStrip();
			this.toolBarButtonExit = new System.Windows.Forms.ToolStripButton();
			this.toolBarButtonSep1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolBarButtonRefresh = new System.Windows.Forms.ToolStripButton();
			this.toolBarButtonSep2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolBarButtonLogs = new System.Windows.Forms.ToolStripButton();
			this.toolBarButtonUsers = new System.Windows.Forms.ToolStripButton();
			this.toolBarButtonStorage = new System.Windows.Forms.ToolStripButton();
			this.toolBarButtonIntegrity = new System.Windows.Forms.ToolStripButton();
			this.toolBarButtonSep4 = new System.Windows.Forms.ToolStripSeparator();
			this.toolBarButtonLog = new System.Windows.Forms.ToolStripButton();
			this.panelView = new System.Windows.Forms.Panel();
			this.user_View = new beltatra.MELNEMEX.User_View();
			this.stgControl = new beltatra.Common.UI.StgControl();
			this.panelFilter = new System.Windows.Forms.Panel();
			this.buttonClear = new System.Windows.Forms.Button();
			this.buttonC = new System.Windows.Forms.Button();
			this.buttonF = new System.Windows.Forms.Button();
			this.TB_Text = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.TB_Action = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.TB_User = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.TB_Comp = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.TB_DataTime1 = new AMS.TextBox.DateTimeTextBox();
			this.TB_DataTime = new AMS.TextBox.DateTimeTextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.CB_Type = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.logView = new beltatra.MELNEMEX.LogCfgPageMelnemex();
			this.integrity_view = new beltatra.MELNEMEX.IntegrityView();
			this.storage_View = new beltatra.MELNEMEX.Storage_View();
			this.mainMenu.SuspendLayout();
			this.toolBar.SuspendLayout();
			this.panelView.SuspendLayout();
			this.panelFilter.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
			this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemFile,
            this.menuItemForm,
            this.menuItemAction,
            this.menuItemHelp});
			resources.ApplyResources(this.mainMenu, "mainMenu");
			this.mainMenu.Name = "mainMenu";
			// 
			// menuItemFile
			// 
			this.menuItemFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemUnload,
            this.menuItem13,
            this.menuItemExit});
			this.menuItemFile.Name = "menuItemFile";
			resources.ApplyResources(this.menuItemFile, "menuItemFile");
			// 
			// menuItemUnload
			// 
			this.menuItemUnload.Name = "menuItemUnload";
			resources.ApplyResources(this.menuItemUnload, "menuItemUnload");
			this.menuItemUnload.Click += new System.EventHandler(this.menuItemUnload_Click);
			// 
			// menuItem13
			// 
			this.menuItem13.Name = "menuItem13";
			resources.ApplyResources(this.menuItem13, "menuItem13");
			// 
			// menuItemExit
			// 
			resources.ApplyResources(this.menuItemExit, "menuItemExit");
			this.menuItemExit.Name = "menuItemExit";
			this.menuItemExit.Click += new System.EventHandler(this.menuItemExit_Click);
			// 
			// menuItemForm
			// 
			this.menuItemForm.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemLogs,
            this.menuItemUsers,
            this.menuItemStorage,
            this.menuItemIntegrity,
            this.toolStripSeparator2,
            this.menuItemLog,
            this.tsmBtn});
			this.menuItemForm.Name = "menuItemForm";
			resources.ApplyResources(this.menuItemForm, "menuItemForm");
			// 
			// menuItemLogs
			// 
			this.menuItemLogs.CheckOnClick = true;
			resources.ApplyResources(this.menuItemLogs, "menuItemLogs");
			this.menuItemLogs.Name = "menuItemLogs";
			this.menuItemLogs.Click += new System.EventHandler(this.menuItemLogs_Click);
			// 
			// menuItemUsers
			// 
			this.menuItemUsers.CheckOnClick = true;
			resources.ApplyResources(this.menuItemUsers, "menuItemUsers");
			this.menuItemUsers.Name = "menuItemUsers";
			this.menuItemUsers.Click += new System.EventHandler(this.menuItemUsers_Click);
			// 
			// menuItemStorage
			// 
			this.menuItemStorage.CheckOnClick = true;
			resources.ApplyResources(this.menuItemStorage, "menuItemStorage");
			this.menuItemStorage.Name = "menuItemStorage";
			this.menuItemStorage.Click += new System.EventHandler(this.menuItemStorage_Click);
			// 
			// menuItemIntegrity
			// 
			resources.ApplyResources(this.menuItemIntegrity, "menuItemIntegrity");
			this.menuItemIntegrity.Name = "menuItemIntegrity";
			this.menuItemIntegrity.Click += new System.EventHandler(this.menuItemIntegrity_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
			// 
			// menuItemLog
			// 
			this.menuItemLog.CheckOnClick = true;
			resources.ApplyResources(this.menuItemLog, "menuItemLog");
			this.menuItemLog.Name = "menuItemLog";
			this.menuItemLog.Click += new System.EventHandler(this.menuItemLog_Click);
			// 
			// tsmBtn
			// 
			this.tsmBtn.CheckOnClick = true;
			this.tsmBtn.Name = "tsmBtn";
			resources.ApplyResources(this.tsmBtn, "tsmBtn");
			this.tsmBtn.CheckedChanged += new System.EventHandler(this.tsmBtn_CheckedChanged);
			// 
			// menuItemAction
			// 
			this.menuItemAction.Name = "menuItemAction";
			resources.ApplyResources(this.menuItemAction, "menuItemAction");
			// 
			// menuItemHelp
			// 
			this.menuItemHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemCallHelp,
            this.menuItem8,
            this.menuItemAbout});
			this.menuItemHelp.Name = "menuItemHelp";
			resources.ApplyResources(this.menuItemHelp, "menuItemHelp");
			// 
			// menuItemCallHelp
			// 
			resources.ApplyResources(this.menuItemCallHelp, "menuItemCallHelp");
			this.menuItemCallHelp.Name = "menuItemCallHelp";
			// 
			// menuItem8
			// 
			this.menuItem8.Name = "menuItem8";
			resources.ApplyResources(this.menuItem8, "menuItem8");
			// 
			// menuItemAbout
			// 
			resources.ApplyResources(this.menuItemAbout, "menuItemAbout");
			this.menuItemAbout.Name = "menuItemAbout";
			this.menuItemAbout.Click += new System.EventHandler(this.menuItemAbout_Click);
			// 
			// toolBar
			// 
			this.toolBar.AllowDrop = true;
			this.toolBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolBar.ImageScalingSize = new System.Drawing.Size(24, 24);
			this.toolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolBarButtonExit,
            this.toolBarButtonSep1,
            this.toolBarButtonRefresh,
            this.toolBarButtonSep2,
            this.toolBarButtonLogs,
            this.toolBarButtonUsers,
            this.toolBarButtonStorage,
            this.toolBarButtonIntegrity,
            this.toolBarButtonSep4,
            this.toolBarButtonLog});
			resources.ApplyResources(this.toolBar, "toolBar");
			this.toolBar.Name = "toolBar";
			this.toolBar.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolBar_ButtonClick);
			// 
			// toolBarButtonExit
			// 
			resources.ApplyResources(this.toolBarButtonExit, "toolBarButtonExit");
			this.toolBarButtonExit.Name = "toolBarButtonExit";
			this.toolBarButtonExit.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
			// 
			// toolBarButtonSep1
			// 
			this.toolBarButtonSep1.Name = "toolBarButtonSep1";
			resources.ApplyResources(this.toolBarButtonSep1, "toolBarButtonSep1");
			// 
			// toolBarButtonRefresh
			// 
			resources.ApplyResources(this.toolBarButtonRefresh, "toolBarButtonRefresh");
			this.toolBarButtonRefresh.Name = "toolBarButtonRefresh";
			// 
			// toolBarButtonSep2
			// 
			this.toolBarButtonSep2.Name = "toolBarButtonSep2";
			resources.ApplyResources(this.toolBarButtonSep2, "toolBarButtonSep2");
			// 
			// toolBarButtonLogs
			// 
			resources.ApplyResources(this.toolBarButtonLogs, "toolBarButtonLogs");
			this.toolBarButtonLogs.Name = "toolBarButtonLogs";
			// 
			// toolBarButtonUsers
			// 
			resources.ApplyResources(this.toolBarButtonUsers, "toolBarButtonUsers");
			this.toolBarButtonUsers.Name = "toolBarButtonUsers";
			// 
			// toolBarButtonStorage
			// 
			resources.ApplyResources(this.toolBarButtonStorage, "toolBarButtonStorage");
			this.toolBarButtonStorage.Name = "toolBarButtonStorage";
			// 
			// toolBarButtonIntegrity
			// 
			resources.ApplyResources(this.toolBarButtonIntegrity, "toolBarButtonIntegrity");
			this.toolBarButtonIntegrity.Name = "toolBarButtonIntegrity";
			this.toolBarButtonIntegrity.Click += new System.EventHandler(this.menuItemIntegrity_Click);
			// 
			// toolBarButtonSep4
			// 
			this.toolBarButtonSep4.Name = "toolBarButtonSep4";
			resources.ApplyResources(this.toolBarButtonSep4, "toolBarButtonSep4");
			// 
			// toolBarButtonLog
			// 
			resources.ApplyResources(this.toolBarButtonLog, "toolBarButtonLog");
			this.toolBarButtonLog.Name = "toolBarButtonLog";
			// 
			// panelView
			// 
			this.panelView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelView.Controls.Add(this.user_View);
			this.panelView.Controls.Add(this.stgControl);
			this.panelView.Controls.Add(this.panelFilter);
			this.panelView.Controls.Add(this.logView);
			this.panelView.Controls.Add(this.integrity_view);
			this.panelView.Controls.Add(this.storage_View);
			resources.ApplyResources(this.panelView, "panelView");
			this.panelView.Name = "panelView";
			// 
			// user_View
			// 
			resources.ApplyResources(this.user_View, "user_View");
			this.user_View.Name = "user_View";
			// 
			// stgControl
			// 
			this.stgControl.DelEnabled = true;
			this.stgControl.SetFilter(null);
			this.stgControl.FocusedKey = null;
			resources.ApplyResources(this.stgControl, "stgControl");
			this.stgControl.MultiSelect = true;
			this.stgControl.Name = "stgControl";
			this.stgControl.PrintEnabled = true;
			this.stgControl.SaveEnabled = true;
			this.stgControl.SelectedKeys = null;
			this.stgControl.StatusBarText = "";
			this.stgControl.Storage = null;
			this.stgControl.TerminateRefresh = false;
			this.stgControl.ToolBarVisible = false;
			this.stgControl.ViewEnabled = true;
			// 
			// panelFilter
			// 
			this.panelFilter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelFilter.Controls.Add(this.buttonClear);
			this.panelFilter.Controls.Add(this.buttonC);
			this.panelFilter.Controls.Add(this.buttonF);
			this.panelFilter.Controls.Add(this.TB_Text);
			this.panelFilter.Controls.Add(this.label8);
			this.panelFilter.Controls.Add(this.TB_Action);
			this.panelFilter.Controls.Add(this.label7);
			this.panelFilter.Controls.Add(this.TB_User);
			this.panelFilter.Controls.Add(this.label5);
			this.panelFilter.Controls.Add(this.TB_Comp);
			this.panelFilter.Controls.Add(this.label6);
			this.panelFilter.Controls.Add(this.TB_DataTime1);
			this.panelFilter.Controls.Add(this.TB_DataTime);
			this.panelFilter.Controls.Add(this.label4);
			this.panelFilter.Controls.Add(this.label3);
			this.panelFilter.Controls.Add(this.label2);
			this.panelFilter.Controls.Add(this.CB_Type);
			this.panelFilter.Controls.Add(this.label1);
			resources.ApplyResources(this.panelFilter, "panelFilter");
			this.panelFilter.Name = "panelFilter";
			// 
			// buttonClear
			// 
			resources.ApplyResources(this.buttonClear, "buttonClear");
			this.buttonClear.Name = "buttonClear";
			// 
			// buttonC
			// 
			this.buttonC.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.buttonC, "buttonC");
			this.buttonC.Name = "buttonC";
			// 
			// buttonF
			// 
			this.buttonF.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.buttonF, "buttonF");
			this.buttonF.Name = "buttonF";
			// 
			// TB_Text
			// 
			this.TB_Text.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.TB_Text, "TB_Text");
			this.TB_Text.Name = "TB_Text";
			// 
			// label8
			// 
			resources.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";
			// 
			// TB_Action
			// 
			this.TB_Action.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.TB_Action, "TB_Action");
			this.TB_Action.Name = "TB_Action";
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			// 
			// TB_User
			// 
			this.TB_User.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.TB_User, "TB_User");
			this.TB_User.Name = "TB_User";
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// TB_Comp
			// 
			this.TB_Comp.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.TB_Comp, "TB_Comp");
			this.TB_Comp.Name = "TB_Comp";
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// TB_DataTime1
			// 
			this.TB_DataTime1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.TB_DataTime1.Flags = 196608;
			resources.ApplyResources(this.TB_DataTime1, "TB_DataTime1");
			this.TB_DataTime1.Name = "TB_DataTime1";
			this.TB_DataTime1.RangeMax = new System.DateTime(9998, 12, 31, 23, 59, 59, 0);
			this.TB_DataTime1.RangeMin = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.TB_DataTime1.ShowSeconds = false;
			// 
			// TB_DataTime
			// 
			this.TB_DataTime.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.TB_DataTime.Flags = 196608;
			resources.ApplyResources(this.TB_DataTime, "TB_DataTime");
			this.TB_DataTime.Name = "TB_DataTime";
			this.TB_DataTime.RangeMax = new System.DateTime(9998, 12, 31, 23, 59, 59, 0);
			this.TB_DataTime.RangeMin = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.TB_DataTime.ShowSeconds = false;
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// CB_Type
			// 
			this.CB_Type.Items.AddRange(new object[] {
            resources.GetString("CB_Type.Items"),
            resources.GetString("CB_Type.Items1"),
            resources.GetString("CB_Type.Items2"),
            resources.GetString("CB_Type.Items3")});
			resources.ApplyResources(this.CB_Type, "CB_Type");
			this.CB_Type.Name = "CB_Type";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// logView
			// 
			resources.ApplyResources(this.logView, "logView");
			this.logView.Name = "logView";
			// 
			// integrity_view
			// 
			resources.ApplyResources(this.integrity_view, "integrity_view");
			this.integrity_view.Name = "integrity_view";
			// 
			// storage_View
			// 
			resources.ApplyResources(this.storage_View, "storage_View");
			this.storage_View.Name = "storage_View";
			// 
			// MELNEMEXForm
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.panelView);
			this.Controls.Add(this.toolBar);
			this.Controls.Add(this.mainMenu);
			this.MainMenuStrip = this.mainMenu;
			this.Name = "MELNEMEXForm";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MELNEMEXForm_Closing);
			this.Load += new System.EventHandler(this.MELNEMEXForm_Load);
			this.mainMenu.ResumeLayout(false);
			this.mainMenu.PerformLayout();
			this.toolBar.ResumeLayout(false);
			this.toolBar.PerformLayout();
			this.panelView.ResumeLayout(false);
			this.panelFilter.ResumeLayout(false);
			this.panelFilter.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
