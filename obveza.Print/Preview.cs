using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using obveza.Print.Properties;
using obveza.Tools;

namespace obveza.Print
{
    /// <summary>
    /// The preview window: the parsed report laid out on the default printer's paper, one page
    /// at a time, and printed from here. Its place and size are kept in the user's options.
    /// </summary>
    class Preview : Form, IEventStringPrinter
    {
        /// <summary>
        /// Encoding of the engine's working files.
        /// </summary>
        public static Encoding Encoding { get; set; } = Encoding.GetEncoding(1251);

        /// <summary>
        /// Caption of the window: the name of the program.
        /// </summary>
        public static string PreviewText { get; set; }

        private readonly UserOptions options;
        private readonly PageSettings pageSettings = new PrinterSettings().DefaultPageSettings;
        private readonly PreviewReportReader reader;
        private readonly ToolStripLabel pageLabel = new ToolStripLabel { Name = "page" };
        private readonly PictureBox picture = new PictureBox { Name = "picture", SizeMode = PictureBoxSizeMode.AutoSize };
        private int pageCount;
        private int pageNumber;

        public Preview(UserOptions options)
        {
            this.options = options;
            reader = new PreviewReportReader(Encoding, this);
            Name = "Preview";
            Text = CReportPrm.ReportName == null ? PreviewText : PreviewText + " - " + CReportPrm.ReportName;
            StartPosition = FormStartPosition.Manual;
            var tools = new ToolStrip { Name = "tools" };
            tools.Items.Add(new ToolStripButton(Resources.PreviewPrint, null, (s, e) => print()) { Name = "print" });
            tools.Items.Add(new ToolStripButton(Resources.PreviewPreviousPage, null, (s, e) => showPage(pageNumber - 1)) { Name = "previous" });
            tools.Items.Add(new ToolStripButton(Resources.PreviewNextPage, null, (s, e) => showPage(pageNumber + 1)) { Name = "next" });
            tools.Items.Add(pageLabel);
            tools.Items.Add(new ToolStripButton(Resources.PreviewClose, null, (s, e) => Close()) { Name = "close" });
            var pages = new Panel { Dock = DockStyle.Fill, AutoScroll = true, BackColor = SystemColors.AppWorkspace };
            pages.Controls.Add(picture);
            Controls.Add(pages);
            Controls.Add(tools);

            int[] position = UserOptions.ParseParamString(options.Get(Name, "FormPosition", "20, 20, 900, 700"));
            if (position.Length == 4) Bounds = new Rectangle(position[0], position[1], position[2], position[3]);
            FormClosing += (s, e) =>
            {
                if (WindowState == FormWindowState.Normal)
                    options.Set(Name, "FormPosition", UserOptions.MergeParamString(Left, Top, Width, Height));
            };
        }

        /// <summary>
        /// Asks for the fragments where the report is printed with a choice of them, lays the
        /// report out and shows its first page; the window is modal.
        /// </summary>
        public void preview()
        {
            if (!SelectFragment.select(new DialogWrapper())) return;
            Print.setPage(pageSettings);
            layout();
            showPage(1);
            ShowDialog();
        }

        private void layout()
        {
            reader.init(CReportPrm.Font.GetHeight(100f), pageSettings);
            using (var index = new PreparedFilePagesIndexReader(CPrm.PrvFileName + "-index"))
                pageCount = (int) (index.BaseStream.Length / 8) + 1;
        }

        /// <summary>
        /// Prints the fragments shown; printing lays the file out for its own paper, so the
        /// preview's layout is made again.
        /// </summary>
        private void print()
        {
            new Print(new DialogWrapper()).print(false);
            layout();
            showPage(Math.Min(pageNumber, pageCount));
        }

        public void printForEvent(Graphics graphics, int x, float y, string text)
        {
            graphics.DrawString(text, CReportPrm.Font, Brushes.Black, x, y);
        }

        /// <summary>
        /// Draws the page on a picture of the paper, at 100 dots per inch, the printer's page unit.
        /// </summary>
        private void showPage(int number)
        {
            if (number < 1 || number > pageCount) return;
            pageNumber = number;
            var paper = pageSettings.Bounds;
            var bitmap = new Bitmap(paper.Width, paper.Height);
            bitmap.SetResolution(100f, 100f);
            using (var graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.White);
                graphics.TranslateTransform(pageSettings.PrintableArea.Left, pageSettings.PrintableArea.Top);
                reader.printPageTo(graphics, number);
            }
            picture.Image?.Dispose();
            picture.Image = bitmap;
            pageLabel.Text = string.Format(Resources.PreviewPageOf, pageNumber, pageCount);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) picture.Image?.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays the report out as for the printer, with the index of the pages, and reads any page.
        /// </summary>
        private class PreviewReportReader : AllPagesReportReader
        {
            public PreviewReportReader(Encoding encoding, IEventStringPrinter stringPrinter)
                : base(encoding, stringPrinter)
            {
            }

            public override void init(float fontHeight, PageSettings pageSettings)
            {
                // The base lays the pages out for this paper; the file is written again with the index.
                base.init(fontHeight, pageSettings);
                new Prepare(Encoding, true).prepare(SelectFragment.selectedFragments(), LinesPerPage);
            }

            public void printPageTo(Graphics graphics, int number)
            {
                long position;
                using (var index = new PreparedFilePagesIndexReader(CPrm.PrvFileName + "-index"))
                    position = index.readPagePosition(number);
                var stream = new FileStream(CPrm.PrvFileName, FileMode.Open, FileAccess.Read);
                stream.Seek(position, SeekOrigin.Begin);
                using (Reader = new StreamReader(stream, Encoding))
                    printPageTo(graphics);
                Reader = null;
            }
        }
    }
}
