using System;
using System.ComponentModel;
using System.Windows.Forms;
using obveza.Tools;
using beltatra.Common.UI;
using obveza.Tools.UserTools;



namespace beltatra.MELNEMEX
{
	/// <summary>
	/// Параметры персонала
	/// </summary>
    public class TuneUserDialog : GradientDialog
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
        private CheckBox checkBoxAskPin;
		#endregion

        private bool _askPin;

        internal string Role
        {
            get { return comboBoxRole.Text; }
        }
		#region Конструкторы
        public TuneUserDialog()
		{
			InitializeComponent();
		}

		public TuneUserDialog(UserInfo userInfo)
		{
			InitializeComponent();
			
			Caption = MELNEMEX.Properties.Resources.melnemexStuffTunes; 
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
            _askPin = uiInfo.AskPin;
			textBoxUserName.Text = uiInfo.UserName;
			textBoxFullName.Text = uiInfo.FullName;			
			comboBoxRole.SelectedIndex = (int) uiInfo.Role;
		}


		private void GetData(UserInfo uiInfo)
		{
			uiInfo.UserName = textBoxUserName.Text;
			uiInfo.FullName = textBoxFullName.Text;
			uiInfo.Role = (UserRole) comboBoxRole.SelectedIndex;
		    uiInfo.AskPin = checkBoxAskPin.Checked;
		}
		#endregion

		private void RoleUserDialog_AcceptButtonClick(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
		}

        private void ComboBoxRole_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBoxRole.SelectedIndex == 3)
            {
                checkBoxAskPin.Enabled = true;
                checkBoxAskPin.Checked = _askPin;
            }
            else
            {
                checkBoxAskPin.Checked = false;
                checkBoxAskPin.Enabled = false;
            }
        }

        private void CheckBoxAskPin_CheckedChanged(object sender, EventArgs e)
        {
            if(comboBoxRole.SelectedIndex == 3)
                _askPin = checkBoxAskPin.Checked;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TuneUserDialog));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBoxAskPin = new System.Windows.Forms.CheckBox();
            this.comboBoxRole = new System.Windows.Forms.ComboBox();
            this.textBoxFullName = new System.Windows.Forms.TextBox();
            this.textBoxUserName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panelTop.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.groupBox1.SuspendLayout();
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
            resources.ApplyResources(this.btnOk, "btnOk");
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
            this.groupBox1.Controls.Add(this.checkBoxAskPin);
            this.groupBox1.Controls.Add(this.comboBoxRole);
            this.groupBox1.Controls.Add(this.textBoxFullName);
            this.groupBox1.Controls.Add(this.textBoxUserName);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // checkBoxAskPin
            // 
            resources.ApplyResources(this.checkBoxAskPin, "checkBoxAskPin");
            this.checkBoxAskPin.Name = "checkBoxAskPin";
            this.checkBoxAskPin.UseVisualStyleBackColor = true;
            this.checkBoxAskPin.CheckedChanged += new System.EventHandler(this.CheckBoxAskPin_CheckedChanged);
            // 
            // comboBoxRole
            // 
            resources.ApplyResources(this.comboBoxRole, "comboBoxRole");
            this.comboBoxRole.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRole.Items.AddRange(new object[] {
            resources.GetString("comboBoxRole.Items"),
            resources.GetString("comboBoxRole.Items1"),
            resources.GetString("comboBoxRole.Items2"),
            resources.GetString("comboBoxRole.Items3")});
            this.comboBoxRole.Name = "comboBoxRole";
            this.comboBoxRole.Tag = MELNEMEX.Properties.Resources.melnemexUserRoleSelectionHint;
            this.comboBoxRole.SelectedIndexChanged += new System.EventHandler(this.ComboBoxRole_SelectedIndexChanged);
            // 
            // textBoxFullName
            // 
            this.textBoxFullName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.textBoxFullName, "textBoxFullName");
            this.textBoxFullName.Name = "textBoxFullName";
            this.textBoxFullName.ReadOnly = true;
            this.textBoxFullName.TabStop = false;
            this.textBoxFullName.Tag = MELNEMEX.Properties.Resources.melnemexUserNameChangingRightsInfo;
            // 
            // textBoxUserName
            // 
            this.textBoxUserName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.textBoxUserName, "textBoxUserName");
            this.textBoxUserName.Name = "textBoxUserName";
            this.textBoxUserName.ReadOnly = true;
            this.textBoxUserName.TabStop = false;
            this.textBoxUserName.Tag = MELNEMEX.Properties.Resources.melnemexLoginRegisteringRightsInfo;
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
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // TuneUserDialog
            // 
            this.AcceptButtonVisible = true;
            resources.ApplyResources(this, "$this");
            this.AssignCancelButton = true;
            this.Caption = "Настройки персонала";
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "LinuxUserDialog";
            this.AcceptButtonClick += new System.EventHandler(this.RoleUserDialog_AcceptButtonClick);
            this.Controls.SetChildIndex(this.panelBottom, 0);
            this.Controls.SetChildIndex(this.panelTop, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.panelTop.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion	
		#endregion
	}
}
