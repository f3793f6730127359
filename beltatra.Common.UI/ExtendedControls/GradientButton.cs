using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace beltatra.Common.UI.ExtendedControls
{
	/// <summary>
	/// Flat button that draws an extra dark frame when IsDefaultCustom is set.
	/// </summary>
	public class GradientButton : Button
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private Container components = null;

		public GradientButton()
		{
			InitializeComponent();
            FlatStyle = FlatStyle.Flat;
            this.Paint += new PaintEventHandler(CustomPaint);
        }

        /// <summary>
        /// Not tied to the form's default button; set it by hand to show the frame.
        /// </summary>
        public bool IsDefaultCustom { get; set; }

        void CustomPaint(object sender, PaintEventArgs e)
        {

            if (IsDefaultCustom)
            {
                Pen p = new Pen(SystemColors.ControlDarkDark);
                // Inset by 1 on each side, and by 3 in size so the right and bottom edges stay
                // inside the client area.
                e.Graphics.DrawRectangle(p, new Rectangle(1,1, this.Width-3, this.Height-3));
            }
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
