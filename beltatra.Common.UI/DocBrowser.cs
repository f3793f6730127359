/*
 * Loads documents and reports into the shared DocBrowserForm viewer through static state that the
 * form reads: the page list arrStrRep, its count, the page index, the report file name, the
 * longest line and the frg flag. ShowFile opens a file and hands it to ShowStream, which detects
 * the document type, unpacks a CF packet into a temp file, optionally validates, transforms the
 * content into a report file and parses that file into pages. ShowReport skips detection and
 * transformation and parses a report file that already exists. Both end by creating the single
 * viewer or refreshing the open one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using beltatra.Cfg;
using beltatra.Cfg.Helpers;
using beltatra.Common.Tools;
using beltatra.Common.Tools.XmlValidation;
using beltatra.Common.UI.Properties;
using beltatra.Usr;
using syvelio.Ufebs;
using obveza.Ufebs;

namespace beltatra.Common.UI
{
    public static class DocBrowser
    {
        /// <summary>
        /// Table layout flag passed to TransformStream; ShowStream takes it from the open viewer
        /// when one exists, otherwise from the user option "DocBrowser/TableView", which defaults
        /// to false.
        /// </summary>
        static bool Table = false;

        public static bool PrintWithPreview { get; set; } = true;

        /// <summary>
        /// Source stream of the current document; ShowStream replaces it with a FileStream on the
        /// unpacked temp file when a CF packet is opened.
        /// </summary>
        internal static Stream streamInData { get; set; } = null;

        /// <summary>
        /// Index of the page being shown; every load resets it to 0, the first page.
        /// </summary>
        internal static int NomerEl { get; set; } = 0;

        /// <summary>
        /// The random part keeps names unique, and the shared prefix lets DelAllTmpFile find them,
        /// giving for example "docBrow" plus a random name plus ".tmp" in the common Tmp directory.
        /// </summary>
        public static string GetTmpFName()
        {
            return Path.Combine(Directories.Common.Tmp, strPrefTmpFName + Path.GetRandomFileName() + ".tmp");
        }

        public static void DelAllTmpFile()
        {
            try
            {
                var TmpDir = new DirectoryInfo(Directories.Common.Tmp);

                // Any exception ends the loop silently, so files after the first one that cannot
                // be deleted stay in place.
                foreach (var TmpFile in TmpDir.GetFiles(strPrefTmpFName + "*.*"))
                    TmpFile.Delete();
            }
            catch { }
        }

        public static void FreeMemory()
        {
            // Collecting, waiting for finalizers and collecting again also frees objects that only
            // become unreachable once their finalizers have run; callers clear arrStrRep first so
            // the old pages can be reclaimed.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }

        /// <summary>
        /// strRepName - имя временного файла, используемого для печати, поиска, отображения и т.п.
        /// </summary>
        internal static string strRepName { get; private set; } = string.Empty;

        //Массив строк, который формируется из генерированного файла
        internal static ArrayList arrStrRep { get; private set; } = new ArrayList();

        /// <summary>
        /// Turns a generated report into pages: each CDATA section whose most recent element start
        /// was "data" or "fragment" becomes one string[] page. For example
        /// &lt;data&gt;&lt;![CDATA[a\nbb]]&gt;&lt;/data&gt; yields one page {"a","bb"}.
        /// MaximalString is reset here and ends as the longest line over all pages.
        /// </summary>
        internal static ArrayList ParsingFile(string FileForParsing)
        {
            MaximalString = string.Empty;
            var resultList = new ArrayList();

            string elName = string.Empty;
            using (var rd = XmlReader.Create(FileForParsing))
            {
                while (rd.Read())
                    switch (rd.NodeType)
                    {
                        case XmlNodeType.Element:
                            // Only the last element start is remembered, so a CDATA section is
                            // matched to the closest opening element before it.
                            elName = rd.LocalName;
                            break;
                        case XmlNodeType.CDATA:
                            if (elName == "data" || elName == "fragment")
                                resultList.Add(parseFragment(rd).ToArray());

                            break;
                    }
            }

            return resultList;
        }

        private static List<string> parseFragment(XmlReader xmlReader)
        {
            var result = new List<string>();

            using (var strRead = new StringReader(xmlReader.Value))
            {
                // Peek returns -1 at the end of the text, which ends the loop.
                while (strRead.Peek() > 0)
                {
                    var strRepNext = strRead.ReadLine();
                    if (strRepNext == null) continue;

                    // Page-break markers are removed, so they never appear in the displayed lines.
                    strRepNext = strRepNext.Replace("$newPage", string.Empty);

                    // With <= a later line of equal length replaces the earlier one.
                    if (MaximalString.Length <= strRepNext.Length) MaximalString = strRepNext;

                    result.Add(strRepNext);
                }
            }

            return result;
        }

        //Количество элементов в массиве строк
        internal static int arrCount { get; private set; } = 0;

        /// <summary>
        /// Writes pages in the Windows-1251 code page, overwriting the file; pages after the first
        /// are preceded by a blank line, a row of asterisks and another blank line, so two pages
        /// produce exactly one separator.
        /// </summary>
        internal static void SaveArrReports(string FileName, ArrayList arr)
        {
            using (var strSaveRep = new StreamWriter(FileName, false, Encoding.GetEncoding(1251)))
            {
                var indArr = 0;
                foreach (string[] arrD in arr)
                {
                    indArr++;
                    if (indArr != 1)
                    {
                        strSaveRep.WriteLine();
                        strSaveRep.WriteLine("********************************************************************************");
                        strSaveRep.WriteLine();
                    }
                    foreach (string StrW in arrD)
                        strSaveRep.WriteLine(StrW);
                }
            }
        }

        /// <summary>
        /// Print flag set by ShowFile and read by ShowViewer; ShowReport uses its own parameter of
        /// the same name instead.
        /// </summary>
        static bool bPrintEnabled = true;

        public static void ShowReport(string LookingFile, bool bModal, bool bPrintEnabled)
        {
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            // frg is only set to true by ShowStream, for report 202 documents, so a report opened
            // here always clears it.
            frg = false;

            // Dropping the old pages before FreeMemory lets them be collected before the new file
            // is parsed.
            arrStrRep.Clear();
            FreeMemory();
            try
            {
                strRepName = LookingFile;

                arrStrRep = ParsingFile(LookingFile);
                arrCount = arrStrRep.Count;
                NomerEl = 0;

                DocBrowserForm.PrintEnabled = bPrintEnabled;
                // Only one viewer exists: the first call creates and shows it, and later calls
                // reuse it.
                if (DocBrowserForm.Viewer == null)
                {
                    DocBrowserForm.Viewer = new DocBrowserForm();

                    // The first page is loaded only when the parse produced at least one page.
                    if (arrCount > 0)
                    {
                        DocBrowserForm.Viewer.arrStr = (string[])arrStrRep[0];
                        DocBrowserForm.Viewer.ShowString();
                    }

                    if (bModal)
                        DocBrowserForm.Viewer.ShowDialog();
                    else
                    {
                        DocBrowserForm.Viewer.Show();
                        DocBrowserForm.Viewer.Activate();
                    }
                }
                else
                {
                    // An existing viewer is only updated once its handle exists; Invoke runs
                    // ShowString and Activate on the form's UI thread.
                    if (DocBrowserForm.Viewer.IsHandleCreated)
                    {
                        DocBrowserForm.Viewer.arrStr = (string[])arrStrRep[0];
                        DocBrowserForm.Viewer.Invoke((MethodInvoker)DocBrowserForm.Viewer.ShowString);
                        DocBrowserForm.Viewer.Invoke((MethodInvoker)DocBrowserForm.Viewer.Activate);
                    }
                }
            }
            catch (Exception ex)
            {
                // On failure the page list is emptied, so the viewer holds no partial result, and
                // the error is shown; the cursor is restored afterwards on both paths.
                arrStrRep.Clear();
                FreeMemory();

                ErrorBox.Show(ex, true);
            }
            Cursor.Current = oldCursor;
        }

        public static void ShowReport(string LookingFile)
        {
            ShowReport(LookingFile, false, true);
        }

        public static void ShowReport(string LookingFile, bool bPrintEnabled)
        {
            ShowReport(LookingFile, false, bPrintEnabled);
        }

        public static void ShowStream(Stream stream, bool bModal, bool bValidate)
        {
            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            string tmpFile = string.Empty;

            bool bValidationResult = true;

            //Загрузка указанного потока
            arrStrRep.Clear();
            FreeMemory();

            // Type detection reads from the start of the stream, so it is rewound first.
            stream.Seek(0, SeekOrigin.Begin);
            streamInData = stream;

            try
            {
                // This temp file receives either the transformed report or, after a failed
                // validation, the error listing.
                strRepName = GetTmpFName();

                obveza.Ufebs.Enums.DocTypes docType = BaseDocInquirer.GetStreamType(streamInData);

                #region "распаковка CF"

                // A CF packet is validated as a whole first, then its envelope is extracted into
                // tmpFile, the type is detected again on the extracted content, and all later
                // steps read that file.
                if (docType == obveza.Ufebs.Enums.DocTypes.DOC_TYPE_CF_PACKET)
                {
                    tmpFile = GetTmpFName();

                    if (bValidate)
                    {
                        bValidationResult = procValidate(streamInData, strRepName, docType);
                        // Validation moves the stream, so it is rewound before the envelope is
                        // read.
                        streamInData.Seek(0, SeekOrigin.Begin);
                    }

                    if (bValidationResult)
                    {
                        using (var xmlReader = XmlReader.Create(streamInData))
                            GenerateReports.GetObjSigEnv(xmlReader, tmpFile);

                        docType = BaseDocInquirer.GetFileType(tmpFile);

                        streamInData = new FileStream(tmpFile, FileMode.Open);
                    }
                }

                #endregion

                // The unpacked or original content is validated here; for a CF packet with
                // validation on, this is a second check after the packet check, and it is skipped
                // if the packet check failed.
                if (bValidationResult && bValidate) bValidationResult = procValidate(streamInData, strRepName, docType);

                if (bValidationResult)
                {
                    Table = DocBrowserForm.Viewer != null ? DocBrowserForm.Table: Convert.ToBoolean(BeltatraUsr.Options.Get("DocBrowser", "TableView", "false"));

                    streamInData.Seek(0, SeekOrigin.Begin);

                    GenerateReports.TransformStream(streamInData, strRepName, Table);

                    // frg is true only for report 202 documents.
                    frg = obveza.Ufebs.Enums.DocTypes.DOC_REPORT_202 == docType;

                    arrStrRep = ParsingFile(strRepName);
                }

                // After a failed validation arrStrRep holds the single error page from
                // procValidate, so arrCount is 1 and the viewer shows the error listing.
                arrCount = arrStrRep.Count;
                NomerEl = 0;

                ShowViewer(bModal);
            }
            catch (Exception ex)
            {
                arrStrRep.Clear();
                FreeMemory();

                ErrorBox.Show(ex, true);
            }
            Cursor.Current = oldCursor;
        }

        /// <summary>
        /// Same viewer handling as ShowReport, but it reads the static print flag and, when reusing
        /// the viewer, replaces the page only if at least one page was parsed.
        /// </summary>
        private static void ShowViewer(bool modalMode)
        {
            DocBrowserForm.PrintEnabled = bPrintEnabled;
            if (DocBrowserForm.Viewer == null)
            {
                DocBrowserForm.Viewer = new DocBrowserForm();

                if (arrCount > 0)
                {
                    DocBrowserForm.Viewer.arrStr = (string[])arrStrRep[0];
                    DocBrowserForm.Viewer.ShowString();
                }

                if (modalMode)
                    DocBrowserForm.Viewer.ShowDialog();
                else
                {
                    DocBrowserForm.Viewer.Show();
                    DocBrowserForm.Viewer.Activate();
                }
            }
            else
            {
                if (DocBrowserForm.Viewer.IsHandleCreated)
                {
                    if (arrCount > 0)
                    {
                        DocBrowserForm.Viewer.arrStr = (string[])arrStrRep[0];
                        DocBrowserForm.Viewer.Invoke((MethodInvoker)DocBrowserForm.Viewer.ShowString);
                    }
                    DocBrowserForm.Viewer.Invoke((MethodInvoker)DocBrowserForm.Viewer.Activate);
                }
            }
        }

        public static void ShowFile(string LookingFile)
        {
            ShowFile(LookingFile, false, true);
        }

        public static void ShowFile(string LookingFile, bool bModal)
        {
            ShowFile(LookingFile, bModal, true);
        }

        public static void ShowFile(string LookingFile, bool bModal, bool bPrnEnabled)
        {
            try
            {
                // Set before ShowStream because ShowViewer reads the static flag.
                DocBrowser.bPrintEnabled = bPrnEnabled;

                var fs = new FileStream(LookingFile, FileMode.Open, FileAccess.Read);
                ShowStream(fs, bModal, true);
                // ShowDialog returns only after the viewer closes, so the stream is closed here
                // only in modal mode; otherwise it stays referenced by streamInData.
                if (bModal) fs.Close();

            }
            catch (Exception ex)
            {
                ErrorBox.Show(ex, Resources.docViewingFile, true);
            }
        }

        /// <summary>
        /// Runs the UFEBS validator, with its second argument true for non-SOAP types. On an
        /// exception it writes the error listing to strBadFileName, loads that file as one page
        /// split on line feeds with carriage returns removed, so "a\r\nb" becomes {"a","b"}, and
        /// returns false.
        /// </summary>
        private static bool procValidate(Stream stream, string strBadFileName, obveza.Ufebs.Enums.DocTypes dt)
        {
            try
            {
                XmlValidators.UfebsValidator.ValidateAndRewind(stream, !DocType.IsSOAP(dt));
            }
            catch (Exception ex)
            {
                GenerateBadFile(strBadFileName, stream, ex.Message);

                frg = false;

                arrStrRep.Clear();
                using (var fs = new StreamReader(strBadFileName, Encoding.GetEncoding(1251)))
                {
                    arrStrRep.Add(fs.ReadToEnd().Replace("\r", string.Empty).Split("\n".ToCharArray()));
                }

                return false;
            }

            return true;
        }

        internal static string MaximalString { get; private set; } = string.Empty;

        internal static bool frg { get; private set; } = false;

        private static string strPrefTmpFName = "docBrow";

        /// <summary>
        /// Writes a blank line, the wrong-format message, a blank line and the error text
        /// underlined by dashes of the same length (error "Bad" gives "---"), followed by every
        /// line of the stream decoded in its detected encoding. MaximalString ends as the longest
        /// of the message, the error and those lines.
        /// </summary>
        private static void GenerateBadFile(string strBadFileName, Stream streamContent, string strError)
        {
            MaximalString = string.Empty;

            using (var strSaveRep = new StreamWriter(strBadFileName, false, Encoding.GetEncoding(1251)))
            {
                strSaveRep.WriteLine();

                MaximalString = Resources.docWrongMessFormat;
                strSaveRep.WriteLine(MaximalString);
                strSaveRep.WriteLine();

                strSaveRep.WriteLine(strError);
                if (MaximalString.Length < strError.Length)
                    MaximalString = strError;

                for (var i = 0; i < strError.Length; i++)
                    if (i == strError.Length - 1)
                        strSaveRep.WriteLine("-");
                    else
                        strSaveRep.Write("-");

                // Validation may leave the stream anywhere, so it is rewound before being copied.
                streamContent.Seek(0, SeekOrigin.Begin);
                var stmRdr = new StreamReader(streamContent, BaseDocInquirer.GetStreamEncoding(streamContent));
                while (stmRdr.Peek() > 0)
                {
                    var strRepNext = stmRdr.ReadLine();
                    if (strRepNext == null) continue;

                    if (MaximalString.Length <= strRepNext.Length) MaximalString = strRepNext;

                    strSaveRep.WriteLine(strRepNext);
                }
            }
        }
    }
}
