/*
 * Configures a read-only log grid: the constructor blocks adding, deleting and resizing rows, and
 * SetupListBox, called separately, adds five columns in fixed order (image, time, action, text,
 * hidden rec), turns on double buffering and fixes rows at 20 pixels.
 */
using System.Windows.Forms;
using beltatra.Log.UI.Properties;
using System.ComponentModel;

namespace beltatra.Log.UI {
    public class LogDataGridView : DataGridView {
        private const int IMAGE_COLUMN_WIDTH = 16;
        private const int ROW_HEIGHT = 20;
        private const int LOG_COLUMNS_NUMBER = 5;

        private IContainer components;

        public LogDataGridView()
        {
            InitializeComponent();
        }

        public void SetupListBox() {
            // The array size must match the five slots filled below, since AddRange adds them in
            // index order and that order is the display order.
            DataGridViewColumn [] columns = new DataGridViewColumn[LOG_COLUMNS_NUMBER];

            DataGridViewImageColumn imageColumn = new DataGridViewImageColumn();
            imageColumn.HeaderText = string.Empty;
            imageColumn.Name = string.Empty;
            // Stays a fixed 16 pixels because AutoSizeMode None stops the grid from resizing it.
            imageColumn.Width = IMAGE_COLUMN_WIDTH;
            imageColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            columns[0] = imageColumn;

            DataGridViewTextBoxColumn timeColumn = new DataGridViewTextBoxColumn();
            timeColumn.HeaderText = Resources.logTableTimeColumn;
            timeColumn.Name = "time";
            timeColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            timeColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            timeColumn.ReadOnly = true;
            columns[1] = timeColumn;

            DataGridViewTextBoxColumn actionColumn = new DataGridViewTextBoxColumn();
            actionColumn.HeaderText = Resources.logTableActionColumn;
            actionColumn.Name = "action";
            actionColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            actionColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            actionColumn.ReadOnly = true;
            columns[2] = actionColumn;

            DataGridViewTextBoxColumn textColumn = new DataGridViewTextBoxColumn();
            textColumn.HeaderText = Resources.logTableTextColumn;
            textColumn.Name = "text";
            // Only the text column uses Fill, so it takes whatever width the image, time and
            // action columns leave over.
            textColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            textColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            textColumn.ReadOnly = true;
            columns[3] = textColumn;

            // hidden column
            DataGridViewTextBoxColumn recColumn = new DataGridViewTextBoxColumn();
            recColumn.HeaderText = "REC";
            recColumn.Name = "rec";
            // Invisible, but each row still has a cell here that code can read by the name rec.
            recColumn.Visible = false;
            recColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            recColumn.ReadOnly = true;
            columns[4] = recColumn;

            Columns.AddRange( columns );

            SetDoubleBuffered();
            //set row heights
            AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            // With row autosizing off, new rows take this template height, and MinimumHeight keeps
            // them from being shrunk below 20 pixels.
            RowTemplate.Height = ROW_HEIGHT;
            RowTemplate.MinimumHeight = ROW_HEIGHT;
        }

        private void SetDoubleBuffered() {
            // DoubleBuffered is a protected Control property, so it can only be set from inside
            // this subclass; the grid then paints offscreen first, which reduces flicker.
            DoubleBuffered = true;
        }



        protected override void Dispose(bool disposing) {
            // components is not created by InitializeComponent, so the null check is needed before
            // disposing it.
            if( disposing && ( components != null ) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView
            // 
            this.AllowUserToAddRows = false;
            this.AllowUserToDeleteRows = false;
            this.AllowUserToResizeRows = false;
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

    }
}
