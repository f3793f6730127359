/*
 * Shows a one-row summary of an UnlDoc and lets the user export it to a file in one of three
 * forms. The constructor fills the list from the document's DocInfo and then sets the button
 * states. Each selection change recomputes those states from the selected row's KA and ZK marker
 * columns and the document's HasStream flag. Each export button opens a save dialog, asks before
 * overwriting when running on Mono, calls the matching UnlDoc save method and logs the target
 * file. Any exception is reported through ErrorBox, and the dialog stays open.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

using obveza.Common.Ui.Forms;
using beltatra.Common.Tools;
using beltatra.Common.UI.Properties;
using obveza.Logs;
using obveza.Tools;
using obveza.Ufebs;

namespace beltatra.Common.UI
{
    public class UnlDocDialog : GradientDialog
    {
        /// <summary>
        /// The document whose info is listed and whose Save, SaveKA, SaveZK and SaveItemZK methods
        /// the buttons call; it is set once in the constructor.
        /// </summary>
        private UnlDoc unldoc;
        private System.ComponentModel.IContainer components;
        private beltatra.Common.UI.ExtendedControls.GradientButton btnPure;
        private System.Windows.Forms.ListView listView;
        private beltatra.Common.UI.ExtendedControls.GradientButton btnKA;
        private beltatra.Common.UI.ExtendedControls.GradientButton btnZK;
        #region Инициализация

        /// <summary>
        /// This runs after InitializeComponent, so its settings replace the designer's:
        /// AcceptButtonVisible becomes false, and the caption and close-button text come from
        /// Resources. unldoc must be assigned before RefreshList and UpdateUI, because both read
        /// it.
        /// </summary>
        public UnlDocDialog(UnlDoc ud)
		{
            InitializeComponent();
			AssignCancelButton = true;
			AcceptButtonVisible =false;
			btnCancel.Text = Resources.btnClose;
			Caption = Resources.unlDocDialogCaption;
            unldoc = ud;
            RefreshList();
            UpdateUI();
		}
		#endregion Инициализация
		#region Состояние элементов управления
		/// <summary>
		/// Subitems 4 and 5 hold "*" when the KA or ZK length is non-zero and "" otherwise. KA and
		/// ZK export therefore need exactly one selected row with its marker set, while plain
		/// export needs any selection plus a document stream. With nothing selected, all three
		/// buttons are disabled.
		/// </summary>
		private void UpdateUI()
		{
            bool canKA=false;
            bool canZK=false;
            if (listView.SelectedItems!=null && listView.SelectedItems.Count==1)
            {
                ListViewItem li = listView.SelectedItems[0];
                canKA = li.SubItems[4].Text != "";
                canZK = li.SubItems[5].Text != "";
            }
			btnKA.Enabled = canKA;
			btnZK.Enabled = canZK;
            btnPure.Enabled = listView.SelectedItems != null && 
                listView.SelectedItems.Count > 0 &&
                unldoc.HasStream;
		}

        /// <summary>
        /// Rebuilds the list as a single bold row for the whole document; btnZK_Click treats row
        /// index 0 as the document itself.
        /// </summary>
        private void RefreshList()
        {
            listView.Items.Clear();
            UnlDoc.UnlDocInfo di=unldoc.DocInfo;
            ListViewItem li = CreateListViewItem(di);
            System.Drawing.Font f = new System.Drawing.Font(li.Font, System.Drawing.FontStyle.Bold);
            li.Font = f;
            listView.Items.Add(li);
        }

        /// <summary>
        /// Values follow the column order type, number, date, author, KA, ZK. KA and ZK show "*"
        /// only for a non-zero length, e.g. KALength 120 gives "*" and 0 gives "", which is what
        /// UpdateUI tests.
        /// </summary>
        ListViewItem CreateListViewItem(UnlDoc.UnlDocInfo di)
        {
            return new ListViewItem(
                new string[]{
                    di.strName,
                    di.strNumber,
                    di.strDate,
                    di.strAuthor,
                    di.KALength==0?"":"*",
                    di.ZKLength==0?"":"*",
                    null});
        }
		#endregion Состояние элементов управления
		#region Обработка событий

        void listView_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateUI();
		}

        private void btnPure_Click(object sender, EventArgs e)
        {
            try
            {
                SaveFileDialog sd = LocalizedSaveFileDialog.Create();
                sd.FileName = unldoc.Filename;
                // Cancelling the dialog returns before anything is saved or logged.
                if (sd.ShowDialog() != DialogResult.OK) return;
                // ### Workaround for MONO probem: firstly MONO do not ask "overwrite existing file?" question
                if (RuntimeChecker.IsRunningOnMono() && File.Exists(sd.FileName))
                {
                    if (MsgBox.Show(this, string.Format(Resources.stgCntrlOverwriteFileQuestion, sd.FileName), Resources.uiSave, MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                        return;
                }
                
                // Only a completed save reaches PrintSummary; if the save throws, the log entry is
                // skipped and control goes to the catch.
                unldoc.Save(sd.FileName);
                PrintSummary(sd.FileName);
            }
            catch (Exception ex)
            {
                ErrorBox.Show(ex, true);
            }
        }

        private void btnKA_Click(object sender, EventArgs e)
        {
            try
            {
            SaveFileDialog sd = LocalizedSaveFileDialog.Create();
            sd.FileName = unldoc.Filename;
            if (sd.ShowDialog() != DialogResult.OK) return;
            // ### Workaround for MONO probem: firstly MONO do not ask "overwrite existing file?" question
            if (RuntimeChecker.IsRunningOnMono() && File.Exists(sd.FileName))
            {
                if (MsgBox.Show(this, string.Format(Resources.stgCntrlOverwriteFileQuestion, sd.FileName), Resources.uiSave, MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                    return;
            }

                unldoc.SaveKA(sd.FileName);
                PrintSummary(sd.FileName);
            }
            catch (Exception ex)
            {
                ErrorBox.Show(ex, true);
            }
        }

        private void btnZK_Click(object sender, EventArgs e)
        {
            try
            {
                // Exactly one row must be selected, since the row index decides which part is
                // saved.
                if (listView.SelectedIndices.Count != 1)
                    return;
                SaveFileDialog sd = LocalizedSaveFileDialog.Create();
                int nItem = listView.SelectedIndices[0];
                // Row 0 is the document itself, and its ZK part is saved under the document's file
                // name.
                if (nItem == 0)
                {
                    sd.FileName = unldoc.Filename;
                    if (sd.ShowDialog() != DialogResult.OK) return;
                    // ### Workaround for MONO probem: firstly MONO do not ask "overwrite existing file?" question
                    if (RuntimeChecker.IsRunningOnMono() && File.Exists(sd.FileName))
                    {
                        if (MsgBox.Show(this, string.Format(Resources.stgCntrlOverwriteFileQuestion, sd.FileName), Resources.uiSave, MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                            return;
                    }
                    unldoc.SaveZK(sd.FileName);
                }
                else
                {
                    // Rows after the first map to item indices shifted down by one: row 2 reads
                    // GetItemInfo(1) and suggests the document file name with that item's number
                    // appended. This branch asks no Mono overwrite question.
                    nItem--;
                    UnlDoc.UnlDocInfo di = unldoc.GetItemInfo(nItem);
                    sd.FileName = unldoc.Filename + "." + di.strNumber;
                    if (sd.ShowDialog() != DialogResult.OK) return;
                    unldoc.SaveItemZK(sd.FileName, nItem);
                }
                PrintSummary(sd.FileName);
            }
            catch (Exception ex)
            {
                ErrorBox.Show(ex, true);
            }
        }

        /// <summary>
        /// Splits the path for the log line: "C:\out\doc.xml" gives the file "doc.xml" and the
        /// directory "C:\out".
        /// </summary>
        void PrintSummary(string fullFilename)
        {
            string strFilename = System.IO.Path.GetFileName(fullFilename);
            string strDir = System.IO.Path.GetDirectoryName(fullFilename);
            ObvezaLog.Print(LogMsgTypes.Info, Resources.unlDocAction, string.Format(Resources.unlDocLogMessage, strFilename, strDir));        
        }
		#endregion Обработка событий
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UnlDocDialog));
            this.listView = new System.Windows.Forms.ListView();
            this.btnPure = new beltatra.Common.UI.ExtendedControls.GradientButton();
            this.btnKA = new beltatra.Common.UI.ExtendedControls.GradientButton();
            this.btnZK = new beltatra.Common.UI.ExtendedControls.GradientButton();
            System.Windows.Forms.ColumnHeader columnHeaderEDNo = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeaderEDDate = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeaderType = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeaderEDAuthor = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeaderKA = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeaderZK = new System.Windows.Forms.ColumnHeader();
            this.panelTop.SuspendLayout();
            this.panelBottom.SuspendLayout();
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
            // 
            // columnHeaders
            // 
            resources.ApplyResources(columnHeaderEDNo, "columnHeaderEDNo");
            resources.ApplyResources(columnHeaderEDDate, "columnHeaderEDDate");
            resources.ApplyResources(columnHeaderType, "columnHeaderType");
            resources.ApplyResources(columnHeaderEDAuthor, "columnHeaderEDAuthor");
            resources.ApplyResources(columnHeaderKA, "columnHeaderKA");
            resources.ApplyResources(columnHeaderZK, "columnHeaderZK");
            // 
            // listView
            // 
            resources.ApplyResources(this.listView, "listView");
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                columnHeaderType,
                columnHeaderEDNo,
                columnHeaderEDDate,
                columnHeaderEDAuthor,
                columnHeaderKA,
                columnHeaderZK});
            this.listView.FullRowSelect = true;
            this.listView.GridLines = true;
            this.listView.HideSelection = false;
            this.listView.MultiSelect = false;
            this.listView.Name = "listView";
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.Details;
            this.listView.SelectedIndexChanged += new System.EventHandler(this.listView_SelectedIndexChanged);
            // 
            // btnPure
            // 
            resources.ApplyResources(this.btnPure, "btnPure");
            this.btnPure.Name = "btnPure";
            this.btnPure.UseVisualStyleBackColor = true;
            this.btnPure.Click += new System.EventHandler(this.btnPure_Click);
            // 
            // btnKA
            // 
            resources.ApplyResources(this.btnKA, "btnKA");
            this.btnKA.Name = "btnKA";
            this.btnKA.UseVisualStyleBackColor = true;
            this.btnKA.Click += new System.EventHandler(this.btnKA_Click);
            // 
            // btnZK
            // 
            resources.ApplyResources(this.btnZK, "btnZK");
            this.btnZK.Name = "btnZK";
            this.btnZK.UseVisualStyleBackColor = true;
            this.btnZK.Click += new System.EventHandler(this.btnZK_Click);
            // 
            // UnlDocDialog
            // 
            this.AcceptButtonVisible = true;
            resources.ApplyResources(this, "$this");
            this.CancelButtonText = "Close";
            this.Caption = "Exporting EM";
            this.Controls.Add(this.listView);
            this.Controls.Add(this.btnPure);
            this.Controls.Add(this.btnKA);
            this.Controls.Add(this.btnZK);
            this.Name = "UnlDocDialog";
            this.ShowIcon = false;
            this.Controls.SetChildIndex(this.panelBottom, 0);
            this.Controls.SetChildIndex(this.panelTop, 0);
            this.Controls.SetChildIndex(this.btnZK, 0);
            this.Controls.SetChildIndex(this.btnKA, 0);
            this.Controls.SetChildIndex(this.btnPure, 0);
            this.Controls.SetChildIndex(this.listView, 0);
            this.panelTop.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion WinForms Designer Component
	}
}
