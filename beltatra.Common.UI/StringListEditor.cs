/*
 * Provides a dialog for editing a list of strings in place. Setting Values loads the strings into
 * a two-column list, passing each through an optional filter into its visible form. The image
 * column marks each row's state: -1 unchanged, 0 deleted, 1 new, 2 edited. Reading Values returns
 * the rows that are neither deleted nor empty, converted back through the filter. Buttons, the
 * Insert and Delete keys, Enter and double-click all route into the proc methods. Editing lays the
 * shared EditBox over a row, and its Enter, Leave and KeyPress handlers commit or cancel the edit.
 * The form's closing position is kept in a static and reused by the next instance.
 */
namespace beltatra.Common.UI
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;

    using beltatra.Common.UI.ExtendedControls;
    using beltatra.Common.UI.Properties;

	public class StringListEditor : System.Windows.Forms.Form
	{
		/// <summary>
		/// These delegates are kept in fields so the same instances can be detached from an old
		/// EditBox when the setter replaces it.
		/// </summary>
		private EventHandler tbEnter;
		private EventHandler tbLeave;
		private EventHandler tbTextChanged;
		private CancelEventHandler tbValidating;	
		private KeyPressEventHandler tbKeyPress;

		/// <summary>
		/// Shared by all instances for the life of the process, so the remembered position carries
		/// over from one dialog to the next.
		/// </summary>
		private static class StringListEditorState
		{
			public static Point Location { get; set; } = Point.Empty;				
		}

		private beltatra.Common.UI.ExtendedControls.GradientPanel panelTop;
		private beltatra.Common.UI.ExtendedControls.GradientPanel panelBottom;
		private Panel panelBtn;
		private beltatra.Common.UI.ExtendedControls.GradientButton btnAdd;
		private beltatra.Common.UI.ExtendedControls.GradientButton btnDel;
		private beltatra.Common.UI.ExtendedControls.GradientButton btnUpd;			
		private beltatra.Common.UI.ExtendedControls.GradientButton btnCls;
		private beltatra.Common.UI.ExtendedControls.GradientButton btnCnc;
		private ListView listView;
		private ColumnHeader chImage;
		private ColumnHeader chText;		
		private ImageList imageList;
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.TextBox tbText;
		private System.Windows.Forms.ErrorProvider errProvider;
		private IStringListFilter _filter;

		/// <summary>
		/// The row being edited; procAdd or procUpd sets it, and procEnter and procLeave read it.
		/// </summary>
		private ListViewItem lviEdit;
		/// <summary>
		/// When true, text is committed only if its length equals EditBox.MaxLength.
		/// </summary>
		private bool bFullInput;
		/// <summary>
		/// Marks that lviEdit was just inserted by procAdd, so cancelling removes the row instead
		/// of leaving an empty one behind.
		/// </summary>
		private bool bNewItem;
		/// <summary>
		/// Set by Escape in the edit box; procDoEdit resets it at the start of each edit.
		/// </summary>
		private bool bCancel;

		#region Designer
		public StringListEditor()
		{
			InitializeComponent();

			// Must run after InitializeComponent, because panelBtn is created there and is used
			// here.
			CreateControls();

            // An editor opened before any has closed is centred on its parent; later ones open
            // where the last one closed, because the Closing handler stores the Location.
            if(StringListEditorState.Location.IsEmpty)
                this.StartPosition = FormStartPosition.CenterParent;
            else
                this.Location = new Point(StringListEditorState.Location.X, StringListEditorState.Location.Y);

			UpdateUI();
		}

		private void CreateControls()
		{			
			#region Create bar captions
			SuspendLayout();

			// Top panel
			this.panelTop = new GradientPanel();
			this.panelTop.Location = new System.Drawing.Point(0, 0);
			this.panelTop.Size = new System.Drawing.Size(this.ClientRectangle.Width, 40);
			this.panelTop.Dock = DockStyle.Top;			
			this.panelTop.LikeCaptionBar = true;

			// Bottom panel
			this.panelBottom = new GradientPanel();
			this.panelBottom.Location = new System.Drawing.Point(0, this.ClientRectangle.Width - 40);
			this.panelBottom.Size = new System.Drawing.Size(this.ClientRectangle.Width, 40);
			this.panelBottom.Dock = DockStyle.Bottom;

			//Add bar panels
			this.Controls.Add(panelTop);
			this.Controls.Add(panelBottom);

			ResumeLayout();
			#endregion

			#region Create inner controls
            this.panelBtn.SuspendLayout();

			// Add button
            this.btnAdd = new GradientButton();
            this.btnAdd.Location = new System.Drawing.Point(8, 0);
            this.btnAdd.Size = new System.Drawing.Size(96, 32);
            this.btnAdd.Text = Resources.uiAdd;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);

			// Delete button
            this.btnDel = new GradientButton();
            this.btnDel.Location = new System.Drawing.Point(8, 36);
            this.btnDel.Size = new System.Drawing.Size(96, 32);
            this.btnDel.Text = Resources.uiDelete;
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);

			// Edit button
            this.btnUpd = new GradientButton();
            this.btnUpd.Location = new System.Drawing.Point(8, 72);
            this.btnUpd.Size = new System.Drawing.Size(96, 32);
            this.btnUpd.Text = Resources.uiUpdate;
            this.btnUpd.Click += new System.EventHandler(this.btnUpd_Click);
			
			// Add inner controls to toolbar
            this.panelBtn.Controls.Add(btnAdd);
            this.panelBtn.Controls.Add(btnDel);
            this.panelBtn.Controls.Add(btnUpd);

            this.panelBtn.ResumeLayout();

            this.panelBottom.SuspendLayout();

			// Apply button
			this.btnCls = new beltatra.Common.UI.ExtendedControls.GradientButton();
			// Save sits 208 px from the right edge and Cancel 104 px from it; both are anchored
			// right, so they follow the panel when it resizes.
			this.btnCls.Location = new System.Drawing.Point(panelBottom.Width - 208, 4);
			this.btnCls.Size = new System.Drawing.Size(96, 32);
			this.btnCls.Text = Resources.uiSave;
			this.btnCls.DialogResult = DialogResult.OK;
			this.btnCls.Click += new System.EventHandler(this.btnCls_Click);
			this.btnCls.Anchor = AnchorStyles.Top | AnchorStyles.Right;

			// Cancel button
			this.btnCnc = new beltatra.Common.UI.ExtendedControls.GradientButton();
			this.btnCnc.Location = new System.Drawing.Point(panelBottom.Width - 104, 4);
			this.btnCnc.Size = new System.Drawing.Size(96, 32);
			this.btnCnc.Text = Resources.uiCancel;
			this.btnCnc.DialogResult = DialogResult.Cancel;
			this.btnCnc.Click += new System.EventHandler(this.btnCnc_Click);
			this.btnCnc.Anchor = AnchorStyles.Top | AnchorStyles.Right;

			// Add inner controls to bottom panel
			this.panelBottom.Controls.Add(btnCls);			
			this.panelBottom.Controls.Add(btnCnc);			

			this.panelBottom.ResumeLayout();
			#endregion

			// Must exist before EditBox is first read, because both EditBox accessors call
			// SetIconAlignment on it.
			errProvider = new ErrorProvider(this);

			tbTextChanged = new EventHandler(tbText_TextChanged );
			tbValidating = new CancelEventHandler(tbText_Validating );
			tbEnter = new EventHandler(tbText_Enter );
			tbLeave = new EventHandler(tbText_Leave );			
			tbKeyPress = new KeyPressEventHandler(tbText_KeyPress);
		}

		/// <summary>
		/// The getter creates a text box on first read and hooks all five handlers. The setter
		/// unhooks them from the old box, then throws for null; tbText is already null at that
		/// point, so the next read creates a new box.
		/// </summary>
		public System.Windows.Forms.TextBox EditBox
		{
			get 
			{ 
				if(tbText == null)
				{
					tbText = new TextBox();
					tbText.Enter += tbEnter;
					tbText.Leave += tbLeave;
					tbText.TextChanged += tbTextChanged;
					tbText.Validating += tbValidating;				
					tbText.KeyPress += tbKeyPress;
					errProvider.SetIconAlignment(tbText, ErrorIconAlignment.MiddleRight);
				}
				return tbText;
			}
			set 
			{
				if(tbText != null)
				{
					tbText.TextChanged -= tbTextChanged;
					tbText.Validating -= tbValidating;				
					tbText.Enter -= tbEnter;
					tbText.Leave -= tbLeave;
					tbText.KeyPress -= tbKeyPress;
				}
				tbText = value;
				if(tbText == null)
				{
					throw new ArgumentNullException("value", "Value of EditBox cannot be null");
				}
				tbText.Enter += tbEnter;
				tbText.Leave += tbLeave;
				tbText.TextChanged += tbTextChanged;
				tbText.Validating += tbValidating;
				tbText.KeyPress += tbKeyPress;
				errProvider.SetIconAlignment(tbText, ErrorIconAlignment.MiddleRight);
			}
		}
		#endregion

		/// <summary>
		/// Skips rows marked deleted (image 0) and rows with empty text, then converts each
		/// remaining text through _filter when one is set. For example, rows "a" (image -1), "b"
		/// (image 0) and "" (image 1) yield {"a"}.
		/// </summary>
		public string[] Values
		{
            get 
            {
                ArrayList alist = new ArrayList();

                foreach (ListViewItem item in listView.Items)
                {
                    if (item.ImageIndex != 0 && item.SubItems[1].Text.Length > 0)
                    {
                        alist.Add(item.SubItems[1].Text);
                    }
                }
                string[] strArray = new string[alist.Count];
                for (int i = 0; i < strArray.Length; i++)
                {                    
                    strArray[i] = (_filter != null) ? _filter.FromVisibleForm((string)alist[i]) : (string)alist[i];
                }
                return strArray;
            }
			set
			{
				// A null value leaves the list empty, and AddItemsToListView drops null and empty
				// entries.
				listView.Items.Clear();
				if(value != null)
				{					
					AddItemsToListView(value);
				}
			}
		}

		public string Caption
		{
			get {return panelTop.Text;}
			set {panelTop.Text = value;}
		}

		private void UpdateUI()
		{
			// Delete and Update need a selected row; Add is never disabled here.
			bool enabled = listView.SelectedItems != null && listView.SelectedItems.Count > 0;
			btnDel.Enabled = enabled;
			btnUpd.Enabled = enabled;
		}

		/// <summary>
		/// Runs when the edit box gains focus. It copies the row's text unless a cancel is pending,
		/// then selects all of it so typing replaces it.
		/// </summary>
		private void procEnter()
		{
			if(!bCancel)
			{
				EditBox.Text = lviEdit.SubItems[1].Text;
			}
			EditBox.SelectAll();
		}

		/// <summary>
		/// Commits or discards the in-place edit. It is reached both from Leave and from the
		/// Enter/Escape key handler; once the box is hidden, the Visible check reduces a later call
		/// to refocusing the list.
		/// </summary>
		private void procLeave()
		{
			if(EditBox.Visible)
			{
				if(!bCancel)
				{
					// Leaves the box visible and focused with an error while the length differs
					// from MaxLength, returning before the box is hidden.
					if(bFullInput && EditBox.Text.Length != EditBox.MaxLength)
					{
						errProvider.SetError(EditBox, Resources.strLstIncompleteInput);
						EditBox.SelectAll();
						EditBox.Focus();
						return;
					}
					lviEdit.SubItems[1].Text = EditBox.Text;
				}
				else
				{
					// A cancelled edit keeps the old text; a row that procAdd had just inserted is
					// removed.
					if(bNewItem)
					{
						listView.Items.Remove(lviEdit);
					}
				}
			}
			EditBox.Visible = false;
			listView.Focus();
		}

		/// <summary>
		/// Lays EditBox over lviEdit's row. Making the list view its parent puts it in list
		/// coordinates. Offset(10, 0) followed by Inflate(-10, 0) moves x by 20 and shrinks the
		/// width by 20, so row bounds (0, 18, 225, 17) become (20, 18, 205, 17), which clears the
		/// 20-px image column.
		/// </summary>
		private void procDoEdit()
		{
			lviEdit.Focused = true;
			lviEdit.Selected = true;
			lviEdit.EnsureVisible();
			bCancel = false;
			EditBox.Parent = listView;
			Rectangle rect = lviEdit.GetBounds(ItemBoundsPortion.Entire);
			rect.Offset(10, 0);
			rect.Inflate(-10, 0);
			EditBox.Location = rect.Location;
			EditBox.Size = rect.Size;
			EditBox.BorderStyle = BorderStyle.FixedSingle;
			EditBox.Font = listView.Font;
			EditBox.AutoSize = false;
			EditBox.Visible = true;
			EditBox.Focus();
		}

		private void procAdd()
		{
			// With no focused row the index is -1, so the new row is inserted at position 0.
			int nIndex = listView.FocusedItem != null ? listView.FocusedItem.Index : -1;
			string[] strLvi = {"", ""};
			// Image index 1 marks the row as new.
			lviEdit = new ListViewItem(strLvi, 1);
			listView.Items.Insert(nIndex + 1, lviEdit);
			bNewItem = true;
			procDoEdit();
		}

		/// <summary>
		/// Only marks the selected row with image 0; the row stays visible, and the Values getter
		/// later skips it.
		/// </summary>
		private void procDel()
		{
			if(listView.SelectedItems != null && listView.SelectedItems.Count > 0)
			{
				listView.SelectedItems[0].ImageIndex = 0;
			}
			UpdateUI();
		}

		private void procUpd()
		{
			lviEdit = listView.SelectedItems != null && listView.SelectedItems.Count > 0 ? listView.SelectedItems[0] : null;
			if(lviEdit != null)
			{
				// A row already marked new keeps image 1; any other row, including one marked
				// deleted, becomes image 2.
				if(lviEdit.ImageIndex != 1)
				{
					lviEdit.ImageIndex = 2;
				}
				bNewItem = false;
				procDoEdit();
				UpdateUI();
			}
		}		

		private void AddItemsToListView(string[] strArray)
		{
			this.listView.BeginUpdate();
			foreach(string str in strArray)
			{
                // Null and empty strings are skipped. The others appear in the second column in
                // their visible form, and image -1 shows no state icon.
                if( str != null && str.Length > 0 )
                {
                    string vis = str;
                    if (_filter != null)
                    {
                        vis = _filter.ToVisibleForm(str);
                    }
                    ListViewItem lviItem = new ListViewItem(new string[] { "", vis }, -1);
                    listView.Items.Add(lviItem);
                }
			}
			listView.EndUpdate();
		}


		private void StringListEditor_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Saved in the shared static so the next editor opens at the same place.
			StringListEditorState.Location = Location;
		}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			procAdd();
		}

		private void btnDel_Click(object sender, System.EventArgs e)
		{
			procDel();
		}

		private void btnUpd_Click(object sender, System.EventArgs e)
		{
			procUpd();
		}

		private void btnCls_Click(object sender, System.EventArgs e)
		{
			// Setting the form's DialogResult closes a modally shown form with that result.
			DialogResult = btnCls.DialogResult;
		}

		private void btnCnc_Click(object sender, System.EventArgs e)
		{
			DialogResult = btnCnc.DialogResult;
		}

		private void tbText_Enter(object sender, System.EventArgs e)
		{
			procEnter();
		}

		private void tbText_Leave(object sender, System.EventArgs e)
		{
			procLeave();
		}

		private void tbText_TextChanged(object sender, System.EventArgs e)
		{
			// Clears any incomplete-input error as soon as the text changes.
			errProvider.SetError(tbText, "");
		}

		private void tbText_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Applies the same length rule as procLeave; cancelling validation keeps focus in the
			// box.
			if(bFullInput && tbText.Text.Length != tbText.MaxLength)
			{
				e.Cancel = true;
				tbText.Focus();
				tbText.SelectAll();
				errProvider.SetError(tbText, Resources.strLstIncompleteInput);
			}
		}

		private void tbText_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == '\r' || e.KeyChar == (char)Keys.Escape)
			{
				// Enter commits and Escape cancels; Handled stops the character from reaching the
				// box before procLeave ends the edit.
				bCancel = (e.KeyChar == (char)Keys.Escape);
				e.Handled = true;
				procLeave();
			}
		}

		private void listView_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Enter on the list starts editing the selected row.
			if(e.KeyChar == '\r' || e.KeyChar == '\r')
			{
				procUpd();
			}
		}

		private void listView_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Insert adds a row after the focused one; Delete marks the selected row as deleted.
			if(e.KeyCode == Keys.Insert)
			{
				procAdd();
			}
			else if(e.KeyCode == Keys.Delete)
			{
				procDel();
			}
		}

		private void listView_Resize(object sender, System.EventArgs e)
		{
			int nWidth = listView.ClientRectangle.Width;
			int nScroll = SystemInformation.VerticalScrollBarWidth;
			// Gives column 1 the width left after the image column, a scroll bar and 1 px; for
			// example, a client width of 225, the 20-px image column and a 17-px scroll bar give
			// 225 - 20 - 17 - 1 = 187.
			listView.Columns[1].Width = nWidth - listView.Columns[0].Width - nScroll - 1;
		}

		private void listView_DoubleClick(object sender, System.EventArgs e)
		{
			procUpd();
		}

		private void listView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateUI();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					// components owns the image list created in InitializeComponent.
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StringListEditor));
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.panelBtn = new System.Windows.Forms.Panel();
			this.listView = new System.Windows.Forms.ListView();
			this.chImage = new System.Windows.Forms.ColumnHeader();
			this.chText = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList.Images.SetKeyName(0, "");
			this.imageList.Images.SetKeyName(1, "");
			this.imageList.Images.SetKeyName(2, "");
			// 
			// panelBtn
			// 
			this.panelBtn.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelBtn.Location = new System.Drawing.Point(225, 0);
			this.panelBtn.Name = "panelBtn";
			this.panelBtn.Size = new System.Drawing.Size(111, 322);
			this.panelBtn.TabIndex = 3;
			// 
			// listView
			// 
			this.listView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
    	                                                                          this.chImage,
    	                                                                          this.chText});

			this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView.FullRowSelect = true;
			this.listView.GridLines = true;
			this.listView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.listView.HideSelection = false;
			this.listView.Location = new System.Drawing.Point(0, 0);
			this.listView.MultiSelect = false;
			this.listView.Name = "listView";
			this.listView.Size = new System.Drawing.Size(225, 322);
			this.listView.SmallImageList = this.imageList;
			this.listView.TabIndex = 4;
			this.listView.UseCompatibleStateImageBehavior = false;
			this.listView.View = System.Windows.Forms.View.Details;
			this.listView.SelectedIndexChanged += new System.EventHandler(this.listView_SelectedIndexChanged);
			this.listView.DoubleClick += new System.EventHandler(this.listView_DoubleClick);
			this.listView.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.listView_KeyPress);
			this.listView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.listView_KeyUp);
			this.listView.Resize += new System.EventHandler(this.listView_Resize);
			// 
			// chImage
			// 
			this.chImage.Text = "";
			this.chImage.Width = 20;
			// 
			// chText
			// 
			this.chText.Text = "";
			this.chText.Width = 200;
			// 
			// StringListEditor
			// 				
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(336, 322);
			this.ControlBox = false;
			this.Controls.Add(this.listView);
			this.Controls.Add(this.panelBtn);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "StringListEditor";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.StringListEditor_Closing);
			this.ResumeLayout(false);
		}
		#endregion		
	}		
}
