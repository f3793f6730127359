/*
 * Dialog for entering or editing an account name and full name for a given role, with the role
 * name shown read-only. In edit mode the account name is fixed and the picker button is hidden;
 * otherwise the name can be typed or chosen through GetUserForm. The check button compares the
 * typed name case-insensitively against GetUserForm.UsersList and reports the result. Callers read
 * UserName and FullName after the dialog closes with OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using beltatra.Common.Tools;
using beltatra.Common.UI.Properties;
using obveza.Tools;
using obveza.Tools.UserTools;
using obveza.Common.Ui.Forms;

namespace beltatra.Common.UI
{
    public class UserDialog : GradientDialog
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox tbFullName;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox tbUserName;
		private System.Windows.Forms.TextBox tbRole;
		private System.ComponentModel.IContainer components;

        public string UserName
        {
			get {return tbUserName.Text;}
			set {tbUserName.Text=value;}
        }

		public string FullName
		{
			get {return tbFullName.Text;}
			set {tbFullName.Text=value;}
		}

        /// <summary>
        /// bEditMode makes the account name read-only, hides btnUserSelect and puts the focus on
        /// the full name; the role text comes from UserTools.GetUserRoleName.
        /// </summary>
        public UserDialog(UserRole role, bool bEditMode)
		{
            InitializeComponent();
            Caption = Resources.usrDlgFormCaption;
            if (bEditMode)
            {
                tbFullName.Select();
            }
            btnUserSelect.Visible = !bEditMode;
            tbUserName.ReadOnly = bEditMode;
            tbRole.Text = UserTools.GetUserRoleName(role);
        }
        private System.Windows.Forms.Button btnUserSelect;

        /// <summary>
        /// A null or empty result from the picker leaves the current name unchanged.
        /// </summary>
        private void btnUserSelect_Click(object sender, EventArgs e)
        {
            string username=GetUserForm.GetSystemUserUI();           
            if (!string.IsNullOrEmpty(username))
            {
                tbUserName.Text = username;
            }
        }

        /// <summary>
        /// Uses string.Compare with case ignored, so "Admin" matches "admin"; a null or empty list
        /// gives false. The finally block restores the previous cursor even if reading UsersList
        /// throws.
        /// </summary>
        private bool IsUserPresent(string strUser)
        {
            Cursor ccc = Cursor;
            Cursor = Cursors.WaitCursor;
            try
            {
                List<string> ll = GetUserForm.UsersList;
                if (ll != null && ll.Count > 0)
                {
                    foreach (string s in ll)
                    {
                        if (string.Compare(strUser, s, true) == 0)
                        {
                            return true; ;
                        }
                    }
                }
                return false;
            }
            finally
            {
                Cursor = ccc;
            }
        }

        private void btnChackName_Click(object sender, EventArgs e)
        {
            string strName=tbUserName.Text;
            // An empty name shows no message at all.
            if (!string.IsNullOrEmpty(strName))
            {
                bool bPresent = IsUserPresent(strName);
                MsgBox.Show(this, string.Format(Resources.usrDlgUserName, strName) + (bPresent? Resources.isChecked : Resources.notFound),
                    Resources.usrDlgNameCheckingCaption, MessageBoxButtons.OK,
                    bPresent? MessageBoxIcon.Information : MessageBoxIcon.Warning);
            }
        }
        private beltatra.Common.UI.ExtendedControls.GradientButton btnChackName;
        #region WinForms Designer Component


		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserDialog));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnUserSelect = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.tbFullName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tbUserName = new System.Windows.Forms.TextBox();
            this.tbRole = new System.Windows.Forms.TextBox();
            this.btnChackName = new beltatra.Common.UI.ExtendedControls.GradientButton();
            this.panelTop.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            resources.ApplyResources(this.panelTop, "panelTop");
            this.panelTop.Icon = ((System.Drawing.Icon)(resources.GetObject("panelTop.Icon")));
            // 
            // panelBottom
            // 
            resources.ApplyResources(this.panelBottom, "panelBottom");
            this.panelBottom.Controls.Add(this.btnChackName);
            this.panelBottom.Controls.SetChildIndex(this.btnChackName, 0);
            this.panelBottom.Controls.SetChildIndex(this.btnOk, 0);
            this.panelBottom.Controls.SetChildIndex(this.btnCancel, 0);
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.btnUserSelect);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.tbFullName);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.tbUserName);
            this.groupBox1.Controls.Add(this.tbRole);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // btnUserSelect
            // 
            resources.ApplyResources(this.btnUserSelect, "btnUserSelect");
            this.btnUserSelect.FlatAppearance.BorderSize = 0;
            this.btnUserSelect.Name = "btnUserSelect";
            this.btnUserSelect.UseVisualStyleBackColor = true;
            this.btnUserSelect.Click += new System.EventHandler(this.btnUserSelect_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // tbFullName
            // 
            resources.ApplyResources(this.tbFullName, "tbFullName");
            this.tbFullName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbFullName.Name = "tbFullName";
            this.tbFullName.Tag = global::beltatra.Common.UI.Properties.Resources.usrDlgUserFullName;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // tbUserName
            // 
            resources.ApplyResources(this.tbUserName, "tbUserName");
            this.tbUserName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbUserName.Name = "tbUserName";
            this.tbUserName.Tag = global::beltatra.Common.UI.Properties.Resources.usrDlgUsernameHint;
            // 
            // tbRole
            // 
            resources.ApplyResources(this.tbRole, "tbRole");
            this.tbRole.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbRole.Name = "tbRole";
            this.tbRole.ReadOnly = true;
            this.tbRole.Tag = global::beltatra.Common.UI.Properties.Resources.usrDlgGrantRoleHint;
            // 
            // btnChackName
            // 
            resources.ApplyResources(this.btnChackName, "btnChackName");
            this.btnChackName.Name = "btnChackName";
            this.btnChackName.UseVisualStyleBackColor = true;
            this.btnChackName.Click += new System.EventHandler(this.btnChackName_Click);
            // 
            // UserDialog
            // 
            this.AcceptButtonVisible = true;
            resources.ApplyResources(this, "$this");
            this.AssignAcceptButton = true;
            this.AssignCancelButton = true;
            this.Caption = global::beltatra.Common.UI.Properties.Resources.usrDlgFormCaption;
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "UserDialog";
            this.Controls.SetChildIndex(this.panelBottom, 0);
            this.Controls.SetChildIndex(this.panelTop, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.panelTop.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion WinForms Designer Component
    }
}
