using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using beltatra.Cfg;
using beltatra.Cfg.ConfigMappers;
using beltatra.Cfg.Helpers;
using beltatra.Common.Tools;
using beltatra.Common.Tools.XmlValidation;
using beltatra.Common.UI;
using beltatra.Gate;
using beltatra.Oper;
using beltatra.Stg;
using beltatra.Usr;
using obveza.Sign;
using obveza.Tools;
using obveza.Tools.UserTools;
using obveza.Ufebs.Enums;
using syvelio.Ufebs;
using syvelio.Ufebs.Serialization;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace beltatra.Tests
{
    /// <summary>
    /// The operator's session as the start opens it: the install (003's test install: schemas and
    /// arms.hash), the configuration and operator settings, the user's key (the stand-in profile
    /// chosen in its dialog), the storages, the current user with the Operator role, the day's
    /// counters, the gates. Closed again after the tests of a class.
    /// </summary>
    public class OperatorSession : IDisposable
    {
        public const string Uic = "4525000000";
        /// <summary>
        /// The operator's key profile of the spki1 stand-in, its own (by process) so that other
        /// tests' profiles come and go without it.
        /// </summary>
        internal static readonly string Profile = "beltatra-test-oper-" + System.Diagnostics.Process.GetCurrentProcess().Id;
        public const string KeyOid = "1.2.643.6.3.1.1";
        internal static readonly string ProfileDir = Path.Combine(Mono.Unix.Native.Syscall.getpwuid(Mono.Unix.Native.Syscall.getuid()).pw_dir, ".Validata", Profile);

        public OperatorSession()
        {
            CommonToolsInstall.Ensure();
            foreach (var dir in new[] { Directories.Exchange.Snd, Directories.Common.EdSequence })
                Directory.CreateDirectory(dir);
            if (Directory.Exists(Directories.Common.Stg))
                Directory.Delete(Directories.Common.Stg, true);
            OperatorConfigMapper.CreateFile();
            OperatorConfigMapper.Instance.Init();
            OperatorConfigMapper.ClientInfo.Uic = Uic;
            OperatorConfigMapper.Processing.ProcessingDate = new DateTime(2025, 3, 14);
            OperatorConfigMapper.Instance.Save();

            WriteProfile();
            var answers = OperUi.Answer(ProfileChosen());
            ObvezaSign.Init(true, false);
            answers.Dispose();

            AdminEnv.OpenStorages();

            BeltatraUsr.Init(Directories.Common.Stg, UserTools.CurrentUserName);
            if (BeltatraUsr.GetUser(UserTools.CurrentUserName) == null)
                BeltatraUsr.AddUser(new UserInfo { UserName = UserTools.CurrentUserName, FullName = "Операционист", Role = UserRole.Operator });
            Assert.Equal(UserRole.Operator, BeltatraUsr.Role);
            BeltatraSeq.Init(Uic);

            // The gates, with the addresses and the outgoing folder an install's administrator sets.
            Directory.CreateDirectory(beltatraCfg.Transport.Out);
            beltatraCfg.Envelope.From = "uic:" + Uic;
            beltatraCfg.Envelope.To = "uic:4583001999";
            RalneVan.Init();
            RalneVan.Start();
        }

        /// <summary>
        /// The operator's key profile: the operator's certificate and key, and the bank's certificate.
        /// </summary>
        internal static void WriteProfile()
        {
            Directory.CreateDirectory(ProfileDir);
            File.WriteAllText(Path.Combine(ProfileDir, "local.pse"), "subject=CN=Сидоров Олег,SN=Сидоров,OU=" + Uic + "\nissuer=CN=Тестовый УЦ\nserial=0D\nkeyid=6A7B8C9D\n" +
                "notbefore=2020-01-01\nnotafter=2099-12-31\nnotbeforeprivate=2020-01-01\nnotafterprivate=2098-12-31\nkeyusage=3\neku=" + KeyOid +
                "\npolicy=1.3.6.1.4.1.3670.4.20.20\nkey=a0a1a2a3a4a5a6a7a8a9aaabacadaeafb0b1b2b3b4b5b6b7b8b9babbbcbdbebf\n");
            File.WriteAllText(Path.Combine(ProfileDir, "local.gdbm"), "subject=CN=Банк,OU=4583001999\nissuer=CN=Тестовый УЦ\nserial=0E\nkeyid=BANK02\n" +
                "notbefore=2020-01-01\nnotafter=2099-12-31\nnotbeforeprivate=2020-01-01\nnotafterprivate=2098-12-31\nkeyusage=3\neku=" + beltatraCfg.Signature.CryptOid +
                "\nkey=b0b1b2b3b4b5b6b7b8b9babbbcbdbebfc0c1c2c3c4c5c6c7c8c9cacbcccdcecf\n");
        }

        /// <summary>
        /// The answer to the key's dialog: the operator's profile, OK.
        /// </summary>
        internal static (Type, Action<Form>) ProfileChosen() => OperUi.On<ChooseProfile>(form =>
        {
            form.Controls.OfType<ComboBox>().Single().SelectedItem = Profile;
            form.Controls.OfType<Button>().Single(b => b.DialogResult == DialogResult.OK).PerformClick();
        });

        public void Dispose()
        {
            RalneVan.Done();
            BeltatraUsr.Done();
            BeltatraStg.Done(null);
            ObvezaSign.Done();
            Directory.Delete(ProfileDir, true);
            beltatraCfg.Init();
        }
    }

    /// <summary>
    /// Driving the operator's screens, besides CommonUiTests' Ui: dialogs answered in turn, the
    /// window's menu commands, a dialog's OK.
    /// </summary>
    internal static class OperUi
    {
        /// <summary>
        /// Answers the dialogs in turn as each shows: a step acts on the next new visible form of
        /// its type. Steps left after 30 s are given up and the dialogs then open are cancelled,
        /// so a test fails instead of waiting.
        /// </summary>
        public static Answers Answer(params (Type type, Action<Form> act)[] steps)
        {
            var answers = new Answers(steps);
            var handled = new HashSet<Form>();
            var deadline = DateTime.Now.AddSeconds(30);
            answers.Timer.Tick += (s, e) =>
            {
                if (DateTime.Now > deadline)
                {
                    answers.Dispose();
                    foreach (var open in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                        open.DialogResult = DialogResult.Cancel;
                    return;
                }
                var (type, act) = answers.Steps.Peek();
                var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && type.IsInstanceOfType(f) && !handled.Contains(f));
                if (form == null)
                    return;
                handled.Add(form);
                answers.Steps.Dequeue();
                if (answers.Pending == 0)
                    answers.Dispose();
                // Posted, so that a dialog the answer opens has this timer's next steps.
                form.BeginInvoke(new Action(() => act(form)));
            };
            answers.Timer.Start();
            return answers;
        }

        public static (Type, Action<Form>) On<T>(Action<T> act) where T : Form => (typeof(T), form => act((T)form));

        /// <summary>
        /// The message box's answer; its text goes to the list.
        /// </summary>
        public static (Type, Action<Form>) Reply(DialogResult result, List<string> texts = null) =>
            (typeof(beltatra.Common.UI.MsgBox), form => { texts?.Add(Ui.Field<Label>(form, "msgBoxText").Text); form.DialogResult = result; });

        public static (Type, Action<Form>) Close<T>(DialogResult result) where T : Form =>
            (typeof(T), form => form.DialogResult = result);

        /// <summary>
        /// The window's menu command whose text is the Oper resource of that name.
        /// </summary>
        public static void Command(Form form, string resourceName)
        {
            var text = new System.Resources.ResourceManager("beltatra.Oper.Properties.Resources", typeof(OperForm).Assembly).GetString(resourceName);
            form.MainMenuStrip.Items.OfType<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.OfType<ToolStripMenuItem>())
                .Single(i => i.Text == text).PerformClick();
        }

        /// <summary>
        /// Chooses the file in the open-file dialog (Mono's own dialog form) once it shows.
        /// </summary>
        public static Answers PickFile(string path)
        {
            return Answer((typeof(CommonDialog).GetNestedType("DialogForm", BindingFlags.NonPublic), form => AdminEnv.FileName(form, path)));
        }

        public static void SetField(object owner, string name, object value) =>
            owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(owner, value);

        public static void Ok(GradientDialog dialog) => Ui.Field<Button>(dialog, "btnOk").PerformClick();
    }

    /// <summary>
    /// Dialog answers in waiting; Dispose gives up the rest.
    /// </summary>
    internal sealed class Answers : IDisposable
    {
        public readonly Queue<(Type type, Action<Form> act)> Steps;
        public readonly Timer Timer = new Timer { Interval = 50 };

        public Answers((Type type, Action<Form> act)[] steps) => Steps = new Queue<(Type type, Action<Form> act)>(steps);

        public int Pending => Steps.Count;

        public void Dispose() => Timer.Stop();
    }

    public class OperTests : IClassFixture<OperatorSession>
    {
        private const string Tslc = "<?xml version=\"1.0\" encoding=\"utf-8\"?><Document xmlns=\"urn:cbr-ru:tslc:v1.0\"><TslcReq><Id>S-17</Id><Body/></TslcReq></Document>";

        private static string[] InputKeys() => BeltatraStg.Storages.Input.Find(null);

        /// <summary>
        /// The key of the one record the storage has taken in since; it is stored in the background.
        /// </summary>
        private static string NewInputKey(string[] before)
        {
            Assert.True(Ui.Pump(() => InputKeys().Length > before.Length));
            return InputKeys().Except(before).Single();
        }

        private static StorageAttributes Attributes(string key)
        {
            BeltatraStg.Storages.Input.SelectAttributes(key, out var attrs);
            return attrs;
        }

        private static string TslcFile(string text = Tslc)
        {
            var file = Path.Combine(Directories.Common.Tmp, Path.GetRandomFileName() + ".xml");
            File.WriteAllText(file, text);
            return file;
        }

        /// <summary>
        /// The form's Add button, with the file chosen in its dialog (Mono's ToolStripButton.PerformClick
        /// does not raise the tool strip's ItemClicked, so its handler is called as a click does).
        /// </summary>
        private static void AddDocument(ED504Form form, string file)
        {
            using (var answers = OperUi.PickFile(file))
            {
                var add = Ui.Field<ToolStripButton>(form, "toolStripButtonAdd");
                Ui.Call(form, "toolStrip1_ItemClicked", null, new ToolStripItemClickedEventArgs(add));
                Assert.Equal(0, answers.Pending);
            }
        }

        /// <summary>
        /// The operator's window, the only one of the process as at a start: the day changers of
        /// windows closed before no longer hear ED574.
        /// </summary>
        private static OperForm OpenWindow()
        {
            typeof(OpenDayUtils).GetField("ReceiveEd574ModeByReglament", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            var window = new OperForm();
            window.Show();
            Application.DoEvents();
            return window;
        }

        private static StgControl StorageControl(OperForm window, IStorageForGui storage) =>
            Ui.All(window).OfType<TabPage>().Single(p => p.Text == storage.Name).Controls.OfType<StgControl>().Single();

        // The window shows the operator's storages, each in its tab, and a record the gates put
        // into the input storage appears in its list without a refresh by hand.
        [Fact]
        public void WindowShowsTheStoragesAndFollowsTheGates()
        {
            using (var window = OpenWindow())
            {
                var tabs = Ui.All(window).OfType<TabPage>().Select(p => p.Text).ToArray();
                Assert.Equal(new[] { BeltatraStg.Storages.Input.Name, BeltatraStg.Storages.Accept.Name, BeltatraStg.Storages.Send.Name, BeltatraStg.Storages.Receive.Name, BeltatraStg.Storages.Ticket.Name }, tabs);
                var input = StorageControl(window, BeltatraStg.Storages.Input);
                var before = InputKeys().Length;
                Assert.True(Ui.Pump(() => input.RecordsCount == before));

                Insert(BeltatraStg.GateStorages.Input, DocTypes.ED540, "17");

                Assert.True(Ui.Pump(() => input.RecordsCount == before + 1));
            }
        }

        // New ED504 from the window's menu: the receiver and a TSLC document from a file; OK puts
        // the message, numbered for the operator's day, into the input storage for sending.
        [Fact]
        public void Ed504MadeInItsFormWaitsInTheInputStorage()
        {
            var before = InputKeys();
            using (var window = OpenWindow())
            {
                var answers = OperUi.Answer(OperUi.On<ED504Form>(form =>
                {
                    Ui.Field<TextBox>(form, "ActualReceiver").Text = "4525111111";
                    AddDocument(form, TslcFile());
                    OperUi.Ok(form);
                }));
                OperUi.Command(window, "operMenuNewEd504");
                Assert.Equal(0, answers.Pending);
            }

            var key = NewInputKey(before);
            var attrs = Attributes(key);
            Assert.Equal(DocTypes.ED504, attrs.DocType);
            Assert.Equal(OperatorSession.Uic, attrs.EDAuthor);
            Assert.Equal("2025-03-14", attrs.EDDate);
            Assert.Equal(DocState.Entered, attrs.State);
            var ed = (ED504)new EDSerializer().Deserialize(BeltatraStg.Storages.Input.SelectData(key));
            Assert.Equal("4525111111", ed.ActualReceiver);
            Assert.Equal("1", ed.TSLCContainerQuantity);
            Assert.Equal("S-17", ed.TSLCContainer[0].TerminalSessionNum);
            Assert.Equal("TslcReq", ed.TSLCContainer[0].FormatType);
            Assert.Equal(Tslc, Encoding.UTF8.GetString(Convert.FromBase64String(ed.TSLCContainer[0].TSLCDocument)));
        }

        // OK is refused, and the dialog stays, for a receiver that is not a 10-digit UIC and then
        // for an empty document list; each refusal marks its own control.
        [Fact]
        public void Ed504WithAWrongReceiverOrNoDocumentsIsRefused()
        {
            using (var form = new ED504Form(null))
            {
                form.Show();
                var receiver = Ui.Field<TextBox>(form, "ActualReceiver");
                var error = Ui.Field<ErrorProvider>(form, "error");
                receiver.Text = "452511";
                AddDocument(form, TslcFile());
                Assert.Single(Ui.Field<ListView>(form, "listDocs").Items);
                OperUi.Ok(form);
                Assert.Equal(DialogResult.None, form.DialogResult);
                Assert.NotEmpty(error.GetError(receiver));

                receiver.Text = "4525111111";
                Ui.Field<ListView>(form, "listDocs").Items.Clear();
                OperUi.Ok(form);
                Assert.Equal(DialogResult.None, form.DialogResult);
                Assert.Empty(error.GetError(receiver));
                Assert.NotEmpty(error.GetError(Ui.Field<Label>(form, "labelListDoc")));
            }
        }

        // A file that is not a TSLC document of a known format is not listed: the error is shown
        // and the list stays empty.
        [Fact]
        public void Ed504RefusesAFileThatIsNotATslcDocument()
        {
            using (var form = new ED504Form(null))
            {
                form.Show();
                var answers = OperUi.Answer(OperUi.On<ErrorBox>(box => box.Close()));
                AddDocument(form, TslcFile(Tslc.Replace("urn:cbr-ru:tslc:v1.0", "urn:example:other")));
                Assert.Equal(0, answers.Pending);
                Assert.Empty(Ui.Field<ListView>(form, "listDocs").Items);
            }
        }

        // New ED540 from the window's menu: direction, type, workplace and date go into the
        // inquiry stored for sending.
        [Fact]
        public void Ed540MadeInItsFormWaitsInTheInputStorage()
        {
            var before = InputKeys();
            using (var window = OpenWindow())
            {
                var answers = OperUi.Answer(OperUi.On<ED540Form>(form =>
                {
                    Ui.Field<RadioButton>(form, "rBtn2").Checked = true;
                    Ui.Field<ComboBox>(form, "EDTypeNo").SelectedValue = "0574";
                    Ui.Field<TextBox>(form, "ArmNo").Text = "07";
                    Ui.Field<AMS.TextBox.DateTextBox>(form, "Date").Value = new DateTime(2025, 3, 13);
                    OperUi.Ok(form);
                }));
                OperUi.Command(window, "operMenuNewEd540");
                Assert.Equal(0, answers.Pending);
            }

            var key = NewInputKey(before);
            Assert.Equal(DocTypes.ED540, Attributes(key).DocType);
            var ed = (ED540)new EDSerializer().Deserialize(BeltatraStg.Storages.Input.SelectData(key));
            Assert.Equal("2", ed.ExchangeTypeCode);
            Assert.Equal("0574", ed.EDTypeNo);
            Assert.Equal("07", ed.ARMNo);
            Assert.Equal("2025-03-13", ed.InquiryDate);
        }

        // New ED540 whose workplace number is not fully typed: OK is refused and the dialog stays
        // open, so nothing is stored.
        [Fact]
        public void Ed540WithAPartlyTypedWorkplaceIsNotStored()
        {
            var before = InputKeys();
            var stayed = false;
            using (var window = OpenWindow())
            {
                var answers = OperUi.Answer(OperUi.On<ED540Form>(form =>
                {
                    Ui.Field<TextBox>(form, "ArmNo").Text = "1";
                    OperUi.Ok(form);
                    stayed = form.DialogResult == DialogResult.None;
                    if (stayed)
                        form.DialogResult = DialogResult.Cancel;
                }));
                OperUi.Command(window, "operMenuNewEd540");
                Assert.Equal(0, answers.Pending);
            }
            Assert.True(stayed);
            Assert.Equal(before, InputKeys());
        }

        private static string DayShown(OperForm window) =>
            window.Controls.OfType<StatusStrip>().Single().Items[0].Text;

        private static void ProcessingDay(DateTime day)
        {
            OperatorConfigMapper.Processing.ProcessingDate = day;
            OperatorConfigMapper.Instance.Save();
        }

        private static Form Viewer() => Application.OpenForms.Cast<Form>().SingleOrDefault(f => f.GetType().Name == "DocBrowserForm");

        /// <summary>
        /// The text the viewer shows for the file picked after the window's View file command.
        /// </summary>
        private static string ViewedText(string file)
        {
            using (var window = OpenWindow())
            {
                var answers = OperUi.PickFile(file);
                OperUi.Command(window, "operMenuViewFile");
                Assert.Equal(0, answers.Pending);
                Assert.True(Ui.Pump(() => Viewer() != null));
                var viewer = Viewer();
                var text = string.Join("\n", Ui.Field<string[]>(viewer, "arrStr"));
                viewer.Close();
                return text;
            }
        }

        // View a file: a signature envelope picked in the dialog is unwrapped, and the viewer
        // shows the message inside it.
        [Fact]
        public void FileViewUnwrapsASignatureEnvelope()
        {
            var ed = new ED540 { EDNo = "4711", EDDate = "2025-03-14", EDAuthor = OperatorSession.Uic, ExchangeTypeCode = "1", InquiryDate = "2025-03-13" };
            var file = Path.Combine(Directories.Common.Tmp, "ed540.sig");
            using (var stream = File.Create(file))
                beltatra.Gate.Utils.MakeSigEnvelope(new EDSerializer().Serialize(ed).ToArray()).Save(stream);

            var text = ViewedText(file);
            Assert.Contains("4711", text);
            Assert.DoesNotContain("SigValue", text);
        }

        // A gateway file (SOAP envelope) is unwrapped further: the object of its signed body is
        // decrypted, then unpacked, and the viewer shows the message.
        [Fact]
        public void FileViewDecryptsAndUnpacksAGatewayFile()
        {
            var ed = new ED540 { EDNo = "4712", EDDate = "2025-03-14", EDAuthor = OperatorSession.Uic, ExchangeTypeCode = "2", InquiryDate = "2025-03-13" };
            var body = new obveza.Ufebs.Envelope.SigEnvelope
            {
                byteObject = ObvezaSign.Sign.Encode(obveza.Tools.Package.Packman.PackMemory(new EDSerializer().Serialize(ed).ToArray()), OperatorSession.KeyOid),
                KA = new byte[] { 1, 2, 3 },
            };
            var info = new obveza.Ufebs.Envelope.MessageInfo13 { From = "uic:4583001999", MessageID = "guid-4712", MessageType = "1", Priority = "5" };
            info.To_fromString("uic:" + OperatorSession.Uic);
            var doc = new obveza.Ufebs.Envelope.DocInfo13 { DocFormat = "1", DocType = "ED540", DocNo = "4712", DocDate = "2025-03-14", DocAuthor = "4583001999" };
            var file = Path.Combine(Directories.Common.Tmp, "ed540.gtw");
            using (var stream = File.Create(file))
                new obveza.Ufebs.Envelope.SoapEnvelope(info, doc, body).Save(stream);

            Assert.Contains("4712", ViewedText(file));
        }

        // Change the processing date by hand: the dialog's date becomes the operator's day, which
        // the window shows, and the day's numbering starts.
        [Fact]
        public void ProcessingDateChangedInItsDialog()
        {
            try
            {
                using (var window = OpenWindow())
                {
                    var answers = OperUi.Answer(OperUi.On<ProcDateDialog>(dialog =>
                    {
                        Assert.Equal("14.03.2025", Ui.Field<TextBox>(dialog, "CurrDate").Text);
                        Ui.Field<DateTimePicker>(dialog, "dtpProcDate").Value = new DateTime(2025, 3, 17, 9, 30, 0);
                        OperUi.Ok(dialog);
                    }));
                    OperUi.Command(window, "operMenuProcDate");
                    Assert.Equal(0, answers.Pending);

                    Assert.Equal(new DateTime(2025, 3, 17), OperatorConfigMapper.Processing.ProcessingDate);
                    Assert.Contains("17.03.2025", DayShown(window));
                    Assert.NotEmpty(Directory.GetFiles(Directories.Common.EdSequence, "250317*"));
                }
            }
            finally
            {
                ProcessingDay(new DateTime(2025, 3, 14));
            }
        }

        // ED574 received by the gates opens its day in the window; the same day again changes
        // nothing.
        [Fact]
        public void NextDayOpensOnEd574()
        {
            try
            {
                beltatraCfg.Processing.DayOpeningMode = beltatra.Cfg.EnumTypes.DayOpeningMode.Ed574;
                using (var window = OpenWindow())
                {
                    Assert.False(Ui.Field<Timer>(Ui.Field<ChangeBusinessDayPresenter>(window, "_dayPresenter"), "_changeDayTimer").Enabled);
                    Assert.Contains("14.03.2025", DayShown(window));
                    OpenDayUtils.OnEd574Receive("2025-03-18");
                    Assert.True(Ui.Pump(() => DayShown(window).Contains("18.03.2025")));
                    Assert.Equal(new DateTime(2025, 3, 18), OperatorConfigMapper.Processing.ProcessingDate);

                    var saved = Directory.GetFiles(Path.Combine(Directories.Common.Cfg, "Operator")).Select(File.GetLastWriteTimeUtc).ToArray();
                    Thread.Sleep(1100);
                    OpenDayUtils.OnEd574Receive("2025-03-18");
                    Assert.Equal(saved, Directory.GetFiles(Path.Combine(Directories.Common.Cfg, "Operator")).Select(File.GetLastWriteTimeUtc));
                }
            }
            finally
            {
                beltatraCfg.Processing.DayOpeningMode = beltatra.Cfg.EnumTypes.DayOpeningMode.None;
                ProcessingDay(new DateTime(2025, 3, 14));
            }
        }

        // Timed opening: the window starts the day timer, and once the business zone's date is no
        // longer the one it started on, a tick opens the zone's date; a date set by hand after that
        // is kept by the next tick.
        [Fact]
        public void NextDayOpensByTimer()
        {
            try
            {
                beltatraCfg.Processing.DayOpeningMode = beltatra.Cfg.EnumTypes.DayOpeningMode.Config;
                beltatraCfg.Processing.DaysShifting = 1;
                using (var window = OpenWindow())
                {
                    var presenter = Ui.Field<ChangeBusinessDayPresenter>(window, "_dayPresenter");
                    var timer = Ui.Field<Timer>(presenter, "_changeDayTimer");
                    Assert.True(timer.Enabled);
                    Assert.InRange(timer.Interval, 1, 3600000);

                    OperUi.SetField(presenter, "_startBusinessDay", DateTime.Now.AddDays(-1));
                    Ui.Call(presenter, "ChangeDayTimerTick", null, EventArgs.Empty);

                    var zoneToday = TimeZoneInfo.ConvertTime(DateTime.Now, TimeZoneInfo.FindSystemTimeZoneById(beltatraCfg.Processing.AutoDayOpeningTimeZone)).Date;
                    Assert.Equal(zoneToday, OperatorConfigMapper.Processing.ProcessingDate);
                    Assert.Contains(zoneToday.ToString("dd.MM.yyyy"), DayShown(window));
                    Assert.True(timer.Enabled);

                    // A date the operator then sets in the processing date dialog is kept by the
                    // timer's later ticks of that day.
                    var answers = OperUi.Answer(OperUi.On<ProcDateDialog>(dialog =>
                    {
                        Ui.Field<DateTimePicker>(dialog, "dtpProcDate").Value = new DateTime(2025, 3, 17);
                        OperUi.Ok(dialog);
                    }));
                    OperUi.Command(window, "operMenuProcDate");
                    Assert.Equal(0, answers.Pending);

                    Ui.Call(presenter, "ChangeDayTimerTick", null, EventArgs.Empty);
                    Assert.Equal(new DateTime(2025, 3, 17), OperatorConfigMapper.Processing.ProcessingDate);
                    Assert.Contains("17.03.2025", DayShown(window));
                }
            }
            finally
            {
                beltatraCfg.Processing.DayOpeningMode = beltatra.Cfg.EnumTypes.DayOpeningMode.None;
                ProcessingDay(new DateTime(2025, 3, 14));
            }
        }

        private static string Insert(IStorage storage, DocTypes type, string no, Action<StorageAttributes> set = null)
        {
            var attrs = storage.CreateAttributes();
            attrs.DocType = type;
            attrs.EDNo = no;
            attrs.EDDate = "2025-03-14";
            attrs.EDAuthor = OperatorSession.Uic;
            attrs.FileName = "ed" + no + ".xml";
            attrs.State = DocState.Entered;
            set?.Invoke(attrs);
            return storage.Insert(Encoding.UTF8.GetBytes("<ED/>"), attrs);
        }

        private static ListViewItem Row(ListView list, string no) =>
            list.Items.Cast<ListViewItem>().SingleOrDefault(r => r.SubItems[4].Text == no);

        // Watch messages: a sent message is listed with its ticket right under it, and a message
        // received while the monitor is open is added at once.
        [Fact]
        public void MessageMonitorShowsTicketsUnderTheirMessages()
        {
            Insert(BeltatraStg.GateStorages.Send, DocTypes.ED540, "101", a => a.MessageId = "MSG-101");
            Insert(BeltatraStg.GateStorages.Ticket, DocTypes.ED201, "102", a => a.RefMessageId = "MSG-101");
            using (var window = OpenWindow())
            {
                OperUi.Command(window, "operMenuMessages");
                var monitor = Application.OpenForms.OfType<beltatra.Mon.MsgView>().Single();
                var list = Ui.Field<ListView>(monitor, "listView");
                Assert.True(Ui.Pump(() => Row(list, "101") != null && Row(list, "102") != null));
                Assert.Equal(Row(list, "101").Index + 1, Row(list, "102").Index);
                Assert.Equal(1, Row(list, "102").IndentCount);

                Insert(BeltatraStg.GateStorages.Receive, DocTypes.ED574, "103");
                Assert.True(Ui.Pump(() => Row(list, "103") != null));
                Assert.Equal(0, Row(list, "103").IndentCount);

                OperUi.Command(window, "operMenuMessages");
                Assert.False(beltatra.Mon.MsgView.IsInited);
            }
        }

        // Watch messages: two messages sent in the same second are both listed, also after a refresh.
        [Fact]
        public void MessageMonitorListsMessagesSentInTheSameSecond()
        {
            var send = BeltatraStg.GateStorages.Send;
            var first = Insert(send, DocTypes.ED540, "111", a => a.MessageId = "MSG-111");
            var second = Insert(send, DocTypes.ED540, "112", a => a.MessageId = "MSG-112");
            send.SelectAttributes(first, out var firstAttrs);
            send.SelectAttributes(second, out var secondAttrs);
            secondAttrs.TimeStamp = firstAttrs.TimeStamp;
            send.UpdateAttributes(second, secondAttrs);
            Assert.True(Ui.Pump(() =>
            {
                if (!BeltatraStg.Storages.Send.DoesExist(second))
                    return false;
                BeltatraStg.Storages.Send.SelectAttributes(second, out var shown);
                return shown.TimeStamp == firstAttrs.TimeStamp;
            }));
            using (var window = OpenWindow())
            {
                OperUi.Command(window, "operMenuMessages");
                var monitor = Application.OpenForms.OfType<beltatra.Mon.MsgView>().Single();
                var list = Ui.Field<ListView>(monitor, "listView");
                Assert.True(Ui.Pump(() => Row(list, "111") != null && Row(list, "112") != null));
                Ui.Call(monitor, "tbbRefresh_Click", null, EventArgs.Empty);
                Assert.NotNull(Row(list, "111"));
                Assert.NotNull(Row(list, "112"));
                OperUi.Command(window, "operMenuMessages");
            }
        }

        private static string Resource(string name) =>
            new System.Resources.ResourceManager("beltatra.Oper.Properties.Resources", typeof(OperForm).Assembly).GetString(name);

        /// <summary>
        /// An ED540 waiting in the input storage, as its form stores it.
        /// </summary>
        private static string WaitingEd540(string no, Action<StorageAttributes> set = null)
        {
            var ed = new ED540 { EDNo = no, EDDate = "2025-03-14", EDAuthor = OperatorSession.Uic, ExchangeTypeCode = "1", InquiryDate = "2025-03-13" };
            var attrs = BeltatraStg.Storages.Input.CreateAttributes();
            attrs.DocType = DocTypes.ED540;
            attrs.EDNo = no;
            attrs.EDDate = ed.EDDate;
            attrs.EDAuthor = ed.EDAuthor;
            attrs.State = DocState.Entered;
            set?.Invoke(attrs);
            var before = InputKeys();
            BeltatraStg.Storages.Input.Insert(new EDSerializer().Serialize(ed).ToArray(), attrs);
            return NewInputKey(before);
        }

        /// <summary>
        /// Selects the documents in the window's input list and sends them from the menu.
        /// </summary>
        private static void Send(OperForm window, params string[] keys)
        {
            var input = StorageControl(window, BeltatraStg.Storages.Input);
            Assert.True(Ui.Pump(() => input.RecordsCount >= InputKeys().Length));
            input.SelectedKeys = keys;
            OperUi.Command(window, "operMenuSend");
        }

        /// <summary>
        /// The control report read to its last page and signed.
        /// </summary>
        private static (Type, Action<Form>) SignAfterReading() =>
            OperUi.On<beltatra.Oper.EdSending.EdSendingControlForm>(form =>
            {
                var buttons = Ui.All(form).OfType<Button>().ToList();
                buttons.Single(b => b.Text == ">>").PerformClick();
                buttons.Single(b => b.Text == Resource("ofSignAndSendButton")).PerformClick();
            });

        // Send a document made in its form from the window's menu: its check report is read to
        // the end and signed, the signature envelope is written, the send gate sends it on to the
        // transport's Out folder and records it in the Send storage, and the summary names it;
        // sending it again asks first.
        [Fact]
        public void SelectedDocumentIsSignedAndHandedToTheSendGate()
        {
            var before = InputKeys();
            var texts = new List<string>();
            using (var window = OpenWindow())
            {
                var answers = OperUi.Answer(OperUi.On<ED540Form>(form =>
                {
                    Ui.Field<TextBox>(form, "ArmNo").Text = "07";
                    OperUi.Ok(form);
                }));
                OperUi.Command(window, "operMenuNewEd540");
                Assert.Equal(0, answers.Pending);
                var key = NewInputKey(before);
                var no = Attributes(key).EDNo;

                answers = OperUi.Answer(SignAfterReading(), OperUi.Close<beltatra.Oper.EdSending.EdSendingSignatureForm>(DialogResult.OK), OperUi.Reply(DialogResult.OK, texts));
                Send(window, key);
                Assert.Equal(0, answers.Pending);

                var attrs = Attributes(key);
                Assert.True(attrs.Control);
                Assert.Equal(OperForm.MakeFileName(OperatorSession.Uic, "2025-03-14", no), attrs.FileName);
                Assert.True(File.Exists(Path.Combine(Directories.Exchange.Snd, attrs.FileName)));
                Assert.True(Ui.Pump(() => GateHost.Records(BeltatraStg.Storages.Send).Any(a => a.EDNo == no)));
                var envelope = new obveza.Ufebs.Envelope.SoapEnvelope();
                using (var sent = File.OpenRead(Path.Combine(beltatraCfg.Transport.Out, attrs.FileName)))
                    envelope.Read(sent, false);
                Assert.Equal(new[] { "ED540", no }, new[] { envelope.DocInfo13.DocType, envelope.DocInfo13.DocNo });

                answers = OperUi.Answer(OperUi.Reply(DialogResult.Yes, texts), SignAfterReading(), OperUi.Close<beltatra.Oper.EdSending.EdSendingSignatureForm>(DialogResult.OK), OperUi.Reply(DialogResult.OK, texts));
                Send(window, key);
                Assert.Equal(0, answers.Pending);
                Assert.Equal(new[]
                {
                    string.Format(Resource("ofMessageSentReport"), no),
                    string.Format(Resource("ofMessReProcessingQuestion"), no),
                    string.Format(Resource("ofMessageReSentReport"), no),
                }, texts);
            }
        }

        // Watch the gates: the monitor has a tile for each gate, lit for those that are up, and
        // "active only" leaves the others out.
        [Fact]
        public void GateMonitorShowsEachGate()
        {
            using (var window = OpenWindow())
            {
                OperUi.Command(window, "operMenuGates");
                var monitor = Application.OpenForms.OfType<beltatra.Gate.UI.GateMonitorForm>().Single();
                var tiles = Ui.Field<List<beltatra.Gate.UI.GateComponentCtrl>>(monitor, "_gateComponents");
                Assert.Equal(RalneVan.Gates.Count, tiles.Count);
                var up = RalneVan.Gates.Count(g => g.Status.Inited);
                Assert.InRange(up, 1, tiles.Count - 1);
                Assert.Equal(up, tiles.Count(t => t.GateInited));

                // The toolbar's "active only" button, as its click reaches the form (Mono's PerformClick does not).
                Ui.Call(monitor, "toolBar_ButtonClick", null, new ToolStripItemClickedEventArgs(Ui.Field<ToolStrip>(monitor, "toolBar").Items[3]));
                Assert.Equal(up, tiles.Count(t => t.Visible));

                OperUi.Command(window, "operMenuGates");
                Assert.False(beltatra.Gate.UI.GateMonitorForm.IsInited);
            }
        }

        // Skip (No) passes a message by and Stop (Cancel) ends the run: nothing is signed or handed
        // on, and the summary says so.
        [Fact]
        public void SendingSkipsAndStopsAsAnswered()
        {
            var first = WaitingEd540("201");
            var second = WaitingEd540("202");
            var third = WaitingEd540("203");
            var texts = new List<string>();
            using (var window = OpenWindow())
            {
                var answers = OperUi.Answer(OperUi.Close<beltatra.Oper.EdSending.EdSendingControlForm>(DialogResult.No),
                    OperUi.Close<beltatra.Oper.EdSending.EdSendingControlForm>(DialogResult.Cancel),
                    OperUi.Reply(DialogResult.OK, texts));
                Send(window, first, second, third);
                Assert.Equal(0, answers.Pending);
            }

            Assert.Equal(new[] { Resource("ofMessNotSent") }, texts);
            foreach (var (key, no) in new[] { (first, "201"), (second, "202"), (third, "203") })
            {
                Assert.Equal(DocState.Entered, Attributes(key).State);
                Assert.False(Attributes(key).Control);
                Assert.False(File.Exists(Path.Combine(Directories.Exchange.Snd, OperForm.MakeFileName(OperatorSession.Uic, "2025-03-14", no))));
            }
        }

        // The first of two messages signed and sent, the second skipped: the summary names the one
        // sent.
        [Fact]
        public void SummaryNamesTheMessageSentNotTheLastSkipped()
        {
            var first = WaitingEd540("221");
            var second = WaitingEd540("222");
            var texts = new List<string>();
            using (var window = OpenWindow())
            {
                var answers = OperUi.Answer(SignAfterReading(), OperUi.Close<beltatra.Oper.EdSending.EdSendingSignatureForm>(DialogResult.OK),
                    OperUi.Close<beltatra.Oper.EdSending.EdSendingControlForm>(DialogResult.No), OperUi.Reply(DialogResult.OK, texts));
                Send(window, first, second);
                Assert.Equal(0, answers.Pending);
            }

            Assert.Equal(new[] { string.Format(Resource("ofMessageSentReport"), "221") }, texts);
        }

        // A blocked message is not offered for sending; a message sent before is offered only
        // once the operator agrees to send it again.
        [Fact]
        public void BlockedAndAlreadySentMessagesAreHeldBack()
        {
            var blocked = WaitingEd540("211", a => a.State = DocState.Blocked);
            var sent = WaitingEd540("212", a => a.Control = true);
            var texts = new List<string>();
            using (var window = OpenWindow())
            {
                var answers = OperUi.Answer(OperUi.Reply(DialogResult.OK, texts), OperUi.Reply(DialogResult.Yes, texts), OperUi.Reply(DialogResult.No, texts), OperUi.Reply(DialogResult.OK, texts));
                Send(window, blocked, sent);
                Assert.Equal(0, answers.Pending);
            }

            Assert.Equal(new[]
            {
                string.Format(Resource("ofMessProcessingDisabledText"), "211"),
                Resource("ofMessSendingQuestion"),
                string.Format(Resource("ofMessReProcessingQuestion"), "212"),
                Resource("ofMessNotSent"),
            }, texts);
            Assert.Equal(DocState.Blocked, Attributes(blocked).State);
            Assert.Equal(DocState.Entered, Attributes(sent).State);
        }

        // The check report is read to its last page before the message can be signed; signing
        // writes the signature envelope and shows its report, and the answer is Yes.
        [Fact]
        public void ControlReportSignsOnlyAfterItsLastPage()
        {
            var report = new ListedReport();
            var writer = new ListedReportWriter(report);
            foreach (var page in new[] { "1", "2", "3" })
            {
                writer.StartFragment(page);
                writer.WriteLine("page " + page);
                writer.EndFragment();
            }
            var envelope = Path.Combine(Directories.Common.Tmp, "control.sig");
            var producer = new beltatra.Oper.EdSending.SigEnvelopeProducer(new MemoryStream(Encoding.UTF8.GetBytes("<ED/>")), "301", "ed301.xml", envelope);
            using (var form = new beltatra.Oper.EdSending.EdSendingControlForm(new beltatra.Oper.EdSending.EdSendingViewModel(report, producer)))
            {
                form.Show();
                Application.DoEvents();
                var buttons = Ui.All(form).OfType<Button>().ToList();
                var send = buttons.Single(b => b.Text == Resource("ofSignAndSendButton"));
                Assert.False(send.Enabled);
                buttons.Single(b => b.Text == ">").PerformClick();
                Assert.False(send.Enabled);
                buttons.Single(b => b.Text == ">>").PerformClick();
                Assert.True(send.Enabled);
                buttons.Single(b => b.Text == "<<").PerformClick();
                Assert.True(send.Enabled);

                var answers = OperUi.Answer(OperUi.Close<beltatra.Oper.EdSending.EdSendingSignatureForm>(DialogResult.OK));
                send.PerformClick();
                Assert.Equal(0, answers.Pending);
                Assert.Equal(DialogResult.Yes, form.DialogResult);
                Assert.True(File.Exists(envelope));
                Assert.Equal("<ED/>", Encoding.UTF8.GetString(producer.MessageEnvelope.byteObject));
            }
        }
    }
}
