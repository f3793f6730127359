/*
 * Provides a user control that shows a caption bar with an edit button above a borderless,
 * single-column list of strings. The designer's InitializeComponent builds the top panel, a hidden
 * picture box and the list. CreateControls then adds the button, which takes its image from the
 * hidden picture box, and a caption label that paints its own gradient. Values copies strings into
 * and out of the list. ButtonClick hands subscribers to the button's Click so a host can react to
 * it. The gradient brush is cached between paints and dropped on resize so that it is rebuilt for
 * the new bounds.
 */
namespace beltatra.Common.UI
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	public class StringList : System.Windows.Forms.UserControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Panel panelTop;
		/// <summary>
		/// Created on the first caption paint and reused by every later paint.
		/// </summary>
		private StringFormat sf;
		/// <summary>
		/// Sized to the label's client rectangle when it is created; StringList_Resize disposes it
		/// so the next caption paint builds one that matches the new size.
		/// </summary>
		private System.Drawing.Drawing2D.LinearGradientBrush br;
        private beltatra.Common.UI.ExtendedControls.GradientButton btnEdit;
		private System.Windows.Forms.ListView listView;
		private System.Windows.Forms.ColumnHeader chText;
		private System.Windows.Forms.PictureBox pictureBox;
        private System.Windows.Forms.Label labelCaption;

		public StringList()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Must follow InitializeComponent, because CreateControls reads panelTop's size and
			// pictureBox's image.
			CreateControls();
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StringList));
            this.panelTop = new System.Windows.Forms.Panel();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.listView = new System.Windows.Forms.ListView();
            this.chText = new System.Windows.Forms.ColumnHeader();
            this.panelTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.pictureBox);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(2, 2);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(228, 24);
            this.panelTop.TabIndex = 0;
            // 
            // pictureBox
            // 
            this.pictureBox.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox.Image")));
            this.pictureBox.Location = new System.Drawing.Point(200, 8);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.TabIndex = 0;
            this.pictureBox.TabStop = false;
            this.pictureBox.Visible = false;
			// 
            // listView
            // 
            this.listView.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
    	                                                                              this.chText});

            this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView.FullRowSelect = true;
            this.listView.GridLines = true;
            this.listView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listView.Location = new System.Drawing.Point(2, 26);
            this.listView.Name = "listView";
            this.listView.Size = new System.Drawing.Size(228, 92);
            this.listView.TabIndex = 1;
            this.listView.View = System.Windows.Forms.View.Details;
            this.listView.Resize += new System.EventHandler(this.listView_Resize);
			this.chText.Width = 100;

			this.Controls.Add(this.listView);
            this.Controls.Add(this.panelTop);
            this.DockPadding.All = 2;
            this.Name = "StringList";
            this.Size = new System.Drawing.Size(232, 120);
            this.Resize += new System.EventHandler(this.StringList_Resize);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.StringList_Paint);
            this.panelTop.ResumeLayout(false);
            this.ResumeLayout(false);
		}
		#endregion

		private void CreateControls()
		{			
			panelTop.SuspendLayout();

			this.btnEdit = new beltatra.Common.UI.ExtendedControls.GradientButton();
            this.btnEdit.Location = new System.Drawing.Point(panelTop.Width - 24, 0);
            this.btnEdit.Size = new System.Drawing.Size(24, 24);
            this.btnEdit.Dock = System.Windows.Forms.DockStyle.Right;
            // The hidden picture box only carries the button image loaded from resources.
            this.btnEdit.Image = pictureBox.Image;

			this.labelCaption = new Label();
			this.labelCaption.Location = new Point(0, 0);
			// Leaves 24 pixels on the right for the button; with the designer panel width of 228,
			// the label is 204 wide and then stretches through its anchors.
			this.labelCaption.Size = new Size(panelTop.Width - 24, panelTop.Height);
			this.labelCaption.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.labelCaption.Paint +=new PaintEventHandler(labelCaption_Paint);

			panelTop.Controls.Add(btnEdit);
			panelTop.Controls.Add(labelCaption);

			panelTop.ResumeLayout();
		}

		#region Properties

		public string Caption
		{
			get { return labelCaption.Text; }
			set { labelCaption.Text = value; }
		}

		/// <summary>
		/// The getter builds a new array in list order on each call and keeps empty strings; the
		/// setter replaces every item, and null leaves the list empty.
		/// </summary>
		public string[] Values
		{
			get
			{
				string[] strArray = new string[listView.Items.Count];
				for(int i = 0; i < listView.Items.Count; i++)
				{
					string str = listView.Items[i].Text;
					strArray[i] = str;
				}
				return strArray;
			}
			set
			{
				listView.BeginUpdate();
				listView.Items.Clear();
				if(value != null)
				{
					foreach(string str in value)
					{
						listView.Items.Add(str);
					}
				}
				listView.EndUpdate();
			}
		}

		/// <summary>
		/// Handlers are attached directly to the edit button, so they receive the button as sender.
		/// </summary>
		public event EventHandler ButtonClick
		{
			add { btnEdit.Click += value; }
			remove { btnEdit.Click -= value; }
		}

		#endregion

		#region Private region

		private void labelCaption_Paint(object sender, PaintEventArgs e)
		{
			if(br == null)
			{
				br = new System.Drawing.Drawing2D.LinearGradientBrush(labelCaption.ClientRectangle, System.Drawing.SystemColors.ControlLightLight, System.Drawing.SystemColors.Control, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
			}
			// Fills the whole label with the vertical gradient before drawing the text on top,
			// instead of relying on the label's own background.
			e.Graphics.FillRectangle(br, labelCaption.ClientRectangle);

			if(sf == null)
			{
				sf = new StringFormat();
				sf.Alignment = StringAlignment.Near;
				sf.LineAlignment = StringAlignment.Center;
			}
			e.Graphics.DrawString(labelCaption.Text, labelCaption.Font, SystemBrushes.ControlText, new RectangleF(0, 0, labelCaption.Width, labelCaption.Height), sf);
		}

		private void StringList_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			ControlPaint.DrawBorder3D(e.Graphics, this.ClientRectangle, Border3DStyle.Etched);
		}

		private void StringList_Resize(object sender, System.EventArgs e)
		{
			if(br != null)
			{
				br.Dispose();
				br = null;
			}
		}

		private void listView_Resize(object sender, System.EventArgs e)
		{
			// Keeps the single column filling the list, always reserving room for a vertical
			// scroll bar whether or not one is showing.
			chText.Width = listView.ClientRectangle.Width - SystemInformation.VerticalScrollBarWidth;
		}
		#endregion
	}
}
