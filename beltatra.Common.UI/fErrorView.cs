/*
 * Checks an XML file against one XML schema and shows the document text beside a list of problems
 * found. The caller first runs init to store the schema path and working directory.
 * execute(string) then builds a schema set in loadSchema, streams the document through a
 * validating reader in validate, and writes each reported problem as a '#'-separated line to
 * valResult.tmp. It then hands over to execute(string, string), which loads the document text and
 * that log into the form; that overload can also be called directly with a log made elsewhere.
 * Double-clicking a log row selects the matching place in the text, the log can be saved as plain
 * text, and window position and column widths persist in user options.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Text;

using obveza.Tools;
using obveza.Ufebs;
using obveza.Common.Ui.Forms;
using beltatra.Common.Tools;
using beltatra.Common.Tools.XmlValidation;
using Transformator = beltatra.Common.Tools.Transformator;
using beltatra.Usr;

namespace beltatra.Common.UI
{
    /// <summary>
    /// Визуализатор результата проверки XML-документов
    /// </summary>
    public class fErrorView : obveza.Common.Ui.Forms.BaseForm
    {
        /// <summary>
        /// Created once per form, so each save through miSaveLog_Click reuses the same dialog
        /// instance.
        /// </summary>
        private readonly SaveFileDialog _sfd1 = LocalizedSaveFileDialog.Create();
        
        
        /// <summary>
        /// Rebuilt from scratch on every loadSchema call; validate refuses to run when it is null
        /// or empty.
        /// </summary>
        private System.Xml.Schema.XmlSchemaSet xss;


        /// <summary>
        /// Shared by loadSchema and validate. During validation the validating reader advances this
        /// reader, so its LineNumber and LinePosition give the position written for each problem.
        /// </summary>
        private XmlTextReader xtr;

        /// <summary>
        /// Holds the last event raised during one Read; the validate loop writes it out and clears
        /// it. If several events fire within one Read, only the last survives.
        /// </summary>
        private ValidationEventArgs _args;

        /// <summary>
        /// Detected encoding of the document; execute(string, string) accepts only code page 1251
        /// or UTF-8.
        /// </summary>
        private System.Text.Encoding encoding;

        // рабочий каталог
        private string tmpDir;

        // имя файла со схемой
        private string schemaFileName;

        // имя файла с инструкцией
        private string xmlFileName;

        // имя файла с журналом
        private string logFileName;


        /// <summary>
        /// Reused split buffer for each line of the log file.
        /// </summary>
        private string[] items;
        /// <summary>
        /// Image index 4 in ilSmall (key "info.ico"), shown in the status bar while work is in
        /// progress.
        /// </summary>
        private const int statIndex = 4;

        public fErrorView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Прединициализация
        /// </summary>
        /// <param name="pSchemaFileName">Имя файла, содержащего схему документа, на соответствие которой надо проверить</param>
        public void init(string pSchemaFileName)
        {
            // Uses the system temp directory, so the log lands at <temp>/valResult.tmp.
            init(pSchemaFileName, Path.GetTempPath());
        }


        /// <summary>
        /// Прединициализация
        /// </summary>
        /// <param name="pSchemaFileName">Имя файла, содержащего схему документа, на соответствие которой надо проверить</param>
        /// <param name="pTmpDir">Каталог для временных файлов, используемый для проверки 
        /// на соответствия xml-схеме и записи журнала ошибок</param>
        public void init(string pSchemaFileName, string pTmpDir)
        {
            // Must run before execute(string), which combines tmpDir with the log name; a null
            // tmpDir makes Path.Combine throw.
            tmpDir = pTmpDir;
            schemaFileName = pSchemaFileName;
        }

        /// <summary>
        /// Исполнение с проверкой документа
        /// </summary>
        /// <param name="pXmlFileName">имя файла, содержащего xml-документ</param>
        public void execute(string pXmlFileName)
        {
            xmlFileName = pXmlFileName;
            // The log name is fixed, so each run overwrites the previous log in the same
            // directory.
            logFileName = Path.Combine(tmpDir, "valResult.tmp");

            // The form is shown and repainted first, so the status text set by loadSchema and
            // validate is visible while they work.
            Show();
            
            Refresh();

            // loadSchema returns the number of schemas added; 0 means no schema element with a
            // non-empty targetNamespace was found, and the form stays open showing only the
            // status.
            if (loadSchema() == 0)
            {
                return;
            }

            // validate returns non-zero only when the schema set is empty; a malformed document
            // still returns 0, so its partial log is displayed.
            if (validate() != 0)
            {
                return;
            }

            // Reads back the log that validate has just written and closed.
            execute(xmlFileName, logFileName);
        }

        /// <summary>
        /// Log fields are separated by '#'.
        /// </summary>
        private static readonly char[] _reportDelimiters = new char[] {'#'};

        /// <summary>
        /// Исполнение
        /// </summary>
        /// <param name="pXmlFileName">имя проверенного файла</param>
        /// <param name="logFileName">имя файла, содержащего журнал проверки документа</param>
        public void execute(string pXmlFileName, string logFileName)
        {
            // заголовок
            Text = string.Format(Properties.Resources.errViewString, Path.GetFileName(pXmlFileName));

            // запомним имя проверенного файла
            xmlFileName = pXmlFileName;

            // восстановление настроек
            restoreOptions();


            // показываем
            Show();

            // перерисовываем
            Refresh();

            // считываем ошибки
            StreamReader sr = null;

            #region Считывание документа

            // индикация
            slStatus.Image = (ilSmall.Images[statIndex]);
            // Status text and icon are set and the strip is repainted at once, because the work
            // below runs on the UI thread.
            slStatus.Text = Properties.Resources.errViewDataLoading;
            ssView.Refresh();

            // подготовка
            encoding = BaseDocInquirer.GetFileEncoding(xmlFileName);
            // Code page 1251 is Windows Cyrillic. Any other encoding throws here, before any text
            // or log is loaded, and the exception leaves this method.
            if (encoding.CodePage != 1251 && encoding.CodePage != Encoding.UTF8.CodePage)
            {
                throw new ObvezaApplicationException(String.Format(Properties.Resources.errViewIllegalCode, xmlFileName));
            }

            // индикация
            Cursor = Cursors.WaitCursor;

            // Any failure while reading the document is shown as the message in the text box, and
            // loading of the log continues.
            try
            {
                // проверяем СП-наличие ЭП 
                bool sigValid = false;
                // Signature envelopes get extra handling; other document types go straight to text
                // loading.
                if (BaseDocInquirer.GetFileType(xmlFileName) == obveza.Ufebs.Enums.DocTypes.SigEnvelope)
                {
                    // проверка как УФЭБС
                    try
                    {
                        // Any exception from the UFEBS check counts as an invalid envelope.
                        XmlValidators.UfebsValidator.ValidateFile(xmlFileName, false);
                        sigValid = true;
                    }
                    catch (Exception)
                    {
                        sigValid = false;
                    }

                    // если корректный, то очищаем от sig
                    try
                    {
                        // Failures in this block fall into the empty catch, so the file is then
                        // displayed as it stands on disk.
                        if (sigValid)
                        {
                            // читаем, очищаем и записываем сигнатурный конверт
                            byte[] content = null;
                            byte[] signature = null;

                            using (FileStream fs1 = File.OpenRead(xmlFileName))
                            {
                                // Splits the envelope into its content bytes and signature bytes;
                                // only the content is kept.
                                Transformator.SAX.ParseSigEnvelope(fs1, ref content, ref signature);
                            }

                            // записываем очищенный документ поверх исходного
                            using (FileStream fs1 = new FileStream(xmlFileName, FileMode.Create, FileAccess.Write))
                            {
                                // FileMode.Create truncates the file, so the original envelope on
                                // disk is replaced by its content and the signature is lost.
                                // Because validate runs before this method, positions in its log
                                // refer to the file as it was before this rewrite.
                                fs1.Write(content, 0, content.Length);
                            }

                            // выводим заголовок
                            Text += " [SigEnvelope.Object]";
                        }
                        else
                        {
                            // An envelope that fails the check is left unchanged on disk and only
                            // marked in the title.
                            Text += " [SigEnvelope]";
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                // загружаем документ в текстовом виде
                using (sr = new StreamReader(xmlFileName, encoding))
                {
                    // Read with the detected encoding; the text goes through
                    // GenerateReportsHelper.StrSplitWords with 250 before display.
                    string txt = sr.ReadToEnd();

                    // выводим в текстовый редактор
                    tbSrc.Lines = GenerateReportsHelper.StrSplitWords(txt, 250);
                }
            }
            catch (Exception ex)
            {
                // The text box then holds only the error message, so position lookups on
                // double-click run against that message.
                tbSrc.Text = ex.Message;
            }
            finally
            {
                Cursor = Cursors.Default;
            }

            #endregion

            #region Считывание протокола

            // The protocol is read after the document, so a log failure does not prevent the text
            // from being shown.
            try
            {
                Cursor = Cursors.WaitCursor;
                // очищаем
                lvLog.Items.Clear();

                // Code page 1251 matches the writer used in validate.
                using (sr = new StreamReader(logFileName, Encoding.GetEncoding(1251)))
                {
                    string s = sr.ReadLine();
                    while (s != null)
                    {
                        // A count of 5 keeps any later '#' inside the message. Example:
                        // "1#12#5##bad 'a#b'" splits into "1", "12", "5", "" and "bad 'a#b'".
                        // Lines with fewer parts are skipped.
                        items = s.Split(_reportDelimiters, 5);
                        if (items.Length == 5)
                        {
                            // Only the first character is tested before the whole field is
                            // converted. An empty first field throws here, and the catch below
                            // stops reading with one error row.
                            int imageIndex = Char.IsDigit(items[0][0]) ? Convert.ToInt32(items[0]) : -1;
                            // The first column shows only the icon: index 0 is a warning and 1 is
                            // an error as written by validate, and index 3 makes double-click do
                            // nothing.
                            items[0] = String.Empty;
                            ListViewItem lvi = new ListViewItem(items);

                            if (imageIndex != -1)
                                lvi.ImageIndex = imageIndex;

                            lvLog.Items.Add(lvi);
                        }
                        s = sr.ReadLine();
                    }
                }
            }
            catch (Exception ex)
            {
                // Rows added before the failure remain, and one row carrying the exception message
                // is appended. Its image index stays at the default, so saving labels it "exc".
                ListViewItem lvi = new ListViewItem(new[] { String.Empty, "-", "-", "-", ex.Message });
                lvLog.Items.Add(lvi);
            }
            finally
            {
                Cursor = Cursors.Default;
            }

            #endregion

            // сообщаем о готовности
            slStatus.Text = Properties.Resources.errViewErrorListLoaded;
        }

        /// <summary>
        /// Проверка xml-документа
        /// </summary>
        private int validate()
        {
            // индикация
            slStatus.Text = Properties.Resources.errViewValidation;

            // размещаем значок
            slStatus.Image = (ilSmall.Images[statIndex]);
            // вывод
            ssView.Refresh();


            // Image index 1 marks the failure in the status bar.
            if (xss == null || xss.Count == 0)
            {
                slStatus.Text = Properties.Resources.errViewNoXssLoaded;
                slStatus.Image = (ilSmall.Images[1]);
                return 1;
            }

            // задаем читалку
            xtr = new XmlTextReader(xmlFileName);
            // With no resolver, no external resources such as DTDs are fetched while reading.
            xtr.XmlResolver = null;

            // обработка пробельных символов
            xtr.WhitespaceHandling = WhitespaceHandling.All;

            // Create the XmlReader object.
            XmlReaderSettings xrs = new XmlReaderSettings();
            // The reader validates only against schemas in xss.
            xrs.Schemas = xss;

            xrs.ValidationType = ValidationType.Schema;

            // Assigning this value replaces the default flags, so warnings are reported, but
            // identity constraints and inline or location-hinted schemas are not processed.
            xrs.ValidationFlags =
                System.Xml.Schema.XmlSchemaValidationFlags.ReportValidationWarnings;

            // With a handler attached, schema errors raise events instead of exceptions, so
            // reading continues past them and every problem is logged.
            xrs.ValidationEventHandler += new ValidationEventHandler(ValidationEventHandle);

            // Parse the file
            XmlReader xr = XmlReader.Create(xtr, xrs);

            // задаем читалку в текст
            StreamWriter sw = new StreamWriter(logFileName, false, Encoding.GetEncoding(1251));

            try
            {
                // Each Read may raise events; the position logged is where the underlying reader
                // stands once that Read returns.
                while (xr.Read())
                {
                    // пишем если ошибка
                    if (_args != null)
                    {
                        // A line written here has 5 '#'-separated parts (image index, line,
                        // position, empty EDNo, message), as the reader in execute(string, string)
                        // expects.
                        sw.WriteLine(String.Format("{0}#{1}#{2}#{3}#{4}",
                                                   _args.Severity == XmlSeverityType.Warning ? 0 : 1,
                                                   xtr.LineNumber, xtr.LinePosition, String.Empty,
                                                   _args.Message));

                        // гасим
                        _args = null;
                    }
                }
                // A well-formedness error throws out of this loop. The lines already written stay
                // in the log, and the message appears only in the status label.
                slStatus.Text = Properties.Resources.errViewValidated;
            }
            catch (Exception ex)
            {
                // гасим и пишем
                slStatus.Text = ex.Message;
            }

            // The writer is closed before execute(string, string) reopens the same file for
            // reading.
            sw.Close();
            xr.Close();
            xtr.Close();

            // Also returned after a caught exception.
            return 0;
        }

        /// <summary>
        /// Загрузка схемы
        /// </summary>
        private int loadSchema()
        {
            // индикация
            slStatus.Text = Properties.Resources.errViewSchemasLoading;

            // размещаем значок
            slStatus.Image = (ilSmall.Images[statIndex]);

            // A fresh set is made each call, so schemas from an earlier call never carry over.
            if (xss == null)
                xss = new XmlSchemaSet();
            else
            {
                xss = null;
                xss = new XmlSchemaSet();
            }

            // задаем читалку
            xtr = new XmlTextReader(schemaFileName);
            // Keeps the scan of the schema file from fetching external resources.
            xtr.XmlResolver = null;

            // ищем XML-схему по признакам
            while (xtr.Read())
            {
                // если схема
                if (xtr.NodeType == XmlNodeType.Element && xtr.LocalName == "schema")
                {
                    // проверяем namespace
                    string s = xtr.GetAttribute("targetNamespace");
                    // Only the first element named "schema" in any namespace is examined, and the
                    // loop breaks there either way. A schema without a targetNamespace adds
                    // nothing, so the method returns 0. Add parses the file and may throw on an
                    // invalid schema.
                    if (s != null && s.Length > 0 && !xss.Contains(s))
                    {
                        // добавляем в список
                        xss.Add(s, schemaFileName);
                    }

                    break;
                }
            }

            // освобождаем ресурсы
            xtr.Close();
            // Clearing the field leaves it free for validate to assign the document reader.
            xtr = null;

            // индикация
            slStatus.Text = Properties.Resources.errViewSchemasLoaded;

            // Either 0 or 1, given the break above.
            return xss.Count;
        }


        /// <summary>
        /// Stores the event only; validate writes it to the log.
        /// </summary>
        private void ValidationEventHandle(object sender, ValidationEventArgs args)
        {
            _args = args;
        }

        /// <summary>
        /// Decides between two lookups: by line and position, or by the value in the EDNo column.
        /// </summary>
        private void lvLog_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            int rowNumber = 0, colNumber = 0;
            int i, l;
            bool isDocError = false;

            // получаем информацию
            try
            {
                // With nothing selected this throws, which also sends control down the EDNo path;
                // there SelectedItems[0] throws again and a message box shows the error.
                if (lvLog.SelectedItems[0].ImageIndex == 3)
                {
                    return;
                }

                // Non-numeric values such as "?" or "-" throw a FormatException, which selects the
                // EDNo path.
                rowNumber = Convert.ToInt32(lvLog.SelectedItems[0].SubItems[1].Text);
                colNumber = Convert.ToInt32(lvLog.SelectedItems[0].SubItems[2].Text);

                isDocError = true;
            }
            catch (Exception)
            {
                isDocError = false;
            }

            try
            {
                if (isDocError)
                {
                    int l1 = tbSrc.Text.Length;

                    // вычисление позиции
                    i = Math.Min(tbSrc.GetFirstCharIndexFromLine(rowNumber - 1) + colNumber, l1 - 1);

                    // ищем '<'
                    for (; i > 0 && tbSrc.Text[i] != '<'; i--)
                    {
                    }

                    // начало выделения
                    l = i;

                    // ищем '>'
                    for (; l < l1 && tbSrc.Text[l] != '>'; l++)
                    {
                    }

                    // длина выделения
                    l = l - i;
                }
                else
                {
                    // Length 7 covers the six characters of EDNo=" plus the closing quote; for
                    // EDNo 123 it is 10. If the text is not found, IndexOf gives -1 and Select
                    // throws, ending in the message box.
                    i = tbSrc.Text.IndexOf("EDNo=\"" + lvLog.SelectedItems[0].SubItems[3].Text + "\"");
                    l = 7 + lvLog.SelectedItems[0].SubItems[3].Text.Length;
                }

                // фокусируемся на позиции
                tbSrc.Select(i, l);

                // показываем
                tbSrc.ScrollToCaret();

                // устанавливаем фокус
                tbSrc.Focus();
            }
            catch (Exception ex)
            {
                // Also reached when the computed selection is out of range.
                MsgBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.None);
            }
        }

        private void miClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Writes one text line per log row, using code page 1251.
        /// </summary>
        private void miSaveLog_Click(object sender, EventArgs e)
        {
            if (_sfd1.ShowDialog() != DialogResult.OK)
                return;

            // On Mono the overwrite prompt is asked here explicitly before writing.
            if (RuntimeChecker.IsRunningOnMono())
            {
                if (File.Exists(_sfd1.FileName))
                {
                    if (MsgBox.Show(
                        this,
                        string.Format(
                            Properties.Resources.stgCntrlOverwriteFileQuestion,
                            _sfd1.FileName),
                        Properties.Resources.uiSave,
                        MessageBoxButtons.OKCancel,
                        MessageBoxIcon.None) == DialogResult.Cancel)
                    {
                        return;
                    }
                }
            }
            
            // индикация
            slStatus.Text = Properties.Resources.errViewLogCaption;
            // размещаем значок
            slStatus.Image = (ilSmall.Images[statIndex]);

            // записываем протокол
            using (StreamWriter sw = new StreamWriter(_sfd1.FileName, false, Encoding.GetEncoding(1251)))
            {
                // A "?" line column marks a document-level entry. Examples: "err [12:5] message",
                // "warn doc#123 message", and "exc [-:-] message" for the exception row added on a
                // read failure.
                for (int i = 0; i < lvLog.Items.Count; i++)
                {
                    if (lvLog.Items[i].SubItems[1].Text != "?")
                    {
                        sw.WriteLine(String.Format("{0} [{1}:{2}] {3}",
                                                   (lvLog.Items[i].ImageIndex == 0
                                                        ? "warn"
                                                        : lvLog.Items[i].ImageIndex == 1 ? "err" : "exc"),
                                                   lvLog.Items[i].SubItems[1].Text,
                                                   lvLog.Items[i].SubItems[2].Text,
                                                   lvLog.Items[i].SubItems[4].Text));
                    }
                    else
                    {
                        sw.WriteLine(String.Format("{0} doc#{1} {2}",
                                                   (lvLog.Items[i].ImageIndex == 0
                                                        ? "warn"
                                                        : lvLog.Items[i].ImageIndex == 1 ? "err" : "exc"),
                                                   lvLog.Items[i].SubItems[3].Text,
                                                   lvLog.Items[i].SubItems[4].Text));
                    }
                }
            }
            // восстанавиливаем статус
            slStatus.Text = "OK";
        }

        #region Установка и получение пользовательских настроек приложения

        private void fErrorView_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saving on close lets restoreOptions in the next execute pick up the current layout.
            saveOptions();
        }

        private void saveOptions()
        {
            // If the form closes minimized, restoreOptions ignores the stored position and uses
            // the defaults.
            BeltatraUsr.Options.Set("Oper", "Minimized", WindowState == FormWindowState.Minimized ? "1" : "0");
            // Left, Top, Width and Height are stored in the order restoreOptions reads them back.
            BeltatraUsr.Options.Set("Oper", "ErrorViewPosition",
                                UserOptions.MergeParamString(new[] {Left, Top, Width, Height}));

            // The five widths follow the column order ch1, chLine, chCol, chEdNo, chDsc.
            BeltatraUsr.Options.Set("Oper", "ColumnWidth",
                                UserOptions.MergeParamString(
                                    new[]
                                    {
                                        lvLog.Columns[0].Width, lvLog.Columns[1].Width, lvLog.Columns[2].Width,
                                        lvLog.Columns[3].Width, lvLog.Columns[4].Width
                                    }));
        }

        /// <summary>
        /// Called from execute(string, string) before the form is shown, so the stored layout
        /// applies on first display.
        /// </summary>
        private void restoreOptions()
        {
            // позиция формы 
            int[] optArr =
                UserOptions.ParseParamString((BeltatraUsr.Options.Get("Oper", "Minimized", "0") == "0"
                                                  ? BeltatraUsr.Options.Get("Oper", "ErrorViewPosition", "100, 100, 500, 400")
                                                  : "100, 100, 500, 400"));

            // проверяем
            if (optArr.Length == 4)
            {
                // позиционирование
                SuspendLayout();

                // Applied only when exactly four values parse, for example the default "100, 100,
                // 500, 400".
                Left = optArr[0];
                Top = optArr[1];
                Width = optArr[2];
                Height = optArr[3];

                ResumeLayout();
            }

            // размер колонок
            optArr = UserOptions.ParseParamString(BeltatraUsr.Options.Get("Oper", "ColumnWidth", "20, 60, 60, 60, 400"));

            // проверяем
            for (int i = 0; i < optArr.Length && i < lvLog.Columns.Count; i++)
            {
                // Extra stored widths are ignored, and missing ones leave the designer widths in
                // place.
                lvLog.Columns[i].Width = optArr[i];
            }
        }

        #endregion

        #region Требуется для Windows Form Designer

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox tbSrc;
        private System.Windows.Forms.ListView lvLog;
        private System.Windows.Forms.ColumnHeader ch1;
        private System.Windows.Forms.ColumnHeader chLine;
        private System.Windows.Forms.ColumnHeader chCol;
        private System.Windows.Forms.ColumnHeader chDsc;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.MenuStrip msView;
        private System.Windows.Forms.ToolStripMenuItem файлToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem сохранитьКакToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem сохранитьЖурналToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem выходToolStripMenuItem;
        private System.Windows.Forms.StatusStrip ssView;
        private System.Windows.Forms.ToolStrip tsView;
        private System.Windows.Forms.ToolStripButton tsbClose;
        private System.Windows.Forms.ToolStripSeparator tsbDiv1;
        private System.Windows.Forms.ToolStripButton tsbSaveLog;
        private System.Windows.Forms.ToolStripSeparator tsbDiv2;
        private System.Windows.Forms.ToolStripMenuItem файлToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem miSaveLog;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem miClose;
        private System.Windows.Forms.ImageList ilSmall;
        private System.Windows.Forms.ToolStripStatusLabel slStatus;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ColumnHeader chEdNo;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            // components owns ilSmall, so the image list is disposed here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Columns are added in the order of the five log fields. Menu items and toolbar buttons
        /// share the same Click handlers, and double-click on lvLog is wired to
        /// lvLog_MouseDoubleClick.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fErrorView));
            this.tbSrc = new System.Windows.Forms.TextBox();
            this.lvLog = new System.Windows.Forms.ListView();
            this.ch1 = new System.Windows.Forms.ColumnHeader();
            this.chLine = new System.Windows.Forms.ColumnHeader();
            this.chCol = new System.Windows.Forms.ColumnHeader();
            this.chEdNo = new System.Windows.Forms.ColumnHeader();
            this.chDsc = new System.Windows.Forms.ColumnHeader();
            this.ilSmall = new System.Windows.Forms.ImageList(this.components);
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.msView = new System.Windows.Forms.MenuStrip();
            this.файлToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.miSaveLog = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.miClose = new System.Windows.Forms.ToolStripMenuItem();
            this.файлToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.сохранитьКакToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.сохранитьЖурналToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.выходToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ssView = new System.Windows.Forms.StatusStrip();
            this.slStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsView = new System.Windows.Forms.ToolStrip();
            this.tsbClose = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbSaveLog = new System.Windows.Forms.ToolStripButton();
            this.tsbDiv1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbDiv2 = new System.Windows.Forms.ToolStripSeparator();
            this.msView.SuspendLayout();
            this.ssView.SuspendLayout();
            this.tsView.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbSrc
            // 
            resources.ApplyResources(this.tbSrc, "tbSrc");
            this.tbSrc.BackColor = System.Drawing.SystemColors.Window;
            this.tbSrc.HideSelection = false;
            this.tbSrc.Name = "tbSrc";
            this.tbSrc.ReadOnly = true;
            // 
            // lvLog
            // 
            resources.ApplyResources(this.lvLog, "lvLog");
            this.lvLog.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ch1,
            this.chLine,
            this.chCol,
            this.chEdNo,
            this.chDsc});
            this.lvLog.FullRowSelect = true;
            this.lvLog.GridLines = true;
            this.lvLog.HideSelection = false;
            this.lvLog.MultiSelect = false;
            this.lvLog.Name = "lvLog";
            this.lvLog.ShowItemToolTips = true;
            this.lvLog.SmallImageList = this.ilSmall;
            this.lvLog.UseCompatibleStateImageBehavior = false;
            this.lvLog.View = System.Windows.Forms.View.Details;
            this.lvLog.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lvLog_MouseDoubleClick);
            // 
            // ch1
            // 
            resources.ApplyResources(this.ch1, "ch1");
            // 
            // chLine
            // 
            resources.ApplyResources(this.chLine, "chLine");
            // 
            // chCol
            // 
            resources.ApplyResources(this.chCol, "chCol");
            // 
            // chEdNo
            // 
            resources.ApplyResources(this.chEdNo, "chEdNo");
            // 
            // chDsc
            // 
            resources.ApplyResources(this.chDsc, "chDsc");
            // 
            // ilSmall
            // 
            this.ilSmall.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilSmall.ImageStream")));
            this.ilSmall.TransparentColor = System.Drawing.Color.Transparent;
            this.ilSmall.Images.SetKeyName(0, "warning.bmp");
            this.ilSmall.Images.SetKeyName(1, "error1.bmp");
            this.ilSmall.Images.SetKeyName(2, "error2.bmp");
            this.ilSmall.Images.SetKeyName(3, "error2.bmp");
            this.ilSmall.Images.SetKeyName(4, "info.ico");
            // 
            // splitter1
            // 
            resources.ApplyResources(this.splitter1, "splitter1");
            this.splitter1.Name = "splitter1";
            this.splitter1.TabStop = false;
            // 
            // msView
            // 
            resources.ApplyResources(this.msView, "msView");
            this.msView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.файлToolStripMenuItem1});
            this.msView.Name = "msView";
            // 
            // файлToolStripMenuItem1
            // 
            this.файлToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miSaveLog,
            this.toolStripMenuItem2,
            this.miClose});
            this.файлToolStripMenuItem1.Name = "файлToolStripMenuItem1";
            resources.ApplyResources(this.файлToolStripMenuItem1, "файлToolStripMenuItem1");
            // 
            // miSaveLog
            // 
            resources.ApplyResources(this.miSaveLog, "miSaveLog");
            this.miSaveLog.Name = "miSaveLog";
            this.miSaveLog.Click += new System.EventHandler(this.miSaveLog_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            // 
            // miClose
            // 
            resources.ApplyResources(this.miClose, "miClose");
            this.miClose.Name = "miClose";
            this.miClose.Click += new System.EventHandler(this.miClose_Click);
            // 
            // файлToolStripMenuItem
            // 
            this.файлToolStripMenuItem.Name = "файлToolStripMenuItem";
            resources.ApplyResources(this.файлToolStripMenuItem, "файлToolStripMenuItem");
            // 
            // сохранитьКакToolStripMenuItem
            // 
            this.сохранитьКакToolStripMenuItem.Name = "сохранитьКакToolStripMenuItem";
            resources.ApplyResources(this.сохранитьКакToolStripMenuItem, "сохранитьКакToolStripMenuItem");
            // 
            // сохранитьЖурналToolStripMenuItem
            // 
            this.сохранитьЖурналToolStripMenuItem.Name = "сохранитьЖурналToolStripMenuItem";
            resources.ApplyResources(this.сохранитьЖурналToolStripMenuItem, "сохранитьЖурналToolStripMenuItem");
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // выходToolStripMenuItem
            // 
            this.выходToolStripMenuItem.Name = "выходToolStripMenuItem";
            resources.ApplyResources(this.выходToolStripMenuItem, "выходToolStripMenuItem");
            // 
            // ssView
            // 
            resources.ApplyResources(this.ssView, "ssView");
            this.ssView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.slStatus});
            this.ssView.Name = "ssView";
            // 
            // slStatus
            // 
            this.slStatus.Name = "slStatus";
            resources.ApplyResources(this.slStatus, "slStatus");
            // 
            // tsView
            // 
            resources.ApplyResources(this.tsView, "tsView");
            this.tsView.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbClose,
            this.toolStripSeparator1,
            this.tsbSaveLog});
            this.tsView.Name = "tsView";
            // 
            // tsbClose
            // 
            this.tsbClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbClose, "tsbClose");
            this.tsbClose.Name = "tsbClose";
            this.tsbClose.Click += new System.EventHandler(this.miClose_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // tsbSaveLog
            // 
            this.tsbSaveLog.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbSaveLog, "tsbSaveLog");
            this.tsbSaveLog.Name = "tsbSaveLog";
            this.tsbSaveLog.Click += new System.EventHandler(this.miSaveLog_Click);
            // 
            // tsbDiv1
            // 
            this.tsbDiv1.Name = "tsbDiv1";
            resources.ApplyResources(this.tsbDiv1, "tsbDiv1");
            // 
            // tsbDiv2
            // 
            this.tsbDiv2.Name = "tsbDiv2";
            resources.ApplyResources(this.tsbDiv2, "tsbDiv2");
            // 
            // fErrorView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tbSrc);
            this.Controls.Add(this.tsView);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.lvLog);
            this.Controls.Add(this.msView);
            this.Controls.Add(this.ssView);
            this.MainMenuStrip = this.msView;
            this.Name = "fErrorView";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.fErrorView_FormClosing);
            this.msView.ResumeLayout(false);
            this.msView.PerformLayout();
            this.ssView.ResumeLayout(false);
            this.ssView.PerformLayout();
            this.tsView.ResumeLayout(false);
            this.tsView.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
