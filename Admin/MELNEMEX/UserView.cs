/*
 * Admin view that lists users in a details list, with a context menu and double-click to add,
 * edit, delete or refresh them. Each action goes straight through BeltatraUsr and then rebuilds
 * the whole list with RefreshList. The IAdminView members let a host load the list, take its menu,
 * and restore or save column widths under the Admin/UserViewColumns option. The two header labels
 * paint their own gradient backgrounds.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using beltatra.Common.UI;

using obveza.Tools;
using obveza.Tools.UserTools;
using beltatra.Usr;

using obveza.Logs;
using obveza.Common.Ui.Forms;

namespace beltatra.MELNEMEX
{
	/// <summary>
	/// List of users for the administrator.
	/// </summary>
	public class UserView : System.Windows.Forms.UserControl, IAdminView
	{
		private System.Windows.Forms.ContextMenuStrip contextMenu;
		private System.Windows.Forms.ToolStripMenuItem menuItemNewUser;
		private System.Windows.Forms.ToolStripMenuItem menuItemEditUser;
		private System.Windows.Forms.ToolStripMenuItem menuItemDelUser;
		private System.Windows.Forms.ImageList imageListUsers;
		private System.Windows.Forms.Label labelTop;
		private System.Windows.Forms.Label labelBottom;
		private System.Windows.Forms.ListView listViewUsers;
		private System.Windows.Forms.ColumnHeader columnHeaderIcon;
		private System.Windows.Forms.ColumnHeader columnHeaderName;
		private System.Windows.Forms.ColumnHeader columnHeaderFullName;
		private System.Windows.Forms.ColumnHeader columnHeaderRole;
		private System.Windows.Forms.ColumnHeader columnLastAccess;
		private System.Windows.Forms.ColumnHeader columnLastChange;
		private System.Windows.Forms.ColumnHeader columnHeaderModificator;
		private System.Windows.Forms.ToolStripMenuItem menuItemRefresh;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Shared by the paint handlers; each brush stays null until its label's first paint, when
		/// the StringFormat alignments are also set.
		/// </summary>
		private StringFormat sfTop = new StringFormat();
		private StringFormat sfBottom = new StringFormat();
		LinearGradientBrush brTop;
		LinearGradientBrush brBottom;
		
		public UserView()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			// Fill Captions
			labelTop.Text = Admin.Properties.Resources.UsersList;
			labelBottom.Text = Admin.Properties.Resources.UserViewAdminRightsHint;
		}

		/// <summary>
		/// Widths of the list's columns in display order; reading returns one entry per column
		/// (seven here), which StoreOptions saves.
		/// </summary>
		public int[] ListColumnWidths
		{
			get {
				int[] res = new int[listViewUsers.Columns.Count];
				for (int i = 0; i < listViewUsers.Columns.Count; i++) res[i] = listViewUsers.Columns[i].Width;
				return res;
			}
			set {
				// Null or empty input changes nothing. A shorter array sets only the leading
				// columns and entries past the column count are dropped, so three values change
				// just the first three of seven columns.
				if (value == null || value.Length == 0) return;
				for (int i = 0; i < value.Length && i < listViewUsers.Columns.Count; i++)
				{
					listViewUsers.Columns[i].Width = value[i];
				}
			}
		}

		public void RefreshList()
		{
			// BeginUpdate stops repainting while the list is cleared and refilled. EndUpdate sits
			// after the catch so it runs even when loading fails, keeping whatever items were
			// added before the error.
			listViewUsers.BeginUpdate();
			listViewUsers.Items.Clear();
			try
			{
				foreach (UserInfo ui in BeltatraUsr.GetUsersWithOptions())
				{
					// The first cell is null because the icon column shows only the image; dates
					// are day.month.year with 24-hour time.
					ListViewItem li = new ListViewItem(
						new string[] {
						             	                             	null, 
						             	                             	ui.UserName, 
						             	                             	ui.FullName, 
						             	                             	UserTools.GetUserRoleName(ui.Role), 
						             	                             	ui.LastAccess.ToString("dd.MM.yyyy HH:mm:ss"), 
						             	                             	ui.LastChange.ToString("dd.MM.yyyy HH:mm:ss"), 
						             	                             	ui.Modificator
						             	                             });
					li.ImageIndex = (int) ui.Role;
					listViewUsers.Items.Add(li);
				}
				
			}
			catch (Exception e)
			{
				ErrorBox.Show(e, Admin.Properties.Resources.UserViewRefresh, true);
			}
			listViewUsers.EndUpdate();
		}

		/// <summary>
		/// Adds a user through UserDialog opened with the User role; nothing happens unless the
		/// dialog returns OK.
		/// </summary>
		private void procAdd()
		{
			UserDialog ud = new UserDialog(UserRole.User, false);
			if (ud.ShowDialog(this) == DialogResult.OK) {
				UserInfo ui = new UserInfo();
				ui.UserName = ud.UserName;
				ui.FullName = ud.FullName;
				// The name is compared with BeltatraUsr.UserName ignoring case, so "admin" and
				// "ADMIN" match; this runs before the empty-name check.
				if (ui.UserName.ToUpper() == BeltatraUsr.UserName.ToUpper())
				{
					MsgBox.Show(Admin.Properties.Resources.UserDuplicationError, "", MessageBoxButtons.OK, MessageBoxIcon.None);
					return;
				}
				if (ui.UserName.Trim().Length == 0)
				{
					MsgBox.Show(Admin.Properties.Resources.UserNameRequiredError, "", MessageBoxButtons.OK, MessageBoxIcon.None);
					return;
				}
				// Only a true result from AddUser is logged, but the list is reloaded either way.
				if (BeltatraUsr.AddUser(ui)) {
					ObvezaLog.PrintArgs(LogMsgTypes.Info, Admin.Properties.Resources.Admin, Admin.Properties.Resources.UserAddedReport, ui.UserName, ui.FullName);
				}
				RefreshList();
			}
		}

		/// <summary>
		/// Only the full name is copied back from the dialog, so the user name and role stay as
		/// loaded.
		/// </summary>
		private void procEdit()
		{
			string userName = GetSelectedUserName();
			if (userName != null) {
				UserInfo ui = BeltatraUsr.GetUser(userName);
				UserDialog ud = new UserDialog(ui.Role, true);
				ud.UserName = ui.UserName;
				ud.FullName = ui.FullName;
				if (ud.ShowDialog(this) == DialogResult.OK) {
					ui.FullName = ud.FullName;
					BeltatraUsr.UpdUser(ui);
					ObvezaLog.PrintArgs(LogMsgTypes.Info, Admin.Properties.Resources.Admin, Admin.Properties.Resources.UserRenamedLog, ui.UserName, String.IsNullOrEmpty(ui.FullName) ? "' '" : "'" + ui.FullName + "'");
					RefreshList();
				}
			}
		}

		/// <summary>
		/// Deletion passes a chain of refusals. It returns silently with no selection, then warns
		/// and returns for the name equal to BeltatraUsr.UserName, for a MELNEMEX user with no
		/// other MELNEMEX user, and for any role other than User. Only a plain User reaches the
		/// Yes/No confirmation.
		/// </summary>
		private void procDel()
		{
			string userName = GetSelectedUserName();
			if (userName == null || userName == "") return;
			if (userName.ToUpper() == BeltatraUsr.UserName.ToUpper()) {
				MsgBox.Show(Admin.Properties.Resources.UserCanNotBeDeleted, Admin.Properties.Resources.UserDeletingCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			UserInfo ui = BeltatraUsr.GetUser(userName);
			if (ui.Role == UserRole.MELNEMEX) {
				int adminCount = 0;
				// The loop stops at the first other MELNEMEX user, so adminCount is only ever 0 or
				// 1; the case-insensitive name check keeps the user being deleted from counting.
				foreach (UserInfo userInfo in BeltatraUsr.GetUsers()) {
					if (userInfo.Role == UserRole.MELNEMEX && userInfo.UserName.ToUpper() != ui.UserName.ToUpper()) {
						adminCount++;
						break;
					}
				}
				if (adminCount == 0) {
					MsgBox.Show(Admin.Properties.Resources.UserMelnemexCanNotBeDeleted, Admin.Properties.Resources.UserDeletingCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
			}
			if (ui.Role != UserRole.User) {
				MsgBox.Show(Admin.Properties.Resources.UserCantBeDeleted, Admin.Properties.Resources.UserDeletingCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			if (MsgBox.Show(string.Format(Admin.Properties.Resources.UserDeletingQuestion, userName), Admin.Properties.Resources.UserDeletingCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes) {
				BeltatraUsr.DelUser(userName);
				ObvezaLog.PrintArgs(LogMsgTypes.Info, Admin.Properties.Resources.Admin, Admin.Properties.Resources.UserDeletedReport, userName);
				RefreshList();
			}
		}

		/// <summary>
		/// Returns null unless exactly one row is selected. The name comes from the second cell,
		/// the user name column, since the first cell is the empty icon cell.
		/// </summary>
		private string GetSelectedUserName()
		{
			string userName = null;
			if (listViewUsers.SelectedItems != null && listViewUsers.SelectedItems.Count == 1) {
				userName = listViewUsers.Items[listViewUsers.SelectedItems[0].Index].SubItems[1].Text;
			}
			return userName;
		}

		#region UserDialog
		void menuItemNewUser_Click(object sender, EventArgs e)
		{
			procAdd();
		}

		void menuItemEditUser_Click(object sender, EventArgs e)
		{
			procEdit();
		}

		void menuItemDelUser_Click(object sender, EventArgs e)
		{
			procDel();
		}

		void listViewUsers_DoubleClick(object sender, EventArgs e)
		{
			procEdit();
		}
		#endregion
		
		#region LabelLevel
		void labelTop_Paint(object sender, PaintEventArgs e)
		{
			// The brush is built once from the label's client rectangle at its first paint, so the
			// gradient keeps that size; text is vertically centred.
			if (brTop == null) {
				brTop = new LinearGradientBrush(labelTop.ClientRectangle, SystemColors.ControlLightLight, SystemColors.Control, LinearGradientMode.Vertical);
				sfTop.LineAlignment = StringAlignment.Center;
			}
			e.Graphics.FillRectangle(brTop, labelTop.ClientRectangle);
			RectangleF rect = labelTop.ClientRectangle;
			e.Graphics.DrawString(labelTop.Text, labelTop.Font, SystemBrushes.ControlText, rect, sfTop);
		}
		#endregion
		
		#region LabelHint
		void labelBottom_Paint(object sender, PaintEventArgs e)
		{
			// Same one-time setup as the top label, but the gradient runs the other way and text
			// is anchored top-left.
			if (brBottom == null) {
				brBottom = new LinearGradientBrush(labelBottom.ClientRectangle, SystemColors.Control, SystemColors.ControlLightLight, LinearGradientMode.Vertical);
				sfBottom.LineAlignment = StringAlignment.Near;
				sfBottom.Alignment = StringAlignment.Near;
			}
			e.Graphics.FillRectangle(brBottom, labelBottom.ClientRectangle);
			RectangleF rect = labelBottom.ClientRectangle;
			e.Graphics.DrawString(labelBottom.Text, labelBottom.Font, SystemBrushes.ControlText, rect, sfBottom);
		}
		#endregion

		#region IAdminView
		public bool LoadData()
		{
			RefreshList();
			return true;
		}

		/// <summary>
		/// Each action calls BeltatraUsr at once, so nothing is pending here.
		/// </summary>
		public bool SaveData()
		{
			return true;
		}

		public void ApplyOptions()
		{
			// Reads the saved widths, with "20,200,200" as the default string, and applies them
			// through ListColumnWidths, which ignores a null or empty array.
			int[] colWidths = UserOptions.ParseParamString(BeltatraUsr.Options.Get("Admin", "UserViewColumns", "20,200,200"));
			ListColumnWidths = colWidths;
		}

		public void StoreOptions()
		{
			// Writes all current column widths under the same key that ApplyOptions reads.
			BeltatraUsr.Options.Set("Admin", "UserViewColumns", UserOptions.MergeParamString(ListColumnWidths));
		}

		public ContextMenuStrip GetActionMenu()
		{
			return contextMenu;
		}
		#endregion

		void menuItemRefresh_Click(object sender, EventArgs e)
		{
			RefreshList();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserView));
			this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.menuItemRefresh = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.menuItemNewUser = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemEditUser = new System.Windows.Forms.ToolStripMenuItem();
			this.menuItemDelUser = new System.Windows.Forms.ToolStripMenuItem();
			this.imageListUsers = new System.Windows.Forms.ImageList(this.components);
			this.labelTop = new System.Windows.Forms.Label();
			this.labelBottom = new System.Windows.Forms.Label();
			this.listViewUsers = new System.Windows.Forms.ListView();
			this.columnHeaderIcon = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderFullName = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderRole = new System.Windows.Forms.ColumnHeader();
			this.columnLastAccess = new System.Windows.Forms.ColumnHeader();
			this.columnLastChange = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderModificator = new System.Windows.Forms.ColumnHeader();
			this.contextMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// contextMenu
			// 
			this.contextMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
			this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.menuItemRefresh,
				this.toolStripMenuItem1,
				this.menuItemNewUser,
				this.menuItemEditUser,
				this.menuItemDelUser});
			this.contextMenu.Name = "contextMenu";
			resources.ApplyResources(this.contextMenu, "contextMenu");
			// 
			// menuItemRefresh
			// 
			this.menuItemRefresh.Name = "menuItemRefresh";
			resources.ApplyResources(this.menuItemRefresh, "menuItemRefresh");
			this.menuItemRefresh.Click += new System.EventHandler(this.menuItemRefresh_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
			// 
			// menuItemNewUser
			// 
			this.menuItemNewUser.Name = "menuItemNewUser";
			resources.ApplyResources(this.menuItemNewUser, "menuItemNewUser");
			this.menuItemNewUser.Click += new System.EventHandler(this.menuItemNewUser_Click);
			// 
			// menuItemEditUser
			// 
			this.menuItemEditUser.Name = "menuItemEditUser";
			resources.ApplyResources(this.menuItemEditUser, "menuItemEditUser");
			this.menuItemEditUser.Click += new System.EventHandler(this.menuItemEditUser_Click);
			// 
			// menuItemDelUser
			// 
			this.menuItemDelUser.Name = "menuItemDelUser";
			resources.ApplyResources(this.menuItemDelUser, "menuItemDelUser");
			this.menuItemDelUser.Click += new System.EventHandler(this.menuItemDelUser_Click);
			// 
			// imageListUsers
			// 
			this.imageListUsers.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListUsers.ImageStream")));
			this.imageListUsers.TransparentColor = System.Drawing.Color.Transparent;
			this.imageListUsers.Images.SetKeyName(0, "");
			this.imageListUsers.Images.SetKeyName(1, "");
			this.imageListUsers.Images.SetKeyName(2, "");
			this.imageListUsers.Images.SetKeyName(3, "");
			this.imageListUsers.Images.SetKeyName(4, "");
			// 
			// labelTop
			// 
			resources.ApplyResources(this.labelTop, "labelTop");
			this.labelTop.Name = "labelTop";
			this.labelTop.Paint += new System.Windows.Forms.PaintEventHandler(this.labelTop_Paint);
			// 
			// labelBottom
			// 
			resources.ApplyResources(this.labelBottom, "labelBottom");
			this.labelBottom.Name = "labelBottom";
			this.labelBottom.Paint += new System.Windows.Forms.PaintEventHandler(this.labelBottom_Paint);
			// 
			// listViewUsers
			// 
			this.listViewUsers.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.listViewUsers.CausesValidation = false;
			this.listViewUsers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.columnHeaderIcon,
				this.columnHeaderName,
				this.columnHeaderFullName,
				this.columnHeaderRole,
				this.columnLastAccess,
				this.columnLastChange,
				this.columnHeaderModificator});
			this.listViewUsers.ContextMenuStrip = this.contextMenu;
			resources.ApplyResources(this.listViewUsers, "listViewUsers");
			this.listViewUsers.FullRowSelect = true;
			this.listViewUsers.GridLines = true;
			this.listViewUsers.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listViewUsers.HideSelection = false;
			this.listViewUsers.MultiSelect = false;
			this.listViewUsers.Name = "listViewUsers";
			this.listViewUsers.SmallImageList = this.imageListUsers;
			this.listViewUsers.UseCompatibleStateImageBehavior = false;
			this.listViewUsers.View = System.Windows.Forms.View.Details;
			this.listViewUsers.DoubleClick += new System.EventHandler(this.listViewUsers_DoubleClick);
			// 
			// columnHeaderIcon
			// 
			resources.ApplyResources(this.columnHeaderIcon, "columnHeaderIcon");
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
			// columnLastAccess
			// 
			resources.ApplyResources(this.columnLastAccess, "columnLastAccess");
			// 
			// columnLastChange
			// 
			resources.ApplyResources(this.columnLastChange, "columnLastChange");
			// 
			// columnHeaderModificator
			// 
			resources.ApplyResources(this.columnHeaderModificator, "columnHeaderModificator");
			// 
			// UserView
			// 
			this.Controls.Add(this.listViewUsers);
			this.Controls.Add(this.labelTop);
			this.Controls.Add(this.labelBottom);
			this.Name = "UserView";
			resources.ApplyResources(this, "$this");
			this.contextMenu.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
