/*
 * Shows the current processing date read-only and lets the operator pick a new one. The designer
 * gives the OK and Cancel buttons their dialog results.
 */
using System;
using System.Windows.Forms;
using obveza.Logs;
using beltatra.Common.UI;
using beltatra.Oper.Properties;

namespace beltatra.Oper
{
    public partial class ProcDateDialog : GradientDialog
    {
        protected const int amsValid = 513;

        public ProcDateDialog(string strCurDate)
        {
            InitializeComponent();

            CreateControls();

            CurrDate.Text = strCurDate;
        }

        public DateTime ProcDate { get; private set; }

        private void CreateControls()
        {
            AssignCancelButton = true;

            AcceptButtonText = Resources.operUpdate;
            CancelButtonText = Resources.operCancel;
        }

        private void ProcDateDialog_AcceptButtonClick(object sender, EventArgs e)
        {
            // ProcDate is set only here, so callers should read it only after OK. The log records
            // the old text and the picker's displayed text.
            ProcDate = dtpProcDate.Value;

            ObvezaLog.Print(LogMsgTypes.Notification, Resources.procDateChangeCaption,
                string.Format(Resources.procDateChangeText, CurrDate.Text, dtpProcDate.Text));
        }
    }
}
