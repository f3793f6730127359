/*
 * Edits the archive and cleanup settings in OpenDayProcess.dlgPrm through three groups, each
 * choosing all, before a date, or a single date, plus a synchronize check box. OpenDayPrm.process
 * reuses one dialog, loads it with setPrm, and writes the choices back with getPrm only when the
 * dialog returns OK. In PROCESS mode each group's button calls getPrm and then runs the matching
 * OpenDayProcess operation at once. While cbSynchro is checked, the radio and date handlers copy a
 * change in any group into the other two.
 */
using System;
using System.Windows.Forms;
using obveza.Common.Ui.Forms;

namespace beltatra.MELNEMEX {
    public partial class OpenDayPrmDlg : beltatra.Common.UI.GradientDialog {
        public OpenDayPrmDlg() {
            InitializeComponent();
        }

        #region Methods

        /// <summary>
        /// Only PROCESS mode shows the three action buttons. CONFIG mode shows OK and labels the
        /// other button Cancel; any other mode hides OK and labels it Close.
        /// </summary>
        internal void setPrm() {
            bool f = OpenDayProcess.dlgPrm.dlgMode == DlgMode.PROCESS;
            bArchStg.Visible = bClearStg.Visible = bClearDir.Visible = f;

            if (OpenDayProcess.dlgPrm.dlgMode == DlgMode.CONFIG) {
                Caption = Admin.Properties.Resources.odayArchCleanParams;
                btnOk.Visible = true;
                btnCancel.Text = Admin.Properties.Resources.Cancel;
            } else {
                Caption = Admin.Properties.Resources.odayArchClean;
                btnOk.Visible = false;
                btnCancel.Text = Admin.Properties.Resources.Close;
            }
            // cbSynchro is cleared first, so these assignments do not drive the other two groups
            // through the handlers, and cbSynchro is loaded last. If it were loaded first, the
            // archive values would override the stored clear values. If a stored mode matches none
            // of the three, all buttons in the group stay unchecked.
            cbSynchro.Checked = false;
            rbArchBefore.Checked = OpenDayProcess.dlgPrm.archStgMode == BackupMode.DATEBEFORE;
            rbArchDate.Checked = OpenDayProcess.dlgPrm.archStgMode == BackupMode.DATE;
            rbArchAll.Checked = OpenDayProcess.dlgPrm.archStgMode == BackupMode.ALL;

            rbClearBefore.Checked = OpenDayProcess.dlgPrm.clearStgMode == BackupMode.DATEBEFORE;
            rbClearDate.Checked = OpenDayProcess.dlgPrm.clearStgMode == BackupMode.DATE;
            rbClearAll.Checked = OpenDayProcess.dlgPrm.clearStgMode == BackupMode.ALL;

            rbClearDirBefore.Checked = OpenDayProcess.dlgPrm.clearDirMode == BackupMode.DATEBEFORE;
            rbClearDirDate.Checked = OpenDayProcess.dlgPrm.clearDirMode == BackupMode.DATE;
            rbClearDirAll.Checked = OpenDayProcess.dlgPrm.clearDirMode == BackupMode.ALL;

            dtpArchDate.Value = OpenDayProcess.dlgPrm.archStgDate;
            dtpClearDate.Value = OpenDayProcess.dlgPrm.clearStgDate;
            dtpClearDirDate.Value = OpenDayProcess.dlgPrm.clearDirDate;
            cbSynchro.Checked = OpenDayProcess.dlgPrm.synchro;
        }

        /// <summary>
        /// In each group "before" wins over "date", and any other state becomes ALL, including none
        /// checked. For example, a stored mode that setPrm could not match comes back as ALL. Dates
        /// are stored even while their picker is disabled.
        /// </summary>
        internal void getPrm() {
            OpenDayProcess.dlgPrm.archStgMode = rbArchBefore.Checked ? BackupMode.DATEBEFORE :
                                        rbArchDate.Checked ? BackupMode.DATE :
                                        BackupMode.ALL;
            OpenDayProcess.dlgPrm.clearStgMode = rbClearBefore.Checked ? BackupMode.DATEBEFORE :
                                        rbClearDate.Checked ? BackupMode.DATE :
                                        BackupMode.ALL;
            OpenDayProcess.dlgPrm.clearDirMode = rbClearDirBefore.Checked ? BackupMode.DATEBEFORE :
                                        rbClearDirDate.Checked ? BackupMode.DATE :
                                        BackupMode.ALL;
            OpenDayProcess.dlgPrm.archStgDate = dtpArchDate.Value;
            OpenDayProcess.dlgPrm.clearStgDate = dtpClearDate.Value;
            OpenDayProcess.dlgPrm.clearDirDate = dtpClearDirDate.Value;
            OpenDayProcess.dlgPrm.synchro = cbSynchro.Checked;
        }

        #endregion

        #region event handlers

        // OpenDayArch
        private void rbArch_CheckedChanged(object sender, EventArgs e) {
            // The date matters only for the before and date choices, so the picker is disabled for
            // ALL.
            dtpArchDate.Enabled = rbArchDate.Checked || rbArchBefore.Checked;
            // A click raises CheckedChanged for both the button being cleared and the one being
            // checked, so this runs twice. The ifs act only on whichever button ends up checked.
            // Assigning the other groups raises their handlers, but the chain stops because
            // setting a value a control already has raises no change event.
            if (cbSynchro.Checked) {
                dtpClearDate.Value = dtpClearDirDate.Value = dtpArchDate.Value;
                if (rbArchBefore.Checked) {
                    rbClearBefore.Checked = rbClearDirBefore.Checked = true;
                }
                if (rbArchDate.Checked) {
                    rbClearDate.Checked = rbClearDirDate.Checked = true;
                }
                if (rbArchAll.Checked) {
                    rbClearAll.Checked = rbClearDirAll.Checked = true;
                }
            }
        }

        // OpenDayClear
        private void rbClear_CheckedChanged(object sender, EventArgs e) {
            // Same scheme as rbArch_CheckedChanged, with the clear-store group as the source.
            dtpClearDate.Enabled = rbClearBefore.Checked || rbClearDate.Checked;
            if (cbSynchro.Checked) {
                dtpClearDirDate.Value = dtpArchDate.Value = dtpClearDate.Value;
                if (rbClearBefore.Checked) {
                    rbClearDirBefore.Checked = rbArchBefore.Checked = true;
                }
                if (rbClearDate.Checked) {
                    rbClearDirDate.Checked = rbArchDate.Checked = true;
                }
                if (rbClearAll.Checked) {
                    rbClearDirAll.Checked = rbArchAll.Checked = true;
                }
            }
        }

        // OpenDayClearDir
        private void rbClearDir_CheckedChanged(object sender, EventArgs e) {
            // Same scheme as rbArch_CheckedChanged, with the clear-folder group as the source.
            dtpClearDirDate.Enabled = rbClearDirDate.Checked || rbClearDirBefore.Checked;
            if (cbSynchro.Checked) {
                dtpClearDate.Value = dtpArchDate.Value = dtpClearDirDate.Value;
                if (rbClearDirBefore.Checked) {
                    rbClearBefore.Checked = rbArchBefore.Checked = true;
                }
                if (rbClearDirDate.Checked) {
                    rbClearDate.Checked = rbArchDate.Checked = true;
                }
                if (rbClearDirAll.Checked) {
                    rbClearAll.Checked = rbArchAll.Checked = true;
                }
            }
        }

        /// <summary>
        /// Each date handler pushes its value to the other two pickers. Their own handlers then
        /// find the values already equal, so the copying ends after one round.
        /// </summary>
        private void dtpArchDate_ValueChanged(object sender, EventArgs e) {
            if (cbSynchro.Checked) {
                dtpClearDate.Value = dtpClearDirDate.Value = dtpArchDate.Value;
            }
        }

        private void dtpClearDate_ValueChanged(object sender, EventArgs e) {
            if (cbSynchro.Checked) {
                dtpArchDate.Value = dtpClearDirDate.Value = dtpClearDate.Value;
            }
        }

        private void dtpClearDirDate_ValueChanged(object sender, EventArgs e) {
            if (cbSynchro.Checked) {
                dtpArchDate.Value = dtpClearDate.Value = dtpClearDirDate.Value;
            }
        }

        /// <summary>
        /// getPrm runs first so the operation uses what is on screen. Those choices stay in dlgPrm
        /// even if the dialog is later closed with Close. The message appears only when BackupStg
        /// returns true.
        /// </summary>
        private void bArchStg_Click(object sender, EventArgs e) {
            getPrm();
            if (OpenDayProcess.BackupStg(OpenDayProcess.dlgPrm.archStgMode, OpenDayProcess.dlgPrm.archStgDate)) {
                MsgBox.Show(Admin.Properties.Resources.odayStoresCompressed);
            }
        }

        /// <summary>
        /// Same pattern as bArchStg_Click, using the clear-store mode and date.
        /// </summary>
        private void bClearStg_Click(object sender, EventArgs e) {
            getPrm();
            if (OpenDayProcess.ClearStg(OpenDayProcess.dlgPrm.clearStgMode,
                                        OpenDayProcess.dlgPrm.clearStgDate)) {
                MsgBox.Show(Admin.Properties.Resources.odayStoresCleaned);
            }
        }

        /// <summary>
        /// Same pattern as bArchStg_Click, using the clear-folder mode and date.
        /// </summary>
        private void bClearDir_Click(object sender, EventArgs e) {
            getPrm();
            if (OpenDayProcess.ClearDir(OpenDayProcess.dlgPrm.clearDirMode,
                                        OpenDayProcess.dlgPrm.clearDirDate)) {
                MsgBox.Show(Admin.Properties.Resources.odayFoldersCleaned);
            }
        }

        #endregion
    }

    public static class OpenDayPrm {
        /// <summary>
        /// Created on the first call and kept afterwards, so later calls reuse the same form;
        /// setPrm reloads its controls each time.
        /// </summary>
        private static OpenDayPrmDlg openDayPrmDlg = null;

        #region Methods

        internal static DialogResult process() {
            if (openDayPrmDlg == null) {
                openDayPrmDlg = new OpenDayPrmDlg();
            }
            openDayPrmDlg.setPrm();
            // Any result other than OK leaves dlgPrm untouched here and is reported as Cancel.
            if (openDayPrmDlg.ShowDialog() == DialogResult.OK) {
                openDayPrmDlg.getPrm();
                return DialogResult.OK;
            }
            return DialogResult.Cancel;
        }

        #endregion
    }
}
