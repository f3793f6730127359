using beltatra.Cfg.ConfigMappers;
using beltatra.Log.UI.Properties;
using beltatra.Usr;
using obveza.Logs;

namespace beltatra.Log.UI
{
    partial class LogFormRev3
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogFormRev3));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.listBox = new beltatra.Log.UI.LogDataGridView();
            this.textBoxDetailText = new System.Windows.Forms.TextBox();
            this.pictureBoxIcon = new System.Windows.Forms.PictureBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.tssProgress = new System.Windows.Forms.ToolStripProgressBar();
            this.tssCount = new System.Windows.Forms.ToolStripStatusLabel();
            this.tssError = new System.Windows.Forms.ToolStripStatusLabel();
            this.tssWarn = new System.Windows.Forms.ToolStripStatusLabel();
            this.tssInfo = new System.Windows.Forms.ToolStripStatusLabel();
            this.tssTrace = new System.Windows.Forms.ToolStripStatusLabel();
            this.tssSetup = new System.Windows.Forms.ToolStripStatusLabel();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.TableRefreshTimer = new System.Windows.Forms.Timer(this.components);
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIcon)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.listBox);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.BackColor = System.Drawing.SystemColors.Window;
            this.splitContainer1.Panel2.Controls.Add(this.textBoxDetailText);
            this.splitContainer1.Panel2.Controls.Add(this.pictureBoxIcon);
            this.splitContainer1.Panel2Collapsed = true;
            this.splitContainer1.DoubleClick += new System.EventHandler(this.splitContainer1_DoubleClick);
            // 
            // listBox
            // 
            this.listBox.AllowUserToAddRows = false;
            this.listBox.AllowUserToDeleteRows = false;
            this.listBox.AllowUserToResizeRows = false;
            this.listBox.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.listBox.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.listBox.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.listBox, "listBox");
            this.listBox.GridColor = System.Drawing.SystemColors.Control;
            this.listBox.MultiSelect = false;
            this.listBox.Name = "listBox";
            this.listBox.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.listBox.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.listBox.RowHeadersVisible = false;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            this.listBox.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.listBox.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.listBox.VirtualMode = true;
            this.listBox.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.listBox_CellClick);
            this.listBox.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.listBox_CellDoubleClick);
            this.listBox.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.listBox_CellFormatting);
            this.listBox.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.listBox_CellMouseDown);
            this.listBox.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.listBox_CellValueNeeded);
            this.listBox.CurrentCellChanged += new System.EventHandler(this.listBox_CurrentCellChanged);
            this.listBox.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.listBox_DataError);
            this.listBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listBox_KeyDown);
            // 
            // textBoxDetailText
            // 
            resources.ApplyResources(this.textBoxDetailText, "textBoxDetailText");
            this.textBoxDetailText.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxDetailText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxDetailText.Cursor = System.Windows.Forms.Cursors.Default;
            this.textBoxDetailText.Name = "textBoxDetailText";
            this.textBoxDetailText.ReadOnly = true;
            // 
            // pictureBoxIcon
            // 
            this.pictureBoxIcon.Image = global::beltatra.Log.UI.Properties.Resources.ok24;
            resources.ApplyResources(this.pictureBoxIcon, "pictureBoxIcon");
            this.pictureBoxIcon.Name = "pictureBoxIcon";
            this.pictureBoxIcon.TabStop = false;
            // 
            // statusStrip1
            // 
            this.statusStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLabel,
            this.tssProgress,
            this.tssCount,
            this.tssError,
            this.tssWarn,
            this.tssInfo,
            this.tssTrace,
            this.tssSetup});
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.SizingGrip = false;
            // 
            // statusLabel
            // 
            this.statusLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.statusLabel.LinkColor = System.Drawing.Color.Black;
            this.statusLabel.Name = "statusLabel";
            resources.ApplyResources(this.statusLabel, "statusLabel");
            this.statusLabel.Spring = true;
            this.statusLabel.VisitedLinkColor = System.Drawing.Color.Black;
            // 
            // tssProgress
            // 
            this.tssProgress.Name = "tssProgress";
            resources.ApplyResources(this.tssProgress, "tssProgress");
            this.tssProgress.Step = 1;
            this.tssProgress.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.tssProgress.Value = 25;
            // 
            // tssCount
            // 
            this.tssCount.Name = "tssCount";
            resources.ApplyResources(this.tssCount, "tssCount");
            // 
            // tssError
            // 
            this.tssError.Name = "tssError";
            resources.ApplyResources(this.tssError, "tssError");
            // 
            // tssWarn
            // 
            this.tssWarn.Name = "tssWarn";
            resources.ApplyResources(this.tssWarn, "tssWarn");
            // 
            // tssInfo
            // 
            this.tssInfo.Name = "tssInfo";
            resources.ApplyResources(this.tssInfo, "tssInfo");
            // 
            // tssTrace
            // 
            this.tssTrace.Name = "tssTrace";
            resources.ApplyResources(this.tssTrace, "tssTrace");
            // 
            // tssSetup
            // 
            resources.ApplyResources(this.tssSetup, "tssSetup");
            this.tssSetup.Image = global::beltatra.Log.UI.Properties.Resources.trace;
            this.tssSetup.Name = "tssSetup";
            this.tssSetup.Click += new System.EventHandler(this.toolStripStatusLabel5_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "error.png");
            this.imageList1.Images.SetKeyName(1, "warning.png");
            this.imageList1.Images.SetKeyName(2, "info.png");
            this.imageList1.Images.SetKeyName(3, "trustedhidden.png");
            this.imageList1.Images.SetKeyName(4, "ok.png");
            // 
            // TableRefreshTimer
            // 
            this.TableRefreshTimer.Interval = 200;
            this.TableRefreshTimer.Tick += new System.EventHandler(this.TableRefreshTimer_Tick);
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // LogFormRev3
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.statusStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.KeyPreview = true;
            this.Name = "LogFormRev3";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LogFormRev3_FormClosing);
            this.Load += new System.EventHandler(this.LogFormRev3_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.LogFormRev3_KeyDown);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.listBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIcon)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private LogDataGridView listBox;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.PictureBox pictureBoxIcon;
        private System.Windows.Forms.TextBox textBoxDetailText;
        private System.Windows.Forms.ToolStripStatusLabel tssCount;
        private System.Windows.Forms.Timer TableRefreshTimer;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ToolStripStatusLabel statusLabel;
        private System.Windows.Forms.ToolStripProgressBar tssProgress;
        private System.Windows.Forms.ToolStripStatusLabel tssError;
        private System.Windows.Forms.ToolStripStatusLabel tssWarn;
        private System.Windows.Forms.ToolStripStatusLabel tssInfo;
        private System.Windows.Forms.ToolStripStatusLabel tssTrace;
        private System.Windows.Forms.ToolStripStatusLabel tssSetup;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
    }
}
