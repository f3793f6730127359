using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Text;

namespace obveza.Print
{
    /// <summary>
    /// Reads the prepared file (.prv) page by page and hands each line to a string printer.
    /// </summary>
    abstract class APreparedReportReader
    {
        /// <summary>
        /// Millimetres in 1/100 inch, the page unit of the printer: margins in mm / punkt give page units.
        /// </summary>
        protected const float punkt = 0.254f;

        protected float FontHeight { get; set; }
        protected float TopMargin { get; set; }
        protected int XPos { get; set; }
        protected int LinesPerPage { get; set; }
        protected bool IsNeedInit { get; set; } = true;
        protected StreamReader Reader { get; set; }
        protected Encoding Encoding { get; }
        protected IEventStringPrinter StringPrinter { get; }

        protected APreparedReportReader(Encoding encoding, IEventStringPrinter stringPrinter)
        {
            Encoding = encoding;
            StringPrinter = stringPrinter;
        }

        /// <summary>
        /// Lays the pages out for this font and paper and prepares the file.
        /// </summary>
        public abstract void init(float fontHeight, PageSettings pageSettings);

        /// <summary>
        /// Prints the next page; true while more pages follow.
        /// </summary>
        public abstract bool printPageTo(Graphics graphics);

        /// <summary>
        /// PrintDocument.PrintPage handler: the first page lays the report out for the chosen paper.
        /// </summary>
        public void printPage(object sender, PrintPageEventArgs e)
        {
            if (IsNeedInit) init(CReportPrm.Font.GetHeight(100f), e.PageSettings);
            e.HasMorePages = printPageTo(e.Graphics);
            if (!e.HasMorePages) close();
        }

        /// <summary>
        /// Closes the file; the next page starts a new layout.
        /// </summary>
        public void close()
        {
            Reader?.Close();
            Reader = null;
            IsNeedInit = true;
        }
    }
}
