/*
 * Keeps a list view of ISO 20022 attachments and shows their text on demand. Each added file is
 * parsed into an IsoDocument, and it is listed only when its terminal session number and format
 * type are both present. ShowDoc takes the first selected item, decodes the Base64 text in its Tag
 * with an encoding detected from the bytes, and writes it into a temporary windows-1251 report
 * that DocBrowser opens. WriteLines wraps the long content into fixed-width lines.
 */
using System;
using System.Windows.Forms;
using beltatra.Cfg.Helpers;
using beltatra.Common.Tools;
using beltatra.Common.UI;
using beltatra.Oper.Controls;
using obveza.Ufebs.Enums;
using beltatra.Oper.Properties;
using obveza.Ufebs;
using obveza.Tools;
using System.Text;
using System.IO;

namespace beltatra.Oper
{
    class Iso20022ListView : EdAttachmentListView
    {
        /// <summary>
        /// Encoding for the report file written by ShowDoc, whatever encoding is detected for the
        /// document content.
        /// </summary>
        protected static readonly Encoding _win1251 = Encoding.GetEncoding(1251);

        private readonly Iso20022AttributesParser _isoAttributesParser;

        public Iso20022ListView(ListView docsList, Iso20022AttributesParser isoAttributesParser, DocTypes docType, string errorTitle, long maxSize, long maxCount)
            : base(docsList, docType, errorTitle, maxSize, maxCount)
        {
            _isoAttributesParser = isoAttributesParser;
        }

        /// <summary>
        /// Returns false only when required attributes are missing; a parse or add failure is shown
        /// through ErrorBox and the method still returns true.
        /// </summary>
        protected override bool AddFile(string filename)
        {
            try
            {
                var iso = IsoDocument.Parse(_isoAttributesParser, filename);

                // The item is added only after both attributes are present.
                if(!CheckDocRequisites(filename,iso.terminalSessionNum, iso.formatType))
                {
                    return false;
                }
                _docsListView.Items.Add(GetListViewItem(iso.terminalSessionNum, iso.formatType, iso.docISO));
            }
            catch (Exception ex)
            {
                ErrorBox.Show(ex, true);
            }
            return true;
        }

        /// <summary>
        /// When either value is null or empty, the message names the file and shows both values as
        /// found, and the message box result is returned; otherwise true.
        /// </summary>
        protected bool CheckDocRequisites(string filename, string terminalSessionNumber, string formatType)
        {
            if(string.IsNullOrEmpty(terminalSessionNumber) || string.IsNullOrEmpty(formatType))
            {
                var msg = string.Format(Resources.edIsoParametersRequired, Path.GetFileName(filename), terminalSessionNumber, formatType);
                return ShowMessageBox(msg);
            }
            return true;
        }

        public virtual void ShowDoc(bool deleteFile = false)
        {
            // Nothing happens without a selection; with several items selected, only the first
            // index is shown.
            if (_docsListView.SelectedIndices.Count == 0) return;

            var item = _docsListView.Items[_docsListView.SelectedIndices[0]];

            // A random file name under the common temp directory gives each view its own file.
            var tmpFile = Path.Combine(Directories.Common.Tmp, Path.GetRandomFileName());

            using (var fs = new FileStream(tmpFile, FileMode.Create, FileAccess.Write, FileShare.Read))
            {
                using (var sw = new StreamReportWriter(fs, _win1251))
                {
                    GenerateReports.GenerateTitle(sw, _docType);

                    sw.StartFragment(item.SubItems[1].Text);

                    sw.StartCData(false);

                    try
                    {
                        // Tag holds the document as a Base64 string; it is decoded once to detect
                        // the encoding and again for GetString. Bad Base64 or a decoding failure
                        // goes to the catch, which writes the exception text into the report
                        // instead.
                        var encode = BaseDocInquirer.GetStreamEncoding(new MemoryStream(Convert.FromBase64String((string)item.Tag)));

                        var textForm = encode.GetString(Convert.FromBase64String((string)item.Tag));

                        // With an empty title and width 200, the text is cut into 199-character
                        // pieces, each after one space except the first.
                        WriteLines(sw, "", 200, "{0}", textForm);
                    }
                    catch (Exception ex)
                    {
                        sw.WriteLine("Ошибка отображения содержимого: " + ex.ToString());
                    }

                    sw.EndCData();

                    sw.EndFragment();

                    sw.WriteLine("</data></report>");
                }
            }

            DocBrowser.ShowReport(tmpFile, true, false);

            // Deletion happens only on request and only after ShowReport returns.
            if (deleteFile) File.Delete(tmpFile);
        }

        /// <summary>
        /// Example: title "AB", lineLength 200 gives titleLength 3 and 197-character pieces; the
        /// first line is "AB" followed directly by the first piece, and later lines start with
        /// three spaces.
        /// </summary>
        private static void WriteLines(IReportWriter sw, string strTitle, int lineLength, string frmtText, params object[] args)
        {
            var strText = string.Format(frmtText, args);

            const int indent = 1;

            var titleLength = strTitle.Length + indent;
            var spaces = new string(' ', titleLength);
            var textLineLength = lineLength - titleLength;

            var lines = GenerateReportsHelper.StrSplit200(strText, textLineLength);
            for (var i = 0; i < lines.Length; i++)
            {
                sw.WriteLine((i == 0 ? strTitle : spaces) + lines[i]);
            }
        }
    }
}
