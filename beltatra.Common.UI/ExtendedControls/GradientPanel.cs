/*
 * Paints a panel with a dock-dependent gradient background, a thin border, an optional embossed
 * resource title, an icon and a two-tone text, and can drag its parent window like a caption bar.
 * OnPaint builds its GDI objects on demand through CreateObjects. The fonts are static and shared
 * by all instances. The background brush is cached per panel and discarded on resize or dock
 * change, so the next paint rebuilds it for the new bounds. A child Label reserves space on the
 * right edge. The mouse handlers share pntShift to move the parent.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;

namespace beltatra.Common.UI.ExtendedControls
{
	public class GradientPanel : Panel
	{
		public GradientPanel()
		{
			BorderStyle = BorderStyle.None;
			// With UserPaint, AllPaintingInWmPaint and DoubleBuffer set, OnPaint draws everything
			// itself into one buffer, with no separate background erase.
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
		}

		[Browsable(true),Description("Icon in the left upper corner"),Category("Appearance")]
		public Icon Icon
		{
			get { return iconTitle; }
			set
			{
				iconTitle=value;
				Invalidate();
			}
		}

		[Browsable(true),Description("Text in the panel"),Category("Appearance")]
		public override string Text
		{
			get { return base.Text; }
			set
			{
				base.Text = value;
				Invalidate();
			}
		}

		[Browsable(true),Description("Wrap text"),Category("Appearance")]
		public bool WrapText
		{
			get { return wrapTitle; }
			set
			{
				wrapTitle=value;
				Invalidate();
			}
		}

		[Browsable(true),Description("Draw the logo text in panel"),Category("Appearance")]
		public bool ShowLogo { get; set; }

		/// <summary>
		/// Besides storing the flag, this switches the cursor to SizeAll to signal that pressing on
		/// the panel drags its parent.
		/// </summary>
		[Browsable(true),Description("Draw the logo text in panel"),Category("Appearance")]
		public bool LikeCaptionBar
		{
			get { return bLikeCaptionBar; }
			set
			{
				bLikeCaptionBar = value;
				Cursor = bLikeCaptionBar ? Cursors.SizeAll : Cursors.Default;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			CreateObjects();

			// CreateObjects makes no brush when Dock is Fill, so brBack stays null in that case
			// and the background fill is skipped.
			if ( brBack != null )
			{
				e.Graphics.FillRectangle(brBack, ClientRectangle);
			}

			e.Graphics.DrawRectangle(new Pen(SystemColors.ControlDark), new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width - 1, ClientRectangle.Height - 1));

            // Width reserved on the right for a child Label. With several labels, the last one in
            // Controls order wins; with none, it is 0.
            int BtnWidth = 0;
            foreach (Control cntrl in this.Controls)
            {
                if (cntrl is Label)
                {
                    BtnWidth = cntrl.Width;
                }
            }

			if ( ShowLogo )
			{
				string strLogo = beltatraRes.Title;
				SizeF ss = e.Graphics.MeasureString(strLogo, fntLogo);
				// yView centres the logo vertically and is reused as its right margin. Example: a
				// height of 40 and a logo height of 24 give yView 8, so the logo ends 8 pixels
				// plus BtnWidth from the right edge.
				int yView = (ClientRectangle.Height - (int)ss.Height) / 2;
				RectangleF rc = new RectangleF(
					ClientRectangle.Right - ss.Width - yView - BtnWidth, yView,
					ss.Width + 2, ClientRectangle.Height - yView);
                // The logo is drawn in the light colour, then again 2 pixels up and to the left in
                // the control colour, which gives an embossed look.
                e.Graphics.DrawString(strLogo, fntLogo, SystemBrushes.ControlLightLight, rc);
				rc.Offset(-2, -2);
                e.Graphics.DrawString(strLogo, fntLogo, SystemBrushes.Control, rc);
			}

            // The icon sits in the left upper corner and the text starts after it.
            int textLeft = 2;
            if (iconTitle != null)
            {
                e.Graphics.DrawIcon(iconTitle, 2, 2);
                textLeft += iconTitle.Width + 2;
            }

            if (Text != string.Empty)
            {
                RectangleF rc = new RectangleF(
                    textLeft, 0,
                    ClientRectangle.Width - BtnWidth - textLeft, ClientRectangle.Height);
                using (StringFormat sf = new StringFormat())
                {
                    sf.Alignment = StringAlignment.Near;
                    sf.LineAlignment = StringAlignment.Center;
                    sf.Trimming = StringTrimming.EllipsisCharacter;
                    // With wrapping off, NoWrap keeps the text on one line, and ellipsis trimming
                    // cuts it at the reserved width.
                    sf.FormatFlags = wrapTitle ? StringFormatFlags.MeasureTrailingSpaces : StringFormatFlags.NoWrap;
                    e.Graphics.DrawString(Text, fntTitle, SystemBrushes.ControlLightLight, rc, sf);
                    // The ControlText copy is drawn 3 pixels right and 2 pixels up, so the light
                    // copy beneath it shows as a highlight.
                    rc.Offset(3, -2);
                    e.Graphics.DrawString(Text, fntTitle, SystemBrushes.ControlText, rc, sf);
                }
            }
        }

		/// <summary>
		/// Create fonts only if they are NULL.
		/// It will not improve performance significantly but improves code readability.
		/// </summary>
		public static void CreateFonts()
		{
			// The fonts are static, so the first call creates them for every panel and later calls
			// leave them as they are.
			if ( fntLogo == null )
			{
				fntLogo = new Font(FontFamily.GenericSerif, 16, FontStyle.Bold);
			}
			
			if ( fntTitle == null )
			{
				fntTitle = new Font(FontFamily.GenericSerif, 12, FontStyle.Bold);
			}
		}



        /// <summary>
        /// Create GDI objects.
        /// </summary>
        void CreateObjects()
        {
            CreateFonts();

            // The gradient runs from the docked edge, which gets the lightest colour, for Top,
            // Bottom, Left and Right. Undocked panels get a diagonal that is lightest at the lower
            // right. The brush is sized to the current ClientRectangle, which is why resize and
            // dock changes discard it.
            if (brBack == null)
            {
                if (this.Dock == DockStyle.Top)
                    brBack = new LinearGradientBrush(ClientRectangle,
                        SystemColors.ControlLightLight, SystemColors.Control, LinearGradientMode.Vertical);
                else if (this.Dock == DockStyle.Bottom)
                    brBack = new LinearGradientBrush(ClientRectangle,
                        SystemColors.Control, SystemColors.ControlLightLight, LinearGradientMode.Vertical);
                else if (this.Dock == DockStyle.Left)
                    brBack = new LinearGradientBrush(ClientRectangle,
                        SystemColors.ControlLightLight, SystemColors.Control, LinearGradientMode.Horizontal);
                else if (this.Dock == DockStyle.Right)
                    brBack = new LinearGradientBrush(ClientRectangle,
                        SystemColors.Control, SystemColors.ControlLightLight, LinearGradientMode.Horizontal);
                else if (this.Dock == DockStyle.None)
                    brBack = new LinearGradientBrush(ClientRectangle,
                        SystemColors.Control, SystemColors.ControlLightLight, LinearGradientMode.ForwardDiagonal);
            }
        }


        /// <summary>
        /// Disposing and nulling the cached brush makes CreateObjects build one with the new
        /// direction on the next paint.
        /// </summary>
        protected override void OnDockChanged(EventArgs e)
		{
			if ( brBack != null )
			{
				brBack.Dispose();
				brBack=null;
			}

            Invalidate();
			base.OnDockChanged(e);
		}

		/// <summary>
		/// The cached brush was sized to the old client area, so it is dropped here and rebuilt on
		/// the next paint.
		/// </summary>
		protected override void OnResize(EventArgs eventargs)
		{
            if ( brBack != null )
			{
				brBack.Dispose();
				brBack=null;
			}
			Invalidate();
			base.OnResize(eventargs);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if ( bLikeCaptionBar )
			{
				// Records the cursor's offset from the parent's location; OnMouseMove keeps that
				// offset fixed so the parent follows the cursor.
				pntShift.X = Cursor.Position.X - Parent.Location.X;
				pntShift.Y = Cursor.Position.Y - Parent.Location.Y;
			}
			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			// Clearing the offset ends the drag, because OnMouseMove moves the parent only while
			// pntShift is not empty.
			pntShift=Point.Empty;
			base.OnMouseUp(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if ( !pntShift.IsEmpty )
			{
				Parent.Location = new Point(Cursor.Position.X - pntShift.X, Cursor.Position.Y - pntShift.Y);
			}
			base.OnMouseMove(e);
		}

		/// <summary>
		/// Shared by every GradientPanel and not disposed by this class.
		/// </summary>
		static Font fntLogo, fntTitle;
		Icon iconTitle;
		Brush brBack;
		bool wrapTitle;				// True - wrap text like in caption panel
		bool bLikeCaptionBar = false;			// True - drag panel like in caption panel
		Point pntShift = Point.Empty;
	}
}
