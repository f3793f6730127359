/*
 * Lets the user pick a ZIP backup archive, restores it into the shared BeltatraStg.Storages.Backup
 * storage and shows its records in a grid whose tool bar has only view and save enabled. The
 * archive is opened from the action menu returned by GetActionMenu, whose single item calls
 * OpenBackup. OpenBackup and StoreOptions read and write the same "Admin"/"bck" grid options.
 * StoreOptions also empties the backup storage, so restored records do not outlive the view's
 * session. Two labels above and below the grid are owner-painted with vertical gradients that run
 * in opposite directions.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security.Cryptography;

using obveza.Tools;
using obveza.Logs;
using obveza.Common.Ui.Forms;

using beltatra.Cfg.Helpers;
using beltatra.Common.Tools;
using beltatra.Common.UI;
using beltatra.Admin.Properties;
using beltatra.Stg;

namespace beltatra.MELNEMEX
{
	/// <summary>
	/// Summary description for BackupView.
	/// </summary>
	public class BackupView : System.Windows.Forms.UserControl, IAdminView
	{
		/// <summary>
		/// Grid over the restored backup storage. It is built in CreateControls rather than
		/// InitializeComponent, so its setup does not pass through the resource file.
		/// </summary>
		private beltatra.Common.UI.StgControl ctrBck;
		private ContextMenuStrip mnuComplete;
		private System.Drawing.Drawing2D.LinearGradientBrush brTop;
		private System.Drawing.Drawing2D.LinearGradientBrush brBottom;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ContextMenuStrip contextMenu;
		private System.Windows.Forms.ToolStripMenuItem открытьАрхивToolStripMenuItem;
		private System.Windows.Forms.Label labelTop;
		private System.Windows.Forms.Label labelBottom;
		/// <summary>
		/// Reused by the label paint handlers; their alignment is set on the first paint of each
		/// label.
		/// </summary>
		private StringFormat sfTop = new StringFormat();
		private StringFormat sfBottom = new StringFormat();

		public BackupView()
		{
			// The grid goes into Controls before InitializeComponent adds the two labels, so it
			// sits first in the collection. Any docked label is therefore laid out before the Fill
			// grid, which takes the space that is left.
			CreateControls();
			InitializeComponent();
			labelBottom.Text = Resources.LabelStorageViewMode;
			labelBottom.Font = this.Font;
		}

		void CreateControls()
		{
			SuspendLayout();
			this.ctrBck = new beltatra.Common.UI.StgControl();
			// Fill is set only at the end of CreateControls, after ResumeLayout, while the other
			// grid properties are set with docking off.
			this.ctrBck.Dock = System.Windows.Forms.DockStyle.None;
			// Delete and print are never turned on in this view. View and save are switched by
			// procOnSelectedRecordsChanged.
			this.ctrBck.DelEnabled = this.ctrBck.PrintEnabled = false;
			this.ctrBck.ViewEnabled = this.ctrBck.SaveEnabled = false;
			this.ctrBck.ToolBarVisible = true;
			this.ctrBck.TabIndex = 3;
			this.ctrBck.SelectedRecordsChanged +=new System.EventHandler(this.procOnSelectedRecordsChanged);
			this.Controls.Add(this.ctrBck);
			this.ResumeLayout(true);
			this.ctrBck.Dock = System.Windows.Forms.DockStyle.Fill;
		}

		void OpenBackup()
		{
            try
			{
				OpenFileDialog ofd = LocalizedOpenFileDialog.Create();
				ofd.Multiselect = false;
				ofd.InitialDirectory = Directories.Common.Bck;
                ofd.Filter = @"ZIP files (*.zip)|*.zip|All files (*.*)|*.*";

                // On cancel, the storage, grid and caption keep whatever a previous open left in
                // them.
                if (ofd.ShowDialog() != DialogResult.OK)
                    return;
				ObvezaLog.PrintFileName(LogMsgTypes.Info, Resources.LogBackupOpeningCaption, ofd.FileName, Resources.LogBackupOpeningMessage, ofd.FileName);

                // Emptied first so that records from a previously opened archive do not mix with
                // the new one.
                BeltatraStg.Storages.Backup.Clear();
                // MsgBox.Show is handed to the restore as the callback it uses to show messages.
                StorageBackup.RestoreStorage(BeltatraStg.Storages.Backup, ofd.FileName, MsgBox.Show);
				labelTop.Text = ofd.FileName;
				ctrBck.Storage = BeltatraStg.Storages.Backup;
                // Reads grid options under the same keys that StoreOptions writes.
                ctrBck.ApplyOptionsControl("Admin", "bck");
                ctrBck.ToolBarVisible = true;
				ctrBck.LoadData();
			}
			catch(Exception ex)
			{
				// Any failure in the dialog, restore or load ends here, and the label and grid may
				// then be only partly updated.
				ErrorBox.Show(ex, true);
			}
		}

        /// <summary>
        /// Reports success without loading anything; data appears only after OpenBackup.
        /// </summary>
        public bool LoadData()
        {
            return true;
        }


        public bool SaveData()
        {
            return true;
        }

        public void ApplyOptions()
        {
        }
        public void StoreOptions()
        {
            // Saves the grid layout, then releases the restored records held in the shared
            // storage.
            ctrBck.StoreOptionsControl("Admin", "bck");
            if (BeltatraStg.Storages.Backup.Count > 0)
                BeltatraStg.Storages.Backup.Clear();
        }

		public ContextMenuStrip GetActionMenu()
		{
			if(mnuComplete == null) 
			{
				mnuComplete = new ContextMenuStrip();
				mnuComplete = contextMenu;
			}

			return mnuComplete;
		}

		private void OpenBackup_ToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			OpenBackup();
		}

		void procOnSelectedRecordsChanged(object sender, EventArgs e)
		{
			// View and save are enabled exactly when the grid reports a non-null selection.
			ctrBck.ViewEnabled = ctrBck.SaveEnabled = ctrBck.SelectedKeys != null;
		}



		private void labelTop_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (brTop == null)
			{
				// Built once from the label's size at its first paint and reused afterwards, so
				// the gradient keeps that first size.
				brTop = new System.Drawing.Drawing2D.LinearGradientBrush(labelTop.ClientRectangle, SystemColors.ControlLightLight, SystemColors.Control, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
				sfTop.LineAlignment = StringAlignment.Center;
			}
			e.Graphics.FillRectangle(brTop, labelTop.ClientRectangle);
            e.Graphics.DrawString(labelTop.Text, labelTop.Font, SystemBrushes.ControlText, (System.Drawing.RectangleF)labelTop.ClientRectangle, sfTop);
		}

		private void labelBottom_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (brBottom == null)
			{
				// Gradient runs the opposite way to the top label's, and the text is drawn from
				// the top-left corner rather than centred.
				brBottom =  new System.Drawing.Drawing2D.LinearGradientBrush(labelBottom.ClientRectangle, SystemColors.Control, SystemColors.ControlLightLight, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
				sfBottom.LineAlignment = StringAlignment.Near;
				sfBottom.Alignment = StringAlignment.Near;
			}
			e.Graphics.FillRectangle(brBottom, labelBottom.ClientRectangle);
            e.Graphics.DrawString(labelBottom.Text, labelBottom.Font, SystemBrushes.ControlText, (System.Drawing.RectangleF)labelBottom.ClientRectangle, sfBottom);
		}

		#region Windows Form Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BackupView));
			this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.открытьАрхивToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.labelTop = new System.Windows.Forms.Label();
			this.labelBottom = new System.Windows.Forms.Label();
			this.contextMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// contextMenu
			// 
			this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.открытьАрхивToolStripMenuItem});
			this.contextMenu.Name = "contextMenu";
			resources.ApplyResources(this.contextMenu, "contextMenu");
			// 
			// открытьАрхивToolStripMenuItem
			// 
			this.открытьАрхивToolStripMenuItem.Name = "открытьАрхивToolStripMenuItem";
			resources.ApplyResources(this.открытьАрхивToolStripMenuItem, "открытьАрхивToolStripMenuItem");
			this.открытьАрхивToolStripMenuItem.Click += new System.EventHandler(this.OpenBackup_ToolStripMenuItem_Click);
			// 
			// labelTop
			// 
			resources.ApplyResources(this.labelTop, "labelTop");
			this.labelTop.Name = "labelTop";
			this.labelTop.Paint += new System.Windows.Forms.PaintEventHandler(this.labelTop_Paint);
			// 
			// labelBottom
			// 
			resources.ApplyResources(this.labelBottom, "labelBottom");
			this.labelBottom.Name = "labelBottom";
			this.labelBottom.Paint += new System.Windows.Forms.PaintEventHandler(this.labelBottom_Paint);
			// 
			// BackupView
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.labelBottom);
			this.Controls.Add(this.labelTop);
			this.Name = "BackupView";
			this.contextMenu.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
