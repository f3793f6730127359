/*
 * Lets the user pick a user name from a modal list. GetSystemUserUI shows the form and returns the
 * selection. The names come from a static cache shared by all instances, which is filled on first
 * use and refilled when F5 is pressed.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using beltatra.Common.UI.Properties;
using obveza.Tools.UserTools;


namespace beltatra.Common.UI
{
    public class GetUserForm : GradientDialog
    {
        private IContainer components;
        private ListView listViewUsers;
        private ColumnHeader chName;

        public static string GetSystemUserUI()
        {
            var form = new GetUserForm();
            // Any result other than Cancel returns SelectedUser, which is empty when no row is
            // selected.
            return form.ShowDialog() != DialogResult.Cancel ? form.SelectedUser : string.Empty;
        }

        private GetUserForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Cache shared across instances, so later dialogs list the same names without querying
        /// again.
        /// </summary>
        static List<string> names = new List<string>(0);

        private string SelectedUser
        {
            get
            {
                var selection = string.Empty;
                // Only the first selected row is used, read from the chName column.
                if (listViewUsers.SelectedIndices.Count > 0)
                    selection = listViewUsers.Items[listViewUsers.SelectedIndices[0]].SubItems[chName.Index].Text;

                return selection;
            }
        }

        public static List<string> UsersList
        {
            get
            {
                // The list is filled only while empty, so an empty result from GetUsers is queried
                // again on the next access.
                if (names.Count==0) names.AddRange(UserTools.GetUsers());
                return names;
            }
        }

        private void refresh()
        {
            var cursorOld = Cursor;
            listViewUsers.BeginUpdate();
            listViewUsers.Items.Clear();
            try
            {
                Cursor = Cursors.WaitCursor;
                // Errors while listing are shown in an error box; the finally block always
                // restores the cursor and ends the list update.
                foreach (var machineName in UsersList) listViewUsers.Items.Add(machineName);
            }
            catch (System.Exception ex)
            {
                ErrorBox.Show(ex, true);
            }
            finally
            {
                Cursor = cursorOld;
                listViewUsers.EndUpdate();
            }
        }

        private void listViewUsers_DoubleClick(object sender, System.EventArgs e)
        {
            // Double-clicking empty space does nothing; a selected row accepts the dialog through
            // the OK button.
            if (listViewUsers.SelectedIndices.Count > 0)
                btnOk.PerformClick();
        }

        private void GetUserForm_Load(object sender, System.EventArgs e)
        {
            refresh();
        }

        private  void GetUserForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
            {
                // Clearing the cache first forces refresh to fetch the user list again.
                names.Clear();
                refresh();
            }
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
                components.Dispose();
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(GetUserForm));
            this.listViewUsers = new ListView();
            this.chName = new ColumnHeader();
            this.panelTop.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            resources.ApplyResources(this.panelTop, "panelTop");
            // 
            // panelBottom
            // 
            resources.ApplyResources(this.panelBottom, "panelBottom");
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = DialogResult.OK;
            resources.ApplyResources(this.btnOk, "btnOk");
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            // 
            // listViewUsers
            // 
            resources.ApplyResources(this.listViewUsers, "listViewUsers");
            this.listViewUsers.Columns.AddRange(new ColumnHeader[] { this.chName });
            this.listViewUsers.FullRowSelect = true;
            this.listViewUsers.GridLines = true;
            this.listViewUsers.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.listViewUsers.HideSelection = false;
            this.listViewUsers.Name = "listViewUsers";
            this.listViewUsers.UseCompatibleStateImageBehavior = false;
            this.listViewUsers.View = View.Details;
            this.listViewUsers.DoubleClick += new System.EventHandler(this.listViewUsers_DoubleClick);
            // 
            // chName
            // 
            resources.ApplyResources(this.chName, "chName");
            // 
            // GetUserForm
            // 
            this.AcceptButton = this.btnOk;
            this.AcceptButtonText = Resources.userFormAcceptButtonText;
            this.AcceptButtonVisible = true;
            this.AssignAcceptButton = true;
            this.AssignCancelButton = true;
            this.CancelButton = this.btnCancel;
            this.Caption = Resources.userFormCaption;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.listViewUsers);
            this.Name = "GetUserForm";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.GetUserForm_Load);
            this.KeyDown += new KeyEventHandler(this.GetUserForm_KeyDown);
            this.Controls.SetChildIndex(this.panelBottom, 0);
            this.Controls.SetChildIndex(this.panelTop, 0);
            this.Controls.SetChildIndex(this.listViewUsers, 0);
            this.panelTop.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
