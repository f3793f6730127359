using System;
using System.ComponentModel;
using System.Windows.Forms;
using obveza.Tools;
using beltatra.Common.UI;
using obveza.Tools.UserTools;



namespace beltatra.MELNEMEX
{
	public class RoleUserDialog : GradientDialog
	{
		#region Controls
		private GroupBox groupBox1;
		private ComboBox comboBoxRole;
		private TextBox textBoxFullName;
		private TextBox textBoxUserName;
		private Label label3;
		private Label label2;
		private Label label1;		
		private IContainer components;
		#endregion

		#region Конструкторы и данные
        internal string role;
        public RoleUserDialog()
		{
			InitializeComponent();
		}

		public RoleUserDialog(UserInfo userInfo)
		{
			InitializeComponent();
			
			Caption = MELNEMEX.Properties.Resources.melnemexStuffRole; 
			SetData(userInfo);
		}

		#endregion

		public UserInfo Info
		{
			get
			{
				UserInfo uiInfo = new UserInfo();
				GetData(uiInfo);
				return uiInfo;
			}
		}


		#region Методы	
		private void SetData(UserInfo uiInfo)
		{		
			textBoxUserName.Text = uiInfo.UserName;
			textBoxFullName.Text = uiInfo.FullName;			
			comboBoxRole.SelectedIndex = (int) uiInfo.Role;
		}


		private void GetData(UserInfo uiInfo)
		{
            uiInfo.UserName = textBoxUserName.Text;
			uiInfo.FullName = textBoxFullName.Text;
			uiInfo.Role = (UserRole) comboBoxRole.SelectedIndex;
			role = comboBoxRole.Text;
		}
		#endregion

		private void comboBoxRole_SelectedIndexChanged(object sender, EventArgs e)
		{
		
		}

		private void RoleUserDialog_AcceptButtonClick(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			Close();	
		}

		#region Методы - Дизайнер
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not edit
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RoleUserDialog));
            groupBox1 = new GroupBox();
            comboBoxRole = new ComboBox();
            textBoxFullName = new TextBox();
            textBoxUserName = new TextBox();
            label3 = new Label();
            label2 = new Label();
            label1 = new Label();
            panelTop.SuspendLayout();
            panelBottom.SuspendLayout();
            groupBox1.SuspendLayout();
            SuspendLayout();
            // 
            // panelTop
            // 
            resources.ApplyResources(panelTop, "panelTop");
            // 
            // panelBottom
            // 
            resources.ApplyResources(panelBottom, "panelBottom");
            // 
            // btnOk
            // 
            resources.ApplyResources(btnOk, "btnOk");
            // 
            // btnClose
            // 
            resources.ApplyResources(btnClose, "btnClose");
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(btnCancel, "btnCancel");
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(comboBoxRole);
            groupBox1.Controls.Add(textBoxFullName);
            groupBox1.Controls.Add(textBoxUserName);
            groupBox1.Controls.Add(label3);
            groupBox1.Controls.Add(label2);
            groupBox1.Controls.Add(label1);
            resources.ApplyResources(groupBox1, "groupBox1");
            groupBox1.Name = "groupBox1";
            groupBox1.TabStop = false;
            // 
            // comboBoxRole
            // 
            comboBoxRole.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxRole.Items.AddRange(new object[] {
            resources.GetString("comboBoxRole.Items"),
            resources.GetString("comboBoxRole.Items1"),
            resources.GetString("comboBoxRole.Items2"),
            resources.GetString("comboBoxRole.Items3")});
            resources.ApplyResources(comboBoxRole, "comboBoxRole");
            comboBoxRole.Name = "comboBoxRole";
            comboBoxRole.Tag = MELNEMEX.Properties.Resources.melnemexUserRoleSelectionHint;
            comboBoxRole.SelectedIndexChanged += new EventHandler(comboBoxRole_SelectedIndexChanged);
            // 
            // textBoxFullName
            // 
            textBoxFullName.BorderStyle = BorderStyle.FixedSingle;
            resources.ApplyResources(textBoxFullName, "textBoxFullName");
            textBoxFullName.Name = "textBoxFullName";
            textBoxFullName.ReadOnly = true;
            textBoxFullName.TabStop = false;
            textBoxFullName.Tag = MELNEMEX.Properties.Resources.melnemexUserNameChangingRightsInfo;
            // 
            // textBoxUserName
            // 
            textBoxUserName.BorderStyle = BorderStyle.FixedSingle;
            resources.ApplyResources(textBoxUserName, "textBoxUserName");
            textBoxUserName.Name = "textBoxUserName";
            textBoxUserName.ReadOnly = true;
            textBoxUserName.TabStop = false;
            textBoxUserName.Tag = MELNEMEX.Properties.Resources.melnemexLoginRegisteringRightsInfo;
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // RoleUserDialog
            // 
            AcceptButtonVisible = true;
            AssignCancelButton = true;
            resources.ApplyResources(this, "$this");
            Caption = "Роль персонала";
            Controls.Add(groupBox1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "RoleUserDialog";
            AcceptButtonClick += new EventHandler(RoleUserDialog_AcceptButtonClick);
            Controls.SetChildIndex(panelBottom, 0);
            Controls.SetChildIndex(panelTop, 0);
            Controls.SetChildIndex(groupBox1, 0);
            panelTop.ResumeLayout(false);
            panelBottom.ResumeLayout(false);
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ResumeLayout(false);

		}
		#endregion	
		#endregion
	}
}
