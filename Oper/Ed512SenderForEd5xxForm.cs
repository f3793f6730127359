/*
 * A pop-up form for picking senders for a grid. setDataConnector fills a list from
 * AED512GridConnector, and two toolbar boxes narrow that list by UIS digits and by SWIFT BIC. Each
 * accepted edit becomes a SenderFormItemsFilter, whose regex string is passed to the connector to
 * fetch the matching items, and a rejected edit is undone by restoring the last accepted filter.
 * Picking a listed sender or adding a typed one hands it to the connector's selectUIS, while the
 * "any" entry calls selectAll and closes the form.
 */
using AMS.TextBox;
using obveza.Common.Ui.Forms;
using beltatra.Oper.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace beltatra.Oper
{
    /// <summary>
    /// Форма выбора отправителя
    /// </summary>
    public class Ed512SenderForEd5xxForm : BaseForm
    {
        /// <summary>
        /// Only digits are allowed in the UIS box, and the empty string also matches, so clearing
        /// the box is accepted.
        /// </summary>
        private const string inputPatternUIS = "^[0-9]*$";

        private const string inputPatternSWIFTBIC = "^[0-9A-Z]*$";

        private readonly Point FormLocation;

        private AED512GridConnector GridConnector;

        /// <summary>
        /// The last filter that passed validation; it is the fallback text for rejected edits and
        /// the source of the value that addNewUic adds.
        /// </summary>
        private SenderFormItemsFilter LastItemsFilter = new SenderFormItemsFilter();

        private const int UIC_MAXLENGTH = 10;
        private const int SWIFTBIC_MINLENGTH = 8;
        private const int SWIFTBIC_MAXLENGTH = 11;

        /// Designer fields
        private IContainer components;
        private ListBox lbxSenders;
        private ToolStrip toolStrip1;
        private ToolStripLabel tslUis;
        private ToolStripTextBox tstbUis;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripLabel tslSwiftBic;
        private ToolStripTextBox tstbSwiftBic;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton tsbAdd;

        public Ed512SenderForEd5xxForm(Point new_location)
        {
            //хранение левого верхнего угла, чтобы окно было там,
            //где выбрали отпрравителя
            FormLocation = new_location;

            InitializeComponent();

            // Places the list just below the toolbar, with an 8-pixel margin on the left, right
            // and bottom.
            var buttonsHeight = toolStrip1.Height + 3;

            lbxSenders.Location = new Point(8, buttonsHeight);

            lbxSenders.Size = new Size(ClientSize.Width - lbxSenders.Left - 8, ClientSize.Height - buttonsHeight - 8);
        }

        private void ED512SenderED506Form_Load(object sender, EventArgs e)
        {
            Location = FormLocation;
        }

        private void setItems(string[] items)
        {
            lbxSenders.Items.Clear();
            // The "any" entry is offered only when both filter boxes are empty.
            if (LastItemsFilter.Empty)
            {
                lbxSenders.Items.Add(Resources.operAny);
            }
            lbxSenders.Items.AddRange(items);
        }

        internal void setDataConnector(AED512GridConnector grid_connector)
        {
            GridConnector = grid_connector;

            var items = GridConnector.getDropDownListItems();
            setItems(items);
        }

        private void tstbUis_TextChanged(object sender, EventArgs e)
        {
            var filter = new SenderFormItemsFilter(tstbUis.Text, tstbSwiftBic.Text);
            // An edit is applied only if it is all digits and changes the filter; otherwise the
            // box is reset to the last accepted UIS with the caret at its end, so a typed letter
            // simply disappears.
            if (Regex.IsMatch(tstbUis.Text, inputPatternUIS) && !filter.isEqual(LastItemsFilter))
            {
                LastItemsFilter = filter;
                var items = GridConnector.getDropDownListItems(filter.ToString());
                setItems(items);
            }
            else
            {
                tstbUis.Text = LastItemsFilter.Uis;
                tstbUis.SelectionStart = tstbUis.Text.Length;
            }
        }

        private void tstbSwiftBic_TextChanged(object sender, EventArgs e)
        {
            var filter = new SenderFormItemsFilter(tstbUis.Text, tstbSwiftBic.Text);
            // The BIC is tested after upper-casing, so "ab1" passes as "AB1".
            if (Regex.IsMatch(filter.SwiftBic, inputPatternSWIFTBIC) && !filter.isEqual(LastItemsFilter))
            {
                LastItemsFilter = filter;
                var items = GridConnector.getDropDownListItems(filter.ToString());
                setItems(items);
                // Writes the upper-cased text back into the box.
                tstbSwiftBic.Text = filter.SwiftBic;
            }
            else
            {
                tstbSwiftBic.Text = LastItemsFilter.SwiftBic;
                tstbSwiftBic.SelectionStart = tstbSwiftBic.Text.Length;
            }
        }

        private void lbxSenders_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lbxSenders.SelectedItem != null)
            {
                var item = (string)lbxSenders.SelectedItem;
                // The strings are compared by value, so any item equal to the resource text counts
                // as the "any" entry.
                if (item == Resources.operAny)
                {
                    GridConnector.selectAll();
                    Close();
                }
                else
                {
                    // A chosen sender goes to the connector and is removed from the list, so it is
                    // no longer offered; the form stays open for more choices.
                    GridConnector.selectUIS(item);
                    lbxSenders.Items.Remove(item);
                }
            }
        }

        private void tstbUis_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                addNewUic();
            }
        }

        private void tsbAdd_Click(object sender, EventArgs e)
        {
            addNewUic();
        }

        private void addNewUic()
        {
            // A typed sender is added only with a 10-character UIS and a BIC that is either empty
            // or 8 to 11 characters long. The value comes from LastItemsFilter, e.g. "1234567890 -
            // ABCDEFGH", so it is never null here.
            if (tstbUis.Text.Length == UIC_MAXLENGTH)
            {
                if ((tstbSwiftBic.Text.Length >= SWIFTBIC_MINLENGTH && tstbSwiftBic.Text.Length <= SWIFTBIC_MAXLENGTH) || tstbSwiftBic.Text.Length == 0)
                {
                    string new_uic = LastItemsFilter.ToStringAsItem();
                    GridConnector.selectUIS(new_uic);
                    // Clearing both boxes fires their TextChanged handlers, which reset
                    // LastItemsFilter to empty and refill the list with the "any" entry.
                    tstbSwiftBic.Text = string.Empty;
                    tstbUis.Text = string.Empty;
                }
            }
        }

        /// <summary>
        /// Losing activation closes the form, so it acts like a drop-down.
        /// </summary>
        private void ED512SenderED506Form_Deactivate(object sender, EventArgs e)
        {
            Close();
        }

        private void toolStrip1_SizeChanged(object sender, EventArgs e)
        {
            tstbUis.TextBox.Width = tstbUis.Width - UIC_MAXLENGTH;
            tstbSwiftBic.TextBox.Width = tstbSwiftBic.Width - UIC_MAXLENGTH;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Ed512SenderForEd5xxForm));
            this.lbxSenders = new System.Windows.Forms.ListBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tslUis = new System.Windows.Forms.ToolStripLabel();
            this.tstbUis = new AMS.TextBox.ToolStripSpringTextBox();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tslSwiftBic = new System.Windows.Forms.ToolStripLabel();
            this.tstbSwiftBic = new AMS.TextBox.ToolStripSpringTextBox();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbAdd = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbxSenders
            // 
            resources.ApplyResources(this.lbxSenders, "lbxSenders");
            this.lbxSenders.FormattingEnabled = true;
            this.lbxSenders.Name = "lbxSenders";
            this.lbxSenders.SelectedIndexChanged += new System.EventHandler(this.lbxSenders_SelectedIndexChanged);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tslUis,
            this.tstbUis,
            this.toolStripSeparator1,
            this.tslSwiftBic,
            this.tstbSwiftBic,
            this.toolStripSeparator2,
            this.tsbAdd});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.SizeChanged += new System.EventHandler(this.toolStrip1_SizeChanged);
            // 
            // tslUis
            // 
            this.tslUis.Name = "tslUis";
            resources.ApplyResources(this.tslUis, "tslUis");
            // 
            // tstbUis
            // 
            resources.ApplyResources(this.tstbUis, "tstbUis");
            this.tstbUis.Name = "tstbUis";
            this.tstbUis.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tstbUis_KeyDown);
            this.tstbUis.TextChanged += new System.EventHandler(this.tstbUis_TextChanged);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // tslSwiftBic
            // 
            this.tslSwiftBic.Name = "tslSwiftBic";
            resources.ApplyResources(this.tslSwiftBic, "tslSwiftBic");
            // 
            // tstbSwiftBic
            // 
            resources.ApplyResources(this.tstbSwiftBic, "tstbSwiftBic");
            this.tstbSwiftBic.Name = "tstbSwiftBic";
            this.tstbSwiftBic.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tstbUis_KeyDown);
            this.tstbSwiftBic.TextChanged += new System.EventHandler(this.tstbSwiftBic_TextChanged);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // tsbAdd
            // 
            this.tsbAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbAdd, "tsbAdd");
            this.tsbAdd.Name = "tsbAdd";
            this.tsbAdd.Click += new System.EventHandler(this.tsbAdd_Click);
            // 
            // Ed512SenderForEd5xxForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.lbxSenders);
            this.Name = "Ed512SenderForEd5xxForm";
            this.ShowIcon = false;
            this.Deactivate += new System.EventHandler(this.ED512SenderED506Form_Deactivate);
            this.Load += new System.EventHandler(this.ED512SenderED506Form_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }

    /// <summary>
    /// A pair of filter texts for UIS and SWIFT BIC, turned either into a regex pattern for the
    /// connector or into a list item string.
    /// </summary>
    internal class SenderFormItemsFilter
    {
        public string Uis { get; private set; }
        public string SwiftBic { get; private set; }
        public bool Empty { get { return Uis.Length == 0 && SwiftBic.Length == 0; } }
        public SenderFormItemsFilter()
        {
            Uis = "";
            SwiftBic = "";
        }

        public SenderFormItemsFilter(string uis, string swiftbic)
        {
            Uis = uis;
            // The BIC is stored upper-cased, which needs swiftbic to be non-null.
            SwiftBic = swiftbic.ToUpper();
        }
        public override string ToString()
        {
            // Example: UIS "12" and BIC "AB" give "^12[0-9]* - AB", and an empty UIS and BIC give
            // "^[0-9]*".
            if (Uis.Length > 0)
                return "^" + Uis + "[0-9]*" + (SwiftBic.Length > 0 ? " - " + SwiftBic : "");
            return "^[0-9]*" + (SwiftBic.Length > 0 ? " - " + SwiftBic : "");
        }

        public string ToStringAsItem()
        {
            if (Uis.Length > 0)
                return Uis + (SwiftBic.Length > 0 ? " - " + SwiftBic : "");
            // Without a UIS there is no item to form, so null is returned.
            return null;
        }
        /// <summary>
        /// Compares both fields by value, and other_filter must not be null.
        /// </summary>
        public bool isEqual(SenderFormItemsFilter other_filter)
        {
            return other_filter.Uis == Uis && other_filter.SwiftBic == SwiftBic;
        }
    }
}
