using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using beltatra.Cfg;
using beltatra.Cfg.Helpers;
using beltatra.Stg;
using obveza.Ufebs.Enums;
using syvelio.Ufebs;
using beltatra.Common.Tools.XmlValidation;
using beltatra.Common.UI;
using beltatra.Usr;
using obveza.Sign;
using obveza.Tools;
using obveza.Tools.UserTools;
using obveza.Common.Ui.Forms;
using obveza.Logs;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace beltatra.Tests
{
    /// <summary>
    /// Drives 004's screens as a user would: modal dialogs are answered from a timer that runs in
    /// their own message loop; private handlers are raised by name.
    /// </summary>
    internal static class Ui
    {
        private static bool _installed;

        /// <summary>
        /// The install that the screens read: 003's test install (schemas, Tmp, Bin\arms.hash and
        /// the validators loaded from it as the start loads them), with 004's assembly in Bin and
        /// in arms.hash.
        /// </summary>
        public static void Install()
        {
            SignIn();
            if (_installed) return;
            CommonToolsInstall.Ensure();
            var hashes = new obveza.Tools.HashMap(Path.Combine(Directories.Common.Bin, "arms.hash"), "arms.hash", new SignaturaHashCalculator());
            hashes.Load();
            var module = typeof(DocBrowser).Assembly.Location;
            hashes["Bin\\" + Path.GetFileName(module)] = HashProxy.HashFile(CopyTo(module, Directories.Common.Bin));
            hashes.Save();
            _installed = true;
        }

        /// <summary>
        /// The current OS user signed in as the start does, registered as MELNEMEX in the user
        /// storage under Stg (other tests empty Stg, so this runs before each test).
        /// </summary>
        public static void SignIn()
        {
            CfgStgRoot.Ensure();
            BeltatraUsr.Init(Directories.Common.Stg, UserTools.CurrentUserName);
            if (BeltatraUsr.GetUser(UserTools.CurrentUserName) == null)
                BeltatraUsr.AddUser(new UserInfo { UserName = UserTools.CurrentUserName, FullName = "Тестовый пользователь", Role = UserRole.MELNEMEX });
        }

        private static string CopyTo(string file, string folder)
        {
            var copy = Path.Combine(folder, Path.GetFileName(file));
            File.Copy(file, copy, true);
            return copy;
        }

        /// <summary>
        /// Runs answer on the first visible form of type T (and matching pick) once it shows.
        /// </summary>
        public static void When<T>(Action<T> answer, Func<T, bool> pick = null) where T : Form
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (pick == null || pick(f)));
                if (form == null) return;
                timer.Stop();
                timer.Dispose();
                answer(form);
            };
            timer.Start();
        }

        public static object Call(object target, string method, params object[] args) =>
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .Invoke(target, args);

        public static T Field<T>(object target, string name)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (field != null) return (T)field.GetValue(target);
            }
            throw new MissingFieldException(target.GetType().Name, name);
        }

        /// <summary>
        /// Closes a modal window that no answer expects after it has stood three seconds, and
        /// records its text, so that a test fails instead of hanging.
        /// </summary>
        public static Timer Guard(System.Collections.Generic.List<string> unexpected)
        {
            var seen = new System.Collections.Generic.Dictionary<Form, DateTime>();
            var timer = new Timer { Interval = 500 };
            timer.Tick += (s, e) =>
            {
                foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal).ToArray())
                {
                    if (!seen.ContainsKey(form)) seen[form] = DateTime.Now;
                    else if (DateTime.Now - seen[form] > TimeSpan.FromSeconds(3))
                    {
                        unexpected.Add(form.GetType().Name + ": " + string.Join(" | ", All(form).Select(c => c.Text).Where(x => !string.IsNullOrEmpty(x))));
                        form.DialogResult = DialogResult.Cancel;
                        form.Close();
                    }
                }
            };
            timer.Start();
            return timer;
        }

        /// <summary>
        /// Answers the next Mono file dialog with path and its Save (or Open) button.
        /// </summary>
        public static void SaveAs(string path)
        {
            When<Form>(dialog =>
            {
                var boxes = All(dialog).OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
                foreach (var box in boxes) box.Text = path;
                All(dialog).OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open" || b.Text == "Сохранить").PerformClick();
            }, f => f.GetType().Name == "DialogForm");
        }

        public static System.Collections.Generic.IEnumerable<Control> All(Control parent) =>
            parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        public static string Data(string name) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "commonui", name);

        public static string TempFile() => Path.Combine(Path.GetTempPath(), "commonui-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Pumps messages until condition holds or ten seconds pass.
        /// </summary>
        public static bool Pump(Func<bool> condition)
        {
            for (var i = 0; i < 200 && !condition(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            return condition();
        }
    }

    public class CommonUiTests
    {
        public CommonUiTests() => Ui.Install();

        // Ask with MsgBox: a plain MsgBox.Show in a namespace under beltatra that imports both
        // message boxes is 004's box; its Yes answers.
        [Fact]
        public void MsgBoxAsksAndReturnsTheAnswer()
        {
            Ui.When<beltatra.Common.UI.MsgBox>(box => Ui.Field<Button>(box, "yesButton").PerformClick());
            Assert.Equal(DialogResult.Yes, MsgBox.Show("Удалить?", "Вопрос", MessageBoxButtons.YesNo, MessageBoxIcon.Question));
        }

        // The box keeps only the buttons of its set, and the chosen default button has the focus.
        [Fact]
        public void MsgBoxKeepsTheButtonsOfItsSetAndFocusesTheDefault()
        {
            string[] shown = null;
            Control focused = null;
            Ui.When<beltatra.Common.UI.MsgBox>(box =>
            {
                shown = Ui.All(box).OfType<Button>().Where(b => b.Parent != null && b.Visible).Select(b => b.Text).OrderBy(s => s).ToArray();
                focused = box.ActiveControl;
                box.DialogResult = DialogResult.No;
            });
            MsgBox.Show("Продолжить?", "Вопрос", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            Assert.Equal(new[] { "Да", "Нет" }, shown);
            Assert.Equal("Нет", focused.Text);

            Ui.When<beltatra.Common.UI.MsgBox>(box =>
            {
                shown = Ui.All(box).OfType<Button>().Where(b => b.Parent != null && b.Visible).Select(b => b.Text).OrderBy(s => s).ToArray();
                box.DialogResult = DialogResult.OK;
            });
            Assert.Equal(DialogResult.OK, MsgBox.Show("Готово", "", MessageBoxButtons.OKCancel));
            Assert.Equal(new[] { "ОК", "Отмена" }, shown);
        }

        // Enter in the common message box confirms: OK, Yes or Retry, not Cancel.
        [Fact]
        public void CommonMsgBoxConfirmsOnEnter()
        {
            foreach (var (buttons, confirm) in new[] { (MessageBoxButtons.OKCancel, DialogResult.OK), (MessageBoxButtons.YesNoCancel, DialogResult.Yes), (MessageBoxButtons.RetryCancel, DialogResult.Retry) })
            {
                Ui.When<obveza.Common.Ui.Forms.MsgBox>(box => Ui.Call(box, "ProcessDialogKey", Keys.Enter));
                Assert.Equal(confirm, obveza.Common.Ui.Forms.MsgBox.Show("Сохранить?", "Вопрос", buttons));
            }
        }

        // Show an error and save its text: the box shows action and text, the full view offers
        // Save, and the file holds the product, the machine and user, the source and action, the
        // text and the stack.
        [Fact]
        public void ErrorBoxShowsTheErrorAndSavesItsText()
        {
            var file = Ui.TempFile() + ".error";
            string title = null, action = null, text = null;
            Ui.When<ErrorBox>(box =>
            {
                title = Ui.Field<Control>(box, "tpTitle").Text;
                action = Ui.Field<Control>(box, "tpAction").Text;
                text = Ui.Field<Control>(box, "tpText").Text;
                Ui.Field<Button>(box, "btnDetail").PerformClick();
                Ui.SaveAs(file);
                Ui.Field<Button>(box, "btnSave").PerformClick();
                Ui.Field<Button>(box, "btnDetail").PerformClick();
                box.Close();
            });
            ErrorBox.Show("Выгрузка ЭС", "Нет доступа к каталогу");
            Assert.Equal(("Ошибка", "Выгрузка ЭС", "Нет доступа к каталогу"), (title, action, text));
            var lines = File.ReadAllLines(file, System.Text.Encoding.GetEncoding(1251));
            Assert.StartsWith(beltatraRes.Product, lines[0]);
            Assert.Equal("Компьютер: " + Environment.MachineName + "   Пользователь: " + UserTools.CurrentUserName, lines[1]);
            Assert.EndsWith("Действие: Выгрузка ЭС", lines[2]);
            Assert.Equal("Сообщение: Нет доступа к каталогу", lines[3]);
            Assert.Contains(lines, l => l.Contains(nameof(ErrorBoxShowsTheErrorAndSavesItsText)));
        }

        // A dialog's title panel draws its icon in the left upper corner, before its text.
        [Fact]
        public void GradientPanelDrawsItsIconInTheUpperLeftCorner()
        {
            using (var square = new System.Drawing.Bitmap(16, 16))
            using (var drawn = new System.Drawing.Bitmap(300, 40))
            {
                using (var g = System.Drawing.Graphics.FromImage(square))
                    g.Clear(System.Drawing.Color.Red);
                var panel = new beltatra.Common.UI.ExtendedControls.GradientPanel
                {
                    Size = drawn.Size, Dock = DockStyle.Top, Text = "Ошибка", Icon = System.Drawing.Icon.FromHandle(square.GetHicon())
                };
                panel.DrawToBitmap(drawn, panel.ClientRectangle);
                Assert.Equal(System.Drawing.Color.Red.ToArgb(), drawn.GetPixel(10, 10).ToArgb());
            }
        }

        // Show progress: Show starts the bar, Step and Set move it and change the text; after
        // Close the box is gone and further steps are ignored.
        [Fact]
        public void WaitBoxShowsProgressUntilClosed()
        {
            WaitBox.Show("Архивирование", 4);
            WaitBox.Step();
            WaitBox.Step("Каталог Snd");
            var box = Application.OpenForms.OfType<WaitBox>().Single();
            Assert.True(box.Visible);
            Assert.Equal((2, "Каталог Snd"), (Ui.Field<ProgressBar>(box, "pbWait").Value, Ui.Field<Label>(box, "lbWait").Text));
            WaitBox.Set("Каталог Rcv", 4);
            Assert.Equal(4, Ui.Field<ProgressBar>(box, "pbWait").Value);
            WaitBox.Close();
            Assert.True(box.IsDisposed);
            WaitBox.Step("после закрытия");
            WaitBox.Show("Архивирование", 1);
            Assert.NotSame(box, Application.OpenForms.OfType<WaitBox>().Single());
            WaitBox.Close();
        }

        // The About box lists the installed modules from arms.hash with their versions, and its
        // full view saves the system information, the module list and the disks.
        [Fact]
        public void AboutBoxListsTheModulesAndSavesTheSystemInformation()
        {
            var file = Ui.TempFile() + ".info";
            string[] module = null;
            Ui.When<AboutBox>(box =>
            {
                var item = Ui.Field<ListView>(box, "lvModuleInfo").Items.Cast<ListViewItem>().Single(i => i.Text == "beltatra.Common.UI.dll");
                module = item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray();
                Ui.Field<Button>(box, "btnDetail").PerformClick();
                Ui.SaveAs(file);
                Ui.Field<Button>(box, "btnSave").PerformClick();
                Ui.Field<Button>(box, "btnDetail").PerformClick();
                box.Close();
            });
            AboutBox.Execute();
            Assert.Equal("beltatra.Common.UI.dll", module[0]);
            Assert.Equal(typeof(AboutBox).Assembly.GetName().Version.ToString(), module[2]);
            var report = File.ReadAllText(file, System.Text.Encoding.GetEncoding(1251));
            Assert.StartsWith("Сведения о системе", report);
            Assert.Matches(@"MemTotal: \d+ kB", report);
            Assert.Contains("beltatra.Common.UI.dll\t" + module[1] + "\t" + module[2], report);
            Assert.Contains("Disks:", report);
        }

        // Add a user: the role is shown, the picker lists the system's users and its choice
        // fills the name; in edit mode the name stays fixed and the picker is hidden.
        [Fact]
        public void UserDialogTakesTheUserPickedFromTheSystemList()
        {
            var users = UserTools.GetUsers().ToArray();
            var dialog = new UserDialog(UserRole.Admin, false);
            string[] listed = null;
            Ui.When<UserDialog>(d =>
            {
                Ui.When<GetUserForm>(picker =>
                {
                    var list = Ui.Field<ListView>(picker, "listViewUsers");
                    listed = list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
                    list.Items[0].Selected = true;
                    Ui.Field<Button>(picker, "btnOk").PerformClick();
                });
                Ui.Field<Button>(d, "btnUserSelect").PerformClick();
                d.FullName = "Иванов И. И.";
                Ui.Field<Button>(d, "btnOk").PerformClick();
            });
            Assert.Equal(DialogResult.OK, dialog.ShowDialog());
            Assert.Equal(users, listed);
            Assert.Equal((users[0], "Иванов И. И."), (dialog.UserName, dialog.FullName));
            Assert.Equal(UserTools.GetUserRoleName(UserRole.Admin), Ui.Field<TextBox>(dialog, "tbRole").Text);

            var edit = new UserDialog(UserRole.MELNEMEX, true) { UserName = users[0] };
            Assert.False(Ui.Field<Button>(edit, "btnUserSelect").Visible);
            Assert.True(Ui.Field<TextBox>(edit, "tbUserName").ReadOnly);
        }

        // Export a received document: its row shows the envelope's KA; the document is saved
        // without its envelope and the KA alone, and each export is logged.
        [Fact]
        public void UnlDocDialogExportsTheDocumentAndItsSignature()
        {
            var doc = new beltatra.Common.Tools.UnlDoc { Filename = "ed508.xml" };
            Assert.Null(doc.Preparse(new MemoryStream(File.ReadAllBytes(Ui.Data("sig508.xml")))));
            string[] row = null;
            bool zkEnabled = true;
            string saved = Ui.TempFile(), ka = Ui.TempFile();
            Ui.When<UnlDocDialog>(d =>
            {
                var list = Ui.Field<ListView>(d, "listView");
                row = list.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray();
                list.Items[0].Selected = true;
                zkEnabled = Ui.Field<Button>(d, "btnZK").Enabled;
                Ui.SaveAs(saved);
                Ui.Field<Button>(d, "btnPure").PerformClick();
                Ui.SaveAs(ka);
                Ui.Field<Button>(d, "btnKA").PerformClick();
                d.Close();
            });
            new UnlDocDialog(doc).ShowDialog();
            Assert.Equal(new[] { "508", "4583001999", "*", "" }, new[] { row[1], row[3], row[4], row[5] });
            Assert.False(zkEnabled);
            Assert.Contains("<ed:ED508", File.ReadAllText(saved));
            Assert.DoesNotContain("SigEnvelope", File.ReadAllText(saved));
            Assert.Equal("MAC-OF-ED508", File.ReadAllText(ka + ".ka.p7s"));
        }

        private static readonly Type ViewerType = typeof(DocBrowser).Assembly.GetType("beltatra.Common.UI.DocBrowserForm");

        internal static Form Viewer() => (Form)ViewerType.GetProperty("Viewer", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);

        internal static string[] Shown() => (string[])ViewerType.GetField("arrStr").GetValue(Viewer());

        // The report id of the last transform: table view ends in "_T".
        private static string ReportId()
        {
            var report = (string)typeof(DocBrowser).GetProperty("strRepName", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            var text = File.ReadAllText(report, System.Text.Encoding.GetEncoding(1251));
            return text.Substring(text.IndexOf("<reportId>") + 10).Split('<')[0];
        }

        // Browse a document: the file is checked and shown as its report; the table and plain
        // views transform it again; the search finds a line whatever its case; Print opens the
        // preview of the report.
        [Fact]
        public void DocBrowserShowsTheDocumentInBothViewsFindsTextAndPrints()
        {
            DocBrowser.ShowFile(Ui.Data("ed511.xml"));
            var viewer = Viewer();
            try
            {
                Assert.Contains(Shown(), l => l.Contains("ED number: 511, date: 02.06.2025"));
                Ui.Call(viewer, "procPacketTable");
                Assert.Equal("ED511_T", ReportId());
                Assert.True(Ui.Field<ToolStripButton>(viewer, "toolBarBtnTable").Checked);
                Ui.Call(viewer, "procPacketDetail");
                Assert.Equal("ED511", ReportId());

                Ui.Call(viewer, "procWinSearch");
                var search = Ui.Field<FormSearchDialog>(viewer, "FindPanel");
                Ui.Field<ComboBox>(search, "cbFind").Text = "tax id";
                Ui.Field<Button>(search, "btnSearch").PerformClick();
                var list = Ui.Field<ListView>(viewer, "listView");
                Assert.StartsWith("Tax ID", Shown()[list.SelectedIndices[0]]);

                var previewed = false;
                Ui.When<Form>(f => { previewed = true; f.Close(); }, f => f.Name == "Preview");
                Ui.Call(viewer, "procPrint");
                Assert.True(previewed);
            }
            finally
            {
                viewer.Close();
            }
            Assert.Null(Viewer());
            Assert.Equal("False", BeltatraUsr.Options.Get("DocBrowser", "TableView", ""));
        }

        // A document that its schema refuses is shown as an error page: the message, then the
        // document's own text.
        [Fact]
        public void DocBrowserShowsARefusedDocumentWithTheReason()
        {
            var file = Ui.TempFile();
            File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<ed:ED511 xmlns:ed=\"urn:cbr-ru:ed:v2.0\" EDNo=\"A1\" EDDate=\"2025-06-02\" EDAuthor=\"4525000000\"/>\n");
            DocBrowser.ShowFile(file);
            try
            {
                var lines = Shown();
                Assert.Equal("Неверный формат сообщения:", lines[1]);
                Assert.Contains("EDNo", lines[3]);
                Assert.Contains(lines, l => l.StartsWith("<ed:ED511"));
            }
            finally
            {
                Viewer().Close();
            }
        }

        // A report without pages opens an empty viewer, and the next document is shown in it.
        [Fact]
        public void DocBrowserShowsAnEmptyReportAndThenTheNextDocument()
        {
            var report = Ui.TempFile();
            File.WriteAllText(report, "<report/>");
            var unexpected = new System.Collections.Generic.List<string>();
            using (Ui.Guard(unexpected))
            {
                DocBrowser.ShowReport(report);
                DocBrowser.ShowFile(Ui.Data("ed511.xml"));
            }
            try
            {
                Assert.Empty(unexpected);
                Assert.Contains(Shown(), l => l.Contains("ED number: 511"));
            }
            finally
            {
                Viewer().Close();
            }
        }
    }

    /// <summary>
    /// A storage in StgControl, as 001's storage view shows it: the input storage built by
    /// BeltatraStg from the shipped storage.desc, documents inserted as the gates insert them.
    /// </summary>
    public class StgControlTests : IDisposable
    {
        private static readonly string DescDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "Cfg");
        private readonly Form _host = new Form { Size = new System.Drawing.Size(900, 500) };
        private readonly StgControl _control = new StgControl { Dock = DockStyle.Fill };
        private readonly beltatra.Stg.IStorageForGui _storage;
        private readonly System.Collections.Generic.List<string> _unexpected = new System.Collections.Generic.List<string>();
        private readonly Timer _guard;

        public StgControlTests()
        {
            _guard = Ui.Guard(_unexpected);
            CfgStgRoot.Ensure();
            if (Directory.Exists(Directories.Common.Stg))
                Directory.Delete(Directories.Common.Stg, true);
            Ui.Install();
            BeltatraStg.Create(DescDir);
            BeltatraStg.CreateShadowStorages();
            BeltatraStg.InitDocumentStg();
            _storage = BeltatraStg.Storages.Input;
            _host.Controls.Add(_control);
            _control.Storage = _storage;
            _control.ApplyOptionsControl("StorageView", "Inp");
            _control.IsActive = true;
            _host.Show();
        }

        public void Dispose()
        {
            _guard.Dispose();
            _host.Close();
            BeltatraStg.Done(null);
            Assert.Empty(_unexpected);
        }

        private string Insert(string no, string author = "4525000000", DocTypes type = DocTypes.ED511, DocState state = DocState.ProcessReady)
        {
            var attributes = _storage.CreateAttributes();
            attributes.EDNo = no;
            attributes.EDDate = "2025-06-02";
            attributes.EDAuthor = author;
            attributes.DocType = type;
            attributes.State = state;
            attributes.FileName = "ed" + no + ".xml";
            var id = _storage.Insert(File.ReadAllBytes(Ui.Data("ed511.xml")), attributes);
            Assert.True(Ui.Pump(() => _storage.DoesExist(id)));
            return id;
        }

        private ListView List => Ui.Field<ListView>(_control, "lvStorage");

        private string[] Column(string name)
        {
            var index = List.Columns.IndexOfKey(name);
            return List.Items.Cast<ListViewItem>().Select(i => i.SubItems[index].Text).ToArray();
        }

        private void Load(int count)
        {
            _control.LoadData();
            Assert.True(Ui.Pump(() => _control.RecordsCount == count));
        }

        // Show a storage: the records load, a record the storage adds appears by itself, and a
        // column header click sorts up, then down.
        [Fact]
        public void StgControlLoadsFollowsTheStorageAndSorts()
        {
            Insert("300000003");
            Insert("300000001");
            Load(2);
            Insert("300000002");
            Assert.True(Ui.Pump(() => _control.RecordsCount == 3));
            var header = new ColumnClickEventArgs(List.Columns.IndexOfKey("EDNO"));
            Ui.Call(_control, "lvStorage_ColumnClick", List, header);
            Assert.Equal(new[] { "300000001", "300000002", "300000003" }, Column("EDNO"));
            Ui.Call(_control, "lvStorage_ColumnClick", List, header);
            Assert.Equal(new[] { "300000003", "300000002", "300000001" }, Column("EDNO"));
        }

        // A record the storage adds is counted in the list's record count.
        [Fact]
        public void StgControlCountsARecordTheStorageAdds()
        {
            Insert("300000001");
            Load(1);
            Insert("300000002");
            Assert.True(Ui.Pump(() => _control.RecordsCount == 2));
            Assert.True(Ui.Pump(() => Ui.Field<ToolStripLabel>(_control, "labelCount").Text == "2"));
        }

        // Choose the columns: the dialog's choice is shown, stored in the user's options and
        // applied again to the next control.
        [Fact]
        public void StgControlShowsTheChosenColumnsAndKeepsThem()
        {
            Insert("300000001");
            Load(1);
            Ui.When<CaseColumnsDialog>(d =>
            {
                var box = Ui.Field<CheckedListBox>(d, "chlBox");
                Ui.Field<Button>(d, "btnSpill").PerformClick();
                box.SetItemChecked(box.Items.IndexOf("Номер ЭД"), true);
                box.SetItemChecked(box.Items.IndexOf("Состояние"), true);
                Ui.Field<Button>(d, "btnOk").PerformClick();
            });
            Ui.Call(_control, "mICase_Click", null, EventArgs.Empty);
            Assert.Equal(new[] { "", "EDNO", "STATE" }, List.Columns.Cast<ColumnHeader>().Select(c => c.Name ?? "").ToArray());
            _control.StoreOptionsControl("StorageView", "Inp");

            var next = new StgControl { Storage = _storage };
            next.ApplyOptionsControl("StorageView", "Inp");
            Assert.Equal(3, Ui.Field<ListView>(next, "lvStorage").Columns.Count);
        }

        // The record number moved down in the columns dialog: a record the storage changes is
        // still shown changed.
        [Fact]
        public void StgControlFollowsAChangeWhenTheRecordNumberIsNotTheFirstColumn()
        {
            var id = Insert("300000001");
            Load(1);
            Ui.When<CaseColumnsDialog>(d =>
            {
                Ui.Field<CheckedListBox>(d, "chlBox").SelectedIndex = 0;
                Ui.Field<Button>(d, "btnDown").PerformClick();
                Ui.Field<Button>(d, "btnOk").PerformClick();
            });
            Ui.Call(_control, "mICase_Click", null, EventArgs.Empty);
            Assert.Equal(2, List.Columns.IndexOfKey("RECID"));
            Assert.True(Ui.Pump(() => _control.RecordsCount == 1));

            ((beltatra.Stg.IStorage)_storage).SelectAttributes(id, out var attributes);
            attributes.State = DocState.Transmitted;
            ((beltatra.Stg.IStorage)_storage).UpdateAttributes(id, attributes);
            Assert.True(Ui.Pump(() => Column("STATE").Single() == DocInquirer.GetDocStateDescription(DocState.Transmitted)));
        }

        // A record the storage changes and then deletes before the list catches up leaves its
        // row, and a later change of another record is still shown.
        [Fact]
        public void StgControlFollowsAChangeAfterARecordChangedThenDeleted()
        {
            var gone = Insert("300000001");
            var kept = Insert("300000002");
            Load(2);
            void Transmit(string id)
            {
                _storage.SelectAttributes(id, out var attributes);
                attributes.State = DocState.Transmitted;
                _storage.UpdateAttributes(id, attributes);
            }
            Transmit(gone);
            _storage.Delete(gone);
            Transmit(kept);
            Assert.True(Ui.Pump(() => Column("STATE").SequenceEqual(new[] { DocInquirer.GetDocStateDescription(DocState.Transmitted) })));
        }

        // Filter by each kind of filter row: the dialog's checked row becomes the storage filter,
        // and the list keeps only the records that pass it; "Off" shows all again.
        [Fact]
        public void StgControlFiltersByEachKindOfRow()
        {
            var today = DateTime.Now;
            Insert("300000001", "4583001999", DocTypes.ED511, DocState.ProcessReady);
            Insert("300000002", "4525000000", DocTypes.ED508, DocState.Transmitted);
            Insert("300000003", "4525000000", DocTypes.ED511, DocState.Transmitted);
            Load(3);
            var cases = new (StorageAttribute attribute, string first, string second, string[] expected)[]
            {
                (StorageAttribute.EDAuthor, "4583001999", null, new[] { "300000001" }),
                (StorageAttribute.EDNo, "300000002", "300000003", new[] { "300000002", "300000003" }),
                (StorageAttribute.EDDate, new DateTime(2025, 6, 2).ToString("d"), new DateTime(2025, 6, 2).ToString("d"), new[] { "300000001", "300000002", "300000003" }),
                (StorageAttribute.TimeStamp, today.AddHours(-1).ToString("HH:mm:ss"), "23:59:59", new[] { "300000001", "300000002", "300000003" }),
                (StorageAttribute.EDType, null, DocType.GetTypeName(DocTypes.ED508), new[] { "300000002" }),
                (StorageAttribute.State, null, DocInquirer.GetDocStateDescription(DocState.Transmitted), new[] { "300000002", "300000003" }),
                (StorageAttribute.UserName, UserTools.CurrentUserName, null, new[] { "300000001", "300000002", "300000003" }),
            };
            foreach (var c in cases)
            {
                Ui.When<Form>(d =>
                {
                    var row = Ui.Field<System.Collections.IEnumerable>(d, "_controlList").Cast<Control>()
                        .Single(r => (StorageAttribute)r.GetType().GetProperty("FilterAttribute").GetValue(r) == c.attribute);
                    Ui.Field<CheckBox>(row, "_enableFilterCheckBox").CheckState = CheckState.Checked;
                    if (c.first != null) Ui.Field<Control>(row, "_firstFilterControl").Text = c.first;
                    if (c.second != null) Ui.Field<Control>(row, "_secondFilterControl").Text = c.second;
                    Ui.Field<Button>(d, "btnOk").PerformClick();
                }, f => f.GetType().Name == "MessageFilterDialog");
                Ui.Call(_control, "mIFilter_Click", null, EventArgs.Empty);
                Assert.True(Ui.Pump(() => Column("EDNO").OrderBy(n => n).SequenceEqual(c.expected)), c.attribute + ": " + string.Join(",", Column("EDNO")));

                Ui.When<Form>(d => Ui.All(d).OfType<Button>().Single(b => b.Name == "btnOff").PerformClick(), f => f.GetType().Name == "MessageFilterDialog");
                Ui.Call(_control, "mIFilter_Click", null, EventArgs.Empty);
                Assert.True(Ui.Pump(() => _control.RecordsCount == 3));
            }
        }

        // View, print and save a record: the viewer shows the stored document, Print hands the
        // focused key to the owner, Save writes the stored bytes to the chosen file.
        [Fact]
        public void StgControlViewsPrintsAndSavesTheRecord()
        {
            var id = Insert("300000001");
            Load(1);
            _control.SelectedKeys = new[] { id };
            _control.procLookDoc1();
            Assert.Contains(CommonUiTests.Shown(), l => l.Contains("ED number: 511"));
            CommonUiTests.Viewer().Close();

            string printed = null;
            _control.PrintRecord += (storage, key) => printed = key;
            Ui.Call(_control, "mIPrint_Click", null, EventArgs.Empty);
            Assert.Equal(id, printed);

            var file = Ui.TempFile();
            Ui.SaveAs(file);
            Ui.Call(_control, "mISave_Click", null, EventArgs.Empty);
            Assert.Equal(File.ReadAllBytes(Ui.Data("ed511.xml")), File.ReadAllBytes(file));
        }

        // In the filter's type row, a type picked again is taken out of the chosen types.
        [Fact]
        public void StgControlFilterTakesOutATypePickedAgain()
        {
            string chosen = null;
            Ui.When<Form>(d =>
            {
                var row = Ui.Field<System.Collections.IEnumerable>(d, "_controlList").Cast<Control>()
                    .Single(r => (StorageAttribute)r.GetType().GetProperty("FilterAttribute").GetValue(r) == StorageAttribute.EDType);
                var types = Ui.Field<ComboBox>(row, "_firstFilterControl");
                foreach (var type in new object[] { DocTypes.Claim, DocTypes.ACK, DocTypes.ACK })
                    types.SelectedItem = type;
                chosen = Ui.Field<Control>(row, "_secondFilterControl").Text;
                d.Close();
            }, f => f.GetType().Name == "MessageFilterDialog");
            Ui.Call(_control, "mIFilter_Click", null, EventArgs.Empty);
            Assert.Equal(DocTypes.Claim.ToString(), chosen);
        }

        // Delete with the events: after Yes, each record passes BeforeDeleteRecord; the refused
        // one stays, the other goes from the storage, AfterDeleteRecord follows and its row leaves.
        [Fact]
        public void StgControlDeletesTheRecordsThatBeforeDeleteAllows()
        {
            var keep = Insert("300000001");
            var drop = Insert("300000002");
            Load(2);
            var asked = new System.Collections.Generic.List<string>();
            string deleted = null;
            _control.BeforeDeleteRecord += (storage, key) => { asked.Add(key); return key == drop; };
            _control.AfterDeleteRecord += (storage, key) => deleted = key;
            _control.SelectedKeys = new[] { keep, drop };
            Ui.When<beltatra.Common.UI.MsgBox>(box => Ui.Field<Button>(box, "yesButton").PerformClick());
            Ui.Call(_control, "mIDel_Click", null, EventArgs.Empty);
            Assert.Equal(new[] { keep, drop }, asked.OrderBy(k => k));
            Assert.True(Ui.Pump(() => deleted == drop && _control.RecordsCount == 1));
            Assert.True(_storage.DoesExist(keep));
            Assert.False(_storage.DoesExist(drop));
        }
    }
}
