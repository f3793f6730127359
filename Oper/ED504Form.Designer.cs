namespace beltatra.Oper
{
    using System;
    using System.Windows.Forms;

    public sealed partial class ED504Form : BaseEsidForm
    {
        private readonly Iso20022ListView _listView;

        System.Windows.Forms.Label label4;
        System.Windows.Forms.Label labelListDoc;
        System.Windows.Forms.ListView listDocs;
        System.Windows.Forms.ColumnHeader clmnDoc;
        System.Windows.Forms.ToolStrip toolStrip1;
        System.Windows.Forms.ToolStripButton toolStripButtonAdd;
        System.Windows.Forms.ToolStripButton toolStripButtonDel;
        private AMS.TextBox.IntegerTextBox ActualReceiver;
        System.Windows.Forms.ErrorProvider error;
        System.ComponentModel.IContainer components;
        System.Windows.Forms.ColumnHeader clmnTermSessionNum;
        private System.Windows.Forms.ErrorProvider warn;
        private System.Windows.Forms.Label DocsCounterLabel;

        protected override void Dispose (bool disposing)
        {
            if (disposing && components != null)
                components.Dispose ();
            base.Dispose (disposing);
        }

        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ED504Form));
            this.label4 = new System.Windows.Forms.Label();
            this.labelListDoc = new System.Windows.Forms.Label();
            this.listDocs = new System.Windows.Forms.ListView();
            this.clmnTermSessionNum = new System.Windows.Forms.ColumnHeader();
            this.clmnDoc = new System.Windows.Forms.ColumnHeader();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonDel = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAdd = new System.Windows.Forms.ToolStripButton();
            this.ActualReceiver = new AMS.TextBox.IntegerTextBox();
            this.error = new System.Windows.Forms.ErrorProvider(this.components);
            this.warn = new System.Windows.Forms.ErrorProvider(this.components);
            this.DocsCounterLabel = new System.Windows.Forms.Label();
            this.panelTop.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.warn)).BeginInit();
            this.SuspendLayout();

            this.panelTop.Icon = (System.Drawing.Icon)(resources.GetObject("panelTop.Icon"));
            resources.ApplyResources(this.panelTop, "panelTop");

            resources.ApplyResources(this.panelBottom, "panelBottom");

            resources.ApplyResources(this.btnOk, "btnOk");

            resources.ApplyResources(this.btnClose, "btnClose");

            resources.ApplyResources(this.btnCancel, "btnCancel");

            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";

            resources.ApplyResources(this.labelListDoc, "labelListDoc");
            this.labelListDoc.Name = "labelListDoc";

            resources.ApplyResources(this.listDocs, "listDocs");
            this.listDocs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.clmnTermSessionNum,
            this.clmnDoc});
            this.listDocs.FullRowSelect = true;
            this.listDocs.GridLines = true;
            this.listDocs.HideSelection = false;
            this.listDocs.Name = "listDocs";
            this.listDocs.UseCompatibleStateImageBehavior = false;
            this.listDocs.View = System.Windows.Forms.View.Details;
            this.listDocs.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.listDocs_ColumnWidthChanged);
            this.listDocs.SelectedIndexChanged += new System.EventHandler(this.listDocs_SelectedIndexChanged);
            this.listDocs.DoubleClick += new System.EventHandler(this.listDocs_DoubleClick);

            resources.ApplyResources(this.clmnTermSessionNum, "clmnTermSessionNum");

            resources.ApplyResources(this.clmnDoc, "clmnDoc");

            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.BackColor = System.Drawing.Color.Transparent;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonDel,
            this.toolStripButtonAdd});
            this.toolStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrip1_ItemClicked);

            this.toolStripButtonDel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButtonDel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonDel, "toolStripButtonDel");
            this.toolStripButtonDel.Name = "toolStripButtonDel";

            this.toolStripButtonAdd.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButtonAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonAdd, "toolStripButtonAdd");
            this.toolStripButtonAdd.Name = "toolStripButtonAdd";

            this.ActualReceiver.AllowNegative = true;
            this.ActualReceiver.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ActualReceiver.DigitsInGroup = 0;
            this.ActualReceiver.Flags = 0;
            resources.ApplyResources(this.ActualReceiver, "ActualReceiver");
            this.ActualReceiver.MaxDecimalPlaces = 0;
            this.ActualReceiver.MaxWholeDigits = 10;
            this.ActualReceiver.Name = "ActualReceiver";
            this.ActualReceiver.Prefix = "";
            this.ActualReceiver.RangeMax = new decimal(new int[] {
            1410065407,
            2,
            0,
            0});
            this.ActualReceiver.RangeMin = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.ActualReceiver.TextChanged += new System.EventHandler(this.ActualReceiver_TextChanged);

            this.error.ContainerControl = this;

            this.warn.ContainerControl = this;
            resources.ApplyResources(this.warn, "warn");

            resources.ApplyResources(this.DocsCounterLabel, "DocsCounterLabel");
            this.DocsCounterLabel.Name = "DocsCounterLabel";

            this.AcceptButtonVisible = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.DocsCounterLabel);
            this.Controls.Add(this.ActualReceiver);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.listDocs);
            this.Controls.Add(this.labelListDoc);
            this.Name = "ED504Form";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.ED504Form_Load);

            this.Controls.SetChildIndex(this.panelBottom, 0);
            this.Controls.SetChildIndex(this.panelTop, 0);
            this.Controls.SetChildIndex(this.labelListDoc, 0);
            this.Controls.SetChildIndex(this.listDocs, 0);
            this.Controls.SetChildIndex(this.toolStrip1, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this.ActualReceiver, 0);
            this.Controls.SetChildIndex(this.DocsCounterLabel, 0);
            this.panelTop.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.warn)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
