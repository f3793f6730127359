/*
 * Drives the log window LogFormRev3 against the live static ObvezaLog. Each test signs in and
 * opens the logger on a fresh folder through WithLog. It prints a record and waits until that
 * record is in the log file before starting the window. The window's status labels are read as
 * integers and compared with the grid's row count, polling with Ui.Pump until the window catches
 * up. Options are changed by registering an answer for LogOptionsDialog with Ui.When and then
 * invoking the label click handler that shows it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using beltatra.Log.UI;
using beltatra.Usr;
using obveza.Logs;
using Xunit;

namespace beltatra.Tests
{
    public class LogUiTests
    {
        // ObvezaLog is one static logger of the process: opened on a folder of its own for the
        // test, and closed after it.
        private static void WithLog(Action run)
        {
            // A new folder for each run keeps records from earlier tests out of the counters.
            var dir = new HashedMainLogsDirectory(ToolsTests.NewFolder());
            ObvezaLog.initLogRecovery(dir);
            LogHash.IsMELNEMEXRecoveryState = false;
            // Init must return null here, or the test fails before any window opens.
            Assert.Null(ObvezaLog.Init(dir, "Core", "beltatra"));
            try { run(); }
            finally
            {
                // Both calls run even when run throws, so a failed test leaves no window open and
                // the static logger closed for the next test.
                LogFormRev3.Stop();
                ObvezaLog.Done();
            }
        }

        /// <summary>
        /// Single throws unless exactly one LogFormRev3 is open, so a Start after Stop must not
        /// leave a second window.
        /// </summary>
        private static LogFormRev3 Window() => Application.OpenForms.OfType<LogFormRev3>().Single();

        /// <summary>
        /// The label must hold a bare number, or int.Parse throws.
        /// </summary>
        private static int Count(string name) => int.Parse(Ui.Field<ToolStripStatusLabel>(Window(), name).Text);

        // Watch the log live: the window reads the day's log, then follows new records; its
        // options hide a level and keep only the newest rows, and they stay for the next window.
        [Fact]
        public void LogWindowFollowsTheLogLiveWithItsLevelOptionsAndCounters()
        {
            Ui.SignIn();
            WithLog(() =>
            {
                ObvezaLog.Print(LogMsgTypes.Error, "Шлюз", "нет связи");
                // Waiting for the text in the file makes sure the window's first read after Start
                // already includes the error.
                Assert.True(Ui.Pump(() => System.IO.File.ReadAllText(ObvezaLog.LogFileName, System.Text.Encoding.GetEncoding(1251)).Contains("нет связи")));
                LogFormRev3.Start();
                Assert.True(LogFormRev3.IsInited);
                var grid = Ui.Field<DataGridView>(Window(), "listBox");
                // Comparing RowCount with tssCount checks that the grid and the counters agree
                // after the first read.
                Assert.True(Ui.Pump(() => Count("tssError") >= 1 && grid.RowCount == Count("tssCount")));
                // This is the count before this test's warning; later checks expect exactly one
                // more.
                var warnings = Count("tssWarn");

                ObvezaLog.Print(LogMsgTypes.Warning, "Шлюз", "повтор отправки");
                Assert.True(Ui.Pump(() => Count("tssWarn") == warnings + 1 && grid.RowCount == Count("tssCount")));
                Assert.NotEqual(0, Count("tssInfo"));

                // The answer is registered before the click that opens the dialog: info records
                // disabled, one row kept, OK.
                Ui.When<LogOptionsDialog>(d =>
                {
                    d.lmocInfo.Option = new LogMsgOption { Enabled = false };
                    d.Capacity = 1;
                    d.DialogResult = DialogResult.OK;
                });
                Ui.Call(Window(), "toolStripStatusLabel5_Click", null, EventArgs.Empty);
                // With Capacity 1 the grid holds one row while tssWarn still reads warnings + 1,
                // so the counters count records rather than visible rows.
                Assert.True(Ui.Pump(() => Count("tssInfo") == 0 && Count("tssWarn") == warnings + 1 && grid.RowCount == 1));

                LogFormRev3.Stop();
                Assert.False(LogFormRev3.IsInited);
                // Stop stores the capacity in the user options under LogFormRev3/Capacity, and the
                // restarted window still hides info.
                Assert.Equal("1", BeltatraUsr.Options.Get("LogFormRev3", "Capacity", ""));
                LogFormRev3.Start();
                Assert.True(Ui.Pump(() => Count("tssWarn") == warnings + 1));
                Assert.Equal(0, Count("tssInfo"));
            });
        }

        // Cancelling the options leaves the window following the log.
        [Fact]
        public void LogWindowFollowsTheLogAfterItsOptionsAreCancelled()
        {
            Ui.SignIn();
            WithLog(() =>
            {
                ObvezaLog.Print(LogMsgTypes.Error, "Шлюз", "нет связи");
                Assert.True(Ui.Pump(() => System.IO.File.ReadAllText(ObvezaLog.LogFileName, System.Text.Encoding.GetEncoding(1251)).Contains("нет связи")));
                LogFormRev3.Start();
                Assert.True(Ui.Pump(() => Count("tssError") >= 1));
                var errors = Count("tssError");

                // After Cancel the window must keep following, which the error printed next proves
                // by raising tssError by one.
                Ui.When<LogOptionsDialog>(d => d.DialogResult = DialogResult.Cancel);
                Ui.Call(Window(), "toolStripStatusLabel5_Click", null, EventArgs.Empty);
                ObvezaLog.Print(LogMsgTypes.Error, "Шлюз", "нет связи");
                Assert.True(Ui.Pump(() => Count("tssError") == errors + 1));
            });
        }
    }
}
