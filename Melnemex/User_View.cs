/*
 * A user control that lists users from BeltatraUsr in a details ListView, with a context menu to
 * refresh the list, edit the selected user and print a report. RefreshList fills rows whose fixed
 * sub-item order is read back by selection, editing and report code. Editing goes through
 * GetSelectedUserInfo, which can refuse before any dialog opens; accepted changes are saved with
 * UpdUser and logged. Printing writes a temporary XML report from the list rows, passes it to
 * BeltatraPrint.preview and then deletes it. A separate PrintDocument draws rows page by page and
 * keeps its progress in PrintingLine.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Windows.Forms;

using obveza.Tools;
using obveza.Tools.UserTools;
using obveza.Logs;
using obveza.Common.Ui.Forms;

using beltatra.Cfg;
using ConfigMappers = beltatra.Cfg.ConfigMappers;
using beltatra.Cfg.Helpers;
using beltatra.Usr;
using beltatra.Common.UI;
using beltatra.MELNEMEX.Properties;

namespace beltatra.MELNEMEX
{
	/// <summary>
	/// Summary description for User_View.
	/// </summary>
	public class User_View : UserControl
	{

		#region FIELDS

		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeaderName;
		private ColumnHeader columnHeaderFullName;
		private ColumnHeader columnHeaderRole;
		private ImageList imageListUsers;
		private ContextMenuStrip contextMenuUsers;
		private ToolStripMenuItem menuItemRole;
		internal ListView listViewUsers;
		private ToolStripSeparator menuItem1;

		private PrintDialog printDialogUsers;
		/// <summary>
		/// Index of the next list row pdu_PrintPage will draw; it is kept between PrintPage calls
		/// so each page continues from where the previous one stopped.
		/// </summary>
		private int PrintingLine = 0;
		private ToolStripMenuItem menuItemPrintUsers;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Path of the most recently generated report; GenerateRepUsers sets it and procPrintUsers
		/// previews and deletes the file at this path.
		/// </summary>
		private string RepTmpFile = null;
		private ColumnHeader columnHeaderLastAccess;
		private ColumnHeader columnHeaderLastChange;
		private ColumnHeader columnHeaderModificator;
		private ToolStripMenuItem menuItemRefresh;
		private ToolStripMenuItem menuItemTune;

		#endregion FIELDS

		#region CTOR

		public User_View()
		{
			InitializeComponent();
			// Each page printed from pdu is drawn by pdu_PrintPage.
			pdu.PrintPage += new PrintPageEventHandler(pdu_PrintPage);
			// Role changes are reachable only through the Tune dialog; menuItemRole stays alive
			// and MenuActivUsers still sets its Enabled state.
			contextMenuUsers.Items.Remove(menuItemRole);
			// Double-clicking a row does the same as choosing the Tune menu item.
			listViewUsers.DoubleClick += new EventHandler(menuItemTune_Click);
		}

		#endregion CTOR

		#region REDEFINE

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion REDEFINE

		#region COMPONENT DESIGNER GENERATED CODE

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(User_View));
			this.listViewUsers = new ListView();
			this.columnHeader1 = new ColumnHeader();
			this.columnHeaderName = new ColumnHeader();
			this.columnHeaderFullName = new ColumnHeader();
			this.columnHeaderRole = new ColumnHeader();
			this.columnHeaderLastAccess = new ColumnHeader();
			this.columnHeaderLastChange = new ColumnHeader();
			this.columnHeaderModificator = new ColumnHeader();
			this.imageListUsers = new ImageList(this.components);
			this.contextMenuUsers = new ContextMenuStrip(this.components);
			this.menuItemRefresh = new ToolStripMenuItem();
			this.menuItemRole = new ToolStripMenuItem();
			this.menuItemTune = new ToolStripMenuItem();
			this.menuItem1 = new ToolStripSeparator();
			this.menuItemPrintUsers = new ToolStripMenuItem();
			this.printDialogUsers = new PrintDialog();
			this.contextMenuUsers.SuspendLayout();
			this.SuspendLayout();
			// 
			// listViewUsers
			// 
			resources.ApplyResources(this.listViewUsers, "listViewUsers");
			this.listViewUsers.BorderStyle = BorderStyle.FixedSingle;
			this.listViewUsers.Columns.AddRange(new ColumnHeader[] {
            this.columnHeader1,
            this.columnHeaderName,
            this.columnHeaderFullName,
            this.columnHeaderRole,
            this.columnHeaderLastAccess,
            this.columnHeaderLastChange,
            this.columnHeaderModificator});
			this.listViewUsers.FullRowSelect = true;
			this.listViewUsers.GridLines = true;
			this.listViewUsers.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			this.listViewUsers.HideSelection = false;
			this.listViewUsers.MultiSelect = false;
			this.listViewUsers.Name = "listViewUsers";
			this.listViewUsers.SmallImageList = this.imageListUsers;
			this.listViewUsers.UseCompatibleStateImageBehavior = false;
			this.listViewUsers.View = View.Details;
			this.listViewUsers.SelectedIndexChanged += new EventHandler(this.listViewUsers_SelectedIndexChanged);
			this.listViewUsers.Enter += new EventHandler(this.listViewUsers_Enter);
			// 
			// columnHeader1
			// 
			resources.ApplyResources(this.columnHeader1, "columnHeader1");
			// 
			// columnHeaderName
			// 
			resources.ApplyResources(this.columnHeaderName, "columnHeaderName");
			// 
			// columnHeaderFullName
			// 
			resources.ApplyResources(this.columnHeaderFullName, "columnHeaderFullName");
			// 
			// columnHeaderRole
			// 
			resources.ApplyResources(this.columnHeaderRole, "columnHeaderRole");
			// 
			// columnHeaderLastAccess
			// 
			resources.ApplyResources(this.columnHeaderLastAccess, "columnHeaderLastAccess");
			// 
			// columnHeaderLastChange
			// 
			resources.ApplyResources(this.columnHeaderLastChange, "columnHeaderLastChange");
			// 
			// columnHeaderModificator
			// 
			resources.ApplyResources(this.columnHeaderModificator, "columnHeaderModificator");
			// 
			// imageListUsers
			// 
			this.imageListUsers.ImageStream = ((ImageListStreamer)(resources.GetObject("imageListUsers.ImageStream")));
			this.imageListUsers.TransparentColor = Color.Transparent;
			this.imageListUsers.Images.SetKeyName(0, "");
			this.imageListUsers.Images.SetKeyName(1, "");
			this.imageListUsers.Images.SetKeyName(2, "");
			this.imageListUsers.Images.SetKeyName(3, "");
			this.imageListUsers.Images.SetKeyName(4, "");
			// 
			// contextMenuUsers
			// 
			resources.ApplyResources(this.contextMenuUsers, "contextMenuUsers");
			this.contextMenuUsers.ImageScalingSize = new System.Drawing.Size(20, 20);
			this.contextMenuUsers.Items.AddRange(new ToolStripItem[] {
            this.menuItemRefresh,
            this.menuItemRole,
            this.menuItemTune,
            this.menuItem1,
            this.menuItemPrintUsers});
			this.contextMenuUsers.Name = "contextMenuUsers";
			// 
			// menuItemRefresh
			// 
			resources.ApplyResources(this.menuItemRefresh, "menuItemRefresh");
			this.menuItemRefresh.Name = "menuItemRefresh";
			this.menuItemRefresh.Click += new EventHandler(this.menuItemRefresh_Click);
			// 
			// menuItemRole
			// 
			resources.ApplyResources(this.menuItemRole, "menuItemRole");
			this.menuItemRole.Name = "menuItemRole";
			this.menuItemRole.Click += new EventHandler(this.menuItemRole_Click);
			// 
			// menuItemTune
			// 
			resources.ApplyResources(this.menuItemTune, "menuItemTune");
			this.menuItemTune.Name = "menuItemTune";
			this.menuItemTune.Click += new EventHandler(this.menuItemTune_Click);
			// 
			// menuItem1
			// 
			resources.ApplyResources(this.menuItem1, "menuItem1");
			this.menuItem1.Name = "menuItem1";
			// 
			// menuItemPrintUsers
			// 
			resources.ApplyResources(this.menuItemPrintUsers, "menuItemPrintUsers");
			this.menuItemPrintUsers.Name = "menuItemPrintUsers";
			this.menuItemPrintUsers.Click += new EventHandler(this.menuItemPrintUsers_Click);
			// 
			// User_View
			// 
			resources.ApplyResources(this, "$this");
			this.ContextMenuStrip = this.contextMenuUsers;
			this.Controls.Add(this.listViewUsers);
			this.Name = "User_View";
			this.contextMenuUsers.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion COMPONENT DESIGNER GENERATED CODE

		#region PRIVATE

		public void RefreshList()
		{
			// Painting is suspended while the list is rebuilt; the finally block makes sure
			// EndUpdate runs even if loading users throws.
			listViewUsers.BeginUpdate();
			listViewUsers.Items.Clear();

			try
			{
				foreach (UserInfo info in BeltatraUsr.GetUsersWithOptions())
				{
					// Column 0 holds no text and shows only the role icon. The order of the other
					// sub-items is fixed: index 1 is the user name, 2 the full name, 3 the role
					// name, 4 and 5 the access and change times, 6 the modifier.
					// GetSelectedUserName and both report writers read these indices.
					ListViewItem item = new ListViewItem(new string[] { null, info.UserName, info.FullName,
						UserTools.GetUserRoleName(info.Role),
                        info.LastAccess.ToString("dd.MM.yyyy HH:mm:ss"),
                        info.LastChange.ToString("dd.MM.yyyy HH:mm:ss"),
						info.Modificator });
                      // The icon is picked by the role's numeric value, so the image list order
                      // must follow the UserRole values; the list holds five images, indices 0 to
                      // 4.
                      item.ImageIndex = (int)info.Role;
					listViewUsers.Items.Add(item);
				}
			}
			finally
			{
				listViewUsers.EndUpdate();
			}
		}

		private string GetSelectedUserName()
		{
			string userName = null;
			// Returns null when nothing is selected. MultiSelect is off, so any selection has a
			// Count of exactly 1.
			if (listViewUsers.SelectedItems != null && listViewUsers.SelectedItems.Count == 1)
			{
				userName = listViewUsers.Items[listViewUsers.SelectedItems[0].Index].SubItems[1].Text;
			}
			return userName;
		}

		/// <summary>
		/// Opens RoleUserDialog for the selected user. On OK it saves the dialog's Info, reloads
		/// the list and logs the name, the full name in parentheses (or nothing if it is empty) and
		/// the chosen role.
		/// </summary>
		private void procRoleUser()
		{
			UserInfo info = GetSelectedUserInfo();
			if (info == null)
			{
				return;
			}

			RoleUserDialog dlg = new RoleUserDialog(info);

			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				info = dlg.Info;
				BeltatraUsr.UpdUser(info);

				RefreshList();

				ObvezaLog.PrintArgs(LogMsgTypes.Info, Resources.melnemexLogUsersCaption, Resources.melnemexUserRoleChanged,
					new[] { info.UserName,
						string.IsNullOrEmpty(info.FullName)
						? ""
						: "(" + info.FullName + ")", dlg.role.ToString() });
			}
		}

		private void procTuneUser()
		{
			UserInfo info = GetSelectedUserInfo();
			if (info == null)
			{
				return;
			}
			string userName = info.UserName;

			TuneUserDialog dlg = new TuneUserDialog(info);

			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				// Role and AskPin are checked separately. If both changed, UpdUser is called twice
				// with the same nInfo. The list is reloaded only after a role change, so a change
				// to AskPin alone is saved without refreshing the rows.
				UserInfo nInfo = dlg.Info;
				// анализ изменений
				if (nInfo.Role != info.Role)
				{
					BeltatraUsr.UpdUser(nInfo);
					RefreshList();

					ObvezaLog.PrintArgs(LogMsgTypes.Info, Resources.melnemexLogUsersCaption, Resources.melnemexUserRoleChanged,
					new[] { userName, string.IsNullOrEmpty(nInfo.FullName)
						? ""
						: "(" + info.FullName + ")", dlg.Role.ToString() });
				}
				if (nInfo.AskPin != info.AskPin)
				{
					BeltatraUsr.UpdUser(nInfo);
					ObvezaLog.PrintArgs(LogMsgTypes.Info, Resources.melnemexLogUsersCaption, nInfo.AskPin
						? Resources.melnemexUserAskPinSet
						: Resources.melnemexUserAskPinReset,
					new[] { userName, string.IsNullOrEmpty(nInfo.FullName)
						? ""
						: "(" + info.FullName + ")" });
				}

			}
		}

		/// <summary>
		/// Returns null, which makes both edit procedures do nothing, if no row is selected, the
		/// row is the signed-in user holding MELNEMEX, or file-backed user storage fails its check.
		/// </summary>
		private UserInfo GetSelectedUserInfo()
		{
			string userName = GetSelectedUserName();
			if (userName == null)
			{
				return null;
			}

			UserInfo info = BeltatraUsr.GetUser(userName);
			// The signed-in user may not edit their own entry while it holds MELNEMEX. Names are
			// compared case-insensitively by upper-casing both sides.
			if (info.UserName.ToUpper() == BeltatraUsr.UserName.ToUpper()
				&& info.Role == UserRole.MELNEMEX)
			{
				MsgBox.Show(string.Format(Resources.melnemexRoleChangingForbiddenFor, userName),
					Resources.melnemexRoleChangingCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return null;
			}
			// For Encrypted or Files storage, the usr folder under the common storage directory
			// must contain at least one file, and the first file must pass touchFile. If either
			// check fails, a warning is shown and logged.
			if (ConfigMappers.beltatraCfg.Storages.StorageType == Cfg.EnumTypes.StorageType.Encrypted
				|| ConfigMappers.beltatraCfg.Storages.StorageType == Cfg.EnumTypes.StorageType.Files)
			{
				DirectoryInfo dir = new DirectoryInfo(Path.Combine(Directories.Common.Stg, "usr"));

				// DirectoryInfo.GetFiles throws if the folder does not exist, so a missing folder
				// surfaces as an exception here rather than as the empty-storage warning.
				FileInfo[] files = dir.GetFiles("*.*", SearchOption.TopDirectoryOnly);
				if (files.Length == 0)
				{
					MsgBox.Show(Resources.melnemexUserStorageIsEmpty, Resources.melnemexRoleChangingCaption,
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
					ObvezaLog.PrintFileName(LogMsgTypes.Error, Resources.melnemexLogUsersCaption, dir.FullName,
						Resources.melnemexUserStorageIsEmpty + ": '{0}'", dir.FullName);

					return null;
				}
				// Only the first file in the order GetFiles returns is probed.
				if (!FileOperations.touchFile(files[0].FullName, true, FileShare.Read, 3))
				{

					MsgBox.Show(Resources.melnemexUserStorageAccessDenied, Resources.melnemexRoleChangingCaption,
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
					ObvezaLog.PrintFileName(LogMsgTypes.Error, Resources.melnemexLogUsersCaption, dir.FullName,
						Resources.melnemexUserStorageAccessDenied + " '{0}'", dir.FullName);

					return null;
				}
			}
			return info;
		}
		#endregion PRIVATE

		#region ENTER

		public void LoadData()
		{
			RefreshList();
		}

		private void menuItemRole_Click(object sender, EventArgs e)
		{
			procRoleUser();
		}

		private void menuItemTune_Click(object sender, EventArgs e)
		{
			procTuneUser();
		}

		private void listViewUsers_Enter(object sender, EventArgs e)
		{
			MenuActivUsers();
		}

		private void listViewUsers_SelectedIndexChanged(object sender, EventArgs e)
		{
			MenuActivUsers();
		}

		/// <summary>
		/// Tune and Role are enabled only when a row is selected and its user is not the signed-in
		/// one. Names are compared after upper-casing both sides. GetUser is called on every
		/// selection change or focus entry.
		/// </summary>
		private void MenuActivUsers()
		{
			bool change = false;
			string userName = GetSelectedUserName();
			if (userName != null
				&& BeltatraUsr.GetUser(userName).UserName.ToUpper() !=
				BeltatraUsr.UserName.ToUpper())
			{
				change = true;
			}
			menuItemTune.Enabled = change;
			menuItemRole.Enabled = change;
		}

		private void menuItemPrintUsers_Click(object sender, EventArgs e)
		{
			procPrintUsers();

		}

		private void procPrintUsers()
		{
			GenerateRepUsers();
			// The temporary report is removed once preview returns.
			BeltatraPrint.preview(RepTmpFile, false);
			if (File.Exists(RepTmpFile))
			{
				File.Delete(RepTmpFile);
			}
		}

		private void GenerateRepUsers()
		{

			// A random file name in the common Tmp directory; GetRandomFileName's result gets a
			// .tmp extension appended.
			RepTmpFile = Path.Combine(Directories.Common.Tmp, Path.GetRandomFileName() + ".tmp");
			// Code page 1251 matches the encoding declared in the XML prologue written next. An
			// existing file is overwritten because append is false.
			StreamWriter tmpFile = new StreamWriter(RepTmpFile, false, Encoding.GetEncoding(1251));
			tmpFile.WriteLine("<?xml version=\"1.0\" encoding=\"WINDOWS-1251\"?>");
			tmpFile.WriteLine("<report>");
			tmpFile.WriteLine("<header>");
			tmpFile.WriteLine("<parameters>");
			tmpFile.WriteLine("<reportId>{0}</reportId>", "reportUsers");
			tmpFile.WriteLine("<media>A4</media>");
			tmpFile.WriteLine("<orientation>land</orientation>");
			tmpFile.WriteLine("<fontsize>9</fontsize>");
			tmpFile.WriteLine("<top>10</top>");
			tmpFile.WriteLine("<bottom>10</bottom>");
			tmpFile.WriteLine("<left>10</left>");
			tmpFile.WriteLine("<right>5</right>");
			tmpFile.WriteLine("<repname>{0}</repname>", Resources.melnemexUsersReportCaption);
			tmpFile.WriteLine("</parameters>");
			tmpFile.WriteLine("<pagetitle>");
			tmpFile.WriteLine("<![CDATA[");
			tmpFile.WriteLine(Resources.melnemexRepUsrHeader);
			tmpFile.WriteLine("--------------------------------------------------------------------------------------------------------------------------------------------");
			tmpFile.WriteLine("]]>");
			tmpFile.WriteLine("</pagetitle>");
			tmpFile.WriteLine("</header>");
			tmpFile.WriteLine("<data>");
			tmpFile.WriteLine("<![CDATA[");
			tmpFile.WriteLine(Resources.melnemexRepUsrHeader);
			tmpFile.WriteLine("--------------------------------------------------------------------------------------------------------------------------------------------");

			// Each row becomes fixed-width text: the name padded to 20, a full-name piece of 37,
			// the role in 16 after a space, the two times right-aligned in 20 each, and the
			// modifier in 19. The full name is split into pieces of up to 37 by StrSplit200. If
			// the split gives three pieces, the first line carries all columns and the next two
			// carry only their piece with blanks elsewhere. A null split still produces one line
			// with an empty full name.
			for (int i = 0; i < listViewUsers.Items.Count; i++)
			{
				int strLength = 37;
				string outStr;
				string[] str = GenerateReportsHelper.StrSplit200(listViewUsers.Items[i].SubItems[2].Text, strLength);
				int strCount = (str == null ? 1 : str.Length);
				for (int j = 0; j < strCount; j++)
				{
					outStr = str != null && str.Length > j ? str[j] : "";
					if (j == 0)
					{
						tmpFile.WriteLine("{0,-20}|{1,-37}| {2,-16}|{3,20}|{4,20}| {5,-19}",
							listViewUsers.Items[i].SubItems[1].Text, outStr,
							listViewUsers.Items[i].SubItems[3].Text,
							listViewUsers.Items[i].SubItems[4].Text,
							listViewUsers.Items[i].SubItems[5].Text,
							listViewUsers.Items[i].SubItems[6].Text);
					}
					else
					{
						tmpFile.WriteLine("{0,-20}|{1,-37}| {2,-16}|{3,20}|{4,20}| {5,-19}", "", outStr, "", "", "", "");
					}
				}
			}
			tmpFile.WriteLine("]]>");
			tmpFile.WriteLine("</data>");
			tmpFile.WriteLine("</report>");
			// The writer must be flushed and closed before procPrintUsers hands the file to the
			// preview.
			tmpFile.Flush();
			tmpFile.Close();
		}

		private Font printFont = new Font("Courier New", 10);
		private PrintDocument pdu = new System.Drawing.Printing.PrintDocument();

		private void pdu_PrintPage(object sender, PrintPageEventArgs ev)
		{
			// Column starts are offsets from the left margin. The header is drawn at shifts 0, 180
			// and 480 from the running sum of position. Each row is drawn the same way, stepping
			// by tabSize, so the row text lines up under the headers. The third tabSize entry is
			// never added because it belongs to the last column.
			int[] tabSize = new int[3] { 180, 300, ev.MarginBounds.Width - 400 };
			int[] position = new int[] { 180, 300, 0 };
			string[] fields = new string[] { Resources.melnemexNickName, Resources.melnemexUserName, Resources.melnemexUserRole };
			int shift = 0;

			for (int i = 0; i < 3; i++)
			{// рисуем заголовок таблицы
				ev.Graphics.DrawString(fields[i], printFont, Brushes.Black, ev.MarginBounds.Left + shift, ev.MarginBounds.Top);
				shift += position[i];
			}

			Pen myPen = new Pen(Color.Black, 1);
			ev.Graphics.DrawLine(myPen, ev.MarginBounds.Left,
					ev.MarginBounds.Top + 16, ev.MarginBounds.Right, ev.MarginBounds.Top + 16);
			// Vertical position of the next row: it starts 25 units below the top margin, just
			// under the header rule drawn at 16.
			float linesPerPage = ev.MarginBounds.Top + 25;

			// Rows are drawn until the list runs out or the vertical position reaches the bottom
			// margin. The position grows by one font height per row.
			while (PrintingLine < listViewUsers.Items.Count && linesPerPage < ev.MarginBounds.Bottom)
			{
				// Печать этих данных.
				string[] values = new string[] { listViewUsers.Items[PrintingLine].SubItems[1].Text,
					listViewUsers.Items[PrintingLine].SubItems[2].Text,
					listViewUsers.Items[PrintingLine].SubItems[3].Text};
				if (linesPerPage > ev.MarginBounds.Bottom)
				{
					break;
				}
				else
				{
					float hPosition = ev.MarginBounds.Left;
					for (int i = 0; i < values.Length; i++)
					{
						ev.Graphics.DrawString(values[i], printFont, Brushes.Black, hPosition, linesPerPage, new StringFormat());
						hPosition += tabSize[i];
					}
					linesPerPage += printFont.GetHeight(ev.Graphics);
				}
				PrintingLine++;
			}
			// While rows remain, HasMorePages makes the PrintDocument raise PrintPage again, and
			// that page starts at the current PrintingLine.
			ev.HasMorePages = (PrintingLine < listViewUsers.Items.Count);
		}

		private void menuItemRefresh_Click(object sender, EventArgs e)
		{
			RefreshList();
		}

		#endregion ENTER

	}
}
