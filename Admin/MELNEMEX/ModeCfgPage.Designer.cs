namespace beltatra.MELNEMEX
{
    partial class ModeCfgPage
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModeCfgPage));
            this.serviceOfficeClientListView = new System.Windows.Forms.ListView();
            this.chUISSO = new System.Windows.Forms.ColumnHeader();
            this.chNSO = new System.Windows.Forms.ColumnHeader();
            this.chSWIFTBICSO = new System.Windows.Forms.ColumnHeader();
            this.chPathSO = new System.Windows.Forms.ColumnHeader();
            this.AmqpQueueHeader = new System.Windows.Forms.ColumnHeader();
            this.cbMode = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.pServiceOffice = new System.Windows.Forms.Panel();
            this.cbKA = new System.Windows.Forms.CheckBox();
            this.bEdit2 = new System.Windows.Forms.Button();
            this.bNew2 = new System.Windows.Forms.Button();
            this.bDel2 = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.bDel1 = new System.Windows.Forms.Button();
            this.bNew1 = new System.Windows.Forms.Button();
            this.bEdit1 = new System.Windows.Forms.Button();
            this.lvUIS = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.pAgent = new System.Windows.Forms.Panel();
            this.pServiceOffice.SuspendLayout();
            this.panel1.SuspendLayout();
            this.pAgent.SuspendLayout();
            this.SuspendLayout();
            // 
            // serviceOfficeClientListView
            // 
            resources.ApplyResources(this.serviceOfficeClientListView, "serviceOfficeClientListView");
            this.serviceOfficeClientListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chUISSO,
            this.chNSO,
            this.chSWIFTBICSO,
            this.chPathSO,
            this.AmqpQueueHeader});
            this.serviceOfficeClientListView.FullRowSelect = true;
            this.serviceOfficeClientListView.GridLines = true;
            this.serviceOfficeClientListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.serviceOfficeClientListView.HideSelection = false;
            this.serviceOfficeClientListView.MultiSelect = false;
            this.serviceOfficeClientListView.Name = "serviceOfficeClientListView";
            this.serviceOfficeClientListView.UseCompatibleStateImageBehavior = false;
            this.serviceOfficeClientListView.View = System.Windows.Forms.View.Details;
            // 
            // chUISSO
            // 
            resources.ApplyResources(this.chUISSO, "chUISSO");
            // 
            // chNSO
            // 
            resources.ApplyResources(this.chNSO, "chNSO");
            // 
            // chSWIFTBICSO
            // 
            resources.ApplyResources(this.chSWIFTBICSO, "chSWIFTBICSO");
            // 
            // chPathSO
            // 
            resources.ApplyResources(this.chPathSO, "chPathSO");
            // 
            // AmqpQueueHeader
            // 
            resources.ApplyResources(this.AmqpQueueHeader, "AmqpQueueHeader");
            // 
            // cbMode
            // 
            resources.ApplyResources(this.cbMode, "cbMode");
            this.cbMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMode.FormattingEnabled = true;
            this.cbMode.Items.AddRange(new object[] {
            resources.GetString("cbMode.Items"),
            resources.GetString("cbMode.Items1"),
            resources.GetString("cbMode.Items2"),
            resources.GetString("cbMode.Items3"),
            resources.GetString("cbMode.Items4")});
            this.cbMode.Name = "cbMode";
            this.cbMode.SelectedIndexChanged += new System.EventHandler(this.cbMode_SelectedIndexChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // pServiceOffice
            // 
            this.pServiceOffice.Controls.Add(this.cbKA);
            this.pServiceOffice.Controls.Add(this.serviceOfficeClientListView);
            this.pServiceOffice.Controls.Add(this.bEdit2);
            this.pServiceOffice.Controls.Add(this.bNew2);
            this.pServiceOffice.Controls.Add(this.bDel2);
            this.pServiceOffice.Controls.Add(this.label3);
            resources.ApplyResources(this.pServiceOffice, "pServiceOffice");
            this.pServiceOffice.Name = "pServiceOffice";
            // 
            // cbKA
            // 
            resources.ApplyResources(this.cbKA, "cbKA");
            this.cbKA.Name = "cbKA";
            this.cbKA.UseVisualStyleBackColor = true;
            // 
            // bEdit2
            // 
            resources.ApplyResources(this.bEdit2, "bEdit2");
            this.bEdit2.Name = "bEdit2";
            this.bEdit2.UseVisualStyleBackColor = true;
            this.bEdit2.Click += new System.EventHandler(this.bEdit_Click);
            // 
            // bNew2
            // 
            resources.ApplyResources(this.bNew2, "bNew2");
            this.bNew2.Image = beltatra.Admin.Properties.Resources.plus;
            this.bNew2.Name = "bNew2";
            this.bNew2.UseVisualStyleBackColor = true;
            this.bNew2.Click += new System.EventHandler(this.bNew_Click);
            // 
            // bDel2
            // 
            resources.ApplyResources(this.bDel2, "bDel2");
            this.bDel2.Image = beltatra.Admin.Properties.Resources.minus;
            this.bDel2.Name = "bDel2";
            this.bDel2.UseVisualStyleBackColor = true;
            this.bDel2.Click += new System.EventHandler(this.bDel_Click);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.cbMode);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // bDel1
            // 
            resources.ApplyResources(this.bDel1, "bDel1");
            this.bDel1.Image = beltatra.Admin.Properties.Resources.minus;
            this.bDel1.Name = "bDel1";
            this.bDel1.UseVisualStyleBackColor = true;
            this.bDel1.Click += new System.EventHandler(this.bDel_Click);
            // 
            // bNew1
            // 
            resources.ApplyResources(this.bNew1, "bNew1");
            this.bNew1.Image = beltatra.Admin.Properties.Resources.plus;
            this.bNew1.Name = "bNew1";
            this.bNew1.UseVisualStyleBackColor = true;
            this.bNew1.Click += new System.EventHandler(this.bNew_Click);
            // 
            // bEdit1
            // 
            resources.ApplyResources(this.bEdit1, "bEdit1");
            this.bEdit1.Name = "bEdit1";
            this.bEdit1.UseVisualStyleBackColor = true;
            this.bEdit1.Click += new System.EventHandler(this.bEdit_Click);
            // 
            // lvUIS
            // 
            resources.ApplyResources(this.lvUIS, "lvUIS");
            this.lvUIS.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.lvUIS.FullRowSelect = true;
            this.lvUIS.GridLines = true;
            this.lvUIS.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvUIS.HideSelection = false;
            this.lvUIS.MultiSelect = false;
            this.lvUIS.Name = "lvUIS";
            this.lvUIS.UseCompatibleStateImageBehavior = false;
            this.lvUIS.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // pAgent
            // 
            this.pAgent.Controls.Add(this.lvUIS);
            this.pAgent.Controls.Add(this.bEdit1);
            this.pAgent.Controls.Add(this.bNew1);
            this.pAgent.Controls.Add(this.bDel1);
            this.pAgent.Controls.Add(this.label2);
            resources.ApplyResources(this.pAgent, "pAgent");
            this.pAgent.Name = "pAgent";
            // 
            // ModeCfgPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.pServiceOffice);
            this.Controls.Add(this.pAgent);
            this.Controls.Add(this.panel1);
            this.Name = "ModeCfgPage";
            this.Tag = "Process_default";
            this.pServiceOffice.ResumeLayout(false);
            this.pServiceOffice.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.pAgent.ResumeLayout(false);
            this.pAgent.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.ComboBox cbMode;
        private System.Windows.Forms.ListView serviceOfficeClientListView;
        private System.Windows.Forms.ColumnHeader chUISSO;
        private System.Windows.Forms.ColumnHeader chNSO;
        private System.Windows.Forms.ColumnHeader chSWIFTBICSO;
        private System.Windows.Forms.ColumnHeader chPathSO;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ColumnHeader AmqpQueueHeader;
        private System.Windows.Forms.Panel pServiceOffice;
        private System.Windows.Forms.Button bEdit2;
        private System.Windows.Forms.Button bNew2;
        private System.Windows.Forms.Button bDel2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox cbKA;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button bDel1;
        private System.Windows.Forms.Button bNew1;
        private System.Windows.Forms.Button bEdit1;
        private System.Windows.Forms.ListView lvUIS;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.Panel pAgent;
    }
}
