/*
 * Edits a sender address plus a list of allowed document type numbers, with subclasses supplying
 * the picker items and the element type. Both values live in the combo box and in ttList, which is
 * bound to the grid. The SenderUIS getter copies them into the shared TU object, and SetFields
 * copies TU back into the controls. Type numbers move between the dropdown picker (miList) and
 * ttList, so a number sits in one or the other, never in both. The "all types" row replaces every
 * concrete type, and picking a concrete type removes the "all types" row. A derived form must call
 * InitializeComponent, BaseClassInitialize and SetMiList in that order, then assign TU before
 * SetFields or SenderUIS.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Linq;

using obveza.Tools;
using obveza.Ufebs;
using syvelio.Ufebs;
using beltatra.Oper.Data;
using beltatra.Oper.Properties;
using System.Drawing;

namespace beltatra.Oper
{
    public class ED512SenderBaseForm : BaseEsidForm
    {
        protected ISenderUis TU;

        /// <summary>
        /// Marker type number for "all types"; it stays null until BaseClassInitialize sets it.
        /// </summary>
        protected string ConstantAnyType;

        private System.ComponentModel.IContainer components;
        protected System.Windows.Forms.ErrorProvider error;
        protected System.Windows.Forms.ImageList imageList1;
        protected System.Windows.Forms.Panel panel1;
        protected System.Windows.Forms.DataGridView dgTypes;
        protected System.Windows.Forms.ComboBox cbUIS;
        protected System.Windows.Forms.Label label2;
        protected System.Windows.Forms.Label label5;
        protected System.Windows.Forms.DataGridViewImageColumn ColumnDel;
        protected System.Windows.Forms.DataGridViewTextBoxColumn ColumnType;
        protected System.Windows.Forms.ToolStrip toolStripTypes;
        protected System.Windows.Forms.ToolStripDropDownButton miTypeAdd;
        protected System.Windows.Forms.ToolStripMenuItem miListAll;

        /// <summary>
        /// Dropdown list box holding the type numbers that are not yet in ttList.
        /// </summary>
        internal ED512ModPart.ToolStripMenuListItem miList = new ED512ModPart.ToolStripMenuListItem();

        /// <summary>
        /// Working list of chosen types, shown in dgTypes and copied into TU only when SenderUIS is
        /// read.
        /// </summary>
        protected BindingList<IContainerTypeList> ttList = new BindingList<IContainerTypeList>();

        public ED512SenderBaseForm()
        {
            InitializeComponent();

            Caption = Resources.ed512SenderInfo;
            cbUIS.Items.AddRange(ED512ModPart.GetUISItems().ToArray());
            // The "any" entry goes in after the address items, but the Sorted combo decides where
            // it appears.
            cbUIS.Items.Add(Resources.operAny);
        }

        protected void miTypeAdd_DropDownOpened(object sender, EventArgs e)
        {
            // Focuses the list box and preselects its first item so that the keyboard can be used
            // at once.
            miList.ListBoxControl.Focus();
            if (miList.ListBoxControl.Items.Count > 0)
            {
                miList.ListBoxControl.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Rebuilds TU from the current controls on each read. The "any" combo entry, the only
        /// item that is not an address item, maps to the all-nines address. When nothing is selected, the typed text is
        /// used as entered.
        /// </summary>
        protected ISenderUis SenderUIS
        {
            get
            {
                TU.SetUis(null);
                if (cbUIS.SelectedIndex >= 0 && !(cbUIS.Items[cbUIS.SelectedIndex] is ED512ModPart.UisItem))
                {
                    TU.SetUis("9999999999");
                }
                else if (cbUIS.SelectedIndex >= 0)
                {
                    TU.SetUis(((ED512ModPart.UisItem)cbUIS.Items[cbUIS.SelectedIndex]).UIS);
                }
                else
                {
                    TU.SetUis(cbUIS.Text);
                }

                TU.ClearList();
                foreach (var obj in ttList)
                    TU.AddToList(obj);

                return TU;
            }
        }

        /// <summary>
        /// Moves the picked number from the picker into ttList and drops any "all types" row first.
        /// For example, with [all] in the list, picking pacs.008.001.08 leaves [pacs.008.001.08]
        /// and unchecks miListAll.
        /// </summary>
        protected virtual void miList_SelectedIndexChanged(object sender, EventArgs e)
        {
            foreach (var line in ttList)
            {
                if (line.GetTypeNo() == "999999999999999")
                {
                    ttList.Remove(line);
                    // The break stops the foreach after the removal, because changing a
                    // BindingList while enumerating it throws.
                    break;   
                }
            }

            var newTypeListItem = GetContainerObject();
            newTypeListItem.SetTypeNo((string)miList.ListBoxControl.SelectedItem);
            ttList.Add(newTypeListItem);
            miList.ListBoxControl.Items.Remove(miList.ListBoxControl.SelectedItem);
            miListAll.Checked = false;
            error.SetError(dgTypes, "");
        }

        protected virtual void cbUIS_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            error.SetError((Control)sender, "");
            Caption = Resources.ed512SenderInfo;
            if (cbUIS.SelectedIndex < 0)
            {
                return;
            }

            // The "any" entry is the only combo item that is not an address item, wherever the
            // Sorted combo places it.
            if (!(cbUIS.Items[cbUIS.SelectedIndex] is ED512ModPart.UisItem))
            {
                Caption = Resources.operAny;
                return;
            }
            var item = (ED512ModPart.UisItem)cbUIS.Items[cbUIS.SelectedIndex];
            Caption = item.Name;
        }

        protected virtual void ED512SenderSWIFTBICForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (this.DialogResult != System.Windows.Forms.DialogResult.Cancel)
            {
                // IsMatch finds ten consecutive digits anywhere in the text; the "any" entry is
                // accepted separately.
                Regex uisReg = new Regex("\\d{10}");
                if (!uisReg.IsMatch(cbUIS.Text) && cbUIS.Text != Resources.operAny)
                {
                    error.SetError(cbUIS, Resources.ed512errEmptyField);
                    cbUIS.Focus();
                    e.Cancel = true;
                }

                // Both checks always run, so both error marks can show at once.
                if (ttList.Count == 0)
                {
                    error.SetError(dgTypes, Resources.ed506errEmptyDocList);
                    cbUIS.Focus();
                    e.Cancel = true;
                }
            }
        }

        protected virtual void dgTypes_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == ColumnDel.Index && e.RowIndex != dgTypes.NewRowIndex)
            {
                // Row index equals ttList index because the grid is bound to ttList.
                var row = ttList.ElementAt(e.RowIndex);
                // The "all types" row never came from the picker, so it is not given back; any
                // other type returns to the picker.
                if (row.GetTypeNo() != ConstantAnyType)
                {
                    miList.ListBoxControl.Items.Add(row.GetTypeNo());
                }

                ttList.RemoveAt(e.RowIndex);
            }
        }

        protected virtual void dgTypes_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex == ColumnDel.Index)
            {
                // Image 0 is shown for a row that can be deleted, and image 4 when the grid is
                // disabled or for the new row.
                e.Value = imageList1.Images[(dgTypes.Enabled && e.RowIndex != dgTypes.NewRowIndex) ? 0 : 4];
            }
            else if (e.RowIndex < ttList.Count && e.ColumnIndex == ColumnType.Index && e.RowIndex != dgTypes.NewRowIndex)
            {
                if (ttList[e.RowIndex].GetTypeNo() == ConstantAnyType)
                {
                    // The marker number is shown as the localized "any types" text instead.
                    e.Value = Resources.operAnyTypes;

                }
                // в столбце где должны указывааться типы документов
                // иногда отображалась манипуляторная точка по коорфинатам 0,0 находащаяся в левом верхнем углу таблицы
                // т.е. явно указывем в данном случае что новое значение ячейки это строка
                else e.Value = ttList[e.RowIndex].GetTypeNo();
            }
        }

        protected virtual void miTypeAdd_DropDownOpening(object sender, System.EventArgs e)
        { }

        /// <summary>
        /// Derived forms return their own element type; ttList items are created only through this
        /// method.
        /// </summary>
        protected virtual IContainerTypeList GetContainerObject()
        {
            return null;
        }

        /// <summary>
        /// Toggles "all types". If the first row is already the marker, the list is cleared and
        /// unchecked. Otherwise every listed type goes back to the picker and the list becomes just
        /// the marker. For example, [camt.052.001.08, pacs.008.001.08] becomes [all], with both
        /// numbers selectable again.
        /// </summary>
        protected virtual void miListAll_Click(object sender, EventArgs e)
        {
            bool isAllExists = false;
            if (ttList.Count > 0)
            {
                if (ttList[0].GetTypeNo() == ConstantAnyType)
                {
                    isAllExists = true;
                }
                else
                {
                    foreach (var row in ttList)
                    {
                        miList.ListBoxControl.Items.Add(row.GetTypeNo());
                    }
                }
            }

            ttList.Clear();
            if (!isAllExists)
            {
                var newTypeListItem = GetContainerObject();
                newTypeListItem.SetTypeNo(ConstantAnyType);
                ttList.Add(newTypeListItem);
                miListAll.Checked = true;
            }
            else
            {
                miListAll.Checked = false;
            }
        }

        protected void SetMiList()
        {
            // Sizes are fixed by hand because AutoSize is turned off for the embedded list.
            miList.AutoSize = false;
            miTypeAdd.AutoSize = false;
            miList.Height = 90;
            AddMiList();
            miTypeAdd.DropDownItems.Add(miList);
            miList.SelectedIndexChanged += miList_SelectedIndexChanged;
            // Overrides the designer's initial checked state; SetFields checks it again if the
            // loaded list holds the marker.
            miListAll.Checked = false;
        }

        protected virtual void AddMiList()
        { }

        protected override void SetFields()
        {
            // Reverses the SenderUIS mapping: the all-nines address is shown as the "any" text.
            if (TU.GetUis() == "9999999999")
            {
                cbUIS.Text = Resources.operAny;
            }
            else
            {
                cbUIS.Text = TU.GetUis();
            }

            ttList.Clear();
            foreach (var obj in TU.GetList())
            {
                if (obj.GetTypeNo() == "999999999999999")
                {
                    miListAll.Checked = true;
                }

                ttList.Add(obj);
                // Each loaded type leaves the picker so it cannot be added twice, which requires
                // SetMiList to have filled the picker already.
                miList.ListBoxControl.Items.Remove(obj.GetTypeNo());
            }
        }

        /// <summary>
        /// Must run before SetMiList and SetFields, since both the grid binding and the marker
        /// comparisons depend on it.
        /// </summary>
        protected void BaseClassInitialize()
        {
            ConstantAnyType = "999999999999999";
            Caption = Resources.ed512SenderInfo;
            // будем отображать только типы
            dgTypes.DataSource = ttList;
            btnOk.Text = Resources.operSave;
            btnCancel.Text = Resources.operCancel;
            AcceptButtonText = Resources.operSave;
            CancelButtonText = Resources.operCancel;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; miListAll starts checked here until SetMiList clears it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ED512SenderBaseForm));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            this.error = new System.Windows.Forms.ErrorProvider(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.cbUIS = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.toolStripTypes = new System.Windows.Forms.ToolStrip();
            this.miTypeAdd = new System.Windows.Forms.ToolStripDropDownButton();
            this.miListAll = new System.Windows.Forms.ToolStripMenuItem();
            this.dgTypes = new System.Windows.Forms.DataGridView();
            this.ColumnType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDel = new System.Windows.Forms.DataGridViewImageColumn();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panelTop.SuspendLayout();
            this.panelBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
            this.panel1.SuspendLayout();
            this.toolStripTypes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgTypes)).BeginInit();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            resources.ApplyResources(this.panelTop, "panelTop");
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
            // error
            // 
            this.error.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.error.ContainerControl = this;
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.cbUIS);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.toolStripTypes);
            this.panel1.Controls.Add(this.dgTypes);
            this.panel1.Name = "panel1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.SystemColors.Window;
            this.label2.Name = "label2";
            // 
            // cbUIS
            // 
            this.cbUIS.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbUIS.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbUIS.FormattingEnabled = true;
            resources.ApplyResources(this.cbUIS, "cbUIS");
            this.cbUIS.Name = "cbUIS";
            this.cbUIS.MaxLength = obveza.Tools.SoapAddress.UIC_LENGTH;
            this.cbUIS.Sorted = true;
            this.cbUIS.SelectedIndexChanged += new System.EventHandler(this.cbUIS_SelectedIndexChanged);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // toolStripTypes
            // 
            resources.ApplyResources(this.toolStripTypes, "toolStripTypes");
            this.toolStripTypes.BackColor = System.Drawing.Color.Transparent;
            this.toolStripTypes.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripTypes.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miTypeAdd});
            this.toolStripTypes.Name = "toolStripTypes";
            // 
            // miTypeAdd
            // 
            this.miTypeAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.miTypeAdd.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miListAll});
            resources.ApplyResources(this.miTypeAdd, "miTypeAdd");
            this.miTypeAdd.Name = "miTypeAdd";
            this.miTypeAdd.ShowDropDownArrow = false;
            this.miTypeAdd.Text = Resources.ed512AddText;
            this.miTypeAdd.ToolTipText = Resources.ed512AddTypeText;
            this.miTypeAdd.DropDownOpening += new System.EventHandler(this.miTypeAdd_DropDownOpening);
            this.miTypeAdd.DropDownOpened += new System.EventHandler(this.miTypeAdd_DropDownOpened);
            // 
            // miListAll
            // 
            this.miListAll.Checked = true;
            this.miListAll.CheckState = System.Windows.Forms.CheckState.Checked;
            this.miListAll.Text = Resources.operAnyTypes;
            this.miListAll.ToolTipText = Resources.ed512AllSwiftTypes;
            this.miListAll.Name = "miListAll";
            this.miListAll.Click += new System.EventHandler(this.miListAll_Click);
            resources.ApplyResources(this.miListAll, "miListAll");
            // 
            // dgTypes
            // 
            this.dgTypes.AllowUserToAddRows = false;
            this.dgTypes.AllowUserToResizeColumns = false;
            this.dgTypes.AllowUserToResizeRows = false;
            resources.ApplyResources(this.dgTypes, "dgTypes");
            this.dgTypes.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgTypes.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgTypes.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgTypes.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgTypes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgTypes.ColumnHeadersVisible = false;
            this.dgTypes.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnType,
            this.ColumnDel});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgTypes.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgTypes.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dgTypes.GridColor = System.Drawing.SystemColors.ControlLight;
            this.dgTypes.MultiSelect = false;
            this.dgTypes.Name = "dgTypes";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgTypes.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgTypes.RowHeadersVisible = false;
            this.dgTypes.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgTypes.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgTypes_CellContentClick);
            this.dgTypes.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgTypes_CellFormatting);
            // 
            // ColumnType
            // 
            this.ColumnType.Name = "ColumnType";
            this.ColumnType.ReadOnly = true;
            this.ColumnType.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // ColumnDel
            // 
            this.ColumnDel.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.Window;
            this.ColumnDel.DefaultCellStyle = dataGridViewCellStyle4;
            this.ColumnDel.Name = "ColumnDel";
            this.ColumnDel.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "plus.ico");
            this.imageList1.Images.SetKeyName(1, "");
            this.imageList1.Images.SetKeyName(2, "");
            this.imageList1.Images.SetKeyName(3, "");
            this.imageList1.Images.SetKeyName(4, "");
            // 
            // ED512SenderBaseForm
            // 
            this.AcceptButtonVisible = true;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.panel1);
            this.Name = "ED512SenderBaseForm";
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ED512SenderSWIFTBICForm_FormClosing);
            this.Controls.SetChildIndex(this.panelBottom, 0);
            this.Controls.SetChildIndex(this.panelTop, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.panelTop.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.toolStripTypes.ResumeLayout(false);
            this.toolStripTypes.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgTypes)).EndInit();
            this.ResumeLayout(false);
            this.btnOk.Text = Resources.operSave;
            this.btnCancel.Text = Resources.operCancel;
            this.AcceptButtonText = Resources.operSave;
            this.CancelButtonText = Resources.operCancel;
        }
    }
}
