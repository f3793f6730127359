using beltatra.Admin;

namespace beltatra.MELNEMEX
{
    partial class ProcCfgPage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProcCfgPage));
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.bEdit = new System.Windows.Forms.Button();
            this.bNew = new System.Windows.Forms.Button();
            this.bDel = new System.Windows.Forms.Button();
            this.lvUIS = new System.Windows.Forms.ListView();
            this.chUIS = new System.Windows.Forms.ColumnHeader();
            this.chName = new System.Windows.Forms.ColumnHeader();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox6.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox6
            // 
            resources.ApplyResources(this.groupBox6, "groupBox6");
            this.groupBox6.BackColor = System.Drawing.SystemColors.ControlLight;
            this.groupBox6.Controls.Add(this.bEdit);
            this.groupBox6.Controls.Add(this.bNew);
            this.groupBox6.Controls.Add(this.bDel);
            this.groupBox6.Controls.Add(this.lvUIS);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.TabStop = false;
            this.groupBox6.Tag = "Process_client";
            this.toolTip.SetToolTip(this.groupBox6, resources.GetString("groupBox6.ToolTip"));
            // 
            // bEdit
            // 
            resources.ApplyResources(this.bEdit, "bEdit");
            this.bEdit.Name = "bEdit";
            this.toolTip.SetToolTip(this.bEdit, resources.GetString("bEdit.ToolTip"));
            this.bEdit.UseVisualStyleBackColor = true;
            this.bEdit.Click += new System.EventHandler(this.bEdit_Click);
            // 
            // bNew
            // 
            resources.ApplyResources(this.bNew, "bNew");
            this.bNew.Image = global::beltatra.Admin.Properties.Resources.plus;
            this.bNew.Name = "bNew";
            this.toolTip.SetToolTip(this.bNew, resources.GetString("bNew.ToolTip"));
            this.bNew.UseVisualStyleBackColor = true;
            this.bNew.Click += new System.EventHandler(this.bNew_Click);
            // 
            // bDel
            // 
            resources.ApplyResources(this.bDel, "bDel");
            this.bDel.Image = global::beltatra.Admin.Properties.Resources.minus;
            this.bDel.Name = "bDel";
            this.toolTip.SetToolTip(this.bDel, resources.GetString("bDel.ToolTip"));
            this.bDel.UseVisualStyleBackColor = true;
            this.bDel.Click += new System.EventHandler(this.bDel_Click);
            // 
            // lvUIS
            // 
            resources.ApplyResources(this.lvUIS, "lvUIS");
            this.lvUIS.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chUIS,
            this.chName});
            this.lvUIS.FullRowSelect = true;
            this.lvUIS.GridLines = true;
            this.lvUIS.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvUIS.HideSelection = false;
            this.lvUIS.MultiSelect = false;
            this.lvUIS.Name = "lvUIS";
            this.toolTip.SetToolTip(this.lvUIS, resources.GetString("lvUIS.ToolTip"));
            this.lvUIS.UseCompatibleStateImageBehavior = false;
            this.lvUIS.View = System.Windows.Forms.View.Details;
            // 
            // chUIS
            // 
            resources.ApplyResources(this.chUIS, "chUIS");
            // 
            // chName
            // 
            resources.ApplyResources(this.chName, "chName");
            // 
            // ProcCfgPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.groupBox6);
            this.Name = "ProcCfgPage";
            this.Tag = "Process_default";
            this.toolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.groupBox6.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.ListView lvUIS;
        private System.Windows.Forms.ColumnHeader chUIS;
        private System.Windows.Forms.ColumnHeader chName;
        private System.Windows.Forms.Button bEdit;
        private System.Windows.Forms.Button bNew;
        private System.Windows.Forms.Button bDel;
    }
}
