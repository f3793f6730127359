/*
 * Prints every page of a prepared report file. init turns the report margins (divided by punkt)
 * and the printer's printable area into a horizontal offset, a top margin and a line count per
 * page, then has Prepare lay out the selected fragments into pages of that many lines. printPageTo
 * keeps one reader open across calls, so each call resumes where the previous page stopped.
 */
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Text;


namespace obveza.Print
{
  /// <summary>
  /// Чтение подготовленного файла и печать всех страниц
  /// </summary>
  class AllPagesReportReader : APreparedReportReader
  {
    //--------------------------------------------------------------------------------
    public
    AllPagesReportReader(Encoding encoding, IEventStringPrinter stringPrinter)
      : base ( encoding, stringPrinter)
    {
    }
    //--------------------------------------------------------------------------------
    /// <summary>
    /// Подготовить буфер для печати текущего принтера.
    /// </summary>
    public override void
    init (float fontHeight, PageSettings pageSettings)
    {
      FontHeight = fontHeight;
      float bottom = CReportPrm.Bottom / punkt;         // Печатаемая область для всех страниц
      float left = CReportPrm.Left / punkt;

      XPos = (int) (left - pageSettings.PrintableArea.Left);
      TopMargin = CReportPrm.Top / punkt - pageSettings.PrintableArea.Top;
      int height = pageSettings.Landscape ? pageSettings.PaperSize.Width : pageSettings.PaperSize.Height;
      // Example: height 1100, TopMargin 50, bottom 50 and FontHeight 20 give (1000/20 + 0.1) =
      // 50.1, truncated to 50, minus 1 = 49 lines; the 0.1 keeps a float result just below a whole
      // number from losing a line.
      LinesPerPage = (int) ((height - TopMargin - bottom) / FontHeight + 0.1f) - 1;
      new Prepare ( Encoding, false).prepare(SelectFragment.selectedFragments (), LinesPerPage);
      IsNeedInit = false;
    }

    //--------------------------------------------------------------------------------
    /// <summary>
    /// Печать страницы на принтер из подготовленного буфера.
    /// </summary>
    public override bool printPageTo(Graphics graphics)
    {
      // The reader is opened on the first page only and then kept, so later pages read on from the
      // same position.
      if (Reader == null) Reader = new StreamReader(CPrm.PrvFileName, Encoding);
      string lastSelectedLine = null;
      for ( float top = TopMargin; ; top += FontHeight)
      {
        string line = Reader.ReadLine();
        lastSelectedLine = line;
        // The "$p" page marker is consumed here but never printed.
        if (line == null || lastSelectedLine == "$p") break;
        StringPrinter.printForEvent(graphics, XPos, top, line );
      };
      // False only at end of file; true after a page marker means more pages follow.
      return lastSelectedLine != null;
    }
  }
}
