namespace beltatra.MELNEMEX {
    partial class OpenDayPrmDlg {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OpenDayPrmDlg));
            this.gbArchStg = new System.Windows.Forms.GroupBox();
            this.dtpArchDate = new System.Windows.Forms.DateTimePicker();
            this.rbArchAll = new System.Windows.Forms.RadioButton();
            this.rbArchBefore = new System.Windows.Forms.RadioButton();
            this.rbArchDate = new System.Windows.Forms.RadioButton();
            this.bArchStg = new beltatra.Common.UI.ExtendedControls.GradientButton();
            this.gbClearDir = new System.Windows.Forms.GroupBox();
            this.rbClearDirDate = new System.Windows.Forms.RadioButton();
            this.rbClearDirAll = new System.Windows.Forms.RadioButton();
            this.rbClearDirBefore = new System.Windows.Forms.RadioButton();
            this.dtpClearDirDate = new System.Windows.Forms.DateTimePicker();
            this.bClearDir = new beltatra.Common.UI.ExtendedControls.GradientButton();
            this.gbClearStg = new System.Windows.Forms.GroupBox();
            this.rbClearAll = new System.Windows.Forms.RadioButton();
            this.rbClearBefore = new System.Windows.Forms.RadioButton();
            this.rbClearDate = new System.Windows.Forms.RadioButton();
            this.dtpClearDate = new System.Windows.Forms.DateTimePicker();
            this.bClearStg = new beltatra.Common.UI.ExtendedControls.GradientButton();
            this.cbSynchro = new System.Windows.Forms.CheckBox();
            this.panelTop.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.gbArchStg.SuspendLayout();
            this.gbClearDir.SuspendLayout();
            this.gbClearStg.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            resources.ApplyResources(this.panelTop, "panelTop");
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.cbSynchro);
            resources.ApplyResources(this.panelBottom, "panelBottom");
            this.panelBottom.Controls.SetChildIndex(this.cbSynchro, 0);
            this.panelBottom.Controls.SetChildIndex(this.btnOk, 0);
            this.panelBottom.Controls.SetChildIndex(this.btnCancel, 0);
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnOk, "btnOk");
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            // 
            // gbArchStg
            // 
            this.gbArchStg.Controls.Add(this.dtpArchDate);
            this.gbArchStg.Controls.Add(this.rbArchAll);
            this.gbArchStg.Controls.Add(this.rbArchBefore);
            this.gbArchStg.Controls.Add(this.rbArchDate);
            this.gbArchStg.Controls.Add(this.bArchStg);
            resources.ApplyResources(this.gbArchStg, "gbArchStg");
            this.gbArchStg.Name = "gbArchStg";
            this.gbArchStg.TabStop = false;
            // 
            // dtpArchDate
            // 
            resources.ApplyResources(this.dtpArchDate, "dtpArchDate");
            this.dtpArchDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpArchDate.Name = "dtpArchDate";
            this.dtpArchDate.Tag = beltatra.Admin.Properties.Resources.odaySetDate;
            this.dtpArchDate.ValueChanged += new System.EventHandler(this.dtpArchDate_ValueChanged);
            // 
            // rbArchAll
            // 
            resources.ApplyResources(this.rbArchAll, "rbArchAll");
            this.rbArchAll.Checked = true;
            this.rbArchAll.Name = "rbArchAll";
            this.rbArchAll.TabStop = true;
            this.rbArchAll.UseVisualStyleBackColor = true;
            this.rbArchAll.CheckedChanged += new System.EventHandler(this.rbArch_CheckedChanged);
            // 
            // rbArchBefore
            // 
            resources.ApplyResources(this.rbArchBefore, "rbArchBefore");
            this.rbArchBefore.Name = "rbArchBefore";
            this.rbArchBefore.UseVisualStyleBackColor = true;
            this.rbArchBefore.CheckedChanged += new System.EventHandler(this.rbArch_CheckedChanged);
            // 
            // rbArchDate
            // 
            resources.ApplyResources(this.rbArchDate, "rbArchDate");
            this.rbArchDate.Name = "rbArchDate";
            this.rbArchDate.UseVisualStyleBackColor = true;
            this.rbArchDate.CheckedChanged += new System.EventHandler(this.rbArch_CheckedChanged);
            // 
            // bArchStg
            // 
            resources.ApplyResources(this.bArchStg, "bArchStg");
            this.bArchStg.Name = "bArchStg";
            this.bArchStg.UseVisualStyleBackColor = true;
            this.bArchStg.Click += new System.EventHandler(this.bArchStg_Click);
            // 
            // gbClearDir
            // 
            this.gbClearDir.Controls.Add(this.rbClearDirDate);
            this.gbClearDir.Controls.Add(this.rbClearDirAll);
            this.gbClearDir.Controls.Add(this.rbClearDirBefore);
            this.gbClearDir.Controls.Add(this.dtpClearDirDate);
            this.gbClearDir.Controls.Add(this.bClearDir);
            resources.ApplyResources(this.gbClearDir, "gbClearDir");
            this.gbClearDir.Name = "gbClearDir";
            this.gbClearDir.TabStop = false;
            // 
            // rbClearDirDate
            // 
            resources.ApplyResources(this.rbClearDirDate, "rbClearDirDate");
            this.rbClearDirDate.Name = "rbClearDirDate";
            this.rbClearDirDate.UseVisualStyleBackColor = true;
            this.rbClearDirDate.CheckedChanged += new System.EventHandler(this.rbClearDir_CheckedChanged);
            // 
            // rbClearDirAll
            // 
            resources.ApplyResources(this.rbClearDirAll, "rbClearDirAll");
            this.rbClearDirAll.Checked = true;
            this.rbClearDirAll.Name = "rbClearDirAll";
            this.rbClearDirAll.TabStop = true;
            this.rbClearDirAll.UseVisualStyleBackColor = true;
            this.rbClearDirAll.CheckedChanged += new System.EventHandler(this.rbClearDir_CheckedChanged);
            // 
            // rbClearDirBefore
            // 
            resources.ApplyResources(this.rbClearDirBefore, "rbClearDirBefore");
            this.rbClearDirBefore.Name = "rbClearDirBefore";
            this.rbClearDirBefore.UseVisualStyleBackColor = true;
            this.rbClearDirBefore.CheckedChanged += new System.EventHandler(this.rbClearDir_CheckedChanged);
            // 
            // dtpClearDirDate
            // 
            resources.ApplyResources(this.dtpClearDirDate, "dtpClearDirDate");
            this.dtpClearDirDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpClearDirDate.Name = "dtpClearDirDate";
            this.dtpClearDirDate.Tag = beltatra.Admin.Properties.Resources.odaySetDate;
            this.dtpClearDirDate.ValueChanged += new System.EventHandler(this.dtpClearDirDate_ValueChanged);
            // 
            // bClearDir
            // 
            resources.ApplyResources(this.bClearDir, "bClearDir");
            this.bClearDir.Name = "bClearDir";
            this.bClearDir.UseVisualStyleBackColor = true;
            this.bClearDir.Click += new System.EventHandler(this.bClearDir_Click);
            // 
            // gbClearStg
            // 
            this.gbClearStg.Controls.Add(this.rbClearAll);
            this.gbClearStg.Controls.Add(this.rbClearBefore);
            this.gbClearStg.Controls.Add(this.rbClearDate);
            this.gbClearStg.Controls.Add(this.dtpClearDate);
            this.gbClearStg.Controls.Add(this.bClearStg);
            resources.ApplyResources(this.gbClearStg, "gbClearStg");
            this.gbClearStg.Name = "gbClearStg";
            this.gbClearStg.TabStop = false;
            // 
            // rbClearAll
            // 
            resources.ApplyResources(this.rbClearAll, "rbClearAll");
            this.rbClearAll.Checked = true;
            this.rbClearAll.Name = "rbClearAll";
            this.rbClearAll.TabStop = true;
            this.rbClearAll.UseVisualStyleBackColor = true;
            this.rbClearAll.CheckedChanged += new System.EventHandler(this.rbClear_CheckedChanged);
            // 
            // rbClearBefore
            // 
            resources.ApplyResources(this.rbClearBefore, "rbClearBefore");
            this.rbClearBefore.Name = "rbClearBefore";
            this.rbClearBefore.UseVisualStyleBackColor = true;
            this.rbClearBefore.CheckedChanged += new System.EventHandler(this.rbClear_CheckedChanged);
            // 
            // rbClearDate
            // 
            resources.ApplyResources(this.rbClearDate, "rbClearDate");
            this.rbClearDate.Name = "rbClearDate";
            this.rbClearDate.UseVisualStyleBackColor = true;
            this.rbClearDate.CheckedChanged += new System.EventHandler(this.rbClear_CheckedChanged);
            // 
            // dtpClearDate
            // 
            resources.ApplyResources(this.dtpClearDate, "dtpClearDate");
            this.dtpClearDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpClearDate.Name = "dtpClearDate";
            this.dtpClearDate.Tag = beltatra.Admin.Properties.Resources.odaySetDate;
            this.dtpClearDate.ValueChanged += new System.EventHandler(this.dtpClearDate_ValueChanged);
            // 
            // bClearStg
            // 
            resources.ApplyResources(this.bClearStg, "bClearStg");
            this.bClearStg.Name = "bClearStg";
            this.bClearStg.UseVisualStyleBackColor = true;
            this.bClearStg.Click += new System.EventHandler(this.bClearStg_Click);
            // 
            // cbSynchro
            // 
            resources.ApplyResources(this.cbSynchro, "cbSynchro");
            this.cbSynchro.BackColor = System.Drawing.Color.Transparent;
            this.cbSynchro.Name = "cbSynchro";
            this.cbSynchro.UseVisualStyleBackColor = false;
            // 
            // OpenDayPrmDlg
            // 
            this.AcceptButtonVisible = true;
            this.AssignAcceptButton = true;
            this.AssignCancelButton = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Caption = "Параметры архивирования и очистки";
            this.Controls.Add(this.gbClearStg);
            this.Controls.Add(this.gbClearDir);
            this.Controls.Add(this.gbArchStg);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "OpenDayPrmDlg";
            this.Controls.SetChildIndex(this.panelBottom, 0);
            this.Controls.SetChildIndex(this.panelTop, 0);
            this.Controls.SetChildIndex(this.gbArchStg, 0);
            this.Controls.SetChildIndex(this.gbClearDir, 0);
            this.Controls.SetChildIndex(this.gbClearStg, 0);
            this.panelTop.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            this.panelBottom.PerformLayout();
            this.gbArchStg.ResumeLayout(false);
            this.gbArchStg.PerformLayout();
            this.gbClearDir.ResumeLayout(false);
            this.gbClearDir.PerformLayout();
            this.gbClearStg.ResumeLayout(false);
            this.gbClearStg.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox gbArchStg;
        private System.Windows.Forms.RadioButton rbArchAll;
        private System.Windows.Forms.RadioButton rbArchBefore;
        private System.Windows.Forms.RadioButton rbArchDate;
        private System.Windows.Forms.DateTimePicker dtpArchDate;
        private beltatra.Common.UI.ExtendedControls.GradientButton bArchStg;
        private System.Windows.Forms.GroupBox gbClearDir;
        private System.Windows.Forms.DateTimePicker dtpClearDirDate;
        private beltatra.Common.UI.ExtendedControls.GradientButton bClearDir;
        private System.Windows.Forms.GroupBox gbClearStg;
        private System.Windows.Forms.RadioButton rbClearAll;
        private System.Windows.Forms.RadioButton rbClearBefore;
        private System.Windows.Forms.RadioButton rbClearDate;
        private System.Windows.Forms.DateTimePicker dtpClearDate;
        private beltatra.Common.UI.ExtendedControls.GradientButton bClearStg;
        private System.Windows.Forms.RadioButton rbClearDirAll;
        private System.Windows.Forms.RadioButton rbClearDirBefore;
        private System.Windows.Forms.RadioButton rbClearDirDate;
        private System.Windows.Forms.CheckBox cbSynchro;
    }
}
