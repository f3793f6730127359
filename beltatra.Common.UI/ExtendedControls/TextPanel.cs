/*
 * Draws a label inside a raised and sunken 3D frame with a drop shadow, and lets the user drag the
 * text when it is larger than the frame. Setting Text measures it into szText and works out
 * szExtra, how far the text overflows in each direction, kept at zero or below. The mouse handlers
 * move pntOrigin within that range and repaint. OnPaint draws the text at the frame origin plus
 * pntOrigin, clipped to the frame.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace beltatra.Common.UI.ExtendedControls
{
	public class TextPanel : Label
	{
		public TextPanel()
		{
			BorderStyle = BorderStyle.None;
		}

		[Browsable(true),Description("The shadow size in pixels"),Category("Appearance")]
		public int ShadowSize
		{
			get { return nShadowSize; }
			set
			{
				nShadowSize=value;
				Invalidate();
			}
		}

		public override string Text
		{
			get { return base.Text; }
			set
			{
				base.Text = value;
				MeasureText();
			}
		}

		[Browsable(true),Description("Wrap text in panel"),Category("Appearance")]
		public bool WrapText
		{
			get { return bWrapText; }
			set
			{
				bWrapText=value;
				Invalidate();
			}
		}

		/// <summary>
		/// One StringFormat is shared by all instances; OnPaint and MeasureText each set its
		/// alignment and wrap flags before using it.
		/// </summary>
		private static StringFormat sf=new StringFormat();

		#region Override events

		protected override void OnPaint(PaintEventArgs e)
		{
			RectangleF rc = DrawFrame(e.Graphics);
			// ContentAlignment values rise from the top row through the middle row to the bottom
			// row, so comparing against MiddleLeft and MiddleRight picks the vertical alignment.
			sf.LineAlignment =
				TextAlign < ContentAlignment.MiddleLeft ? StringAlignment.Near :
				TextAlign > ContentAlignment.MiddleRight ? StringAlignment.Far : StringAlignment.Center;
			sf.Alignment =
				(TextAlign==ContentAlignment.BottomLeft || TextAlign==ContentAlignment.MiddleLeft ||
				TextAlign==ContentAlignment.TopLeft) ? StringAlignment.Near :
				(TextAlign==ContentAlignment.BottomRight || TextAlign==ContentAlignment.MiddleRight ||
				TextAlign==ContentAlignment.TopRight) ? StringAlignment.Far : StringAlignment.Center;
			sf.FormatFlags = bWrapText ? StringFormatFlags.FitBlackBox : StringFormatFlags.NoWrap;
			// Adjust rectangle
			rc = new RectangleF(pntOrigin.X + rc.Location.X, pntOrigin.Y + rc.Location.Y, szText.Width, szText.Height);
            e.Graphics.DrawString(Text, Font, SystemBrushes.ControlText, rc, sf);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Remembers the screen point where the drag started and the origin at that moment;
			// every move is applied relative to both.
			pntCapture = Cursor.Position;
			pntOffset = pntOrigin;
			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			pntCapture=Point.Empty;
			base.OnMouseUp(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if ( !pntCapture.IsEmpty )
			{
				Point pt = Cursor.Position;
				pntOrigin.X = pntOffset.X + pt.X - pntCapture.X;
				pntOrigin.Y = pntOffset.Y + pt.Y - pntCapture.Y;
				// Keeps the origin between szExtra and 0, so the text scrolls only as far as it
				// overflows. Example: an overflow of -60 in width keeps X within -60..0; with no
				// overflow both bounds are 0 and the text does not move.
				if ( pntOrigin.X < szExtra.Width ) pntOrigin.X = szExtra.Width;
				if ( pntOrigin.X > 0 ) pntOrigin.X = 0;
				if ( pntOrigin.Y < szExtra.Height ) pntOrigin.Y = szExtra.Height;
				if ( pntOrigin.Y > 0 ) pntOrigin.Y = 0;
				Invalidate();
				// Update paints at once, so the text keeps up with the cursor during the drag.
				Update();
			}
			base.OnMouseMove(e);
		}

		#endregion

		Rectangle DrawFrame(Graphics gr)
		{
			Rectangle rc = this.ClientRectangle;
			// Leaves nShadowSize on the right and bottom for the shadow; the two 2-pixel insets
			// below then leave room for the two borders, and what remains is the text area.
			rc.Width -= nShadowSize;
			rc.Height -= nShadowSize;
			ControlPaint.DrawBorder3D(gr, rc, Border3DStyle.Raised);
			rc.Inflate(-2, -2);
			ControlPaint.DrawBorder3D(gr, rc, Border3DStyle.SunkenOuter);
			rc.Inflate(-2, -2);
			// Shadow
			gr.FillRectangle(SystemBrushes.ControlDark, this.ClientRectangle.Left + nShadowSize, this.ClientRectangle.Bottom - nShadowSize, this.ClientRectangle.Width - nShadowSize, nShadowSize);
			gr.FillRectangle(SystemBrushes.ControlDark, this.ClientRectangle.Right - nShadowSize, this.ClientRectangle.Top + nShadowSize, nShadowSize, this.ClientRectangle.Height - nShadowSize);
			// Set clipping to client rectangle
			gr.Clip = new Region(rc);
			return rc;
		}

		void MeasureText()
		{
			Graphics gr = Graphics.FromHwnd(this.Handle);
			sf.LineAlignment =
				TextAlign < ContentAlignment.MiddleLeft ? StringAlignment.Near :
				TextAlign > ContentAlignment.MiddleRight ? StringAlignment.Far : StringAlignment.Center;
			sf.Alignment =
				(TextAlign==ContentAlignment.BottomLeft || TextAlign==ContentAlignment.MiddleLeft ||
				TextAlign==ContentAlignment.TopLeft) ? StringAlignment.Near :
				(TextAlign==ContentAlignment.BottomRight || TextAlign==ContentAlignment.MiddleRight ||
				TextAlign==ContentAlignment.TopRight) ? StringAlignment.Far : StringAlignment.Center;
			sf.FormatFlags = bWrapText ? StringFormatFlags.FitBlackBox : StringFormatFlags.NoWrap;
			SizeF ss = gr.MeasureString(Text, Font, 0, sf);
			// Measure string with margins
			ss.Width += ss.Width / 10;
			ss.Height += ss.Height / 10;
			szText = ss;
			// Calculate panel extras
			szExtra.Width = this.ClientRectangle.Width - (2 * nShadowSize + 4) - (int)szText.Width;
			szExtra.Height = this.ClientRectangle.Height - (2 * nShadowSize + 4) - (int)szText.Height;
			if ( szExtra.Width > 0 ) szExtra.Width = 0;
			if ( szExtra.Height > 0 ) szExtra.Height = 0;
			// The hand cursor appears only when the text overflows and so can be dragged.
			Cursor = (szExtra.Width < 0 || szExtra.Height < 0) ? Cursors.Hand : Cursors.Default;
		}

		bool bWrapText = false;
		int nShadowSize = 3;
		Point pntOrigin = new Point(0, 0);
		SizeF szText = SizeF.Empty;
		Size szExtra = Size.Empty;
		Point pntCapture = Point.Empty;			// Not equal Empty if capturing mouse
		Point pntOffset = Point.Empty;			// Offset of origin while mouse dragging
	}
}
