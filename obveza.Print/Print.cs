using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace obveza.Print
{
    /// <summary>
    /// Prints the parsed report on the printer the user chooses, on the report's paper.
    /// </summary>
    class Print : IEventStringPrinter
    {
        private readonly IFormDialogWrapper dialogWrapper;

        public Print(IFormDialogWrapper dialogWrapper)
        {
            this.dialogWrapper = dialogWrapper;
        }

        /// <param name="selectFragments">Ask for the fragments first (when the report is printed
        /// with a choice of fragments); the preview has already asked.</param>
        public void print(bool selectFragments)
        {
            if (selectFragments && !SelectFragment.select(dialogWrapper)) return;
            using (var document = new PrintDocument())
            using (var dialog = new PrintDialog { Document = document, UseEXDialog = true })
            {
                document.DocumentName = CReportPrm.ReportName ?? Preview.PreviewText ?? "";
                if (dialogWrapper.ShowDialog(dialog) != DialogResult.OK) return;
                // The report's paper, on the printer chosen.
                setPage(document.DefaultPageSettings);
                var reader = new AllPagesReportReader(Preview.Encoding, this);
                document.PrintPage += reader.printPage;
                try
                {
                    document.Print();
                }
                finally
                {
                    reader.close();
                }
            }
        }

        public void printForEvent(Graphics graphics, int x, float y, string text)
        {
            graphics.DrawString(text, CReportPrm.Font, Brushes.Black, x, y);
        }

        /// <summary>
        /// The report's paper and orientation; a paper the printer lacks leaves its own. Mono names
        /// a CUPS printer's papers without their kind.
        /// </summary>
        internal static void setPage(PageSettings pageSettings)
        {
            pageSettings.Landscape = CReportPrm.PageOrientation == PageOrientation.po_land;
            var kind = (PaperKind) Enum.Parse(typeof(PaperKind), CReportPrm.PageFormat.ToString().Substring(3));
            foreach (PaperSize size in pageSettings.PrinterSettings.PaperSizes)
                if (size.Kind == kind || size.PaperName == kind.ToString())
                {
                    pageSettings.PaperSize = size;
                    break;
                }
        }
    }
}
