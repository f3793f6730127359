using System;
using System.Windows.Forms;
using obveza.Ufebs;
using beltatra.Common.Tools;
using beltatra.Common.UI;

namespace beltatra.Oper
{
    /// <summary>
    /// Dialog of one electronic message. A subclass creates its message, fills the controls from it
    /// and back, checks the input and validates the result; OK closes the dialog only once all of
    /// that has passed, and Document then holds the message.
    /// </summary>
    public class BaseEsidForm : GradientDialog
    {
        /// <summary>
        /// AMS text box flags: a valid value, and the whole mask filled in.
        /// </summary>
        protected const int amsValid = 513;
        protected const int amsFullInput = 2052;

        protected Esid ed;

        public BaseEsidForm()
        {
            AssignCancelButton = true;
            AcceptButtonClick += BaseEsidForm_AcceptButtonClick;
        }

        public Esid Document => ed;

        /// <summary>
        /// Shows the given message, or a new one when it is null: the new message takes the
        /// operator's code, the processing date and the next number.
        /// </summary>
        public void Initial(Esid esid)
        {
            ed = esid;
            if (ed == null)
            {
                CreateEsid();
                BeltatraInput.EDRefID(ed);
            }
            SetFields();
        }

        protected virtual void CreateEsid()
        {
        }

        protected virtual void SetFields()
        {
        }

        protected virtual void GetFields()
        {
        }

        protected virtual void ValidateEd()
        {
        }

        protected virtual bool CheckInput()
        {
            return true;
        }

        /// <summary>
        /// Shows the number of listed documents after the label's own text, which is kept in its
        /// Tag at the first call.
        /// </summary>
        protected void UpdateDocsCountLabel(ListView docsList, Label label, int spaces)
        {
            if (label.Tag == null)
                label.Tag = label.Text;
            label.Text = label.Tag + new string(' ', spaces) + docsList.Items.Count;
        }

        private void BaseEsidForm_AcceptButtonClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.None;
            if (!ValidateChildren() || !CheckInput())
                return;

            GetFields();
            try
            {
                ValidateEd();
            }
            catch (Exception ex)
            {
                ErrorBox.Show(ex, Caption);
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
