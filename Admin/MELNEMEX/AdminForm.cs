/*
 * Hosts three administration views (users, storages, backups) in one panel, shows one at a time
 * and routes menu items and toolbar buttons to shared proc methods. The constructor pairs each
 * view with its menu item and toolbar button. On Load, saved window and view options are applied
 * and the user may be offered a clean-up of old records in five storages. SwitchTo saves the
 * outgoing view, loads the incoming one and moves that view's action menu under Actions. On
 * Closing, the current view is saved and options are stored. A separate log window can be toggled,
 * and the log check marks follow its state.
 */
using obveza.Logs;
using obveza.Tools;
using obveza.Transport;
using beltatra.Admin.Properties;
using beltatra.Cfg;
using beltatra.Cfg.ConfigMappers;
using beltatra.Cfg.EnumTypes;
using beltatra.Common.Tools;
using beltatra.Common.UI;
using beltatra.Log.UI;
using beltatra.Stg;
using beltatra.Usr;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace beltatra.MELNEMEX
{
	public class AdminForm : beltatra.Common.UI.BaseMainForm
	{
		/// <summary>
		/// Index 0 is users, 1 storages and 2 backups; nCurrentPage, the stored "CurrentView"
		/// option and procUsers/procStorage/procBackup all use this numbering.
		/// </summary>
		private beltatra.MELNEMEX.AdminForm.ViewInfo[] Views;

		private const string SectionName = "Admin";

		private FormClosingEventHandler onViewFormClose;

		private MenuStrip mainMenu;

		private ToolStripMenuItem menuItemFile;

		private ToolStripMenuItem miExit;

		private ToolStripMenuItem menuItemView;

		private ToolStripMenuItem menuItemLog;

		private ToolStripMenuItem menuItemHelp;

		private ToolStripMenuItem menuItemHelpContent;

		private ToolStripSeparator menuItem9;

		private ToolStripMenuItem menuItemHelpAbout;

		private StatusBar statusBar;

		private ImageList imageListToolBar;

		private ToolStripMenuItem menuItemViewUsers;

		private ToolStripMenuItem menuItemViewStg;

		private ImageList imageListUsers;

		private ToolStrip toolBar;

		private ToolStripButton toolBarButtonExit;

		private ToolStripSeparator toolBarButtonSep1;

		private ToolStripButton toolBarButtonConfig;

		private ToolStripButton toolBarButtonUser;

		private ToolStripButton toolBarButtonStorage;

		private ToolStripSeparator toolBarButtonSep2;

		private ToolStripButton toolBarButtonLog;

		private ToolStripMenuItem menuItemActions;

		private Panel panelView;

		private ToolStripMenuItem miOpenDay;

		private StatusBarPanel sbpProcDate;

		private StorageView viewStorages;

		private StatusBarPanel sbpText;

		private ToolStripButton toolBarButtonBackup;

		private ToolStripMenuItem menuItemViewBck;

		private BackupView viewBackup;

		private ToolStripMenuItem miUnload;

		private ToolStripSeparator toolStripSeparator1;

		private ToolStripSeparator toolStripSeparator2;

		private ToolStripMenuItem miConfig;

		private ToolStripSeparator toolStripSeparator4;

		private ToolStripMenuItem tsmBtn;

		private ToolStripMenuItem miArchStg;

		private UserView viewUsers;

		private IContainer components;

		private ToolStripMenuItem menuItemChangeFolders;

		/// <summary>
		/// -1 means no view has been shown yet; SwitchTo and AdminForm_Closing skip saving a
		/// previous view while the index is outside Views.
		/// </summary>
		private int nCurrentPage = -1;

		/// <summary>
		/// Source label passed to ObvezaLog and StorageBackup.ClearStorage.
		/// </summary>
		internal string ACTION = Resources.Admin;

		/// <summary>
		/// InitializeComponent must run first because it creates the views, menu items and buttons
		/// that are wired and wrapped below. No view is visible after construction; the first
		/// SwitchTo happens in ApplyOptions on Load.
		/// </summary>
		public AdminForm()
		{
			this.InitializeComponent();
			// Every record deletion in the storage view first passes through
			// procOnBeforeDeleteRecordStgView, which writes a log entry.
			this.viewStorages.BeforeDeleteRecordStgView += new OnBeforeDeleteHandler(this.procOnBeforeDeleteRecordStgView);
			// Each ViewInfo constructor hides its view, docks it to fill the panel and throws if
			// the control does not implement IAdminView.
			beltatra.MELNEMEX.AdminForm.ViewInfo[] array = new beltatra.MELNEMEX.AdminForm.ViewInfo[3];
			array[0] = new beltatra.MELNEMEX.AdminForm.ViewInfo(this.viewUsers, this.menuItemViewUsers, this.toolBarButtonUser);
			array[1] = new beltatra.MELNEMEX.AdminForm.ViewInfo(this.viewStorages, this.menuItemViewStg, this.toolBarButtonStorage);
			array[2] = new beltatra.MELNEMEX.AdminForm.ViewInfo(this.viewBackup, this.menuItemViewBck, this.toolBarButtonBackup);
			this.Views = array;
			ObvezaLog.Print(LogMsgTypes.Information, this.ACTION, Resources.AppStart);
			base.Icon = beltatraRes.TitleIcon;
			ApplicationIcon.Icon = this.Icon;
			// The whole form cannot shrink below the storage view's minimum size.
			this.MinimumSize = new Size(this.viewStorages.MinimumSize.Width, this.viewStorages.MinimumSize.Height);
			this.UpdateUI();
		}

		/// <summary>
		/// Blocks while the form's message loop runs; an exception that escapes it is shown in an
		/// error box instead of ending the process unreported.
		/// </summary>
		public static void Run()
		{
			try
			{
				Application.Run(new AdminForm());
			}
			catch (Exception exception)
			{
				beltatra.Common.UI.ErrorBox.Show(exception, true);
			}
		}

		/// <summary>
		/// Writes the options that ApplyOptions reads back, under the "Admin" section; flags are
		/// stored as "1" or "0". Each view then stores its own options.
		/// </summary>
		private void StoreOptions()
		{
			// Bounds are saved only in the normal state, so a minimized or maximized window keeps
			// the last normal bounds on disk.
			if (base.WindowState != FormWindowState.Minimized && base.WindowState != FormWindowState.Maximized)
			{
				beltatra.Usr.BeltatraUsr.Options.Set(beltatra.MELNEMEX.AdminForm.SectionName, "FormPosition", UserOptions.MergeParamString(new int[] { base.Left, base.Top, base.Width, base.Height }));
			}
			beltatra.Usr.BeltatraUsr.Options.Set(beltatra.MELNEMEX.AdminForm.SectionName, "CurrentView", this.nCurrentPage.ToString());
			UserOptions options = beltatra.Usr.BeltatraUsr.Options;
			string sectionName = beltatra.MELNEMEX.AdminForm.SectionName;
			bool @checked = this.tsmBtn.Checked;
			options.Set(sectionName, "BtnText", (@checked ? "1" : "0"));
			UserOptions userOption = beltatra.Usr.BeltatraUsr.Options;
			string str = beltatra.MELNEMEX.AdminForm.SectionName;
			bool flag = this.toolBarButtonLog.Checked;
			userOption.Set(str, "ViewLog", (flag ? "1" : "0"));
			this.Views[0].av.StoreOptions();
			this.Views[1].av.StoreOptions();
			this.Views[2].av.StoreOptions();
		}

		private void ApplyOptions()
		{
			// Without a stored value, the default "100,100, 500, 400" is used; the bounds are
			// applied only when exactly four numbers come back, in the order left, top, width,
			// height.
			int[] numArray = UserOptions.ParseParamString(beltatra.Usr.BeltatraUsr.Options.Get(beltatra.MELNEMEX.AdminForm.SectionName, "FormPosition", "100,100, 500, 400"));
			int[] numArray1 = numArray;
			if ((int)numArray1.Length == 4)
			{
				base.SuspendLayout();
				base.Left = numArray1[0];
				base.Top = numArray1[1];
				base.Width = numArray1[2];
				base.Height = numArray1[3];
				base.ResumeLayout();
			}
			this.Views[0].av.ApplyOptions();
			this.Views[1].av.ApplyOptions();
			this.Views[2].av.ApplyOptions();
			// The stored index is parsed as decimal text; SwitchTo turns any out-of-range value
			// into 0, so a stored 5 opens the users view.
			int num = Convert.ToInt32(beltatra.Usr.BeltatraUsr.Options.Get(beltatra.MELNEMEX.AdminForm.SectionName, "CurrentView", "0"), 10);
			this.SwitchTo(num);
			this.tsmBtn.Checked = beltatra.Usr.BeltatraUsr.Options.Get(beltatra.MELNEMEX.AdminForm.SectionName, "BtnText", "0") == "1";
			// Setting Checked to its current value raises no CheckedChanged, for example false to
			// false, so the handler is called directly to apply the display style.
			this.tsmBtn_CheckedChanged(null, null);
			this.toolBarButtonLog.Checked = beltatra.Usr.BeltatraUsr.Options.Get(beltatra.MELNEMEX.AdminForm.SectionName, "ViewLog", "0") == "1";
			// procLogView toggles the window, so it is called only when the saved state wants the
			// log and it is not already running.
			if (this.toolBarButtonLog.Checked && !beltatra.Log.UI.LogFormRev3.IsInited)
			{
				this.procLogView();
			}
		}

		/// <summary>
		/// Switching works in this order: clamp the index, save the current view, hide it, load the
		/// new one, show it, then replace the Actions drop-down. If SaveData returns false, the
		/// switch is abandoned and the current view stays. Choosing the view already shown still
		/// saves, hides and reloads it.
		/// </summary>
		private void SwitchTo(int nIndex)
		{
			if (nIndex < 0 || nIndex >= (int)this.Views.Length)
			{
				nIndex = 0;
			}
			this.Cursor = Cursors.WaitCursor;
			if (this.nCurrentPage >= 0 && this.nCurrentPage < (int)this.Views.Length)
			{
				if (!this.Views[this.nCurrentPage].av.SaveData())
				{
					this.Cursor = Cursors.Default;
					return;
				}
				this.Views[this.nCurrentPage].Show(false);
			}
			this.nCurrentPage = nIndex;
			this.Views[this.nCurrentPage].av.LoadData();
			this.Views[this.nCurrentPage].Show(true);
			ContextMenuStrip actionMenu = this.Views[this.nCurrentPage].av.GetActionMenu();
			this.menuItemActions.DropDown = actionMenu;
			this.UpdateUI();
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// The log menu item and toolbar button are checked only while LogFormRev3 is running; the
		/// status panel shows the processing date from configuration.
		/// </summary>
		private void UpdateUI()
		{
			ToolStripMenuItem toolStripMenuItem = this.menuItemLog;
			this.toolBarButtonLog.Checked = LogFormRev3.IsInited;
			toolStripMenuItem.Checked = this.toolBarButtonLog.Checked;
			this.sbpProcDate.Text = beltatra.Cfg.ConfigMappers.OperatorConfigMapper.Processing.ProcessingDateAsString;
		}

		private void procExit()
		{
			base.Close();
		}

		private void procConfig()
		{
			(new ConfigView()).ShowDialog();
		}

		private void procUsers()
		{
			this.SwitchTo(0);
		}

		private void procStorage()
		{
			this.SwitchTo(1);
		}

		private void procBackup()
		{
			this.SwitchTo(2);
		}

		/// <summary>
		/// The users view is saved first when it is current, and its result is ignored. After the
		/// open-day process, UpdateUI refreshes the processing date shown in the status bar.
		/// </summary>
		private void procOpenDay()
		{
			if (this.nCurrentPage == 0)
			{
				this.Cursor = Cursors.WaitCursor;
				this.Views[0].av.SaveData();
				this.Cursor = Cursors.Default;
			}
			OpenDayProcess.Open();
			this.UpdateUI();
		}

		/// <summary>
		/// Reuses the parameters saved under "OpenDay"/"prms" (empty if none), switches the dialog
		/// to PROCESS mode and runs it.
		/// </summary>
		private void procArchStg()
		{
			string str = beltatra.Usr.BeltatraUsr.Options.Get("OpenDay", "prms", "");
			OpenDayProcess.dlgPrm.setPrm(str);
			OpenDayProcess.dlgPrm.dlgMode = DlgMode.PROCESS;
			OpenDayPrm.process();
		}

		private void procAbout()
		{
			beltatra.Common.UI.AboutBox.Execute();
		}

		/// <summary>
		/// Only the file name without its folder is given to UnlDoc. A non-null Preparse result is
		/// shown as an error, but the document dialog still opens afterwards. Any failure,
		/// including opening the file, ends in an error box.
		/// </summary>
		private void procUnload()
		{
			OpenFileDialog openFileDialog = LocalizedOpenFileDialog.Create();
			openFileDialog.RestoreDirectory = true;
			try
			{
				if (openFileDialog.ShowDialog() == DialogResult.OK && !(openFileDialog.FileName == ""))
				{
					using (FileStream fileStream = File.OpenRead(openFileDialog.FileName))
					{
						UnlDoc unlDoc = new UnlDoc()
						{
							Filename = Path.GetFileName(openFileDialog.FileName)
						};
						string str = unlDoc.Preparse(fileStream);
						if (str != null)
						{
							beltatra.Common.UI.ErrorBox.Show(Resources.TransformUFEBS, str, LogMsgTypes.None, true);
						}
						(new UnlDocDialog(unlDoc)).ShowDialog();
					}
				}
			}
			catch (Exception exception)
			{
				beltatra.Common.UI.ErrorBox.Show(exception, true);
			}
		}

		/// <summary>
		/// Toggles the log window: starts it when it is not running, otherwise stops it, then
		/// refreshes the check marks.
		/// </summary>
		private void procLogView()
		{
			if (this.onViewFormClose == null)
			{
				this.onViewFormClose = new FormClosingEventHandler(this.View_FormClosing);
			}
			if (!LogFormRev3.IsInited)
			{
				LogFormRev3.Start(this);
				LogFormRev3.StateFormClosing += new FormClosingEventHandler(this.LogForm_StateFormClosing);
			}
			else
			{
				LogFormRev3.Stop();
			}
			this.UpdateUI();
		}

		/// <summary>
		/// When the log window closes on its own, both log check marks are cleared directly.
		/// </summary>
		private void LogForm_StateFormClosing(object sender, FormClosingEventArgs e)
		{
			ToolStripMenuItem toolStripMenuItem = this.menuItemLog;
			this.toolBarButtonLog.Checked = false;
			toolStripMenuItem.Checked = false;
		}

		/// <summary>
		/// Invoke runs the refresh on this form's UI thread and waits for it, so the handler may be
		/// raised from another thread.
		/// </summary>
		private void View_FormClosing(object sender, FormClosingEventArgs e)
		{
			base.Invoke(new FormClosingEventHandler(this.View_FormClosing_), new object[] { sender, e });
		}

		private void View_FormClosing_(object sender, FormClosingEventArgs e)
		{
			this.UpdateUI();
		}

		private void AdminForm_Load(object sender, EventArgs e)
		{
			this.ApplyOptions();
			this.checkStgDates();
		}

		/// <summary>
		/// The configuration stage is set back to Initialized. The current view's save result is
		/// ignored, so closing is never cancelled here. Options are stored before the log window is
		/// stopped.
		/// </summary>
		private void AdminForm_Closing(object sender, CancelEventArgs e)
		{
			beltatraCfg.Common.Stage = ConfigStage.Initialized;
			if (this.nCurrentPage >= 0 && this.nCurrentPage < (int)this.Views.Length)
			{
				this.Views[this.nCurrentPage].av.SaveData();
			}
			this.StoreOptions();
			LogFormRev3.Stop();
		}

		/// <summary>
		/// The clicked item is matched against each button by reference; separators and any other
		/// item do nothing.
		/// </summary>
		private void toolBar_ButtonClick(object sender, ToolStripItemClickedEventArgs e)
		{
			if (e.ClickedItem.Equals(this.toolBarButtonExit))
			{
				this.procExit();
				return;
			}
			if (e.ClickedItem.Equals(this.toolBarButtonConfig))
			{
				this.procConfig();
				return;
			}
			if (e.ClickedItem.Equals(this.toolBarButtonUser))
			{
				this.procUsers();
				return;
			}
			if (e.ClickedItem.Equals(this.toolBarButtonStorage))
			{
				this.procStorage();
				return;
			}
			if (e.ClickedItem.Equals(this.toolBarButtonBackup))
			{
				this.procBackup();
				return;
			}
			if (e.ClickedItem.Equals(this.toolBarButtonLog))
			{
				this.procLogView();
			}
		}

		private void menuItemFileExit_Click(object sender, EventArgs e)
		{
			this.procExit();
		}

		private void menuItemViewConfig_Click(object sender, EventArgs e)
		{
			this.procConfig();
		}

		private void menuItemLog_Click(object sender, EventArgs e)
		{
			this.procLogView();
		}

		private void menuItemViewUsers_Click(object sender, EventArgs e)
		{
			this.procUsers();
		}

		private void menuItemViewStg_Click(object sender, EventArgs e)
		{
			this.procStorage();
		}

		private void menuItemViewBck_Click(object sender, EventArgs e)
		{
			this.procBackup();
		}

		private void menuItemDayOpen_Click(object sender, EventArgs e)
		{
			this.procOpenDay();
		}

		private void miArchStg_Click(object sender, EventArgs e)
		{
			this.procArchStg();
		}

		private void menuItemHelpAbout_Click(object sender, EventArgs e)
		{
			this.procAbout();
		}

		private void menuItemUnload_Click(object sender, EventArgs e)
		{
			this.procUnload();
		}

		/// <summary>
		/// Reads the record's attributes by key and logs its storage name, record id, document
		/// type, ED number, date, author and file name. Always returns true.
		/// </summary>
		private bool procOnBeforeDeleteRecordStgView(IStorageForGui stg, string key)
		{
			StorageAttributes storageAttribute;
			((IStorage)stg).SelectAttributes(key, out storageAttribute);
			ObvezaLog.PrintFileName(LogMsgTypes.Information, Resources.Admin, storageAttribute.FileName, Resources.LogMessageRemoved, new object[] { stg.Name, storageAttribute.RecId, storageAttribute.DocType, storageAttribute.EDNo, storageAttribute.EDDate, storageAttribute.EDAuthor, storageAttribute.FileName });
			return true;
		}

		/// <summary>
		/// Applies to every toolbar item, separators included: image and text when the menu item is
		/// checked, image only otherwise.
		/// </summary>
		private void tsmBtn_CheckedChanged(object sender, EventArgs e)
		{
			foreach (ToolStripItem item in this.toolBar.Items)
			{
				item.DisplayStyle = (this.tsmBtn.Checked ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Image);
			}
		}

		/// <summary>
		/// Runs only when daysAdmin is above zero. The cutoff is now minus daysAdmin, so 30 days on
		/// the 31st gives the 1st of that month at the same time. The Input, Accept, Send, Receive
		/// and Ticket storages are each queried with the cutoff. If any list is non-empty and the
		/// user answers Yes, only the storages whose list was non-empty are cleared.
		/// </summary>
		private void checkStgDates()
		{
			GateParametersWrapper gatePrm = beltatraCfg.GatePrm;
			if (gatePrm.NotificationParameters.daysAdmin > 0)
			{
				DateTime now = DateTime.Now.AddDays((double)(-gatePrm.NotificationParameters.daysAdmin));
				List<string> edDates = ((IStorageForGui)BeltatraStg.Storages.Input).GetEdDates(now);
				List<string> strs = BeltatraStg.Storages.Accept.GetEdDates(now);
				List<string> edDates1 = BeltatraStg.Storages.Send.GetEdDates(now);
				List<string> strs1 = BeltatraStg.Storages.Receive.GetEdDates(now);
				List<string> edDates2 = BeltatraStg.Storages.Ticket.GetEdDates(now);
				if (edDates.Count > 0 || strs.Count > 0 || edDates1.Count > 0 || strs1.Count > 0 || edDates2.Count > 0)
				{
					ExitForm exitForm = new ExitForm(Resources.information, string.Concat(Resources.adminFormClearStoragesCaption, "\r\n", Resources.adminFormClearStoragesText));
					exitForm.HideComboBox();
					if (exitForm.ShowDialog() == DialogResult.Yes)
					{
						if (edDates.Count > 0)
						{
							StorageBackup.ClearStorage((IStorageForGui)BeltatraStg.Storages.Input, this.ACTION, now, gatePrm.NotificationParameters.daysAdmin);
						}
						if (strs.Count > 0)
						{
							StorageBackup.ClearStorage(BeltatraStg.Storages.Accept, this.ACTION, now, gatePrm.NotificationParameters.daysAdmin);
						}
						if (edDates1.Count > 0)
						{
							StorageBackup.ClearStorage(BeltatraStg.Storages.Send, this.ACTION, now, gatePrm.NotificationParameters.daysAdmin);
						}
						if (strs1.Count > 0)
						{
							StorageBackup.ClearStorage(BeltatraStg.Storages.Receive, this.ACTION, now, gatePrm.NotificationParameters.daysAdmin);
						}
						if (edDates2.Count > 0)
						{
							StorageBackup.ClearStorage(BeltatraStg.Storages.Ticket, this.ACTION, now, gatePrm.NotificationParameters.daysAdmin);
						}
					}
				}
			}
		}

		/// <summary>
		/// After the form first appears, the storage view is flagged as shown and loads its data,
		/// whichever view is current.
		/// </summary>
		private void AdminForm_Shown(object sender, EventArgs e)
		{
			this.viewStorages.Shown = true;
			this.viewStorages.LoadData();
		}

		private void menuItemRenameFolders_Click(object sender, EventArgs e)
		{
			(new beltatra.Admin.ChangeFoldersForm()).ShowDialog(this);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates the controls and applies their localized resources. Most Text values are
		/// assigned from Resources after ApplyResources, so those strings are the ones shown. The
		/// Actions item gets no items here; SwitchTo supplies its drop-down.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(AdminForm));
			this.imageListToolBar = new ImageList(this.components);
			this.imageListUsers = new ImageList(this.components);
			this.panelView = new Panel();
			this.viewBackup = new BackupView();
			this.viewUsers = new UserView();
			this.viewStorages = new StorageView();
			this.toolBar = new ToolStrip();
			this.toolBarButtonExit = new ToolStripButton();
			this.toolBarButtonSep1 = new ToolStripSeparator();
			this.toolBarButtonConfig = new ToolStripButton();
			this.toolStripSeparator2 = new ToolStripSeparator();
			this.toolBarButtonUser = new ToolStripButton();
			this.toolBarButtonStorage = new ToolStripButton();
			this.toolBarButtonBackup = new ToolStripButton();
			this.toolBarButtonSep2 = new ToolStripSeparator();
			this.toolBarButtonLog = new ToolStripButton();
			this.statusBar = new StatusBar();
			this.sbpProcDate = new StatusBarPanel();
			this.sbpText = new StatusBarPanel();
			this.mainMenu = new MenuStrip();
			this.menuItemFile = new ToolStripMenuItem();
			this.miConfig = new ToolStripMenuItem();
			this.miOpenDay = new ToolStripMenuItem();
			this.miArchStg = new ToolStripMenuItem();
			this.miUnload = new ToolStripMenuItem();
			this.menuItemChangeFolders = new ToolStripMenuItem();
			this.toolStripSeparator1 = new ToolStripSeparator();
			this.miExit = new ToolStripMenuItem();
			this.menuItemView = new ToolStripMenuItem();
			this.menuItemViewUsers = new ToolStripMenuItem();
			this.menuItemViewStg = new ToolStripMenuItem();
			this.menuItemViewBck = new ToolStripMenuItem();
			this.menuItemLog = new ToolStripMenuItem();
			this.toolStripSeparator4 = new ToolStripSeparator();
			this.tsmBtn = new ToolStripMenuItem();
			this.menuItemActions = new ToolStripMenuItem();
			this.menuItemHelp = new ToolStripMenuItem();
			this.menuItemHelpContent = new ToolStripMenuItem();
			this.menuItem9 = new ToolStripSeparator();
			this.menuItemHelpAbout = new ToolStripMenuItem();
			this.panelView.SuspendLayout();
			this.toolBar.SuspendLayout();
			this.sbpProcDate.BeginInit();
			this.sbpText.BeginInit();
			this.mainMenu.SuspendLayout();
			base.SuspendLayout();
			this.imageListToolBar.ImageStream = (ImageListStreamer)componentResourceManager.GetObject("imageListToolBar.ImageStream");
			this.imageListToolBar.TransparentColor = Color.Transparent;
			this.imageListToolBar.Images.SetKeyName(0, "");
			this.imageListToolBar.Images.SetKeyName(1, "");
			this.imageListToolBar.Images.SetKeyName(2, "");
			this.imageListToolBar.Images.SetKeyName(3, "");
			this.imageListToolBar.Images.SetKeyName(4, "");
			this.imageListToolBar.Images.SetKeyName(5, "");
			this.imageListToolBar.Images.SetKeyName(6, "log_24.ico");
			this.imageListUsers.ImageStream = (ImageListStreamer)componentResourceManager.GetObject("imageListUsers.ImageStream");
			this.imageListUsers.TransparentColor = Color.Magenta;
			this.imageListUsers.Images.SetKeyName(0, "");
			this.imageListUsers.Images.SetKeyName(1, "");
			this.imageListUsers.Images.SetKeyName(2, "");
			this.panelView.Controls.Add(this.viewBackup);
			this.panelView.Controls.Add(this.viewUsers);
			this.panelView.Controls.Add(this.viewStorages);
			componentResourceManager.ApplyResources(this.panelView, "panelView");
			this.panelView.Name = "panelView";
			componentResourceManager.ApplyResources(this.viewBackup, "viewBackup");
			this.viewBackup.Name = "viewBackup";
			this.viewUsers.ListColumnWidths = new int[] { 20, 110, 230, 200, 150, 150, 100 };
			componentResourceManager.ApplyResources(this.viewUsers, "viewUsers");
			this.viewUsers.Name = "viewUsers";
			componentResourceManager.ApplyResources(this.viewStorages, "viewStorages");
			this.viewStorages.Name = "viewStorages";
			this.viewStorages.Shown = false;
			this.toolBar.AllowDrop = true;
			this.toolBar.GripStyle = ToolStripGripStyle.Hidden;
			this.toolBar.ImageList = this.imageListToolBar;
			this.toolBar.ImageScalingSize = new Size(24, 24);
			this.toolBar.Items.AddRange(new ToolStripItem[] { this.toolBarButtonExit, this.toolBarButtonSep1, this.toolBarButtonConfig, this.toolStripSeparator2, this.toolBarButtonUser, this.toolBarButtonStorage, this.toolBarButtonBackup, this.toolBarButtonSep2, this.toolBarButtonLog });
			componentResourceManager.ApplyResources(this.toolBar, "toolBar");
			this.toolBar.Name = "toolBar";
			this.toolBar.ItemClicked += new ToolStripItemClickedEventHandler(this.toolBar_ButtonClick);
			componentResourceManager.ApplyResources(this.toolBarButtonExit, "toolBarButtonExit");
			this.toolBarButtonExit.Name = "toolBarButtonExit";
			this.toolBarButtonExit.Text = Resources.Exit;
			this.toolBarButtonExit.ToolTipText = Resources.Exit;
			this.toolBarButtonSep1.Name = "toolBarButtonSep1";
			componentResourceManager.ApplyResources(this.toolBarButtonSep1, "toolBarButtonSep1");
			componentResourceManager.ApplyResources(this.toolBarButtonConfig, "toolBarButtonConfig");
			this.toolBarButtonConfig.Name = "toolBarButtonConfig";
			this.toolBarButtonConfig.Text = Resources.Config;
			this.toolBarButtonConfig.ToolTipText = Resources.Config;
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			componentResourceManager.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
			componentResourceManager.ApplyResources(this.toolBarButtonUser, "toolBarButtonUser");
			this.toolBarButtonUser.Name = "toolBarButtonUser";
			this.toolBarButtonUser.Text = Resources.Stuff;
			this.toolBarButtonUser.ToolTipText = Resources.Users;
			componentResourceManager.ApplyResources(this.toolBarButtonStorage, "toolBarButtonStorage");
			this.toolBarButtonStorage.Name = "toolBarButtonStorage";
			this.toolBarButtonStorage.Text = Resources.Storages;
			this.toolBarButtonStorage.ToolTipText = Resources.Storages;
			componentResourceManager.ApplyResources(this.toolBarButtonBackup, "toolBarButtonBackup");
			this.toolBarButtonBackup.Name = "toolBarButtonBackup";
			this.toolBarButtonBackup.Text = Resources.Backups;
			this.toolBarButtonBackup.TextDirection = ToolStripTextDirection.Horizontal;
			this.toolBarButtonSep2.Name = "toolBarButtonSep2";
			componentResourceManager.ApplyResources(this.toolBarButtonSep2, "toolBarButtonSep2");
			componentResourceManager.ApplyResources(this.toolBarButtonLog, "toolBarButtonLog");
			this.toolBarButtonLog.Name = "toolBarButtonLog";
			this.toolBarButtonLog.Text = Resources.Protocol;
			this.toolBarButtonLog.ToolTipText = Resources.Protocol;
			this.statusBar.CausesValidation = false;
			componentResourceManager.ApplyResources(this.statusBar, "statusBar");
			this.statusBar.Name = "statusBar";
			this.statusBar.Panels.AddRange(new StatusBarPanel[] { this.sbpProcDate, this.sbpText });
			this.statusBar.ShowPanels = true;
			this.sbpProcDate.AutoSize = StatusBarPanelAutoSize.Contents;
			componentResourceManager.ApplyResources(this.sbpProcDate, "sbpProcDate");
			this.sbpProcDate.ToolTipText = Resources.ProcDate;
			this.sbpText.AutoSize = StatusBarPanelAutoSize.Spring;
			componentResourceManager.ApplyResources(this.sbpText, "sbpText");
			this.mainMenu.ImageScalingSize = new Size(20, 20);
			this.mainMenu.Items.AddRange(new ToolStripItem[] { this.menuItemFile, this.menuItemView, this.menuItemActions, this.menuItemHelp });
			componentResourceManager.ApplyResources(this.mainMenu, "mainMenu");
			this.mainMenu.Name = "mainMenu";
			this.menuItemFile.DropDownItems.AddRange(new ToolStripItem[] { this.miConfig, this.miOpenDay, this.miArchStg, this.miUnload, this.menuItemChangeFolders, this.toolStripSeparator1, this.miExit });
			this.menuItemFile.Name = "menuItemFile";
			componentResourceManager.ApplyResources(this.menuItemFile, "menuItemFile");
			this.menuItemFile.Text = Resources.File;
			componentResourceManager.ApplyResources(this.miConfig, "miConfig");
			this.miConfig.Name = "miConfig";
			this.miConfig.Text = Resources.Config;
			this.miConfig.Click += new EventHandler(this.menuItemViewConfig_Click);
			this.miOpenDay.Name = "miOpenDay";
			componentResourceManager.ApplyResources(this.miOpenDay, "miOpenDay");
			this.miOpenDay.Text = Resources.OpenDay;
			this.miOpenDay.Click += new EventHandler(this.menuItemDayOpen_Click);
			this.miArchStg.Name = "miArchStg";
			componentResourceManager.ApplyResources(this.miArchStg, "miArchStg");
			this.miArchStg.Text = Resources.ArchStg;
			this.miArchStg.Click += new EventHandler(this.miArchStg_Click);
			this.miUnload.Name = "miUnload";
			componentResourceManager.ApplyResources(this.miUnload, "miUnload");
			this.miUnload.Text = Resources.TransformUFEBS;
			this.miUnload.Click += new EventHandler(this.menuItemUnload_Click);
			this.menuItemChangeFolders.Name = "menuItemChangeFolders";
			componentResourceManager.ApplyResources(this.menuItemChangeFolders, "menuItemChangeFolders");
			this.menuItemChangeFolders.Text = Resources.ChangeExchangeDirectories;
			this.menuItemChangeFolders.Click += new EventHandler(this.menuItemRenameFolders_Click);
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			componentResourceManager.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			componentResourceManager.ApplyResources(this.miExit, "miExit");
			this.miExit.Name = "miExit";
			this.miExit.Text = Resources.Exit;
			this.miExit.Click += new EventHandler(this.menuItemFileExit_Click);
			this.menuItemView.DropDownItems.AddRange(new ToolStripItem[] { this.menuItemViewUsers, this.menuItemViewStg, this.menuItemViewBck, this.menuItemLog, this.toolStripSeparator4, this.tsmBtn });
			this.menuItemView.Name = "menuItemView";
			componentResourceManager.ApplyResources(this.menuItemView, "menuItemView");
			this.menuItemView.Text = Resources.View;
			componentResourceManager.ApplyResources(this.menuItemViewUsers, "menuItemViewUsers");
			this.menuItemViewUsers.Name = "menuItemViewUsers";
			this.menuItemViewUsers.Text = Resources.Stuff;
			this.menuItemViewUsers.Click += new EventHandler(this.menuItemViewUsers_Click);
			componentResourceManager.ApplyResources(this.menuItemViewStg, "menuItemViewStg");
			this.menuItemViewStg.Name = "menuItemViewStg";
			this.menuItemViewStg.Text = Resources.Storages;
			this.menuItemViewStg.Click += new EventHandler(this.menuItemViewStg_Click);
			componentResourceManager.ApplyResources(this.menuItemViewBck, "menuItemViewBck");
			this.menuItemViewBck.Name = "menuItemViewBck";
			this.menuItemViewBck.Text = Resources.Backups;
			this.menuItemViewBck.Click += new EventHandler(this.menuItemViewBck_Click);
			componentResourceManager.ApplyResources(this.menuItemLog, "menuItemLog");
			this.menuItemLog.Name = "menuItemLog";
			this.menuItemLog.Text = Resources.Protocol;
			this.menuItemLog.Click += new EventHandler(this.menuItemLog_Click);
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			componentResourceManager.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
			this.tsmBtn.CheckOnClick = true;
			this.tsmBtn.Name = "tsmBtn";
			componentResourceManager.ApplyResources(this.tsmBtn, "tsmBtn");
			this.tsmBtn.Text = Resources.ButtonText;
			this.tsmBtn.CheckedChanged += new EventHandler(this.tsmBtn_CheckedChanged);
			this.menuItemActions.Name = "menuItemActions";
			componentResourceManager.ApplyResources(this.menuItemActions, "menuItemActions");
			this.menuItemActions.Text = Resources.Operation;
			this.menuItemHelp.DropDownItems.AddRange(new ToolStripItem[] { this.menuItemHelpContent, this.menuItem9, this.menuItemHelpAbout });
			this.menuItemHelp.Name = "menuItemHelp";
			componentResourceManager.ApplyResources(this.menuItemHelp, "menuItemHelp");
			this.menuItemHelp.Text = Resources.Help;
			componentResourceManager.ApplyResources(this.menuItemHelpContent, "menuItemHelpContent");
			this.menuItemHelpContent.Name = "menuItemHelpContent";
			this.menuItemHelpContent.Text = Resources.Help;
			this.menuItem9.Name = "menuItem9";
			componentResourceManager.ApplyResources(this.menuItem9, "menuItem9");
			componentResourceManager.ApplyResources(this.menuItemHelpAbout, "menuItemHelpAbout");
			this.menuItemHelpAbout.Name = "menuItemHelpAbout";
			this.menuItemHelpAbout.Text = Resources.About;
			this.menuItemHelpAbout.Click += new EventHandler(this.menuItemHelpAbout_Click);
			base.AutoScaleMode = AutoScaleMode.None;
			componentResourceManager.ApplyResources(this, "$this");
			base.Controls.Add(this.panelView);
			base.Controls.Add(this.toolBar);
			base.Controls.Add(this.statusBar);
			base.Controls.Add(this.mainMenu);
			base.MainMenuStrip = this.mainMenu;
			base.Name = "AdminForm";
			this.Closing += new CancelEventHandler(this.AdminForm_Closing);
			this.Load += new EventHandler(this.AdminForm_Load);
			this.Shown += new EventHandler(this.AdminForm_Shown);
			this.panelView.ResumeLayout(false);
			this.toolBar.ResumeLayout(false);
			this.toolBar.PerformLayout();
			this.sbpProcDate.EndInit();
			this.sbpText.EndInit();
			this.mainMenu.ResumeLayout(false);
			this.mainMenu.PerformLayout();
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		/// <summary>
		/// Ties a view to its menu item and toolbar button, so a single Show call keeps the view's
		/// visibility and both check marks in step.
		/// </summary>
		private class ViewInfo
		{
			internal IAdminView av;

			internal System.Windows.Forms.Control panel;

			internal ToolStripMenuItem menuitem;

			internal ToolStripButton button;

			internal ViewInfo(Control pn, ToolStripMenuItem mi, ToolStripButton btn)
			{
				if (!(pn is IAdminView))
				{
					throw new ObvezaApplicationException(string.Concat("IAdminView not supported in ", pn.GetType().ToString()));
				}
				this.panel = pn;
				this.panel.Visible = false;
				this.panel.Dock = DockStyle.Fill;
				this.av = (IAdminView)pn;
				this.menuitem = mi;
				this.button = btn;
			}

			/// <summary>
			/// Shows or hides the view and sets both check marks to match.
			/// </summary>
			internal void Show(bool bShow)
			{
				this.panel.Visible = bShow;
				this.button.Checked = bShow;
				this.menuitem.Checked = bShow;
			}
		}
	}
}
