using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

using System.Windows.Forms;
using beltatra.Admin;
using beltatra.Cfg.ConfigMappers;
using beltatra.Cfg.EnumTypes;
using beltatra.Cfg.Helpers;
using beltatra.Stg;
using beltatra.Usr;
using obveza.Logs;
using obveza.Tools;
using obveza.Tools.UserTools;
using Xunit;
using obveza.Ufebs.Enums;
using syvelio.Ufebs;
using beltatra.Common.Tools;
using beltatra.Common.UI;
using beltatra.MELNEMEX;

namespace beltatra.Tests
{
    /// <summary>
    /// A workstation as the start leaves it for the Admin and MELNEMEX windows: the install of
    /// CfgStgRoot (CommonToolsInstall) with its configuration and operator file, the audit log, the storages from the shipped
    /// storage.desc, and the user storage holding an administrator, a security officer and an
    /// operator, the current user being the one given.
    /// </summary>
    internal static class AdminEnv
    {
        // The shipped storage.desc's folder.
        internal static readonly string DescDir =
            Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(AdminEnv).Assembly.Location), "..", "..", "Cfg"));

        // The configuration files as the other tests left them, put back by Stop.
        private static Dictionary<string, byte[]> _cfg;

        public static void Start(string userName)
        {
            var root = CommonToolsInstall.Ensure();
            _cfg = Directory.GetFiles(Directories.Common.Cfg, "*", SearchOption.AllDirectories).ToDictionary(f => f, File.ReadAllBytes);
            foreach (var dir in new[] { "Stg", "Bck" })
                if (Directory.Exists(Path.Combine(root, dir)))
                    Directory.Delete(Path.Combine(root, dir), true);
            Directory.CreateDirectory(Directories.Common.Tmp);
            // The first run's configuration, as the start writes it, with the envelope's sender
            // set and no branches or client UIC: the state the screens are tested from.
            File.Delete(Path.Combine(root, "Cfg", "arms.cfg"));
            Assert.True(beltatraCfg.Init(out var reason), reason);
            beltatraCfg.Init();
            beltatraCfg.Envelope.From = "uic:452500000000";
            beltatraCfg.Envelope.To = "";
            beltatraCfg.ClientInfo.ClientList = new string[0];
            beltatraCfg.BeltatraWorkMode = BeltatraWorkMode.Participant;
            beltatraCfg.Save();
            OperatorConfigMapper.CreateFile();
            OperatorConfigMapper.Instance.Init();
            OperatorConfigMapper.ClientInfo.Uic = "";
            OperatorConfigMapper.Instance.Save();
            OpenStorages();
            StartLog();
            BeltatraUsr.Init(Directories.Common.Stg, userName);
            AddUser("admin", UserRole.Admin);
            AddUser("secoff", UserRole.MELNEMEX);
            AddUser("oper", UserRole.Operator);
        }

        // The storages from the shipped storage.desc, as the start opens them.
        internal static void OpenStorages()
        {
            BeltatraStg.Create(DescDir);
            BeltatraStg.CreateShadowStorages();
            BeltatraStg.InitDocumentStg();
            BeltatraStg.InitMessageStg();
            BeltatraStg.InitErrorStg();
        }

        // The audit log on Root\Log, opened once for the run as the start opens it.
        private static void StartLog()
        {
            if ((ObvezaLog.MainLogsDirectory as HashedMainLogsDirectory)?.FolderName == Directories.Common.Log)
                return;
            Directory.CreateDirectory(Directories.Common.Log);
            var dir = new HashedMainLogsDirectory(Directories.Common.Log);
            ObvezaLog.initLogRecovery(dir);
            LogHash.IsMELNEMEXRecoveryState = false;
            Assert.Null(ObvezaLog.Init(dir, "Core", "beltatra"));
        }

        // A document of the given date in a storage, as the gates store one.
        public static string Insert(IStorageForGui storage, string no, string date = "2025-03-14", byte[] data = null)
        {
            var attributes = storage.CreateAttributes();
            attributes.EDAuthor = "4525000000";
            attributes.EDDate = date;
            attributes.EDNo = no;
            attributes.DocType = DocTypes.ED501;
            attributes.State = DocState.ProcessReady;
            attributes.FileName = "ed" + no + ".xml";
            var id = storage.Insert(data ?? Encoding.ASCII.GetBytes("<ED501 EDNo=\"" + no + "\"/>"), attributes);
            WaitFor(() => storage.DoesExist(id));
            return id;
        }

        public static void WaitFor(Func<bool> condition) => Assert.True(Ui.Pump(condition));

        public static void AddUser(string name, UserRole role) =>
            BeltatraUsr.AddUser(new UserInfo { UserName = name, FullName = name + " full", Role = role });

        public static void Stop()
        {
            foreach (var form in Application.OpenForms.Cast<Form>().ToArray())
                form.Dispose();
            BeltatraUsr.Done();
            BeltatraStg.Done(null);
            foreach (var file in Directory.GetFiles(Directories.Common.Cfg, "*", SearchOption.AllDirectories).Except(_cfg.Keys))
                File.Delete(file);
            foreach (var saved in _cfg)
                File.WriteAllBytes(saved.Key, saved.Value);
            beltatraCfg.Init();
        }

        // A main window as the start shows it.
        public static T Open<T>() where T : Form, new()
        {
            var form = new T();
            form.Show();
            Application.DoEvents();
            return form;
        }

        // A control as its window holds it: in a shown form.
        public static T Shown<T>(T control) where T : Control
        {
            var form = new Form { Size = new System.Drawing.Size(900, 600) };
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            form.Show();
            Application.DoEvents();
            return control;
        }

        // Mono's file dialog: the path goes in the file name box and the button beside it
        // (Open or Save) takes it.
        public static DialogResult? FileName(Form dialog, string path)
        {
            var name = dialog.Controls.OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).OrderBy(c => c.Top).First();
            name.Text = path;
            dialog.Controls.OfType<Button>().First(b => b.Visible && b.Top == name.Top).PerformClick();
            return null;
        }

        // An unload dialog (004 UnlDocDialog): the document's row saved whole to the file its
        // save dialog is given.
        public static DialogResult? SaveWhole(Form unload)
        {
            Ui.Field<ListView>(unload, "listView").Items[0].Selected = true;
            Ui.Field<Button>(unload, "btnPure").PerformClick();
            return DialogResult.Cancel;
        }

        public static string Data(string name) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", name);

        public static string TempFile(string name) => Path.Combine(Directories.Common.Tmp, name);

        // The main window's log window opens and closes from the View menu; the About handler
        // opens the program's card.
        public static void LogWindowToggleAndAbout(Form form, string aboutHandler)
        {
            Ui.Call(form, "menuItemLog_Click", null, EventArgs.Empty);
            Assert.True(beltatra.Log.UI.LogFormRev3.IsInited);
            Ui.Call(form, "menuItemLog_Click", null, EventArgs.Empty);
            Assert.False(beltatra.Log.UI.LogFormRev3.IsInited);
            var about = Modal.Answer(() => Ui.Call(form, aboutHandler, null, EventArgs.Empty), d => DialogResult.OK);
            Assert.True(about.Count == 1, Describe(about));
            Assert.IsType<AboutBox>(about[0]);
        }

        // The windows' types and texts, for a failure's message.
        public static string Describe(IEnumerable<Control> windows) =>
            string.Join("; ", windows.Select(w => w.GetType().Name + ": " + Texts(w)));

        private static string Texts(Control c) =>
            string.Join(" ", new[] { c.Text }.Concat(c.Controls.Cast<Control>().Select(Texts)).Where(s => s.Trim() != ""));

    }

    /// <summary>
    /// Answers the modal windows an action opens, in order: each answer gets the window and
    /// returns the result to close it with (null leaves it to the answer); windows beyond the
    /// answers are cancelled. Returns the windows; an answer's failure fails the call.
    /// </summary>
    internal static class Modal
    {
        public static List<Form> Answer(Action action, params Func<Form, DialogResult?>[] answers)
        {
            var seen = new List<Form>();
            Exception failure = null;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !seen.Contains(f));
                if (form == null)
                    return;
                seen.Add(form);
                var answer = seen.Count <= answers.Length ? answers[seen.Count - 1] : f => DialogResult.Cancel;
                // Answered after the tick, so that a window the answer opens gets its own tick.
                form.BeginInvoke(new Action(() =>
                {
                    try
                    {
                        var result = answer(form);
                        if (result.HasValue)
                            form.DialogResult = result.Value;
                    }
                    catch (Exception e)
                    {
                        failure = failure ?? e;
                        form.DialogResult = DialogResult.Cancel;
                    }
                }));
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
            if (failure != null)
                throw new Exception(AdminEnv.Describe(seen), failure);
            return seen;
        }
    }

    public class AdminTests : IDisposable
    {
        public AdminTests() => AdminEnv.Start("admin");

        public void Dispose() => AdminEnv.Stop();

        private static AdminForm Open() => AdminEnv.Open<AdminForm>();

        private static DialogResult? User(Form dialog, string name, string fullName)
        {
            var user = (UserDialog)dialog;
            user.UserName = name;
            user.FullName = fullName;
            return DialogResult.OK;
        }

        // Staff: the list shows the stored users; a new user is stored with no role (the security
        // officer gives it one); the full name is edited; an operator is deleted after a
        // confirmation.
        [Fact]
        public void AdministratorListsAddsEditsAndDeletesUsers()
        {
            var form = Open();
            Ui.Call(form, "menuItemViewUsers_Click", null, EventArgs.Empty);
            var view = Ui.Field<UserView>(form, "viewUsers");
            var list = Ui.Field<ListView>(view, "listViewUsers");
            Assert.Equal(new[] { "admin", "secoff", "oper" }, list.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));

            Modal.Answer(() => Ui.Call(view, "menuItemNewUser_Click", null, EventArgs.Empty), d => User(d, "oper2", "Второй"));
            Assert.Equal((UserRole.Unknown, "Второй"), (BeltatraUsr.GetUser("oper2").Role, BeltatraUsr.GetUser("oper2").FullName));

            list.Items[3].Selected = true;
            Modal.Answer(() => Ui.Call(view, "menuItemEditUser_Click", null, EventArgs.Empty), d => User(d, "oper2", "Иванов"));
            Assert.Equal("Иванов", BeltatraUsr.GetUser("oper2").FullName);

            list.Items[2].Selected = true;
            var asked = Modal.Answer(() => Ui.Call(view, "menuItemDelUser_Click", null, EventArgs.Empty), d => DialogResult.Yes);
            Assert.Single(asked);
            Assert.Null(BeltatraUsr.GetUser("oper"));
            Assert.Equal(new[] { "admin", "secoff", "oper2" }, list.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
        }
    

        private static List<Form> Delete(UserView view, string name)
        {
            var list = Ui.Field<ListView>(view, "listViewUsers");
            list.Items.Cast<ListViewItem>().Single(i => i.SubItems[1].Text == name).Selected = true;
            return Modal.Answer(() => Ui.Call(view, "menuItemDelUser_Click", null, EventArgs.Empty), d => DialogResult.Yes);
        }

        // Deleting is refused for the own account, for the last security officer and for any
        // role but operator, each with a message and no question; a new user named like the
        // current one is refused.
        [Fact]
        public void UserDeletionAndAdditionRefusals()
        {
            var view = AdminEnv.Shown(new UserView());
            view.LoadData();
            foreach (var name in new[] { "admin", "secoff" })
            {
                Assert.Single(Delete(view, name));
                Assert.NotNull(BeltatraUsr.GetUser(name));
            }
            AdminEnv.AddUser("secoff2", UserRole.MELNEMEX);
            view.LoadData();
            Assert.Single(Delete(view, "secoff"));
            Assert.NotNull(BeltatraUsr.GetUser("secoff"));

            var shown = Modal.Answer(() => Ui.Call(view, "menuItemNewUser_Click", null, EventArgs.Empty), d => User(d, "ADMIN", ""), d => DialogResult.OK);
            Assert.Equal(2, shown.Count);
            Assert.Equal(4, BeltatraUsr.GetUsers().Count());
        }
    

        private static string[] Pages(Form config) =>
            Ui.Field<TreeView>(config, "treeView").Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Tag.GetType().Name).ToArray();

        private static readonly string[] ParticipantPages =
        {
            "CommonCfgPage", "ProcCfgPage", "SKCfgPage", "SignCfgPage", "UfebsCfgPage", "SwiftCfgPage", "SwiftMxCfgPage", "OwnCfgPage",
            "ModeCfgPage", "SvkCfgPage", "TransportCfgPage", "CasTransportConfigurationPage", "LogCfgPage", "EdConfigurationPage"
        };

        // Adds a branch through its dialog (answered by Branch), fills the envelope (the receiver
        // as given) and the SVK HTTP settings and presses Save.
        private static void EditAndSave(Form config, string receiver = "uic:4525000000")
        {
            Ui.Call(Ui.Field<ProcCfgPage>(config, "pageProc"), "bNew_Click", null, EventArgs.Empty);
            Ui.Field<TextBox>(Ui.Field<SKCfgPage>(config, "pageSK"), "tbAddressTo").Text = receiver;
            var svk = Ui.Field<SvkCfgPage>(config, "pageSVK");
            foreach (var name in new[] { "tbHTTPAdrFrom", "tbHTTPAdrTo", "tbAppUser", "applicationPasswordTextBox" })
                Ui.Field<TextBox>(svk, name).Text = "http://127.0.0.1:8080/";
            Save(config);
        }

        private static void Save(Form config) => Ui.Field<Button>(config, "gBtnSaveCfg").PerformClick();

        private static DialogResult? Branch(Form dialog)
        {
            Ui.Field<MaskedTextBox>(dialog, "tbUIS").Text = "4525000001";
            Ui.Field<TextBox>(dialog, "tbName").Text = "Филиал";
            Ui.Call(dialog, "btnOk_Click", null, EventArgs.Empty);
            return null;
        }

        // The configuration dialog with the pages of the participant's work mode: a branch, the
        // envelope and the SVK settings are entered; Save creates the missing backup folder on
        // Yes; the file then holds the new values.
        [Fact]
        public void ConfigurationIsEditedCheckedAndSaved()
        {
            var result = DialogResult.None;
            var shown = Modal.Answer(() => result = new ConfigView().ShowDialog(),
                config =>
                {
                    Assert.Equal(ParticipantPages, Pages(config));
                    Ui.Field<MaskedTextBox>(Ui.Field<CommonCfgPage>(config, "pageCommon"), "mtbUis").Text = "4525000002";
                    EditAndSave(config);
                    return null;
                }, Branch, d => DialogResult.Yes);
            Assert.True(result == DialogResult.OK && shown.Count == 3, AdminEnv.Describe(shown));
            beltatraCfg.Init();
            Assert.Equal("4525000002", beltatraCfg.Processing.EdReceiver);
            Assert.Equal(new[] { "4525000001#Филиал" }, beltatraCfg.ClientInfo.ClientList);
            Assert.Equal("uic:4525000000", beltatraCfg.Envelope.To);
            Assert.True(Directory.Exists(Directories.Common.Bck));
        }

        // The ED limits kept in the configuration stay as they were when the dialog is saved
        // without their page being opened.
        [Fact]
        public void ConfigurationSaveKeepsTheEdLimitsOfAPageNotOpened()
        {
            beltatraCfg.Own.SizeCheck = true;
            beltatraCfg.Own.Size = 2000;
            beltatraCfg.Save();
            var shown = Modal.Answer(() => new ConfigView().ShowDialog(), config => { EditAndSave(config); return null; }, Branch, d => DialogResult.Yes);
            Assert.True(shown[0].DialogResult == DialogResult.OK, AdminEnv.Describe(shown));
            beltatraCfg.Init();
            Assert.Equal((true, 2000), (beltatraCfg.Own.SizeCheck, beltatraCfg.Own.Size));
        }

        // Save stops with the dialog open while the branch list is empty, and when the envelope's
        // missing receiver is not accepted (No); Cancel then leaves the file and the configuration
        // as they were. Each step runs from a later tick, on the dialog still open.
        [Fact]
        public void ConfigurationSaveStopsOnEmptyBranchesOrRefusedGaps()
        {
            var file = Path.Combine(Directories.Common.Cfg, "arms.cfg");
            var before = File.ReadAllBytes(file);
            var shown = Modal.Answer(() => Ui.Call(Open(), "menuItemViewConfig_Click", null, EventArgs.Empty),
                config =>
                {
                    Save(config);
                    Ui.When<ConfigView>(c => { EditAndSave(c, receiver: ""); Ui.When<ConfigView>(c2 => Ui.Field<Button>(c2, "gBtnCancelCfg").PerformClick()); });
                    return null;
                }, d => DialogResult.OK, Branch, d => DialogResult.Yes, d => DialogResult.No);
            Assert.True(shown.Count == 5, AdminEnv.Describe(shown));
            Assert.Equal(before, File.ReadAllBytes(file));
            Assert.Empty(beltatraCfg.ClientInfo.ClientList);
        }

        // A Save refused for the sender address, then the close box (Mono leaves DialogResult at
        // None): the refused address is dropped, so the exit's save does not write it.
        [Fact]
        public void ConfigurationClosedAfterARefusedSaveDropsItsValues()
        {
            var shown = Modal.Answer(() => new ConfigView().ShowDialog(),
                config =>
                {
                    Ui.Field<TextBox>(Ui.Field<SKCfgPage>(config, "pageSK"), "tbAddressFrom").Text = "bad-x";
                    EditAndSave(config);
                    Ui.When<ConfigView>(c => c.Close());
                    return null;
                }, Branch, d => DialogResult.Yes, d => DialogResult.OK);
            Assert.True(shown.Count == 4, AdminEnv.Describe(shown));
            Assert.Equal("uic:452500000000", beltatraCfg.Envelope.From);
        }

        // An agent gets the input and isolated exchange pages; choosing the service office on the
        // mode page rebuilds the tree with the service office page instead; Cancel restores the
        // stored mode.
        [Fact]
        public void ConfigurationPagesFollowTheWorkMode()
        {
            beltatraCfg.BeltatraWorkMode = BeltatraWorkMode.Agent;
            Modal.Answer(() => new ConfigView().ShowDialog(), config =>
            {
                Assert.Equal(new[] { "CfgPageInput", "IsolatedCfgPage" }, Pages(config).Except(ParticipantPages));
                Ui.Field<ComboBox>(Ui.Field<ModeCfgPage>(config, "pageMode"), "cbMode").SelectedIndex = 3;
                Assert.Equal(new[] { "CfgPageServiceOffice" }, Pages(config).Except(ParticipantPages));
                return DialogResult.Cancel;
            });
            Assert.Equal(BeltatraWorkMode.Participant, beltatraCfg.BeltatraWorkMode);
        }

        // A branch stored without its name and a matched UIC stored without its workplace number
        // (no '#') are saved back as they were.
        [Fact]
        public void ConfigurationWithEntriesWithoutSeparatorIsSaved()
        {
            beltatraCfg.ClientInfo.ClientList = new[] { "4525000002" };
            beltatraCfg.UicMatchingGuide.UicList = new[] { "4525000009" };
            beltatraCfg.Save();
            var shown = Modal.Answer(() => new ConfigView().ShowDialog(), config => { EditAndSave(config); return null; }, Branch, Yes);
            Assert.True(shown[0].DialogResult == DialogResult.OK, AdminEnv.Describe(shown));
            beltatraCfg.Init();
            Assert.Equal(new[] { "4525000002", "4525000001#Филиал" }, beltatraCfg.ClientInfo.ClientList);
            Assert.Equal(new[] { "4525000009" }, beltatraCfg.UicMatchingGuide.UicList);
        }

        // The SVK's HTTP address keeps an https address as entered, and a cleared one stays empty.
        [Fact]
        public void SvkHttpAddressKeepsHttpsAndStaysEmptyWhenCleared()
        {
            var svk = AdminEnv.Shown(new SvkCfgPage());
            var address = Ui.Field<TextBox>(svk, "tbHTTPAdrFrom");
            foreach (var text in new[] { "https://127.0.0.1:8443/", "" })
            {
                address.Text = text;
                Ui.Call(svk, "tbHTTPAdrTo_Leave", address, EventArgs.Empty);
                Assert.Equal(text, address.Text);
            }
        }
    

        // The UFEBS page's validation mark can be set only while the input folder's mark is
        // ticked, also as the user unticks and ticks that mark after the page has loaded.
        [Fact]
        public void UfebsValidationFollowsTheInputFoldersMark()
        {
            beltatraCfg.Ufebs.InEnabled = true;
            var page = AdminEnv.Shown(new UfebsCfgPage());
            page.LoadConfig();
            var mark = Ui.Field<CheckBox>(Ui.Field<Control>(page, "dbIn"), "chbMark");
            var validate = Ui.Field<CheckBox>(page, "cbValidate");
            Assert.True(validate.Enabled);
            mark.Checked = false;
            Assert.False(validate.Enabled);
            mark.Checked = true;
            Assert.True(validate.Enabled);
        }

        private static DialogResult? Yes(Form dialog) => DialogResult.Yes;

        // Opening the day: the new processing date and first document number are kept, every
        // storage is archived into Bck by document date, the storages are cleared and, on Yes,
        // the files of the exchange folders deleted.
        [Fact]
        public void OpenDaySetsTheDayArchivesAndClears()
        {
            AdminEnv.Insert(BeltatraStg.Storages.Input, "800000001");
            Directory.CreateDirectory(beltatraCfg.Ufebs.In);
            var old = Path.Combine(beltatraCfg.Ufebs.In, "old.xml");
            File.WriteAllText(old, "<ED/>");
            var form = Open();
            // Yes to the missing backup folder, to each exchange folder holding files, and OK to
            // the end.
            var answers = new Func<Form, DialogResult?>[] { day =>
            {
                Ui.Field<DateTimePicker>(day, "dtpProcDate").Value = new DateTime(2025, 3, 17);
                Ui.Field<TextBox>(day, "tbDocNumber").Text = "800000100";
                Ui.Field<Button>(day, "btnOk").PerformClick();
                return null;
            } }.Concat(Enumerable.Repeat<Func<Form, DialogResult?>>(Yes, 30)).ToArray();
            var shown = Modal.Answer(() => Ui.Call(form, "menuItemDayOpen_Click", null, EventArgs.Empty), answers);
            Assert.True(shown.Skip(1).All(w => w.GetType() == typeof(beltatra.Common.UI.MsgBox)), AdminEnv.Describe(shown));
            Assert.Equal(new DateTime(2025, 3, 17), OperatorConfigMapper.Processing.ProcessingDate);
            Assert.Equal(800000100, beltatraCfg.Input.DocNumberSeed);
            Assert.True(File.Exists(Path.Combine(Directories.Common.Bck, "20250314", "inp.zip")));
            AdminEnv.WaitFor(() => BeltatraStg.Storages.Input.Count == 0);
            Assert.False(File.Exists(old));
        }

        // Opening the next day keeps the document counters of the two weeks before it, also over
        // a month's end (here the one of the day before).
        [Fact]
        public void OpenDayKeepsTheCountersOfTheDaysBeforeOverAMonthEnd()
        {
            OperatorConfigMapper.Processing.ProcessingDate = new DateTime(2025, 6, 30);
            beltatra.Cfg.BeltatraSeq.Init("4525000000");
            var counter = Path.Combine(Directories.Common.EdSequence, "250630_4525000000.seqEd");
            Assert.True(File.Exists(counter));
            var form = Open();
            OpenDay(form, new DateTime(2025, 7, 1));
            Assert.Equal(new DateTime(2025, 7, 1), OperatorConfigMapper.Processing.ProcessingDate);
            Assert.True(File.Exists(counter));
        }

        // A day opened before any branch (so the operator's UIC) is set is still the processing
        // date when the next start reads the operator's file.
        [Fact]
        public void DayOpenedBeforeTheBranchesIsKeptByTheNextStart()
        {
            var form = Open();
            OpenDay(form, new DateTime(2025, 3, 17));
            OperatorConfigMapper.Instance.Init();
            OperatorConfigMapper.UseHistoricalData();
            Assert.Equal(new DateTime(2025, 3, 17), OperatorConfigMapper.Processing.ProcessingDate);
        }

        /// <summary>
        /// Opens the day through the window's open-day dialog, with no archiving or clearing.
        /// </summary>
        private static void OpenDay(Form form, DateTime date) =>
            Modal.Answer(() => Ui.Call(form, "menuItemDayOpen_Click", null, EventArgs.Empty), day =>
            {
                Ui.Field<DateTimePicker>(day, "dtpProcDate").Value = date;
                foreach (var step in new[] { "cbArchStg", "cbClearStg", "cbClearDir" })
                    Ui.Field<CheckBox>(day, step).Checked = false;
                Ui.Field<Button>(day, "btnOk").PerformClick();
                return null;
            }, d => DialogResult.OK);

        // Archive and clear from the File menu: the dialog runs each step at once; clearing
        // the storages by date removes only that day's documents.
        [Fact]
        public void StoragesAreArchivedAndClearedFromTheMenu()
        {
            var input = BeltatraStg.Storages.Input;
            AdminEnv.Insert(input, "800000001");
            var kept = AdminEnv.Insert(input, "800000002", "2025-03-15");
            var form = Open();
            Modal.Answer(() => Ui.Call(form, "miArchStg_Click", null, EventArgs.Empty), prm =>
            {
                Ui.Field<Button>(prm, "bArchStg").PerformClick();
                Ui.Field<RadioButton>(prm, "rbClearDate").Checked = true;
                Ui.Field<DateTimePicker>(prm, "dtpClearDate").Value = new DateTime(2025, 3, 14);
                Ui.Field<Button>(prm, "bClearStg").PerformClick();
                return DialogResult.Cancel;
            }, Yes, d => DialogResult.OK, d => DialogResult.OK);
            Assert.True(File.Exists(Path.Combine(Directories.Common.Bck, "20250315", "inp.zip")));
            AdminEnv.WaitFor(() => input.Count == 1);
            Assert.True(input.DoesExist(kept));
        }

        // The archive and clear settings show as stored (all, of a date, before a date), also
        // after the synchronise box was ticked in a showing that was then closed.
        [Fact]
        public void ArchiveAndClearSettingsShowAsStoredAfterAClosedSynchroTick()
        {
            var form = Open();
            Modal.Answer(() => Ui.Call(form, "miArchStg_Click", null, EventArgs.Empty), prm =>
            {
                Ui.Field<CheckBox>(prm, "cbSynchro").Checked = true;
                return DialogResult.Cancel;
            });
            BeltatraUsr.Options.Set("OpenDay", "prms", "2#0#1#0");
            bool[] shown = null;
            Modal.Answer(() => Ui.Call(form, "miArchStg_Click", null, EventArgs.Empty), prm =>
            {
                shown = new[] { "rbArchAll", "rbClearDate", "rbClearDirBefore" }.Select(n => Ui.Field<RadioButton>(prm, n).Checked).ToArray();
                return DialogResult.Cancel;
            });
            Assert.Equal(new[] { true, true, true }, shown);
        }
    

        // Storages: six tabs on the six storages; a document is unloaded to a file, the storage
        // archived to a zip, cleared after Yes and restored from the zip.
        [Fact]
        public void StoragesAreViewedUnloadedArchivedClearedAndRestored()
        {
            var input = BeltatraStg.Storages.Input;
            var id = AdminEnv.Insert(input, "800000001");
            var form = Open();
            Ui.Call(form, "menuItemViewStg_Click", null, EventArgs.Empty);
            var view = Ui.Field<StorageView>(form, "viewStorages");
            Assert.Equal(new IStorageForGui[] { input, BeltatraStg.Storages.Accept, BeltatraStg.Storages.Send, BeltatraStg.Storages.Receive, BeltatraStg.Storages.Ticket, BeltatraStg.Storages.Error },
                new[] { "ctrInp", "ctrAcp", "ctrSnd", "ctrRcv", "ctrTck", "ctrErr" }.Select(c => Ui.Field<StgControl>(view, c).Storage));
            var inp = Ui.Field<StgControl>(view, "ctrInp");
            AdminEnv.WaitFor(() => { inp.SelectedKeys = new[] { id }; return inp.SelectedKeys != null; });

            var unloaded = AdminEnv.TempFile("unloaded.xml");
            Modal.Answer(() => Ui.Call(view, "ToolStripMenuItemUnload_Click", null, EventArgs.Empty),
                AdminEnv.SaveWhole, d => AdminEnv.FileName(d, unloaded));
            Assert.Equal("<ED501 EDNo=\"800000001\"/>", File.ReadAllText(unloaded));

            var zip = Path.Combine(Directories.Common.Tmp, "inp.zip");
            Modal.Answer(() => Ui.Call(view, "menuItemBackup_Click", null, EventArgs.Empty), d => AdminEnv.FileName(d, zip));
            Assert.True(File.Exists(zip));
            Modal.Answer(() => Ui.Call(view, "menuItemClear_Click", null, EventArgs.Empty), Yes);
            AdminEnv.WaitFor(() => input.Count == 0);
            Modal.Answer(() => Ui.Call(view, "menuItemRestore_Click", null, EventArgs.Empty), d => AdminEnv.FileName(d, zip), Yes);
            AdminEnv.WaitFor(() => input.Find(null).Length == 1);
            input.SelectAttributes(input.Find(null)[0], out var restored);
            Assert.Equal("800000001", restored.EDNo);
        }
    

        // Restore asks with the archive's description (storage, time, count) on a line of its
        // own above the question.
        [Fact]
        public void RestoreAsksWithTheArchivesDescriptionAboveTheQuestion()
        {
            var input = BeltatraStg.Storages.Input;
            AdminEnv.Insert(input, "800000001");
            var zip = AdminEnv.TempFile("inp.zip");
            StorageBackup.BackupStorage(input, zip);
            var form = Open();
            Ui.Call(form, "menuItemViewStg_Click", null, EventArgs.Empty);
            var view = Ui.Field<StorageView>(form, "viewStorages");
            string question = null;
            Modal.Answer(() => Ui.Call(view, "menuItemRestore_Click", null, EventArgs.Empty),
                d => AdminEnv.FileName(d, zip), d => { question = Ui.Field<Label>(d, "msgBoxText").Text; return DialogResult.No; });
            Assert.EndsWith(", записей: 1\nВосстановить хранилище из архива?", question);
        }
    

        // Transform to UFEBS (File menu): a received signature envelope is opened and its ED
        // saved out of the envelope.
        [Fact]
        public void EnvelopeIsUnloadedToUfebs()
        {
            var form = Open();
            var ed = AdminEnv.TempFile("ed.xml");
            var shown = Modal.Answer(() => Ui.Call(form, "menuItemUnload_Click", null, EventArgs.Empty),
                d => AdminEnv.FileName(d, AdminEnv.Data("ufebs/sigenvelope.xml")), AdminEnv.SaveWhole, d => AdminEnv.FileName(d, ed));
            Assert.IsType<UnlDocDialog>(shown[1]);
            Assert.Contains("EDNo=\"125\"", File.ReadAllText(ed));
        }

        // Backups: a storage archive opens read-only in the backup storage, shown with its name.
        [Fact]
        public void BackupArchiveIsOpened()
        {
            var zip = AdminEnv.TempFile("arch.zip");
            AdminEnv.Insert(BeltatraStg.Storages.Input, "800000007");
            StorageBackup.BackupStorage(BeltatraStg.Storages.Input, zip);
            var form = Open();
            Ui.Call(form, "menuItemViewBck_Click", null, EventArgs.Empty);
            var view = Ui.Field<BackupView>(form, "viewBackup");
            Modal.Answer(() => Ui.Call(view, "OpenBackup_ToolStripMenuItem_Click", null, EventArgs.Empty), d => AdminEnv.FileName(d, zip));
            Assert.Equal(BeltatraStg.Storages.Backup, Ui.Field<StgControl>(view, "ctrBck").Storage);
            Assert.Equal(1, BeltatraStg.Storages.Backup.Count);
            Assert.Equal(zip, Ui.Field<Label>(view, "labelTop").Text);
        }

        // Exchange folders: a folder path whose start is replaced by an existing folder changes on
        // Apply; one whose new folder does not exist keeps its old path.
        [Fact]
        public void ExchangeFoldersAreRenamed()
        {
            var root = Directories.Root;
            var moved = Path.Combine(root, "Exg2");
            Directory.CreateDirectory(Path.Combine(moved, "ufebs", "cli"));
            var outFolder = beltatraCfg.Ufebs.Out;
            var form = new beltatra.Admin.ChangeFoldersForm();
            Ui.Field<TextBox>(form, "textBoxReplace").Text = Path.Combine(root, "Exg");
            Ui.Field<TextBox>(form, "textBoxReplaceFor").Text = moved;
            Assert.Equal(DialogResult.OK, Modal.Answer(() => form.ShowDialog(), d => { Ui.Field<Button>(d, "btnOk").PerformClick(); return null; }).Single().DialogResult);
            beltatraCfg.Init();
            Assert.Equal(Path.Combine(moved, "ufebs", "cli"), beltatraCfg.Ufebs.In);
            Assert.Equal(outFolder, beltatraCfg.Ufebs.Out);
        }

        // The log window opens and closes from the View menu; About opens the program's card.
        [Fact]
        public void LogWindowToggleAndAbout()
        {
            AdminEnv.LogWindowToggleAndAbout(Open(), "menuItemHelpAbout_Click");
        }

        // On opening, documents older than the administrator's days are offered for deletion;
        // Yes deletes them and keeps the newer ones.
        [Fact]
        public void OldDocumentsAreOfferedForDeletionOnOpening()
        {
            var input = BeltatraStg.Storages.Input;
            AdminEnv.Insert(input, "800000001", DateTime.Today.AddYears(-1).ToString("yyyy-MM-dd"));
            var fresh = AdminEnv.Insert(input, "800000002", DateTime.Today.ToString("yyyy-MM-dd"));
            beltatraCfg.GatePrm.NotificationParameters.daysAdmin = 30;
            var shown = Modal.Answer(() => Open(), Yes, d => DialogResult.OK);
            Assert.IsType<ExitForm>(shown[0]);
            AdminEnv.WaitFor(() => input.Find(null).SequenceEqual(new[] { fresh }));
        }
    }

    /// <summary>
    /// The first run's user registration (012 InstallDialog), which the start shows while the
    /// user list is empty.
    /// </summary>
    public class InstallDialogTests
    {
        private static DialogResult? Add(Form install) { Ui.Field<Button>(install, "btnAdd").PerformClick(); return null; }

        private static DialogResult? User(Form dialog, string name)
        {
            ((UserDialog)dialog).UserName = name;
            return DialogResult.OK;
        }

        // The first user added is the administrator, the second the security officer; closing
        // is refused (with a message) until both exist, then OK hands both back.
        [Fact]
        public void FirstRunRegistersTheAdministratorThenTheSecurityOfficer()
        {
            CfgStgRoot.Ensure();
            var install = new InstallDialog { Users = new UserInfo[0] };
            var shown = Modal.Answer(() => Assert.Equal(DialogResult.OK, install.ShowDialog()), d =>
            {
                Add(d);
                Ui.Field<Button>(d, "btnCancel").PerformClick();
                Assert.True(d.Visible);
                Add(d);
                Ui.Field<Button>(d, "btnOk").PerformClick();
                return null;
            }, d => User(d, "admin"), d => DialogResult.OK, d => User(d, "secoff"));
            Assert.IsType<beltatra.Common.UI.MsgBox>(shown[2]);
            Assert.Equal(new[] { ("admin", UserRole.Admin), ("secoff", UserRole.MELNEMEX) }, install.Users.Select(u => (u.UserName, u.Role)));
            Assert.True(install.Modified);
        }
    }
}
