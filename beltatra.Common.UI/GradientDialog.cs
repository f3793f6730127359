/*
 * Provides a borderless dialog base form with a gradient caption strip at the top, a right-aligned
 * button bar at the bottom and a label that acts as the close button. The constructor runs the
 * designer setup first, then builds the panels and buttons in code, and chooses the start position
 * from a static point. Public properties and events forward directly to the inner panel and
 * buttons, so callers set the caption, button texts and button roles without touching the
 * controls. Derived dialogs call InitializeComponents with a caption after their own layout code,
 * and reach the panels through ButtonPanel and TopPanel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using obveza.Common.Ui.Forms;
using beltatra.Common.UI.ExtendedControls;

namespace beltatra.Common.UI
{
  /// <summary>
  /// Dialog
  /// </summary>
	public class GradientDialog : BaseForm
	{

    /// <summary>
    /// Top panel with caption and close button
    /// </summary>
    protected GradientPanel panelTop;
    /// <summary>
    /// Bottom panel with buttons
    /// </summary>
    protected FlowLayoutPanel panelBottom;
    /// <summary>
    /// Accept button
    /// </summary>
    protected GradientButton btnOk;
    /// <summary>
    /// Close dialog button
    /// </summary>
    protected System.Windows.Forms.Label btnClose;
    /// <summary>
    /// Cancel button
    /// </summary>
    protected GradientButton btnCancel;

    /// <summary>
    /// Holds the three close-button images loaded from resources: index 0 is the normal image, 1
    /// the hover image and 2 the pressed image, as the mouse handlers below choose them.
    /// </summary>
    private ImageList imageListClose;

    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Disposes the designer container, and with it the close-button image list, before base
    /// disposal.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Must run before CreateControls, because the close label takes its first image from the image
    /// list created here.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GradientDialog));
      this.imageListClose = new System.Windows.Forms.ImageList(this.components);
      this.SuspendLayout();
      // 
      // imageListClose
      // 
      this.imageListClose.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListClose.ImageStream")));
      this.imageListClose.TransparentColor = System.Drawing.Color.Transparent;
      this.imageListClose.Images.SetKeyName(0, "close_1.ico");
      this.imageListClose.Images.SetKeyName(1, "close_2.ico");
      this.imageListClose.Images.SetKeyName(2, "close_3.ico");
      // 
      // GradientDialog
      // 
      this.CausesValidation = false;
      resources.ApplyResources(this, "$this");
      this.ControlBox = false;
      this.KeyPreview = true;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "GradientDialog";
      this.ShowInTaskbar = false;
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.ResumeLayout(false);

    }
    /// <summary>
    /// Static, so one value serves every dialog instance; while it is empty the dialog opens
    /// centred on its parent, otherwise at these coordinates.
    /// </summary>
    private static Point pntLocation = Point.Empty;

    /// <summary>
    /// Constructor
    /// </summary>
		public GradientDialog()
		{
			// The order matters: CreateControls reads imageListClose, which only exists once
			// InitializeComponent has run.
			InitializeComponent();
      CreateControls();
      if (pntLocation.IsEmpty)
        StartPosition = FormStartPosition.CenterParent;
      else
        Location = new Point(pntLocation.X, pntLocation.Y);
      // Subscribed after CreateControls, so the handler never runs before btnClose, btnOk and the
      // panels exist.
      SizeChanged += new EventHandler(GradientDialog_SizeChanged);
		}
    private void GradientDialog_SizeChanged(object sender, EventArgs e)
    {
      // Keeps the close label 24 px from the right edge of the caption strip, for example X = 376
      // for a 400 px wide panel.
      btnClose.Location = new Point(panelTop.ClientRectangle.Width-24, 4);
      btnOk.BringToFront();
      btnCancel.BringToFront();
      // Docked controls at the back of the z-order are docked first, so both panels claim their
      // edges before any content a derived dialog adds.
      panelTop.SendToBack();
      panelBottom.SendToBack();
    }
    /// <summary>
    /// Call after InitializeComponent
    /// </summary>
    /// <param name="caption">Dialog caption</param>
    public void InitializeComponents(string caption)
    {
      // Reapplies the resource layout to the caption panel and the form, then sets the caption
      // text and forces a layout pass.
      ComponentResourceManager resources = new ComponentResourceManager(typeof(GradientDialog));
      resources.ApplyResources(this.panelTop, "panelTop");
      panelTop.Text = caption;
      resources.ApplyResources(this, "$this");
      this.panelTop.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    /// <summary>
    /// Builds the caption panel, button bar, close label and the two buttons, with layout suspended
    /// on the form and panels while children are added.
    /// </summary>
    private void CreateControls()
    {
      SuspendLayout();
      panelTop = new GradientPanel();
      // 
      // panelTop
      // 
      panelTop.Size = new Size(ClientRectangle.Width, 40);
      panelTop.Dock = DockStyle.Top;
      panelTop.LikeCaptionBar = true;
      panelTop.TabIndex = 1;
      // 
      // panelBottom
      // 
      panelBottom = new FlowLayoutPanel();
      panelBottom.Size = new Size(ClientRectangle.Width, 40);
      panelBottom.Dock = DockStyle.Bottom;
      panelBottom.AutoScroll = false;
      // With right-to-left flow, the first control added, btnOk, sits at the right edge and
      // btnCancel sits to its left.
      panelBottom.FlowDirection = FlowDirection.RightToLeft;
      // Keeps both buttons on one row inside the 40 px bar instead of wrapping them below its
      // visible area.
      panelBottom.WrapContents = false;
      panelBottom.Paint += new PaintEventHandler(PanelBottom_Paint);
      // The one-pixel top padding keeps the buttons clear of the border line drawn by
      // PanelBottom_Paint.
      panelBottom.Padding = new Padding(0, 1, 0, 0);
      // 
      // this
      // 
      panelTop.TabIndex = 100;
      Controls.Add(panelTop);
      Controls.Add(panelBottom);
      panelTop.SuspendLayout();
      // 
      // btnClose
      //
      btnClose = new System.Windows.Forms.Label();
      btnClose.Size = new Size(20, 17);
      // Initial position only; the right anchor and the SizeChanged handler keep the label at the
      // right edge afterwards.
      btnClose.Location = new Point(panelTop.ClientRectangle.Width - 24, 4);
      btnClose.Text = "";
      btnClose.TabStop = false;
      btnClose.BackColor = Color.Transparent;
      btnClose.Cursor = Cursors.Default;
      // Starts with the normal image; the mouse handlers swap it for the hover and pressed images.
      btnClose.Image = imageListClose.Images[0];
      btnClose.ImageAlign = ContentAlignment.MiddleCenter;
      btnClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      btnClose.Click += new EventHandler(btnClose_Click);
      btnClose.MouseLeave += new EventHandler(btnClose_MouseLeave);
      btnClose.MouseMove += new MouseEventHandler(btnClose_MouseMove);
      btnClose.MouseDown += new MouseEventHandler(btnClose_MouseDown);
      panelTop.Controls.Add(btnClose);
      panelTop.ResumeLayout();
      panelBottom.SuspendLayout();
      btnOk = new GradientButton();
      btnOk.Size = new Size(96, 32);
      btnCancel = new GradientButton();
      btnCancel.Size = new Size(96, 32);
      // Default texts come from resources; AcceptButtonText and CancelButtonText replace them.
      btnOk.Text = Properties.Resources.uiSave;
      btnCancel.Text = Properties.Resources.uiCancel;
      btnOk.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      // The order of adding decides the order in the right-to-left flow.
      panelBottom.Controls.Add(btnOk);
      panelBottom.Controls.Add(btnCancel);
      panelBottom.ResumeLayout();
      ResumeLayout();
    }
    private void PanelBottom_Paint(object sender, PaintEventArgs e)
    {
      // Draws a one-pixel frame around the button bar; width and height are reduced by 1 so the
      // right and bottom lines fall inside the panel, for example 0..399 by 0..39 for a 400 by 40
      // bar.
      Pen pen = new Pen(SystemColors.ControlDark);
      Rectangle rc = new Rectangle(ClientRectangle.X, ClientRectangle.Y, 
        panelBottom.Width-1, panelBottom.Height-1);
      e.Graphics.DrawRectangle(pen, rc);
    }
    // Обработка переднего плана кнопки Close
    private void btnClose_MouseDown(object sender, MouseEventArgs e)
    {
      // Each image swap is guarded by the image count, so a shorter image list leaves the current
      // image unchanged.
      if (imageListClose != null && imageListClose.Images.Count > 2)
        btnClose.Image = imageListClose.Images[2];
    }
    private void btnClose_MouseLeave(object sender, EventArgs e)
    {
      if (imageListClose != null && imageListClose.Images.Count > 0)
        btnClose.Image = imageListClose.Images[0];
    }
    private void btnClose_MouseMove(object sender, MouseEventArgs e)
    {
      if (imageListClose != null && imageListClose.Images.Count > 1)
        btnClose.Image = imageListClose.Images[1];
    }
    private void btnClose_Click(object sender, EventArgs e)
    {
      // Setting DialogResult on a modally shown form closes it, so the close label behaves like
      // Cancel.
      DialogResult = DialogResult.Cancel;
    }

    /// <summary>
    /// Dialog caption
    /// </summary>
    [Description("Dialog caption")]
    [Category("Appearance")]
    [Browsable(true)]
    public string Caption { get { return panelTop.Text; } set { panelTop.Text = value; } }
    /// <summary>
    /// Icon
    /// </summary>
    [Description("Icon in caption")]
    [Category("Appearance")]
    [Browsable(true)]
    public Icon Icon { get { return panelTop.Icon; } set { panelTop.Icon = value; } }
    /// <summary>
    /// Assign Accept button to dialog
    /// </summary>
    [Description("Assign OK button to dialog")]
    [Category("Behavior")]
    [Browsable(true)]
    public bool AssignAcceptButton
    {
      // True only while the form's AcceptButton is btnOk itself.
      get { return AcceptButton == btnOk; }
      set 
      { 
        // When true, Enter triggers btnOk and its OK result closes a modal dialog; when false, a
        // click on btnOk only raises AcceptButtonClick and leaves the dialog open.
        AcceptButton = value? btnOk:null;
        btnOk.DialogResult = value ? DialogResult.OK : DialogResult.None;
      }
    }
    /// <summary>
    /// Assign Cancel button to dialog
    /// </summary>
    [Description("Assign cancel button to dialog")]
    [Category("Behavior")]
    [Browsable(true)]
    public bool AssignCancelButton
    {
      get { return CancelButton == btnCancel; }
      set 
      { 
        // Same pattern for Escape and btnCancel, with Cancel as the closing result.
        CancelButton = value? btnCancel:null;
        btnCancel.DialogResult = value ? DialogResult.Cancel : DialogResult.None;
      }
    }
    /// <summary>
    /// Accept button text
    /// </summary>
    [Description("Accept button text")]
    [Category("Appearance")]
    [Browsable(true)]
    public string AcceptButtonText { get { return btnOk.Text; } set { btnOk.Text = value; } }
    /// <summary>
    /// Accept button visible
    /// </summary>
    [Description("Accept button visible")]
    [Category("Appearance")]
    [Browsable(true)]
    public bool AcceptButtonVisible { get { return btnOk.Visible; } set { btnOk.Visible = value; } }
    /// <summary>
    /// Cancel button text
    /// </summary>
    [Description("Cancel button text")]
    [Category("Appearance")]
    [Browsable(true)]
    public string CancelButtonText { get { return btnCancel.Text; } set { btnCancel.Text = value; } }
    /// <summary>
    /// Accept button availability
    /// </summary>
    [Description("Enable Accept button")]
    [Category("Appearance")]
    [Browsable(true)]
    public bool AcceptButtonEnabled { get { return btnOk.Enabled; } set { btnOk.Enabled = value; } }
    /// <summary>
    /// Cancel button has focus
    /// </summary>
    public bool CancelButtonFocused { get { return btnCancel.Focused; } }
    /// <summary>
    /// Accept button click
    /// </summary>
    [Description("Accept button click")]
    [Category("Action")]
    [Browsable(true)]
    public event EventHandler AcceptButtonClick
    {
      // Handlers attach directly to btnOk.Click, so they also run when Enter triggers the button
      // as AcceptButton.
      add { btnOk.Click += value; } 
      remove { btnOk.Click -= value; }
    }
    /// <summary>
    /// Cancel button click
    /// </summary>
    [Description("Cancel button click")]
    [Category("Action")]
    [Browsable(true)]
    public event EventHandler CancelButtonClick
    {			
      // Handlers attach directly to btnCancel.Click, so they also run when Escape triggers the
      // button as CancelButton.
      add { btnCancel.Click += value; }
      remove { btnCancel.Click -= value; }
    }
    /// <summary>
    /// Button bar
    /// </summary>
    protected FlowLayoutPanel ButtonPanel { get { return panelBottom; } }
    /// <summary>
    /// Top panel with caption and close button
    /// </summary>
    protected GradientPanel TopPanel { get { return panelTop; } }
  }
}
