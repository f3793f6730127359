/*
 * Reads the report XML in one forward pass, filling CReportPrm from the header and writing the
 * data text to the .dat file with one descriptor per block in the .tag file. The loop shares state
 * across nodes: the name of the open element, whether a fragment is open, the running count of
 * lines written to .dat, and the descriptor being built. A block starts when its text starts, with
 * its byte position and first line in .dat, and is written to .tag when it ends.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Xml;

namespace obveza.Print
{
    /// <summary>
    /// Reads the report XML (CPrm.SrcFileName): &lt;header&gt; with &lt;parameters&gt; and the title,
    /// pagetitle, pagefooter and footer texts goes to CReportPrm; the &lt;data&gt; texts go to the
    /// .dat file, one block per &lt;fragment&gt; or bare CDATA, each described in the .tag file.
    /// </summary>
    class Parser
    {
        /// <summary>
        /// Encoding of the .dat file; the report's own encoding comes from its XML declaration.
        /// </summary>
        public Encoding Encoding { get; set; } = Encoding.GetEncoding(1251);

        public ErrCodes parse(ParseMode mode)
        {
            // ReportName is cleared so that a report without a repname element leaves it null.
            CReportPrm.init();
            CReportPrm.ReportName = null;
            using (var xr = XmlReader.Create(CPrm.SrcFileName))
            using (var dat = new StreamWriter(CPrm.DatFileName, false, Encoding))
            using (var tags = new BinaryWriter(new FileStream(CPrm.TagFileName, FileMode.Create)))
            {
                // Name of the last start element; every end element clears it, so text after a
                // closing tag matches no parameter.
                string element = null;
                bool inFragment = false;
                // Lines written to .dat so far; each block's Line and BlockLen are counted in it.
                uint line = 0;
                var tag = new CTagDsc();
                while (xr.Read())
                {
                    switch (xr.NodeType)
                    {
                        case XmlNodeType.Element:
                            element = xr.LocalName;
                            if (element == "fragment")
                            {
                                inFragment = true;
                                tag = startBlock(TagTypes.FRAGMENT, dat, line);
                                tag.FragmentName = xr.GetAttribute("id") ?? "";
                                tag.FragmentAmount = Convert.ToByte(xr.GetAttribute("amount") ?? "1");
                                CReportPrm.HasFragments = true;
                            }
                            break;
                        case XmlNodeType.Text:
                            // Text of any element that setParameter does not list is dropped.
                            setParameter(element, xr.Value.Trim());
                            break;
                        case XmlNodeType.CDATA:
                            var text = lines(xr.Value);
                            switch (element)
                            {
                                case "title": CReportPrm.Title = text; break;
                                case "pagetitle": CReportPrm.PageTitle = text; break;
                                case "pagefooter": CReportPrm.PageFooter = text; break;
                                case "footer": CReportPrm.Footer = text; break;
                                default:
                                    // Outside a fragment, each CDATA is its own DATA block. Inside
                                    // one, the lines join the fragment's single block, which ends
                                    // at its closing tag.
                                    if (!inFragment) tag = startBlock(TagTypes.DATA, dat, line);
                                    // The last piece is what stands before "]]>" on its line.
                                    int count = text[text.Length - 1].Length == 0 ? text.Length - 1 : text.Length;
                                    // Example: "\nA\nB\n" becomes ["A","B",""], so two lines are
                                    // written. An empty CDATA gives [""] and writes none.
                                    for (int i = 0; i < count; i++) dat.WriteLine(text[i]);
                                    line += (uint) count;
                                    if (!inFragment) endBlock(ref tag, line, tags);
                                    break;
                            }
                            break;
                        case XmlNodeType.EndElement:
                            // Closing the fragment writes its descriptor, and BlockLen covers
                            // every CDATA it held.
                            if (xr.LocalName == "fragment")
                            {
                                inFragment = false;
                                endBlock(ref tag, line, tags);
                            }
                            element = null;
                            break;
                    }
                }
            }
            // The result is whatever CReportPrm.getPrm reports for the values gathered.
            return CReportPrm.getPrm();
        }

        private static CTagDsc startBlock(TagTypes type, StreamWriter dat, uint line)
        {
            // The flush makes BaseStream.Position count all text written so far; otherwise Pos
            // would point before buffered lines.
            dat.Flush();
            return new CTagDsc { Tag = type, Line = line, Pos = (uint) dat.BaseStream.Position, FragmentAmount = 1 };
        }

        private static void endBlock(ref CTagDsc tag, uint line, BinaryWriter tags)
        {
            tag.BlockLen = line - tag.Line;
            tag.WriteTag(tags);
        }

        /// <summary>
        /// The CDATA's lines without the first one, which is the rest of the "&lt;![CDATA[" line
        /// (empty, or "$newPage"): a page break is kept as its own line.
        /// </summary>
        private static string[] lines(string cdata)
        {
            var list = new List<string>(cdata.Replace("\r", "").Split('\n'));
            // A first piece such as "$newPage" is not empty and stays as a line. A lone empty
            // piece is kept so the array is never empty.
            if (list.Count > 1 && list[0].Length == 0) list.RemoveAt(0);
            return list.ToArray();
        }

        private static void setParameter(string name, string value)
        {
            switch (name)
            {
                case "reportId": CReportPrm.ReportId = value; break;
                case "repname": CReportPrm.ReportName = value; break;
                // "A4" becomes pf_A4. A value with no matching member makes Enum.Parse throw.
                case "media": CReportPrm.PageFormat = (PageFormat) Enum.Parse(typeof(PageFormat), "pf_" + value); break;
                case "orientation": CReportPrm.PageOrientation = (PageOrientation) Enum.Parse(typeof(PageOrientation), "po_" + value); break;
                case "fontsize":
                    CReportPrm.FontSize = Convert.ToSingle(value);
                    // The font is built again so that its size follows fontsize, keeping the
                    // family.
                    CReportPrm.Font = new Font(CReportPrm.Font.FontFamily, CReportPrm.FontSize);
                    break;
                case "top": CReportPrm.Top = Convert.ToInt32(value); break;
                case "bottom": CReportPrm.Bottom = Convert.ToInt32(value); break;
                case "left": CReportPrm.Left = Convert.ToInt32(value); break;
                case "right": CReportPrm.Right = Convert.ToInt32(value); break;
            }
        }
    }
}
