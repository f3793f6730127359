/*
 * A dialog that takes a sum and, when bFlag is true, a BIC value. InitDlg attaches a SumBehavior
 * to the Summa box and sets validation flags on both inputs. When bFlag is false, it clears and
 * disables BIC. OK closes the dialog with an OK result only after CheckInput passes. Cancel and
 * Escape just close it.
 */
using System.Windows.Forms;
using AMS.TextBox;
using beltatra.Common.UI;
using beltatra.Oper.Properties;

namespace beltatra.Oper
{
    public partial class LimitDialog : GradientDialog
    {
        protected const int amsValid = 513;
        protected const int amsNotEmpty = 1026;
        protected const int amsFullInput = 2052;
        protected SumBehavior BehSumma;

        public LimitDialog(bool bFlag)
        {
            InitializeComponent();

            InitDlg(bFlag);
        }

        public LimitDialog(string Summa, string PU_Bic, bool bFlag)
        {
            InitializeComponent();

            // Both values are assigned before InitDlg, so with bFlag false the BIC passed in is
            // cleared again.
            Sum = Summa;
            BIC.Text = PU_Bic;

            InitDlg(bFlag);
        }

        private void InitDlg(bool bFlag)
        {
            BehSumma = new SumBehavior(Summa, 0);
            BehSumma.ModifyFlags(amsValid, true);
            BIC.ModifyFlags(amsValid | amsFullInput, true);

            if (bFlag == false)
            {
                BIC.Text = null;
                BIC.Enabled = false;
            }
        }

        public string Sum
        {
            get { return Summa.Text; }
            set { Summa.Text = value; }
        }

        protected bool CheckInput()
        {
            // The not-empty flag applies to BIC only while BIC is enabled, and it applies to the
            // sum only for this check. Both flags are cleared afterwards. Because of the &&, the
            // sum is not validated when BIC already fails.
            BIC.ModifyFlags(amsNotEmpty, BIC.Enabled);
            var bValid = BIC.Validate() && BehSumma.Validate(amsNotEmpty | amsValid, true);
            BehSumma.ModifyFlags(amsNotEmpty, false);
            BIC.ModifyFlags(amsNotEmpty, false);
            return bValid;
        }

        private void LimitDialog_AcceptButtonClick(object sender, System.EventArgs e)
        {
            // Resetting to None keeps the modal form open on bad input. Only a passing check sets
            // OK, which closes it.
            DialogResult = DialogResult.None;

            if (CheckInput())
            {
                DialogResult = DialogResult.OK;
            }
        }

        private void LimitDialog_CancelButtonClick(object sender, System.EventArgs e)
        {
            Close();
        }

        private void LimitDialog_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Escape)
            {
                Close();
            }
        }
    }
}
