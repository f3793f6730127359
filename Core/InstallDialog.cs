/*
 * A setup dialog that collects an initial user list, plus storage settings kept on a hidden tab.
 * The Users property fills arrUsers. RefreshList rebuilds the list view from that list and raises
 * the bAdmin and bMELNEMEX flags. Those two flags gate the OK button, the Add button and whether
 * the form may close. Adding and deleting, by button or by the Insert and Delete keys, edit
 * arrUsers and then rerun RefreshList. The storage tab is removed on load, but its controls stay
 * alive and still back the StgType, Server, Base, AuthType and DelayLoad properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using obveza.Common.Ui.Forms;
using beltatra.Cfg;
using beltatra.Common.Tools;
using beltatra.Common.UI;
using beltatra.Properties;
using beltatra.Usr;
using StorageType = beltatra.Cfg.EnumTypes.StorageType;
using AuthenticationType = beltatra.Cfg.EnumTypes.AuthenticationType;

namespace beltatra
{
	public class InstallDialog : Form
	{
		#region vars
		/// <summary>
		/// Set only by a successful add or delete, so callers can tell whether the user list was
		/// edited; assigning Users does not set it.
		/// </summary>
		private bool bModified;
		/// <summary>
		/// Raised by RefreshList when an Admin is listed and lowered only when OnDel removes one;
		/// together with bMELNEMEX it decides OK, Add and closing.
		/// </summary>
		private bool bAdmin;
		private bool bMELNEMEX;
		/// <summary>
		/// Working copy of the users; the Users getter hands out a new array built from it.
		/// </summary>
		private List<obveza.Tools.UserTools.UserInfo> arrUsers = new List<obveza.Tools.UserTools.UserInfo>();
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.TabPage tabPageStg;
		private System.Windows.Forms.TabPage tabPageUsr;
		private System.Windows.Forms.GroupBox gbDBMS;
		private System.Windows.Forms.ComboBox cbAuth;
		private System.Windows.Forms.Label lAuth;
		private System.Windows.Forms.Label lBase;
		private System.Windows.Forms.Label lServer;
		private System.Windows.Forms.TextBox tbBase;
		private System.Windows.Forms.TextBox tbServer;
		private System.Windows.Forms.GroupBox groupBoxType;
		private System.Windows.Forms.CheckBox chbDelayLoad;
		private System.Windows.Forms.RadioButton rbTypeOracle;
		private System.Windows.Forms.RadioButton rbTypeSQL;
		private System.Windows.Forms.RadioButton rbTypeSubDir;
		private System.Windows.Forms.RadioButton rbTypeFile;
		private beltatra.Common.UI.ExtendedControls.GradientButton btnDel;
		private beltatra.Common.UI.ExtendedControls.GradientButton btnAdd;
		private System.Windows.Forms.ListView listViewUsers;
		private System.Windows.Forms.ColumnHeader columnHeaderIcon;
		private System.Windows.Forms.ColumnHeader columnHeaderName;
		private System.Windows.Forms.ColumnHeader columnHeaderFull;
		private System.Windows.Forms.ColumnHeader columnHeaderRole;
		private System.Windows.Forms.ImageList imageListUsers;
		private beltatra.Common.UI.ExtendedControls.GradientButton btnImp;
		private beltatra.Common.UI.ExtendedControls.GradientPanel gradientPanel1;
		private beltatra.Common.UI.ExtendedControls.GradientButton btnCancel;
		private beltatra.Common.UI.ExtendedControls.GradientButton btnOk;
		private System.Windows.Forms.ToolTip toolTip1;
		#endregion

		#region constr
		public InstallDialog()
		{
			InitializeComponent();
			// OK stays disabled until RefreshList sees both an Admin and an MELNEMEX user.
			btnOk.Enabled = false;
			ShowInTaskbar = true;
			Load += new EventHandler(InstallDialog_Load);
		}

		private void InstallDialog_Load(object sender, EventArgs e)
		{
			this.BringToFront();
			// The designer checks rbTypeFile before the CheckedChanged handlers are attached, so
			// this call is what first syncs the DBMS controls to the selected type.
			OnTypeChanged(sender, e);
			tabControl.SelectedTab = tabPageUsr;
			// The storage tab is only taken out of the tab control, not disposed, so its controls
			// keep serving the storage properties.
			tabControl.TabPages.Remove(tabPageStg);			
		}
		#endregion

		#region prop
		public bool CanselEnabled
		{
			get
			{
				return btnCancel.Enabled;
			}
			set
			{
				btnCancel.Enabled = value;
			}
		}

		public bool Modified
		{
			get
			{
				return bModified;
			}
		}

		public obveza.Tools.UserTools.UserInfo[] Users
		{
			get
			{
				// Returns a copy, so changing the returned array does not alter the dialog's list.
				return arrUsers.ToArray();
			}
			set
			{
				// Null and empty input both leave an empty list.
				if (value == null || value.Length == 0)
				{
					arrUsers = new List<obveza.Tools.UserTools.UserInfo>();
					return;
				}
				else
				{
					arrUsers = new List<obveza.Tools.UserTools.UserInfo>(value.Length);
					foreach (obveza.Tools.UserTools.UserInfo ainfo in value)
					{
						arrUsers.Add(ainfo);
					}
				}
				// Rebuilds the view and the role flags from the new list.
				RefreshList();
			}
		}

		public StorageType StgType
		{
			// Mapping: rbTypeSubDir gives File, rbTypeSQL gives SQL, rbTypeOracle gives Oracle,
			// and anything else (rbTypeFile) gives FilePerTable.
			get
			{
				if (rbTypeSubDir.Checked)
				{
					return StorageType.File;
				}
				else if (rbTypeSQL.Checked)
				{
					return StorageType.SQL;
				}
                else if (rbTypeOracle.Checked)
                {
                    return StorageType.Oracle;
                }
                else
				{
					return StorageType.FilePerTable;
				}
			}
			set
			{
				// Only SQL and Oracle select their own buttons; every other value checks
				// rbTypeFile.
				if (value == StorageType.SQL)
				{
					rbTypeSQL.Checked = true;
				}
                else if (value == StorageType.Oracle)
                {
                    rbTypeOracle.Checked = true;
                }
                else
				{
					rbTypeFile.Checked = true;
				}
			}
		}

		public string Server
		{
			get
			{
				return tbServer.Text;
			}
			set
			{
				tbServer.Text = value;
			}
		}

		public string Base
		{
			get
			{
				return tbBase.Text;
			}	
			set
			{
				tbBase.Text = value;
			}	
		}

		public AuthenticationType AuthType
		{
			get
			{
				// The enum value is the combo index, so the two items map to 0 and 1; with no
				// selection the index is -1 and is cast as is.
				return (AuthenticationType)cbAuth.SelectedIndex;
			}
			set
			{
				// The value must be -1, 0 or 1, since cbAuth has two items and any other index
				// makes SelectedIndex throw ArgumentOutOfRangeException.
				cbAuth.SelectedIndex = (int)value;
			}
		}

		public bool DelayLoad
		{
			get
			{
				return chbDelayLoad.Checked;
			}
			set
			{
				chbDelayLoad.Checked = value;
			}
		}
		#endregion

		#region events
		private void OnTypeChanged(object sender, EventArgs e)
		{
			// Example: with rbTypeOracle checked, the DBMS group and the base box are enabled,
			// authentication is disabled because it is SQL-only, and lBase shows the schema-name
			// text instead of the database-name text.
			gbDBMS.Enabled = rbTypeSQL.Checked || rbTypeOracle.Checked;
			lBase.Enabled = tbBase.Enabled = rbTypeSQL.Checked || rbTypeOracle.Checked;
			lAuth.Enabled = cbAuth.Enabled = rbTypeSQL.Checked;
			lBase.Text = rbTypeOracle.Checked ? Resource.beltatraCoreSchemaName : Resource.beltatraCoreDatabaseName;
		}

		private void OnSelectedIndexChanged(object sender, EventArgs e)
		{
			string struser = GetSelectedUser();
			// Delete is possible only when exactly one row is selected.
			btnDel.Enabled = (struser != null);
		}

		private void OnAddClick(object sender, System.EventArgs e)
		{
			OnAdd();
		}

		private void OnDelClick(object sender, System.EventArgs e)
		{
			OnDel();
		}
		#endregion

		#region TOOLS
		private void listViewUsers_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Insert and Delete on the list mirror the Add and Delete buttons, whatever those
			// buttons' Enabled state.
			switch(e.KeyCode)
			{
				case System.Windows.Forms.Keys.Insert:
					OnAdd();
					break;
				case System.Windows.Forms.Keys.Delete:
					OnDel();
					break;
			}
		}
		#endregion

		#region FUNCTIONS
		private void RefreshList()
		{
			listViewUsers.BeginUpdate();
			// Cleared and refilled inside BeginUpdate/EndUpdate so the list redraws once.
			listViewUsers.Items.Clear();

			if (arrUsers.Count > 0)
			{
				foreach (obveza.Tools.UserTools.UserInfo user in arrUsers)
				{
					// Six texts fill four columns: the first (icon column) and the last two are
					// null, and the name sits at index 1, which GetSelectedUser reads.
					System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem(
						new string[] 
						{ 
							null,
							user.UserName, 
							user.FullName, 
							obveza.Tools.UserTools.UserTools.GetUserRoleName(user.Role), 
							null,
							null});

					// The icon is picked by the role's numeric value used as an index into
					// imageListUsers.
					item.ImageIndex = (int)user.Role;
					listViewUsers.Items.Add(item);

					// Flags are only raised here, never cleared, so a removal relies on OnDel
					// lowering them beforehand.
					if (user.Role == obveza.Tools.UserRole.Admin)
					{
						bAdmin = true;
					}
					else if (user.Role == obveza.Tools.UserRole.MELNEMEX)
					{
						bMELNEMEX = true;
					}
				}
			}

			listViewUsers.EndUpdate();
			// Example: with only an Admin, OK is disabled and Add enabled; with both an Admin and
			// an MELNEMEX, OK is enabled and Add disabled.
			btnOk.Enabled = bAdmin && bMELNEMEX;
			btnAdd.Enabled = !bAdmin || !bMELNEMEX;
		}


		private void OnAdd()
		{
			// The first user added is always Admin, the second MELNEMEX. Once both exist the role is
			// None, which is reachable through the Insert key even though btnAdd is then disabled.
			obveza.Tools.UserRole role = bAdmin ? obveza.Tools.UserRole.MELNEMEX : obveza.Tools.UserRole.Admin;
			if (bAdmin && bMELNEMEX) role = obveza.Tools.UserRole.None;

			UserDialog dlg = new UserDialog(role, false);
			if (dlg.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
			{
				// A name made only of spaces is rejected, while a non-empty name is stored
				// untrimmed.
				if (dlg.UserName.Trim().Length == 0)
				{
					MsgBox.Show(Resource.beltatraCoreUserNameMustBeSet);
				}
				else if (!AlreadyExist(dlg.UserName))
				{
					// AlreadyExist compares case-insensitively, so "admin" and "ADMIN" count as
					// the same user.
					obveza.Tools.UserTools.UserInfo user = new obveza.Tools.UserTools.UserInfo();
					user.UserName = dlg.UserName;
					user.FullName = dlg.FullName;
					// The role was fixed before the dialog opened, not chosen in it.
					user.Role = role;
					arrUsers.Add(user);
					bModified = true;
					RefreshList();
				}
				else
				{
					MsgBox.Show(Resource.beltatraCoreUserNameAlreadyExists);
				}
			}
		}

		private void OnDel()
		{
			string strUser = GetSelectedUser();
			if (strUser != null)
			{
				// A user for which BeltatraUsr.IsCurrent is true is never removed.
				if (!BeltatraUsr.IsCurrent(strUser))
				{
					foreach (obveza.Tools.UserTools.UserInfo user in arrUsers)
					{
						// Same case-insensitive match as AlreadyExist.
						if (user.UserName.ToUpper() == strUser.ToUpper())
						{
							// Removing inside the foreach works only because the loop breaks right
							// after; continuing would make the enumerator throw.
							arrUsers.Remove(user);
							if (user.Role == obveza.Tools.UserRole.Admin)
							{
								bAdmin = false;
							}
							else if (user.Role == obveza.Tools.UserRole.MELNEMEX)
							{
								bMELNEMEX = false;
							}
							bModified = true;
							break;
						}
					}
					// Runs even when no entry matched, so the view and buttons always reflect the
					// current flags.
					RefreshList();
				}
			}
		}


		private string GetSelectedUser()
		{
			// MultiSelect is off, so Count is 0 or 1.
			if (listViewUsers.SelectedItems != null && listViewUsers.SelectedItems.Count == 1)
			{
				return listViewUsers.SelectedItems[0].SubItems[1].Text;
			}
			return null;
		}

		private bool AlreadyExist(string strUserName)
		{
			// Upper-casing both sides under the current culture gives a case-insensitive
			// comparison.
			strUserName = strUserName.ToUpper();
			foreach (obveza.Tools.UserTools.UserInfo user in arrUsers)
			{
				if (user.UserName.ToUpper() == strUserName)
				{
					return true;
				}
			}
			return false;
		}
		#endregion

		private void InstallDialog_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Every close is refused, including Cancel, until both an Admin and an MELNEMEX user exist.
			if (!btnOk.Enabled)
			{
				MsgBox.Show(Resource.beltatraCoreLogUserListCloseError);
				// Setting Cancel keeps the form open, so the caller's ShowDialog keeps waiting.
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					// components owns the image list and tooltip that InitializeComponent created
					// with it.
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InstallDialog));
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tabPageStg = new System.Windows.Forms.TabPage();
			this.chbDelayLoad = new System.Windows.Forms.CheckBox();
			this.gbDBMS = new System.Windows.Forms.GroupBox();
			this.cbAuth = new System.Windows.Forms.ComboBox();
			this.lAuth = new System.Windows.Forms.Label();
			this.lBase = new System.Windows.Forms.Label();
			this.lServer = new System.Windows.Forms.Label();
			this.tbBase = new System.Windows.Forms.TextBox();
			this.tbServer = new System.Windows.Forms.TextBox();
			this.groupBoxType = new System.Windows.Forms.GroupBox();
			this.rbTypeOracle = new System.Windows.Forms.RadioButton();
			this.rbTypeSQL = new System.Windows.Forms.RadioButton();
			this.rbTypeSubDir = new System.Windows.Forms.RadioButton();
			this.rbTypeFile = new System.Windows.Forms.RadioButton();
			this.tabPageUsr = new System.Windows.Forms.TabPage();
			this.btnImp = new beltatra.Common.UI.ExtendedControls.GradientButton();
			this.btnDel = new beltatra.Common.UI.ExtendedControls.GradientButton();
			this.btnAdd = new beltatra.Common.UI.ExtendedControls.GradientButton();
			this.listViewUsers = new System.Windows.Forms.ListView();
			this.columnHeaderIcon = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderFull = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderRole = new System.Windows.Forms.ColumnHeader();
			this.imageListUsers = new System.Windows.Forms.ImageList(this.components);
			this.gradientPanel1 = new beltatra.Common.UI.ExtendedControls.GradientPanel();
			this.btnCancel = new beltatra.Common.UI.ExtendedControls.GradientButton();
			this.btnOk = new beltatra.Common.UI.ExtendedControls.GradientButton();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.tabControl.SuspendLayout();
			this.tabPageStg.SuspendLayout();
			this.gbDBMS.SuspendLayout();
			this.groupBoxType.SuspendLayout();
			this.tabPageUsr.SuspendLayout();
			this.gradientPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl
			// 
			resources.ApplyResources(this.tabControl, "tabControl");
			this.tabControl.Controls.Add(this.tabPageStg);
			this.tabControl.Controls.Add(this.tabPageUsr);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.toolTip1.SetToolTip(this.tabControl, resources.GetString("tabControl.ToolTip"));
			// 
			// tabPageStg
			// 
			resources.ApplyResources(this.tabPageStg, "tabPageStg");
			this.tabPageStg.Controls.Add(this.chbDelayLoad);
			this.tabPageStg.Controls.Add(this.gbDBMS);
			this.tabPageStg.Controls.Add(this.groupBoxType);
					this.tabPageStg.Name = "tabPageStg";
			this.tabPageStg.Text = Resource.tabPageStgText;
			this.toolTip1.SetToolTip(this.tabPageStg, resources.GetString("tabPageStg.ToolTip"));
			this.tabPageStg.UseVisualStyleBackColor = true;
			// 
			// chbDelayLoad
			// 
			resources.ApplyResources(this.chbDelayLoad, "chbDelayLoad");
			this.chbDelayLoad.Name = "chbDelayLoad";
			this.chbDelayLoad.Text = Resource.chbDelayLoadText;
			this.toolTip1.SetToolTip(this.chbDelayLoad, resources.GetString("chbDelayLoad.ToolTip"));
			this.chbDelayLoad.UseVisualStyleBackColor = true;
			// 
			// gbDBMS
			// 
			resources.ApplyResources(this.gbDBMS, "gbDBMS");
			this.gbDBMS.Controls.Add(this.cbAuth);
			this.gbDBMS.Controls.Add(this.lAuth);
			this.gbDBMS.Controls.Add(this.lBase);
			this.gbDBMS.Controls.Add(this.lServer);
			this.gbDBMS.Controls.Add(this.tbBase);
			this.gbDBMS.Controls.Add(this.tbServer);
			this.gbDBMS.Name = "gbDBMS";
			this.gbDBMS.TabStop = false;
			this.toolTip1.SetToolTip(this.gbDBMS, resources.GetString("gbDBMS.ToolTip"));
			// 
			// cbAuth
			// 
			resources.ApplyResources(this.cbAuth, "cbAuth");
			this.cbAuth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbAuth.FormattingEnabled = true;
			this.cbAuth.Items.AddRange(new object[] {
										resources.GetString("cbAuth.Items"),
										resources.GetString("cbAuth.Items1")});
			this.cbAuth.Name = "cbAuth";
			this.toolTip1.SetToolTip(this.cbAuth, resources.GetString("cbAuth.ToolTip"));
			// 
			// lAuth
			// 
			resources.ApplyResources(this.lAuth, "lAuth");
			this.lAuth.Name = "lAuth";
			this.toolTip1.SetToolTip(this.lAuth, resources.GetString("lAuth.ToolTip"));
			// 
			// lBase
			// 
			resources.ApplyResources(this.lBase, "lBase");
			this.lBase.Name = "lBase";
			this.toolTip1.SetToolTip(this.lBase, resources.GetString("lBase.ToolTip"));
			// 
			// lServer
			// 
			resources.ApplyResources(this.lServer, "lServer");
			this.lServer.Name = "lServer";
			this.toolTip1.SetToolTip(this.lServer, resources.GetString("lServer.ToolTip"));
			// 
			// tbBase
			// 
			resources.ApplyResources(this.tbBase, "tbBase");
			this.tbBase.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tbBase.Name = "tbBase";
			this.toolTip1.SetToolTip(this.tbBase, resources.GetString("tbBase.ToolTip"));
			// 
			// tbServer
			// 
			resources.ApplyResources(this.tbServer, "tbServer");
			this.tbServer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tbServer.Name = "tbServer";
			this.toolTip1.SetToolTip(this.tbServer, resources.GetString("tbServer.ToolTip"));
			// 
			// groupBoxType
			// 
			resources.ApplyResources(this.groupBoxType, "groupBoxType");
			this.groupBoxType.Controls.Add(this.rbTypeOracle);
			this.groupBoxType.Controls.Add(this.rbTypeSQL);
			this.groupBoxType.Controls.Add(this.rbTypeSubDir);
			this.groupBoxType.Controls.Add(this.rbTypeFile);
			this.groupBoxType.Name = "groupBoxType";
			this.groupBoxType.TabStop = false;
			this.toolTip1.SetToolTip(this.groupBoxType, resources.GetString("groupBoxType.ToolTip"));
			// 
			// rbTypeOracle
			// 
			resources.ApplyResources(this.rbTypeOracle, "rbTypeOracle");
			this.rbTypeOracle.Name = "rbTypeOracle";
			this.toolTip1.SetToolTip(this.rbTypeOracle, Resource.rbTypeOracleText);
			this.rbTypeOracle.UseVisualStyleBackColor = true;
			this.rbTypeOracle.CheckedChanged += new System.EventHandler(this.OnTypeChanged);
			// 
			// rbTypeSQL
			// 
			resources.ApplyResources(this.rbTypeSQL, "rbTypeSQL");
			this.rbTypeSQL.Name = "rbTypeSQL";
			this.toolTip1.SetToolTip(this.rbTypeSQL, Resource.rbTypeSQLText);
			this.rbTypeSQL.UseVisualStyleBackColor = true;
			this.rbTypeSQL.CheckedChanged += new System.EventHandler(this.OnTypeChanged);
			// 
			// rbTypeSubDir
			// 
			resources.ApplyResources(this.rbTypeSubDir, "rbTypeSubDir");
			this.rbTypeSubDir.Name = "rbTypeSubDir";
			this.rbTypeSubDir.Text = Resource.rbTypeSubDirText;
			this.toolTip1.SetToolTip(this.rbTypeSubDir, resources.GetString("rbTypeSubDir.ToolTip"));
			this.rbTypeSubDir.UseVisualStyleBackColor = true;
			this.rbTypeSubDir.CheckedChanged += new System.EventHandler(this.OnTypeChanged);
			// 
			// rbTypeFile
			// 
			resources.ApplyResources(this.rbTypeFile, "rbTypeFile");
			this.rbTypeFile.Checked = true;
			this.rbTypeFile.Name = "rbTypeFile";
			this.rbTypeFile.TabStop = true;
			this.rbTypeFile.Text = Resource.rbTypeFileText1;
			this.toolTip1.SetToolTip(this.rbTypeFile, Resource.rbTypeFileText1);
			this.rbTypeFile.UseVisualStyleBackColor = true;
			this.rbTypeFile.CheckedChanged += new System.EventHandler(this.OnTypeChanged);
			// 
			// tabPageUsr
			// 
			resources.ApplyResources(this.tabPageUsr, "tabPageUsr");
			this.tabPageUsr.Controls.Add(this.btnImp);
			this.tabPageUsr.Controls.Add(this.btnDel);
			this.tabPageUsr.Controls.Add(this.btnAdd);
			this.tabPageUsr.Controls.Add(this.listViewUsers);
			this.tabPageUsr.Name = "tabPageUsr";
			this.tabPageUsr.Text = Resource.tabPageUsrText;
			this.toolTip1.SetToolTip(this.tabPageUsr, resources.GetString("tabPageUsr.ToolTip"));
			this.tabPageUsr.UseVisualStyleBackColor = true;
			// 
			// btnImp
			// 
			resources.ApplyResources(this.btnImp, "btnImp");
			this.btnImp.Name = "btnImp";
			this.btnImp.Text = Resource.btnImpText;
			this.toolTip1.SetToolTip(this.btnImp, resources.GetString("btnImp.ToolTip"));
			this.btnImp.UseVisualStyleBackColor = true;
			// 
			// btnDel
			// 
			resources.ApplyResources(this.btnDel, "btnDel");
			this.btnDel.Name = "btnDel";
			this.btnDel.Text = Resource.btnDelText1;
			this.toolTip1.SetToolTip(this.btnDel, Resource.btnDelText2);
			this.btnDel.UseVisualStyleBackColor = true;
			this.btnDel.Click += new System.EventHandler(this.OnDelClick);
			// 
			// btnAdd
			// 
			resources.ApplyResources(this.btnAdd, "btnAdd");
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Text = Resource.btnAddText1;
			this.toolTip1.SetToolTip(this.btnAdd, Resource.btnAddText2);
			this.btnAdd.UseVisualStyleBackColor = true;
			this.btnAdd.Click += new System.EventHandler(this.OnAddClick);
			// 
			// listViewUsers
			// 
			resources.ApplyResources(this.listViewUsers, "listViewUsers");
			this.listViewUsers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
										this.columnHeaderIcon,
										this.columnHeaderName,
										this.columnHeaderFull,
										this.columnHeaderRole});
			this.listViewUsers.FullRowSelect = true;
			this.listViewUsers.GridLines = true;
			this.listViewUsers.MultiSelect = false;
			this.listViewUsers.Name = "listViewUsers";
			this.listViewUsers.SmallImageList = this.imageListUsers;
			this.toolTip1.SetToolTip(this.listViewUsers, resources.GetString("listViewUsers.ToolTip"));
			this.listViewUsers.UseCompatibleStateImageBehavior = false;
			this.listViewUsers.View = System.Windows.Forms.View.Details;
			this.listViewUsers.SelectedIndexChanged += new System.EventHandler(this.OnSelectedIndexChanged);
			this.listViewUsers.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewUsers_KeyDown);
			// 
			// columnHeaderIcon
			// 
			resources.ApplyResources(this.columnHeaderIcon, "columnHeaderIcon");
			// 
			// columnHeaderName
			// 
			this.columnHeaderName.Text = Resource.userName;
			resources.ApplyResources(this.columnHeaderName, "columnHeaderName");
			// 
			// columnHeaderFull
			// 
			this.columnHeaderFull.Text = Resource.userFullName;
			resources.ApplyResources(this.columnHeaderFull, "columnHeaderFull");
			// 
			// columnHeaderRole
			// 
			this.columnHeaderRole.Text = Resource.userRole;
			resources.ApplyResources(this.columnHeaderRole, "columnHeaderRole");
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
			this.imageListUsers.Images.SetKeyName(5, "bck.ico");
			this.imageListUsers.Images.SetKeyName(6, "konfig.ico");
			this.imageListUsers.Images.SetKeyName(7, "log.ico");
			this.imageListUsers.Images.SetKeyName(8, "help_files.ico");
			this.imageListUsers.Images.SetKeyName(9, "chema.ico");
			// 
			// gradientPanel1
			// 
			resources.ApplyResources(this.gradientPanel1, "gradientPanel1");
			this.gradientPanel1.Controls.Add(this.btnCancel);
			this.gradientPanel1.Controls.Add(this.btnOk);
			this.gradientPanel1.Cursor = System.Windows.Forms.Cursors.Default;
			this.gradientPanel1.Icon = ((System.Drawing.Icon)(null));
			this.gradientPanel1.LikeCaptionBar = false;
			this.gradientPanel1.Name = "gradientPanel1";
			this.gradientPanel1.ShowLogo = false;
			this.toolTip1.SetToolTip(this.gradientPanel1, resources.GetString("gradientPanel1.ToolTip"));
			this.gradientPanel1.WrapText = false;
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Text = Resource.btnCancelText;
			this.toolTip1.SetToolTip(this.btnCancel, Resource.closeFormText);
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// btnOk
			// 
			resources.ApplyResources(this.btnOk, "btnOk");
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Name = "btnOk";
			this.btnOk.Text = Resource.btnOkText1;
			this.toolTip1.SetToolTip(this.btnOk, Resource.btnOkText2);
			this.btnOk.UseVisualStyleBackColor = true;
			// 
			// InstallDialog
			// 
			this.AcceptButton = this.btnOk;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.tabControl);
			this.Controls.Add(this.gradientPanel1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "InstallDialog";
			this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
			this.TopMost = true;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.InstallDialog_FormClosing);
			this.tabControl.ResumeLayout(false);
			this.tabPageStg.ResumeLayout(false);
			this.tabPageStg.PerformLayout();
			this.gbDBMS.ResumeLayout(false);
			this.gbDBMS.PerformLayout();
			this.groupBoxType.ResumeLayout(false);
			this.groupBoxType.PerformLayout();
			this.tabPageUsr.ResumeLayout(false);
			this.gradientPanel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
