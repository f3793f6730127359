/*
 * Keeps a list of distinct strings as rows of a details ListView, each row built with three empty
 * cells and its text in the second. Text typed into the Data box is added by the Add button or
 * Enter, after trimming and a duplicate check, and Delete removes the selected rows. The rows hold
 * the data: reading ListData copies them into the listData field on every get, and its setter
 * takes the given list and rebuilds the rows from it.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace beltatra.Common.UI {
	/// <summary>
	/// Lets the user build a list of distinct strings; each entry's text sits in the second column,
	/// and the first is left blank.
	/// </summary>
	public class CtrlListString : UserControl  {
		[Browsable(true)]
		protected const int amsValid = 513;
		bool bSelectedAll = false;
		private System.ComponentModel.IContainer components;
		private ListView listViewData;
		private ColumnHeader columnHeader1;
		private ColumnHeader chData;
		private Common.UI.ExtendedControls.GradientButton btnDel;
		private Common.UI.ExtendedControls.GradientButton btnAdd; 
		public AMS.TextBox.AlphanumericTextBox Data;
		private Label label1; 
		protected List <string> listData = new List <string>();
	
		public CtrlListString() {
			InitializeComponent();
			// This runs after InitializeComponent, which sets Data.Flags to 0, so the flags set
			// here are not overwritten by the designer code.
			Data.ModifyFlags(amsValid, true);
		}
		[Description("Название поля ввода"), Category("Misc")]
		public string TitleInputField{
			get{return label1.Text;}
			set{label1.Text = value;}
		}
		[Description("Максимальная длина вводимых в строку данных"), Category("Misc")]
		public int MaxLength{
			get{return Data.MaxLength;}
			set{Data.MaxLength = value;}
		}
		[Description("Заголовок колонки"), Category("Misc")]
		public string TitleCol{
			get{return chData.Text;}
			set{chData.Text = value;}
		}
		[Description("Ширина колонки"), Category("Misc")]
		public int WidthCol{
			get{return chData.Width;}
			set{chData.Width = value;}
		}
		[Description("Список строк"), Category("Misc")]
		public List<string> ListData {
			get{
				// Rebuilt from the rows on every read into the same List instance, so a list
				// returned by an earlier read is cleared and refilled.
				listData.Clear();
				for(int i = 0; i < listViewData.Items.Count; i++){	
						listData.Add(listViewData.Items[i].SubItems[1].Text);
				}
				return listData;
			}
			set{
				// When a different list is assigned, the list held until now is emptied before it
				// is replaced, including a list that an earlier read returned.
				if (!ReferenceEquals(listData, value)) {
					listData.Clear();
				}
				// Value must not be null, because setLVdata reads its Count.
				listData = value;
				// From here on, reads of ListData clear and refill the assigned list itself from
				// the rows.
				setLVdata();
			}
		}
		
		void setLVdata(){
			listViewData.Items.Clear();
			for(int i = 0; i < listData.Count; i++){
				// Cell 1 shows under chData, the second column, and the ListData getter and IsDupl
				// read that same index.
				ListViewItem item = new ListViewItem(new string[3]); 	
				item.SubItems[1].Text = listData[i];
				listViewData.Items.Add(item);
			}
		}
		/// <summary>
		/// Exact, case-sensitive match against every row.
		/// </summary>
		bool IsDupl(string strFNo){
			foreach(ListViewItem item in listViewData.Items){
				if(item.SubItems[1].Text == strFNo){
					return true;
				}
			}
			return false;
		}
		void Data_TextChanged(object sender, System.EventArgs e){
			// Text made only of spaces still enables Add; btnAdd_Click then trims it to empty and
			// shows the missing-data message.
			btnAdd.Enabled = !string.IsNullOrEmpty(Data.Text);
		}
		
		void Data_KeyDown(object sender, KeyEventArgs e) {
			if (e.KeyCode == Keys.Enter){
				if(btnAdd.Enabled){
					// The handler is called directly with null arguments, which it does not read,
					// so Enter goes through the same checks as a click.
					btnAdd_Click(null, null);
				}
			}
		}
		/// <summary>
		/// Lets through only printable ASCII, Cyrillic letters, Ё, ё, № and Backspace; every other
		/// key is swallowed.
		/// </summary>
		void Data_KeyPress(object sender, KeyPressEventArgs e) {
			if ((e.KeyChar >= 0x20 && e.KeyChar <= 0x7e)
				||(e.KeyChar >= 0x0410 && e.KeyChar <= 0x044f)   // А-Яа-я
			    || e.KeyChar == 0x0401 || e.KeyChar == 0x0451   // Ёё
			    || e.KeyChar == 0x2116   // №
			    || e.KeyChar == '\b') {
				e.Handled = false;
			} else {
				e.Handled = true;
			}
		}
		void btnAdd_Click(object sender, System.EventArgs e){
			// Trimmed before the empty and duplicate checks, so " ab " and "ab" count as the same
			// entry.
			Data.Text = Data.Text.Trim();
			if (string.IsNullOrEmpty(Data.Text)) {
				obveza.Common.Ui.Forms.MsgBox.Show(beltatra.Common.UI.Properties.Resources.clsDataMissing);
				Data.Focus();
			} else {
				if ( !string.IsNullOrEmpty(Data.Text) && ! IsDupl(Data.Text)) {
					ListViewItem item = new ListViewItem(new string[3]);
					item.SubItems[1].Text = Data.Text;
					// Clearing the box fires TextChanged, which disables the add button again.
					Data.Text = null;
					listViewData.Items.Add(item);
					// Leaves only the new row selected and focused, so Delete acts on it.
					listViewData.SelectedIndices.Clear();
					listViewData.Select();
					listViewData.Items[listViewData.Items.Count - 1].Focused = true;
					listViewData.Items[listViewData.Items.Count - 1].Selected = true;
					listViewData.Items[listViewData.Items.Count - 1].EnsureVisible();
				} else {
					obveza.Common.Ui.Forms.MsgBox.Show(beltatra.Common.UI.Properties.Resources.clsDataNonUnique);
					Data.Focus();
				}
			}
		}
		void listViewData_KeyUp(object sender, KeyEventArgs e) {
			// Ctrl+A works in two steps: KeyDown sets the flag, then releasing Ctrl sends Home and
			// Shift+End to select every row.
			if (bSelectedAll) {
				if (e.KeyCode == Keys.ControlKey) {
					// SendWait blocks until the keys are processed, so Home lands first and
					// Shift+End then extends the selection from the first row to the last.
					SendKeys.SendWait("{HOME}");
					SendKeys.SendWait("+{END}");
					listViewData.Invalidate();
				}
			}
		}
		void listViewData_KeyDown(object sender, KeyEventArgs e) {
			// Any later key press cancels a pending select-all.
			bSelectedAll = false;
			if (e.KeyCode == Keys.A && e.Control) {
				bSelectedAll = true;
				return;
			}
			if (e.KeyCode == Keys.Insert || e.KeyCode == Keys.Add) {
				// Insert or the keypad plus key moves focus to the input box so a new entry can be
				// typed.
				Data.Select();
			}
		}
		void btnDel_Click(object sender, System.EventArgs e) {
			foreach (ListViewItem item in listViewData.SelectedItems) {
				listViewData.Items.Remove(item);
			}
		}
		void listViewData_SelectedIndexChanged(object sender, System.EventArgs e){
			// Delete stays disabled unless at least one row is selected.
			btnDel.Enabled = listViewData.SelectedIndices.Count > 0;
		}
		//dispose
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CtrlListString));
			this.listViewData = new System.Windows.Forms.ListView();
			this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
			this.chData = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
			this.Data = ((AMS.TextBox.AlphanumericTextBox)(new AMS.TextBox.AlphanumericTextBox()));
			this.label1 = ((System.Windows.Forms.Label)(new System.Windows.Forms.Label()));
			this.btnDel = ((beltatra.Common.UI.ExtendedControls.GradientButton)(new beltatra.Common.UI.ExtendedControls.GradientButton()));
			this.btnAdd = ((beltatra.Common.UI.ExtendedControls.GradientButton)(new beltatra.Common.UI.ExtendedControls.GradientButton()));
			this.SuspendLayout();
			// 
			// listViewData
			// 
			resources.ApplyResources(this.listViewData, "listViewData");
			this.listViewData.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.listViewData.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
									this.columnHeader1,
									this.chData});
			this.listViewData.FullRowSelect = true;
			this.listViewData.GridLines = true;
			this.listViewData.HideSelection = false;
			this.listViewData.Name = "listViewData";
			this.listViewData.UseCompatibleStateImageBehavior = false;
			this.listViewData.View = System.Windows.Forms.View.Details;
			this.listViewData.SelectedIndexChanged += new System.EventHandler(this.listViewData_SelectedIndexChanged);
			this.listViewData.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewData_KeyDown);
			this.listViewData.KeyUp += new System.Windows.Forms.KeyEventHandler(this.listViewData_KeyUp);
			// 
			// columnHeader1
			// 
			resources.ApplyResources(this.columnHeader1, "columnHeader1");
			// 
			// chData
			// 
			resources.ApplyResources(this.chData, "chData");
			// 
			// Data
			// 
			resources.ApplyResources(this.Data, "Data");
			this.Data.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Data.Flags = 0;
			this.Data.InvalidChars = new char[0];
			this.Data.Name = "Data";
			this.Data.TextChanged += new System.EventHandler(this.Data_TextChanged);
			this.Data.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Data_KeyDown);
			this.Data.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Data_KeyPress);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// btnDel
			// 
			resources.ApplyResources(this.btnDel, "btnDel");
			this.btnDel.Name = "btnDel";
			this.btnDel.UseVisualStyleBackColor = true;
			this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
			// 
			// btnAdd
			// 
			resources.ApplyResources(this.btnAdd, "btnAdd");
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.UseVisualStyleBackColor = true;
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// CtrlListString
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.Data);
			this.Controls.Add(this.listViewData);
			this.Controls.Add(this.btnDel);
			this.Controls.Add(this.btnAdd);
			this.Name = "CtrlListString";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		
	}
}
