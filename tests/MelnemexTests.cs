using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using beltatra.Common.UI;
using beltatra.MELNEMEX;
using beltatra.Stg;
using beltatra.Usr;
using obveza.Logs;
using Xunit;

namespace beltatra.Tests
{
    /// <summary>
    /// The security officer's window (MELNEMEXForm) on the workstation of AdminEnv, signed in as
    /// the security officer.
    /// </summary>
    public class MelnemexTests : IDisposable
    {
        public MelnemexTests() => AdminEnv.Start("secoff");

        public void Dispose() => AdminEnv.Stop();

        private static MELNEMEXForm Open() => AdminEnv.Open<MELNEMEXForm>();

        // Opens the window on its log page once the check of the log files has ended.
        /// <summary>
        /// Starts a new log and changes one byte of the one closed; gives its path and its bytes.
        /// </summary>
        private static string DamageClosedLog(out byte[] bytes)
        {
            var closed = ObvezaLog.LogFileName;
            ObvezaLog.startNewLog();
            AdminEnv.WaitFor(() => ObvezaLog.LogFileName != closed);
            bytes = File.ReadAllBytes(closed);
            bytes[bytes.Length / 2] ^= 1;
            File.WriteAllBytes(closed, bytes);
            return closed;
        }

        private static LogCfgPageMelnemex OpenLogs()
        {
            var page = Ui.Field<LogCfgPageMelnemex>(Open(), "logView");
            AdminEnv.WaitFor(() => !Ui.Field<System.ComponentModel.BackgroundWorker>(page, "bckGrnd").IsBusy);
            Application.DoEvents();
            return page;
        }

        // The log tree's file nodes (date, computer, file).
        private static TreeNode[] LogNodes(LogCfgPageMelnemex page) =>
            Ui.Field<TreeView>(page, "treeViewProtocols").Nodes.Cast<TreeNode>().SelectMany(d => d.Nodes.Cast<TreeNode>())
                .SelectMany(c => c.Nodes.Cast<TreeNode>()).ToArray();

        private static TreeNode LogNode(LogCfgPageMelnemex page, string file) =>
            LogNodes(page).Single(n => string.Equals((string)n.Tag, file, StringComparison.OrdinalIgnoreCase));

        private static ListViewItem[] Rows(LogCfgPageMelnemex page) =>
            Ui.Field<ListView>(page, "listViewProtocols").Items.Cast<ListViewItem>().ToArray();

        // The log page: today's log file is listed under its date and computer and passes the
        // check; opened, it shows its records; Find selects the first record with the text, the
        // top one included, and again the next; the filter hides the warnings.
        [Fact]
        public void LogsAreBrowsedCheckedSearchedAndFiltered()
        {
            // A new log's top record names the closed log, as the warning does.
            var closed = ObvezaLog.LogFileName;
            ObvezaLog.startNewLog();
            var needle = closed + " needle-" + Guid.NewGuid();
            ObvezaLog.Print(LogMsgTypes.Warning, "Test", needle);
            AdminEnv.WaitFor(() => File.ReadAllText(ObvezaLog.LogFileName, System.Text.Encoding.GetEncoding(1251)).Contains(needle));
            var page = OpenLogs();
            var log = LogNode(page, ObvezaLog.LogFileName);
            Assert.Equal(5, log.ImageIndex);
            Ui.Field<TreeView>(page, "treeViewProtocols").SelectedNode = log;
            Assert.Contains(Rows(page), r => r.SubItems[5].Text == needle);

            Ui.Field<TextBox>(page, "tbTextToFind").Text = closed;
            Ui.Field<Button>(page, "bFind").PerformClick();
            Assert.Equal(0, Ui.Field<ListView>(page, "listViewProtocols").SelectedItems[0].Index);
            Ui.Field<Button>(page, "bFind").PerformClick();
            Assert.Equal(needle, Ui.Field<ListView>(page, "listViewProtocols").SelectedItems[0].SubItems[5].Text);
            Ui.Field<ToolStripMenuItem>(page, "tsmiWarning").Checked = false;
            Assert.DoesNotContain(Rows(page), r => r.SubItems[5].Text == needle);
            Assert.NotEmpty(Rows(page));
        }

        // Stop ends a running check: the files not reached yet stay unchecked.
        [Fact]
        public void RunningCheckIsStopped()
        {
            ObvezaLog.startNewLog();
            var form = Open();
            var page = Ui.Field<LogCfgPageMelnemex>(form, "logView");
            var check = Ui.Field<System.ComponentModel.BackgroundWorker>(page, "bckGrnd");
            AdminEnv.WaitFor(() => !check.IsBusy);
            form.procCaseRefresh();
            Ui.Field<ToolStripStatusLabel>(page, "stopLabel").PerformClick();
            AdminEnv.WaitFor(() => !check.IsBusy);
            Assert.Contains(LogNodes(page), n => n.ImageIndex == 2);
        }

        // A closed log file with a changed byte fails the check and is marked damaged; the others
        // pass.
        [Fact]
        public void ChangedLogFileIsMarkedDamaged()
        {
            var closed = DamageClosedLog(out var bytes);
            try
            {
                var page = OpenLogs();
                Assert.Equal(8, LogNode(page, closed).ImageIndex);
                Assert.Equal(5, LogNode(page, ObvezaLog.LogFileName).ImageIndex);
            }
            finally
            {
                bytes[bytes.Length / 2] ^= 1;
                File.WriteAllBytes(closed, bytes);
            }
        }

        // Days the log list counts but whose files are gone are reported as not found, each
        // day's files once in the total of the check.
        [Fact]
        public void MissingDaysAreCountedOnceInTheCheck()
        {
            var list = Path.Combine(beltatra.Cfg.Helpers.Directories.Common.Log, "log.hash");
            var kept = File.ReadAllBytes(list);
            var days = new byte[] { 13, 10 }.Concat(System.Text.Encoding.ASCII.GetBytes("20200101")).Concat(BitConverter.GetBytes(2))
                .Concat(new byte[] { 13, 10 }).Concat(System.Text.Encoding.ASCII.GetBytes("20200102")).Concat(BitConverter.GetBytes(3));
            var content = kept.Skip(32).Concat(days).ToArray();
            File.WriteAllBytes(list, obveza.Sign.HashProxy.HashMem(content).Concat(content).ToArray());
            ObvezaLog.startNewLog();
            try
            {
                var page = OpenLogs();
                var counts = System.Text.RegularExpressions.Regex.Matches(Ui.Field<ToolStripStatusLabel>(page, "statusLog").Text, @"\d+")
                    .Cast<System.Text.RegularExpressions.Match>().Select(m => int.Parse(m.Value)).ToArray();
                Assert.Equal(new[] { LogNodes(page).Length + 5, 0, 5 }, counts);
            }
            finally
            {
                ((HashedMainLogsDirectory)ObvezaLog.MainLogsDirectory).HillLogHash(new System.Collections.Generic.List<string> { DateTime.Now.ToString("yyyyMMdd") });
            }
        }

        // Save archives the day's logs into the chosen folder (kept when Clear is off), the dialog
        // staying open on a missing folder; Print opens the preview of the open log.
        [Fact]
        public void LogsAreArchivedAndPrinted()
        {
            var page = OpenLogs();
            var folder = AdminEnv.TempFile("logs");
            Directory.CreateDirectory(folder);
            var shown = Modal.Answer(() => Ui.Field<Button>(page, "bSave").PerformClick(), d =>
            {
                var backup = (BackupLogDialog)d;
                backup.Dir = Path.Combine(folder, "missing");
                backup.DoClear = false;
                Ui.Field<Button>(backup, "bOK").PerformClick();
                Ui.When<BackupLogDialog>(b => { b.Dir = folder; Ui.Field<Button>(b, "bOK").PerformClick(); });
                return null;
            }, d => DialogResult.OK);
            Assert.True(shown.Count == 2, AdminEnv.Describe(shown));
            Assert.NotEmpty(Directory.GetFiles(folder, "*.zip"));
            Assert.True(File.Exists(ObvezaLog.LogFileName));

            page = OpenLogs();
            Ui.Field<TreeView>(page, "treeViewProtocols").SelectedNode = LogNode(page, ObvezaLog.LogFileName);
            shown = Modal.Answer(() => Ui.Field<Button>(page, "bPrint").PerformClick(), d => DialogResult.Cancel);
            Assert.Equal("Preview", shown.Single().Name);
        }

        // With a damaged closed log the archive takes every day and clears them (the dates and
        // Clear locked), so the damaged file goes into the zip and out of the log folder.
        [Fact]
        public void DamagedLogsAreArchivedAndCleared()
        {
            var closed = DamageClosedLog(out _);
            var page = OpenLogs();
            var folder = AdminEnv.TempFile("damaged");
            Directory.CreateDirectory(folder);
            Modal.Answer(() => Ui.Field<Button>(page, "bSave").PerformClick(), d =>
            {
                ((BackupLogDialog)d).Dir = folder;
                Ui.Field<Button>(d, "bOK").PerformClick();
                return null;
            });
            Assert.False(File.Exists(closed));
            Assert.NotEmpty(Directory.GetFiles(folder, "*.zip"));
        }
    

        private static User_View OpenUsers()
        {
            var form = Open();
            Ui.Call(form, "menuItemUsers_Click", null, EventArgs.Empty);
            return Ui.Field<User_View>(form, "user_View");
        }

        private static void Select(User_View view, string name) =>
            Ui.Field<ListView>(view, "listViewUsers").Items.Cast<ListViewItem>().Single(i => i.SubItems[1].Text == name).Selected = true;

        // Users: a user the administrator added gets the operator's role and the PIN request in
        // the settings dialog; the list is printed through the preview.
        [Fact]
        public void RoleAndPinAreSetAndTheListPrinted()
        {
            AdminEnv.AddUser("newbie", obveza.Tools.UserRole.Unknown);
            var view = OpenUsers();
            Select(view, "newbie");
            var shown = Modal.Answer(() => Ui.Call(view, "menuItemTune_Click", null, EventArgs.Empty), d =>
            {
                Ui.Field<ComboBox>(d, "comboBoxRole").SelectedIndex = (int)obveza.Tools.UserRole.Operator;
                Ui.Field<CheckBox>(d, "checkBoxAskPin").Checked = true;
                Ui.Field<Button>(d, "btnOk").PerformClick();
                return null;
            });
            Assert.IsType<TuneUserDialog>(shown.Single());
            var user = BeltatraUsr.GetUser("newbie");
            Assert.Equal((obveza.Tools.UserRole.Operator, true), (user.Role, user.AskPin));

            shown = Modal.Answer(() => Ui.Call(view, "menuItemPrintUsers_Click", null, EventArgs.Empty), d => DialogResult.Cancel);
            Assert.Equal("Preview", shown.Single().Name);
        }

        // The settings of the own entry are refused; the PIN request is only for operators: it is
        // cleared and disabled when another role is chosen.
        [Fact]
        public void OwnEntryIsRefusedAndPinIsForOperatorsOnly()
        {
            var view = OpenUsers();
            Select(view, "secoff");
            Assert.IsType<beltatra.Common.UI.MsgBox>(Modal.Answer(() => Ui.Call(view, "menuItemTune_Click", null, EventArgs.Empty), d => DialogResult.OK).Single());

            Select(view, "oper");
            Modal.Answer(() => Ui.Call(view, "menuItemTune_Click", null, EventArgs.Empty), d =>
            {
                var pin = Ui.Field<CheckBox>(d, "checkBoxAskPin");
                pin.Checked = true;
                Ui.Field<ComboBox>(d, "comboBoxRole").SelectedIndex = (int)obveza.Tools.UserRole.Admin;
                Assert.False(pin.Checked || pin.Enabled);
                return DialogResult.Cancel;
            });
            Assert.Equal(obveza.Tools.UserRole.Operator, BeltatraUsr.GetUser("oper").Role);
        }

        // The Error storage: a document is unloaded to a file, the storage archived (as the
        // administrator does), cleared with the report files after Yes and restored from the zip.
        [Fact]
        public void ErrorStorageIsUnloadedClearedAndRestored()
        {
            var error = BeltatraStg.Storages.Error;
            var id = AdminEnv.Insert(error, "125", data: File.ReadAllBytes(AdminEnv.Data("ufebs/ed501.xml")));
            var report = Path.Combine(beltatra.Cfg.Helpers.Directories.Common.Log, "x.rpt");
            File.WriteAllText(report, "");
            var zip = AdminEnv.TempFile("err.zip");
            beltatra.Common.Tools.StorageBackup.BackupStorage(error, zip);
            var form = Open();
            Ui.Call(form, "menuItemStorage_Click", null, EventArgs.Empty);
            var stg = Ui.Field<StgControl>(form, "stgControl");
            AdminEnv.WaitFor(() => { stg.SelectedKeys = new[] { id }; return stg.SelectedKeys != null; });

            var unloaded = AdminEnv.TempFile("rks.xml");
            Modal.Answer(() => Ui.Call(form, "menuItemUnloadRKS_Click", null, EventArgs.Empty), AdminEnv.SaveWhole, d => AdminEnv.FileName(d, unloaded));
            Assert.Contains("EDNo=\"125\"", File.ReadAllText(unloaded));

            Modal.Answer(() => Ui.Call(form, "menuItemClear_Click", null, EventArgs.Empty), d => DialogResult.Yes);
            AdminEnv.WaitFor(() => error.Find(null).Length == 0);
            Assert.False(File.Exists(report));
            Modal.Answer(() => Ui.Call(form, "menuItemRestore_Click", null, EventArgs.Empty), d => AdminEnv.FileName(d, zip));
            AdminEnv.WaitFor(() => error.Find(null).Length == 1);
        }
    

        // The software check lists the installed files as passing; a changed schema is reported
        // and the check ends with errors.
        [Fact]
        public void SoftwareIntegrityIsChecked()
        {
            var form = Open();
            Ui.Call(form, "menuItemIntegrity_Click", null, EventArgs.Empty);
            var view = Ui.Field<IntegrityView>(form, "integrity_view");
            var rows = Ui.Field<ListView>(view, "lv1");
            var check = Ui.Field<ToolStripMenuItem>(form, "menuItemIntegrity_integrityButton");
            check.PerformClick();
            Assert.NotEmpty(rows.Items);
            Assert.All(rows.Items.Cast<ListViewItem>(), r => Assert.Equal("OK", r.SubItems[1].Text));
            var ok = Ui.Field<Label>(view, "lState").Text;

            var schema = Directory.GetFiles(beltatra.Cfg.Helpers.Directories.Common.Xsd)[0];
            var bytes = File.ReadAllBytes(schema);
            File.WriteAllBytes(schema, bytes.Concat(new byte[] { 32 }).ToArray());
            try
            {
                check.PerformClick();
                Assert.Equal(1, rows.Items.Cast<ListViewItem>().Count(r => r.SubItems[1].Text != "OK"));
                Assert.NotEqual(ok, Ui.Field<Label>(view, "lState").Text);
            }
            finally
            {
                File.WriteAllBytes(schema, bytes);
            }
        }

        // The log window opens and closes from the View menu; About opens the program's card.
        [Fact]
        public void LogWindowToggleAndAbout()
        {
            AdminEnv.LogWindowToggleAndAbout(Open(), "menuItemAbout_Click");
        }
    }
}
