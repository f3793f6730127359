using System.Collections.Generic;
using System.IO;
using System.Text;

namespace obveza.Print
{
    /// <summary>
    /// Lays the chosen blocks of the .dat file out in pages of the given length and writes them to
    /// the .prv file, pages parted by a "$p" line: each page starts with the page title and ends
    /// with the page footer, the report title opens the first page and the report footer follows
    /// the last block. A "$newPage" line starts a new page.
    /// </summary>
    class Prepare
    {
        private readonly Encoding encoding;
        private readonly bool forPreview;

        private StreamWriter prv;
        private PreparedFilePagesIndexWriter index;
        private int bodyLines;
        private int line;   // body lines on the open page, -1 while none is open
        private bool started;

        /// <param name="forPreview">The preview moves from page to page, so it also gets the index
        /// of the pages' positions (the .prv-index file).</param>
        public Prepare(Encoding encoding, bool forPreview)
        {
            this.encoding = encoding;
            this.forPreview = forPreview;
        }

        public void prepare(List<CTagDsc> fragments, int linesPerPage)
        {
            // At least one body line on a page, whatever the titles take.
            bodyLines = System.Math.Max(1, linesPerPage - CReportPrm.PageTitleCount - CReportPrm.PageFooterCount);
            using (prv = new StreamWriter(CPrm.PrvFileName, false, encoding))
            using (var dat = new StreamReader(CPrm.DatFileName, encoding))
            using (index = forPreview ? new PreparedFilePagesIndexWriter(CPrm.PrvFileName + "-index") : null)
            {
                line = -1;
                writeLines(CReportPrm.Title, CReportPrm.TitleCount);
                foreach (var tag in fragments)
                {
                    int amount = tag.Tag == TagTypes.FRAGMENT ? tag.FragmentAmount : 1;
                    for (int n = 0; n < amount; n++)
                    {
                        dat.BaseStream.Seek(tag.Pos, SeekOrigin.Begin);
                        dat.DiscardBufferedData();
                        for (uint i = 0; i < tag.BlockLen; i++)
                        {
                            string text = dat.ReadLine();
                            if (text.StartsWith("$newPage"))
                            {
                                endPage();
                                text = text.Substring("$newPage".Length);
                                if (text.Length == 0) continue;
                            }
                            writeLine(text);
                        }
                    }
                }
                writeLines(CReportPrm.Footer, CReportPrm.FooterCount);
                endPage();
            }
        }

        private void writeLines(string[] text, int count)
        {
            for (int i = 0; i < count; i++) writeLine(text[i]);
        }

        /// <summary>
        /// A body line; the page it needs is opened, the full one closed.
        /// </summary>
        private void writeLine(string text)
        {
            if (line == bodyLines) endPage();
            if (line < 0) startPage();
            prv.WriteLine(text);
            line++;
        }

        private void startPage()
        {
            if (started)
            {
                prv.WriteLine("$p");
                prv.Flush();
                index?.writePagePosition(prv.BaseStream.Position);
            }
            started = true;
            for (int i = 0; i < CReportPrm.PageTitleCount; i++) prv.WriteLine(CReportPrm.PageTitle[i]);
            line = 0;
        }

        /// <summary>
        /// Fills the page down to its footer and writes the footer.
        /// </summary>
        private void endPage()
        {
            if (line < 0) return;
            if (CReportPrm.PageFooterCount > 0)
                for (; line < bodyLines; line++) prv.WriteLine();
            for (int i = 0; i < CReportPrm.PageFooterCount; i++) prv.WriteLine(CReportPrm.PageFooter[i]);
            line = -1;
        }
    }
}
