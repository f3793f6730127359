/*
 * Runs a software integrity check on a button click and fills a list with one row for each makeLvi
 * callback. A row with an empty second value counts as OK. Any non-empty value marks it as an
 * error, logs it, and clears the shared isOK flag. When the check ends, that flag chooses the
 * final status text shown in the label and the log colour.
 */
#region using

using System;
using System.Drawing;
using System.Windows.Forms;
using obveza.Logs;
using beltatra.MELNEMEX.Properties;
using beltatra.Common.Tools;
using System.ComponentModel;
using obveza.Common.Ui;
using obveza.Tools;

#endregion

namespace beltatra.MELNEMEX
{
    /// <summary>
    /// Выводит на форму список файлов программы, проверяет файлы на целостность
    /// </summary>
    public class IntegrityView : UserControl
    {
        #region Designer

        private IContainer components;
        internal ListView lv1;
        private ColumnHeader chFile;
        private ColumnHeader chResult;
        internal Label lState;
        private Button bCheck;
        private ImageList il;
        private ToolTip toolTip;           

        /// <summary>
        /// Очистка используемых ресурсов.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Инициализация компонентов
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IntegrityView));
            this.lv1 = new System.Windows.Forms.ListView();
            this.chFile = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chResult = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.il = new System.Windows.Forms.ImageList(this.components);
            this.bCheck = new System.Windows.Forms.Button();
            this.lState = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // lv1
            // 
            resources.ApplyResources(this.lv1, "lv1");
            this.lv1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chFile,
            this.chResult});
            this.lv1.FullRowSelect = true;
            this.lv1.GridLines = true;
            this.lv1.Name = "lv1";
            this.lv1.SmallImageList = this.il;
            this.toolTip.SetToolTip(this.lv1, resources.GetString("lv1.ToolTip"));
            this.lv1.UseCompatibleStateImageBehavior = false;
            this.lv1.View = System.Windows.Forms.View.Details;
            // 
            // chFile
            // 
            resources.ApplyResources(this.chFile, "chFile");
            // 
            // chResult
            // 
            resources.ApplyResources(this.chResult, "chResult");
            // 
            // il
            // 
            this.il.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("il.ImageStream")));
            this.il.TransparentColor = System.Drawing.Color.Transparent;
            this.il.Images.SetKeyName(0, "state_green.ico");
            this.il.Images.SetKeyName(1, "state_red.ico");
            // 
            // bCheck
            // 
            resources.ApplyResources(this.bCheck, "bCheck");
            this.bCheck.Name = "bCheck";
            this.toolTip.SetToolTip(this.bCheck, resources.GetString("bCheck.ToolTip"));
            this.bCheck.UseVisualStyleBackColor = true;
            this.bCheck.Click += new System.EventHandler(this.bCheck_Click);
            // 
            // lState
            // 
            resources.ApplyResources(this.lState, "lState");
            this.lState.Name = "lState";
            this.toolTip.SetToolTip(this.lState, resources.GetString("lState.ToolTip"));
            // 
            // toolTip
            // 
            this.toolTip.AutoPopDelay = 15000;
            this.toolTip.InitialDelay = 500;
            this.toolTip.ReshowDelay = 100;
            // 
            // IntegrityView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.lState);
            this.Controls.Add(this.bCheck);
            this.Controls.Add(this.lv1);
            this.Name = "IntegrityView";
            this.toolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        public IntegrityView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reset at the start of each check, cleared by any failed row, and read in finally to
        /// choose the log colour.
        /// </summary>
        private bool isOK = true;       // признак готовности ПО для использования

        internal void bCheck_Click(object sender, EventArgs e)
        {
            try
            {
                lState.Text = String.Empty;
                // The check runs synchronously on the UI thread, so the label is repainted
                // explicitly before it starts.
                Refresh();
                Cursor = Cursors.WaitCursor;
                lState.Text = Resources.melnemexSoftwareIsCheckedNow;
                lState.Update();
                isOK = true;

                lv1.Items.Clear();

                // Logs the "checking now" text just placed in lState.
                ObvezaLog.Print(LogMsgTypes.Blue, Resources.melnemexSoftwareChecking, lState.Text);
                SoftwareCheck.Check(makeLvi);
                if (isOK)
                    lState.Text = Resources.melnemexSoftwareCheckingFinished + Resources.melnemexCheckingResultSuccess;
                else
                    lState.Text = Resources.melnemexSoftwareCheckingFinished + Resources.melnemexCheckingResultErrors;
            }
            catch (Exception ex)
            {
                // The exception message becomes the status; isOK may still be true, so it is then
                // logged in blue.
                lState.Text = ex.Message;
            }
            finally
            {
                Cursor = Cursors.Default;
                // Logs whatever status ended up in the label, whether the check succeeded, found
                // errors or threw.
                ObvezaLog.Print((isOK ? LogMsgTypes.Blue : LogMsgTypes.Red), Resources.melnemexSoftwareChecking, lState.Text);
            }
        }

        private void makeLvi(string ch1, string ch2)
        {
            ListViewItem lvi = lv1.Items.Add(ch1);
            // A null or empty second value means the item passed: it shows "OK" with image 0, the
            // green icon.
            if (String.IsNullOrEmpty(ch2))
            {
                lvi.SubItems.Add("OK");
                lvi.ImageIndex = 0;
                return;
            }
            lvi.SubItems.Add(ch2);
            // Image 1 is the red icon. The row is also logged and fails the whole check.
            lvi.ImageIndex = 1;
            ObvezaLog.Print(LogMsgTypes.Red, Resources.melnemexSoftwareChecking, ch1 + " - " + ch2);
            isOK = false;
        }
    }
}
