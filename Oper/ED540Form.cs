/*
 * Edits an ED540 document: SetFields copies its exchange type code, ARMNo, EDTypeNo and inquiry
 * date into the controls, and GetFields writes them back, storing empty inputs as null. rBtn1
 * means exchange type "1" and rBtn2 means "2", and the checked one decides whether
 * BeltatraInput.liOutEDcos or liInEDcos fills the EDTypeNo combo box. Every switch goes through
 * rBtn1_CheckedChanged, which saves the selected index of the list being left in nInd1 or nInd2
 * and restores the one saved for the other list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using obveza.Tools;
using obveza.Tools.Extensions;
using obveza.Ufebs;
using syvelio.Ufebs;
using beltatra.Common.Tools;
using beltatra.Gate.UI;

namespace beltatra.Oper
{
    public partial class ED540Form : BaseEsidForm
    {
        public ED540Form()
        {
            InitializeComponent();
        }

        public ED540Form(Esid esid)
            : this()
        {
            Initial(esid);
            Date.ModifyFlags(amsValid, true);
            ArmNo.ModifyFlags(amsFullInput, true);
        }

        protected override void CreateEsid()
        {
            ed = new ED540();
        }

        protected override void SetFields()
        {
            // Starting both saved indexes at -1 means the first switch to the other list shows no
            // selection.
            nInd1 = nInd2 = -1;
            if (((ED540)ed).ExchangeTypeCode == "2")
            {
                rBtn2.Checked = true;
                // The handler is attached to rBtn1 only, so it is called directly here to make
                // sure the combo box holds the list for type 2.
                rBtn1_CheckedChanged(null, null);
            }
            else
                rBtn1.Checked = true;

            if (((ED540)ed).ARMNo != null)
                ArmNo.Text = ((ED540)ed).ARMNo;

            // Only a four-character value is looked up in the list; anything else clears the
            // selection.
            if (((ED540)ed).EDTypeNo != null && ((ED540)ed).EDTypeNo.Length == 4)
                EDTypeNo.SelectedValue = ((ED540)ed).EDTypeNo;
            else
                this.EDTypeNo.SelectedIndex = -1;

            Date.Value = ((ED540)ed).InquiryDate != null ? Input.StrToDate(((ED540)ed).InquiryDate) : (DateTime?)null;
        }

        protected override void GetFields()
        {
            ((ED540)ed).ExchangeTypeCode = rBtn1.Checked ? "1" : "2";
            ((ED540)ed).ARMNo = ArmNo.Text.Length > 0 ? ArmNo.Text : null;
            ((ED540)ed).EDTypeNo = EDTypeNo.SelectedIndex != -1 ? (string)EDTypeNo.SelectedValue : null;
            ((ED540)ed).InquiryDate = Date.TextLength > 0 ? ((DateTime)Date.Value).ToGostDateString() : null;
        }

        private void UpdateList()
        {
            ArrayList tmp = new ArrayList();
            if (rBtn1.Checked)
            {
                tmp.AddRange(BeltatraInput.liOutEDcos);
            }
            else
            {
                tmp.AddRange(BeltatraInput.liInEDcos);
            }
            EDTypeNo.DataSource = tmp;
            EDTypeNo.DisplayMember = "docType";
            EDTypeNo.ValueMember = "typeNo";
        }

        private int nInd1 = 0;
        private int nInd2 = 0;

        private void EDTypeNo_KeyDown(object sender, KeyEventArgs e)
        {
            // The combo box is DropDownList, so its text cannot be erased; Delete clears the
            // choice, which GetFields then stores as null.
            if (e.KeyCode == Keys.Delete)
                EDTypeNo.SelectedIndex = -1;
        }

        private void rBtn1_CheckedChanged(object sender, EventArgs e)
        {
            // This runs on both check and uncheck of rBtn1; the index saved belongs to the list
            // being left, for example switching to rBtn1 stores the rBtn2 list's index in nInd2.
            if (rBtn1.Checked == true)
            {
                nInd2 = EDTypeNo.SelectedIndex;
            }
            else
            {
                nInd1 = this.EDTypeNo.SelectedIndex;
            }
            UpdateList();
            // Restores the index saved for the list now shown.
            EDTypeNo.SelectedIndex = rBtn1.Checked ? nInd1 : nInd2;
            if (rBtn1.Checked == true)
            {
                if (rBtn1.Focused == false)
                {
                    rBtn1.Focus();
                }
            }
            else
            {
                if (rBtn2.Focused == false)
                {
                    rBtn2.Focus();
                }
            }
        }
    }
}
