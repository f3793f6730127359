using System;
using System.Drawing;
using System.Windows.Forms;
using beltatra.Usr;
using obveza.Tools;

namespace beltatra.Common.UI
{
	/// <summary>
	/// Provides some helper methods for forms
	/// </summary>
	public static class FormHelpers
	{
		/// <summary>
		/// Calculates approx form width, big enough to contain the text
		/// </summary>
		/// <param name="control">Control to assign text to</param>
		/// <param name="text">Text</param>
		/// <returns>Width</returns>
		public static int GetTextWidth(this Control control, string text)
		{
			// Puts one "!" before the last character, or at the start when empty, so the measured
			// width covers one extra glyph; "abc" becomes "ab!c".
			text = text.Insert(text.Length > 0 ? text.Length - 1 : 0, "!");
			try
			{
				var size = control.CreateGraphics().MeasureString(text, control.Font);
				// Adds 100 px of padding; -1 signals that measuring failed.
				return Convert.ToInt32(size.Width) + 100;
			}
			catch
			{
				return -1;
			}
		}

		/// <summary>
		/// Stores a valid form position to user's settigns
		/// </summary>
		/// <param name="form">Form</param>
		/// <param name="sectionName">Composite field name, used as identifier, e.g. Filters2Dlg when storing filters2 dialog position</param>
		public static void StorePosition(this Form form, string sectionName)
		{
			// Minimized or maximized bounds are not stored, so a restore never applies those
			// rectangles.
			if (form.WindowState == FormWindowState.Minimized || form.WindowState == FormWindowState.Maximized)
				return;

			// Order is Left, Top, Width, Height; RestorePosition reads the same order.
			BeltatraUsr.Options.Set(sectionName, "Position", UserOptions.MergeParamString(new [] { form.Left, form.Top, form.Width, form.Height }));
		}

		/// <summary>
		/// Restores form position from user's settings
		/// </summary>
		/// <param name="form">Form</param>
		/// <param name="sectionName">Composite field name, used as identifier, e.g. Filters2Dlg when storing filters2 dialog position</param>
		/// <param name="defaultPosition">Default position, used when no position is stored</param>
		public static void RestorePosition(this Form form, string sectionName, string defaultPosition)
		{
			var position = UserOptions.ParseParamString(BeltatraUsr.Options.Get(sectionName, "Position", defaultPosition));

			// Anything but exactly four numbers, including a bad default, leaves the form
			// unchanged.
			if (position.Length != 4)
				return;

			form.Left = position[0];
			form.Top = position[1];
			form.Width = position[2];
			form.Height = position[3];
		}
	}
}
