/*
 * A find dialog that searches the string arrays in DocBrowser.arrStrRep page by page, starting at
 * page DocBrowser.NomerEl, and selects the first matching row in DocBrowserForm.Viewer's list
 * view. When the match is on another page, it switches the viewer to that page first. The Search
 * button starts at row 0, while the accept button continues from currentInd + 1, which procSearch
 * updates on each hit. Search strings are added to the combo box and to a static list, so the
 * history is kept for later instances of the dialog. The dialog position is loaded on Load and
 * saved on FormClosing under the FormSearch section.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using obveza.Common.Ui.Forms;
using obveza.Tools;
using beltatra.Common.UI.ExtendedControls;
using beltatra.Usr;

namespace beltatra.Common.UI
{
	/// <summary>
	/// Диалог поиска
	/// </summary>
	public class FormSearchDialog : GradientDialog
	{
		private const string SEC_SEARCH = "FormSearch";

		private GradientButton btnSearch;
		private Label label1;
		private CheckBox chbReg;
		private ComboBox cbFind;
		/// <summary>
		/// Static, so the search history outlives each dialog instance; ApplyOptions copies it into
		/// cbFind on load.
		/// </summary>
		private static ArrayList alSearchStr = new ArrayList();
		private IContainer components;
		/// <summary>
		/// Row index of the last hit within the current page; continuing searches resume one row
		/// past it.
		/// </summary>
		private int currentInd;
		private ImageList imageList;
	
		public FormSearchDialog()
		{
			InitializeComponent();
			currentInd = 0;
			CreateControls();
		}

		private void CreateControls()
		{
			AssignCancelButton = true;

			btnSearch = new GradientButton();
			btnSearch.Location = new System.Drawing.Point(185, 4);
			btnSearch.Size = new System.Drawing.Size(96, 32);
			btnSearch.Text = Common.UI.Properties.Resources.searchButtonText;
			btnSearch.TabIndex = 2;
			// Stays disabled until ActivButtons sees non-empty text.
			btnSearch.Enabled = false;
			btnSearch.Click += new System.EventHandler(this.btnSearch_Click);

			chbReg = new CheckBox();
			chbReg.Location = new System.Drawing.Point(4, 7);
			chbReg.Size = new System.Drawing.Size(143, 19);
			chbReg.FlatStyle = FlatStyle.Popup;
			chbReg.BackColor = System.Drawing.Color.Transparent;
			chbReg.TabIndex = 1;
			chbReg.Text = Common.UI.Properties.Resources.searchChkBoxRegisterText;

			ButtonPanel.SuspendLayout();
			ButtonPanel.Controls.Add(chbReg);
			ButtonPanel.Controls.Add(btnSearch);
			ButtonPanel.ResumeLayout();
		}

		#region Application State

		private void ApplyOptions()
		{
			// Stored as two ints, Left and Top; any other count leaves the form's location as it
			// is.
			var parameters = UserOptions.ParseParamString(BeltatraUsr.Options.Get(SEC_SEARCH, "Position", "200,100"));
			if (parameters.Length == 2)
			{
				Left = parameters[0];
				Top = parameters[1];
			}

			cbFind.Items.Clear();
			foreach(string s in alSearchStr)
			{
				cbFind.Items.Add(s);
			}
		}

		private void StoreOptions()
		{
			BeltatraUsr.Options.Set(SEC_SEARCH, "Position", UserOptions.MergeParamString(new int[] {Left, Top}));
		}
		#endregion Application State

		private void btnSearch_Click(object sender, EventArgs e)
		{
			// Only new text is added, so the combo and the history hold no duplicates.
			if(!cbFind.Items.Contains(cbFind.Text))
			{
				cbFind.Items.Add(cbFind.Text);
				alSearchStr.Add(cbFind.Text);
			}
			
			currentInd = 0;
			// Restarts at row 0 of the current page; AcceptButtonEnabled becomes true only on a
			// hit, which enables continuing.
			AcceptButtonEnabled = procSearch(cbFind.Text, 0);
		}
		
		private void btnNext_Click(object sender, EventArgs e)
		{
			AcceptButtonEnabled = procSearch(cbFind.Text, currentInd + 1);
		}

		/// <summary>
		/// Вовращает индекс позиции найденной строки, иначе -1
		/// </summary>
		private int procSearchPage(string strToFind, int nFrag, int startInd)
		{
			string str = null;
			// When the box is unchecked, both the needle and each row are uppercased, so the match
			// ignores case.
			if (!chbReg.Checked)
				strToFind = strToFind.ToUpper();

			var strPage = (string [])DocBrowser.arrStrRep[nFrag];
			// Substring match; returns the first row at or after startInd that contains the text.
			for(int k = startInd; k < strPage.Length; k++)
			{
				str = strPage[k];
				if (!chbReg.Checked)
					str = str.ToUpper();
				if (str.IndexOf(strToFind) != -1)
				{
					return k;
				}
			}
			return -1;
		}

		private bool procSearch(string strFind, int startInd)
		{
			// Scans from the current page up to arrCount - 1 without wrapping. After a miss,
			// startInd resets to 0, so for example a search from row 5 of page 2 that finds
			// nothing goes on from row 0 of page 3.
			for(var j = DocBrowser.NomerEl; j < DocBrowser.arrCount; j++)
			{
				var infoInd = procSearchPage(strFind, j, startInd);
				if (infoInd == -1)
					startInd = 0;
				else
				{
					var nomerOld = DocBrowser.NomerEl;
					DocBrowser.NomerEl = j;
					currentInd = infoInd;
					// The viewer is reloaded only when the hit lies on a different page.
					if (j != nomerOld)
					{
						DocBrowserForm.Viewer.ShowString((string[])DocBrowser.arrStrRep[j]);
					}
					var Ind = DocBrowserForm.Viewer.listView.SelectedIndices;
					if (Ind != null && Ind.Count > 0)
					{
						// Clears the previous selection so that only the hit row ends up selected.
						for (var q = 0; q < Ind.Count; q++)
						{
							DocBrowserForm.Viewer.listView.Items[Ind[q]].Selected = false;
						}
					}
					DocBrowserForm.Viewer.listView.Items[currentInd].Selected = true;
					DocBrowserForm.Viewer.listView.EnsureVisible(DocBrowserForm.Viewer.listView.Items[currentInd].Index);
					return true;
				}
			}
			// Reached only when no page from the current one to the last has a match.
			MsgBox.Show(Common.UI.Properties.Resources.searchResultNotFound, Common.UI.Properties.Resources.searchResultsCaption, MessageBoxButtons.OK, MessageBoxIcon.None);
			return false;
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			Close();
		}


		private void ActivButtons()
		{
			btnSearch.Enabled = (cbFind.Text !="");
		}

		internal void procExit()
		{
			StoreOptions();
		}
	
		private void FormSearchDialog_Load(object sender, EventArgs e)
		{
			ApplyOptions();
			AcceptButtonEnabled = false;
		}

		private void FormSearchDialog_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Return)
			{
				// Return continues after the last hit while accept is enabled, and otherwise
				// starts at row 0.
				AcceptButtonEnabled = procSearch(cbFind.Text, AcceptButtonEnabled ? (currentInd + 1) : 0);
				if(!cbFind.Items.Contains(cbFind.Text))
				{
					cbFind.Items.Add(cbFind.Text);
					alSearchStr.Add(cbFind.Text);
				}
			}
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(beltatra.Common.UI.FormSearchDialog));
            this.label1 = new System.Windows.Forms.Label();
            this.cbFind = new System.Windows.Forms.ComboBox();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.panelTop.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Icon = ((System.Drawing.Icon)(resources.GetObject("panelTop.Icon")));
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
            // cbFind
            // 
            this.cbFind.FormattingEnabled = true;
            resources.ApplyResources(this.cbFind, "cbFind");
            this.cbFind.Name = "cbFind";
            this.cbFind.Sorted = true;
            this.cbFind.TextChanged += new System.EventHandler(this.cbFind_TextChanged);
            this.cbFind.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cbFind_KeyPress);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "close_1.ico");
            this.imageList.Images.SetKeyName(1, "close_2.ico");
            // 
            // FormSearchDialog
            // 
            this.AcceptButtonText = beltatra.Common.UI.Properties.Resources.searchAcceptButtonText;
            this.AcceptButtonVisible = true;
            resources.ApplyResources(this, "$this");
            this.CancelButtonText = beltatra.Common.UI.Properties.Resources.searchCancelButtonText;
            this.Caption = beltatra.Common.UI.Properties.Resources.searchCaption;
            this.Controls.Add(this.cbFind);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FormSearchDialog";
            this.AcceptButtonClick += new System.EventHandler(this.btnNext_Click);
            this.CancelButtonClick += new System.EventHandler(this.btnCancel_Click);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormSearchDialog_FormClosing);
            this.Load += new System.EventHandler(this.FormSearchDialog_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormSearchDialog_KeyDown);
            this.Controls.SetChildIndex(this.panelBottom, 0);
            this.Controls.SetChildIndex(this.panelTop, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.cbFind, 0);
            this.panelTop.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		private void cbFind_TextChanged(object sender, EventArgs e)
		{
			ActivButtons();
			// Any edit disables continuing, so a new text never resumes from the old currentInd.
			AcceptButtonEnabled = false;
		}

		private void cbFind_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (!Char.IsControl(e.KeyChar))
			{
				var currStr = Char.ToString(e.KeyChar);
				var selStart = ((ComboBox)sender).SelectionStart;
				// The text before the caret plus the typed character is the prefix looked up among
				// the items.
				var checkStr = ((ComboBox)sender).Text.Substring(0, selStart) + currStr;
				// look for a matching item 
				var index = ((ComboBox)sender).FindString(checkStr);
				// On a match, the keystroke is suppressed, the item is selected, and the completed
				// tail after the caret is highlighted so further typing replaces it.
				if (index >= 0)
				{
					// if a matching item is found then present it to the user 
					e.Handled = true;
					((ComboBox)sender).SelectedIndex = index;
					((ComboBox)sender).SelectionStart = selStart + 1;
					((ComboBox)sender).SelectionLength = ((ComboBox)sender).Text.Length;
				}
			}
		}

		private void FormSearchDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			procExit();
		}
	}
}
