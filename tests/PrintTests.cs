/*
 * Tests the print engine's preview and print paths against a test report, with every dialog
 * answered in code. Each test builds an engine over a new temporary directory, optionally seeding
 * its settings file, and passes an Answers object for the fragment and printer dialogs. Preview
 * hooks Application.Idle so the test's checks run on the visible "Preview" window while the
 * engine's preview call is still running, then closes that window. PrintJob clears the queue's
 * output, prints, and polls until a whole job has been written; tests then count its pages.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using obveza.Print;
using obveza.Tools;
using Xunit;

namespace beltatra.Tests
{
    // The report engine of 019 as 004's BeltatraPrint drives it. Printing goes to the CUPS queue
    // "beltatra" that .ci/run sets up, which writes each job to PrinterOutput.
    public class PrintTests
    {
        const string PrinterOutput = "/tmp/beltatra-print.out";
        /// <summary>
        /// Used to write the generated report in the code page that its XML declaration names.
        /// </summary>
        static readonly Encoding Win1251 = Encoding.GetEncoding(1251);
        static readonly string Report = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "print", "report.xml");

        // Answers the engine's dialogs: the fragments as Choose leaves them, the printer "beltatra".
        class Answers : IFormDialogWrapper
        {
            /// <summary>
            /// By default the fragment dialog is accepted as shown; tests replace this to inspect
            /// or uncheck fragments, or to cancel.
            /// </summary>
            public Func<Form, DialogResult> Choose = form => DialogResult.OK;
            public bool PrinterAsked;

            public DialogResult ShowDialog(Form form) => Choose(form);

            public DialogResult ShowDialog(CommonDialog dialog)
            {
                // CancelledChoiceOfFragmentsPrintsNothing checks this flag to show that printing
                // stopped before the printer was asked for.
                PrinterAsked = true;
                ((PrintDialog) dialog).PrinterSettings.PrinterName = "beltatra";
                return DialogResult.OK;
            }
        }

        static PrintEngine Engine(IFormDialogWrapper answers, string settings = null)
        {
            // A random directory per engine keeps each test's working files and settings apart.
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string cfg = Path.Combine(dir, "prnprm.cfg");
            // With null settings no file is written, so the engine gets the path of a file that
            // does not exist.
            if (settings != null) File.WriteAllText(cfg, settings + "\n");
            // As 004's BeltatraPrint makes it: working files in the system's encoding.
            return new PrintEngine(dir, cfg, "АРМ", answers, true);
        }

        // Opens the preview and hands its window to look, then closes it.
        static void Preview(PrintEngine engine, string report, Action<Form> look)
        {
            Exception failure = null;
            bool seen = false;
            EventHandler idle = null;
            // The handler is declared first and assigned afterwards so that the lambda can
            // unsubscribe itself.
            idle = (s, e) =>
            {
                var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == "Preview" && f.Visible);
                // Idle fires many times; until the preview window is visible, the handler does
                // nothing.
                if (form == null) return;
                Application.Idle -= idle;
                seen = true;
                try { look(form); }
                catch (Exception ex) { failure = ex; }
                form.Close();
            };
            Application.Idle += idle;
            engine.preview(report, false, new UserOptions());
            // This also unsubscribes the handler when the window never appeared, so later tests
            // are not affected.
            Application.Idle -= idle;
            Assert.True(seen, "the preview window did not open");
            if (failure != null) throw new Exception("preview", failure);
        }

        static ToolStrip Tools(Form form) => form.Controls.OfType<ToolStrip>().Single();
        /// <summary>
        /// Passing true to Find searches nested controls as well, not only the form's direct
        /// children.
        /// </summary>
        static Bitmap Page(Form form) => (Bitmap) form.Controls.Find("picture", true).OfType<PictureBox>().Single().Image;

        // The pages of the prepared file, without the "$p" lines.
        static string[][] PreparedPages() =>
            File.ReadAllText(CPrm.PrvFileName, Encoding.Default).Split(new[] { "$p\n" }, StringSplitOptions.None)
                .Select(p => p.TrimEnd('\n').Split('\n')).ToArray();

        // Prints and returns the job the queue wrote.
        static string PrintJob(PrintEngine engine, bool selectFragment)
        {
            // Deleting the old output means the poll cannot return a previous job. The loop waits
            // up to 300 × 100 ms, about 30 seconds. It accepts the file only once it holds
            // "%%EOF", so a partly written job is read again.
            File.Delete(PrinterOutput);
            engine.print(Report, selectFragment, new UserOptions());
            for (int i = 0; i < 300; i++)
            {
                if (File.Exists(PrinterOutput))
                {
                    string job = File.ReadAllText(PrinterOutput);
                    if (job.Contains("%%EOF")) return job;
                }
                System.Threading.Thread.Sleep(100);
            }
            throw new TimeoutException("nothing reached " + PrinterOutput);
        }

        // Whether the top of the page holds any dark dot.
        static bool Dark(Bitmap page, int rows) =>
            Enumerable.Range(0, rows).Any(y => Enumerable.Range(0, page.Width / 2).Any(x => page.GetPixel(x * 2, y).R < 128));

        /// <summary>
        /// Multiline lets ^ match at each line start, so each "%%Page: " comment in the job counts
        /// once.
        /// </summary>
        static int PageCount(string job) => Regex.Matches(job, @"^%%Page: ", RegexOptions.Multiline).Count;

        [Fact]
        public void PreviewShowsTheReportsPages()
        {
            Preview(Engine(new Answers()), Report, form =>
            {
                var label = Tools(form).Items["page"];
                Assert.Equal("Страница 1 из 4", label.Text);
                var page = Page(form);
                Assert.True(Dark(page, 200), "the first page shows no text");
                Tools(form).Items["next"].PerformClick();
                Assert.Equal("Страница 2 из 4", label.Text);
            });
        }

        [Fact]
        public void ReportIsPrintedOnThePrinter()
        {
            Assert.Equal(4, PageCount(PrintJob(Engine(new Answers()), false)));
        }

        [Fact]
        public void OnlyChosenFragmentsArePrinted()
        {
            var answers = new Answers();
            answers.Choose = form =>
            {
                var list = (CheckedListBox) form.Controls.Find("fragments", true).Single();
                Assert.Equal(new object[] { "Первый", "Второй" }, list.Items.Cast<object>().ToArray());
                // Unchecks index 1, "Второй", and leaves "Первый" checked.
                list.SetItemChecked(1, false);
                return DialogResult.OK;
            };
            // The text outside fragments and "Первый"; "Второй" would add two pages.
            Assert.Equal(2, PageCount(PrintJob(Engine(answers), true)));
        }
        [Fact]
        public void CancelledChoiceOfFragmentsPrintsNothing()
        {
            // Cancel at the fragment choice should end printing before the printer dialog is
            // shown.
            var answers = new Answers { Choose = form => DialogResult.Cancel };
            Engine(answers).print(Report, true, new UserOptions());
            Assert.False(answers.PrinterAsked);
        }

        // prnprm.cfg holds the user's settings of a report type; they win over the report's own.
        [Fact]
        public void StoredSettingsOverrideTheReportsOwn()
        {
            // With no stored settings, the first page is taller than it is wide.
            Preview(Engine(new Answers()), Report, form => Assert.True(Page(form).Height > Page(form).Width));
            // The stored entry for printTest ends in "po_land", and the same report then previews
            // wider than it is tall.
            var engine = Engine(new Answers(), "printTest$Courier New#11#Regular#20#10#10#10#pf_A4#po_land");
            Preview(engine, Report, form => Assert.True(Page(form).Width > Page(form).Height));
        }

        // A long report: every page opens with the page title and closes with the page footer,
        // the report title opens the first page, the report footer follows the last line.
        [Fact]
        public void LongReportIsLaidOutInFullPages()
        {
            string report = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // 150 data lines force the report onto several pages.
            var data = Enumerable.Range(1, 150).Select(i => "строка " + i).ToArray();
            File.WriteAllText(report, "<?xml version=\"1.0\" encoding=\"WINDOWS-1251\"?><report><header>"
                + "<parameters><reportId>long</reportId><media>A4</media><orientation>port</orientation></parameters>"
                + "<title><![CDATA[\nотчет\n]]></title><pagetitle><![CDATA[\nшапка\n]]></pagetitle>"
                + "<pagefooter><![CDATA[\nподвал\n]]></pagefooter><footer><![CDATA[\nитог\n]]></footer>"
                + "</header><data><![CDATA[\n" + string.Join("\n", data) + "\n]]></data></report>", Win1251);
            Preview(Engine(new Answers()), report, form =>
            {
                var pages = PreparedPages();
                Assert.True(pages.Length > 2);
                Assert.Equal("Страница 1 из " + pages.Length, Tools(form).Items["page"].Text);
                // Every page having the same line count shows that the last page is padded to a
                // full page too.
                Assert.All(pages, p => Assert.Equal(pages[0].Length, p.Length));
                Assert.All(pages, p => Assert.Equal("шапка", p[0]));
                Assert.All(pages, p => Assert.Equal("подвал", p[p.Length - 1]));
                Assert.Equal("отчет", pages[0][1]);
                // Drops each page's first and last lines (page title and page footer) and any
                // empty lines. What remains, in order, must be the report title, the 150 data
                // lines and the report footer.
                var body = pages.SelectMany(p => p.Skip(1).Take(p.Length - 2)).Where(l => l.Length > 0).ToArray();
                Assert.Equal(new[] { "отчет" }.Concat(data).Concat(new[] { "итог" }), body);
            });
        }
    }
}
