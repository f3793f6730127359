/*
 * Lets the user pick which columns are shown and in what order by editing the StgControl's
 * ColumnCloneList in place. The checked list is filled from that list, so row i of the box and
 * element i of the list are the same column. The move buttons and the ItemCheck handler rely on
 * that shared index. The window bounds are restored on Load and saved on closing under the
 * caller's section name.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using beltatra.Cfg;
using beltatra.Common.UI;
using beltatra.Common.UI.ExtendedControls;
using beltatra.Common.UI.FilterTools;
using beltatra.Usr;
using obveza.Common.Ui.Forms;
using obveza.Tools;

namespace beltatra.Common.UI
{
	public class CaseColumnsDialog : GradientDialog
	{
		private GradientButton btnUp;
		private GradientButton btnDown;
		private GradientButton btnSpill;
		private GradientButton btnCheck;
		private Label label1;
		private CheckedListBox chlBox;
		private IContainer components;

		/// <summary>
		/// Key under which the window bounds are stored; it is set in the constructor, before Load
		/// reads it.
		/// </summary>
		private String SectionName;
		StgControl control;

		public CaseColumnsDialog(StgControl stgControl, string section)
		{
			InitializeComponent();
			control = stgControl;
			// The list is filled before row 0 is selected. Selecting it raises
			// SelectedIndexChanged, which calls ActivButtons before the buttons exist, so
			// ActivButtons checks for null.
			procFill();
			chlBox.SelectedIndex = 0;
			SectionName = section;
			CreateControls();
			// Runs again now that the buttons exist; with row 0 selected, Up starts disabled.
			ActivButtons();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CaseColumnsDialog));
			this.label1 = new System.Windows.Forms.Label();
			this.chlBox = new System.Windows.Forms.CheckedListBox();
			this.panelTop.SuspendLayout();
			this.panelBottom.SuspendLayout();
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
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// chlBox
			// 
			resources.ApplyResources(this.chlBox, "chlBox");
			this.chlBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.chlBox.Name = "chlBox";
			this.chlBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.chlBox_ItemCheck);
			this.chlBox.SelectedIndexChanged += new System.EventHandler(this.chlBox_SelectedIndexChanged);
			// 
			// CaseColumnsDialog
			// 
			this.AcceptButtonVisible = true;
			resources.ApplyResources(this, "$this");
			this.Caption = Properties.Resources.ccdColumnsList;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.chlBox);
			this.Name = "CaseColumnsDialog";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CaseColumnsDialog_FormClosing);
			this.Load += new System.EventHandler(this.CaseColumns_Load);
			this.Controls.SetChildIndex(this.panelBottom, 0);
			this.Controls.SetChildIndex(this.panelTop, 0);
			this.Controls.SetChildIndex(this.chlBox, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.panelTop.ResumeLayout(false);
			this.panelBottom.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private void CreateControls()
		{
			//Ассоциация кнопки Enter
			this.AssignAcceptButton = true;

			//Ассоциация кнопки Esc
			this.AssignCancelButton = true;

			//Кнопка Up
			this.btnUp = new GradientButton();
			// The buttons use a fixed x and are anchored top-right, so they follow the right edge
			// when the dialog is resized.
			this.btnUp.Location = new System.Drawing.Point(232, 63);
			this.btnUp.Size = new Size(96, 32);
			this.btnUp.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btnUp.Text = Properties.Resources.ccdUp;
			this.btnUp.Click += new EventHandler(btnUp_Click);

			//Кнопка Down
			this.btnDown = new GradientButton();
			this.btnDown.Location = new System.Drawing.Point(232, 100);
			this.btnDown.Size = new Size(96, 32);
			this.btnDown.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btnDown.Text = Properties.Resources.ccdDown;
			this.btnDown.Click += new EventHandler(btnDown_Click);

			//Кнопка Clear
			this.btnSpill = new GradientButton();
			this.btnSpill.Location = new System.Drawing.Point(232, 164);
			this.btnSpill.Size = new Size(96, 32);
			this.btnSpill.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btnSpill.Text = Properties.Resources.ccdClear;
			this.btnSpill.Click += new EventHandler(btnSpill_Click);

			//Кнопка Set
			this.btnCheck = new GradientButton();
			this.btnCheck.Location = new System.Drawing.Point(232, 201);
			this.btnCheck.Size = new Size(96, 32);
			this.btnCheck.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btnCheck.Text = Properties.Resources.ccdSet;
			this.btnCheck.Click += new EventHandler(btnCheck_Click);

			// форма
			this.SuspendLayout();
			// добавление кнопок
			this.Controls.Add(btnUp);
			this.Controls.Add(btnDown);
			this.Controls.Add(btnSpill);
			this.Controls.Add(btnCheck);
			this.ResumeLayout();
		}

		private void StoreOptionsCaseColumns()
		{
			// Bounds are saved as four integers in the order Left, Top, Width, Height, the order
			// ApplyOptionsCaseColumns reads back.
			BeltatraUsr.Options.Set(SectionName, "CaseColumnsPosition",
				UserOptions.MergeParamString(new int[] { Left, Top, Width, Height }));
		}

		private void ApplyOptionsCaseColumns()
		{
			int[] i = UserOptions.ParseParamString
			(
				BeltatraUsr.Options.Get(SectionName, "CaseColumnsPosition",
					UserOptions.MergeParamString(new int[] { 200, 300, 344, 304 })));

			// Bounds are applied only when exactly four values were parsed; otherwise the current
			// bounds stay.
			if (i.Length == 4)
			{
				this.SuspendLayout();
				Left = i[0];
				Top = i[1];
				Width = i[2];
				Height = i[3];
				this.ResumeLayout();
			}
		}

		/// <summary>
		/// процедура заполнения списка в форме
		/// </summary>
		private void procFill()
		{
			// Rows are added in clone-list order, so the handlers below can use one index for both
			// lists.
			foreach (Column cl in control.ColumnCloneList)
			{
				chlBox.Items.Add(cl.Description, cl.IsChecked);
			}
		}

		private void procFillCancel()
		{
			// Reads ColumnList rather than the ColumnCloneList this dialog edits.
			foreach (Column cl in control.ColumnList)
			{
				chlBox.Items.Add(cl.Description, cl.IsChecked);
			}
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			chlBox.Items.Clear();
			procFillCancel();
			chlBox.SelectedIndex = 0;
			ActivButtons();
			Close();
		}

		private void btnUp_Click(object sender, EventArgs e)
		{
			// Moves the selected column up by moving the row above it down. For idx 3, the entry
			// at 2 is removed and reinserted at 3, so the selected entry ends at 2. Both lists get
			// the same remove and insert, which keeps their indexes aligned.
			int idx = chlBox.SelectedIndex;
			string text = (string)chlBox.Items[idx - 1];
			Boolean check = chlBox.GetItemChecked(idx - 1);

			Column column = control.ColumnCloneList[idx - 1];

			control.ColumnCloneList.RemoveAt(idx - 1);
			control.ColumnCloneList.Insert(idx, column);

			chlBox.Items.RemoveAt(idx - 1);

			chlBox.Items.Insert(idx, text);
			// Insert adds the row unchecked, so its check state is restored here. Any ItemCheck
			// this raises targets idx, where the moved column now is.
			chlBox.SetItemChecked(idx, check);
			ActivButtons();
		}

		private void btnDown_Click(object sender, EventArgs e)
		{
			// Mirror of btnUp_Click: the row below (idx + 1) moves to idx, which pushes the
			// selected row down one.
			int idx = chlBox.SelectedIndex;
			string text = (string)chlBox.Items[idx + 1];
			Boolean check = chlBox.GetItemChecked(idx + 1);

			Column column = control.ColumnCloneList[idx + 1];

			control.ColumnCloneList.RemoveAt(idx + 1);
			control.ColumnCloneList.Insert(idx, column);

			chlBox.Items.RemoveAt(idx + 1);

			chlBox.Items.Insert(idx, text);
			chlBox.SetItemChecked(idx, check);
			ActivButtons();
		}

		private void ActivButtons()
		{
			if (btnDown != null)
			{
				// Up is off on the first row and Down on the last; with a single row both are off.
				btnUp.Enabled = chlBox.SelectedIndex == 0 ? false : true;
				btnDown.Enabled = chlBox.SelectedIndex == chlBox.Items.Count - 1 ? false : true;
			}
		}

		private void chlBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			ActivButtons();
		}

		private void btnSpill_Click(object sender, EventArgs e)
		{
			for (int i = 0; i < chlBox.Items.Count; i++)
			{
				chlBox.SetItemCheckState(i, CheckState.Unchecked);
			}

			// The flags are also set directly on every clone-list column, not only through the
			// ItemCheck events raised by the loop above.
			foreach (Column column in control.ColumnCloneList)
			{
				column.IsChecked = false;
			}
		}

		private void btnCheck_Click(object sender, EventArgs e)
		{
			for (int i = 0; i < chlBox.Items.Count; i++)
			{
				chlBox.SetItemCheckState(i, CheckState.Checked);
			}

			foreach (Column column in control.ColumnCloneList)
			{
				column.IsChecked = true;
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
		}

		private void chlBox_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			// ItemCheck fires before the change, so e.NewValue is the state the row is about to
			// take; it is copied to the clone column at the same index.
			if (e.NewValue == CheckState.Checked)
			{
				control.ColumnCloneList[e.Index].IsChecked = true;
			}
			else
			{
				control.ColumnCloneList[e.Index].IsChecked = false;
			}
		}

		private void CaseColumns_Load(object sender, EventArgs e)
		{
			ApplyOptionsCaseColumns();
		}

		private void CaseColumnsDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			StoreOptionsCaseColumns();
		}
	}
}
