using System;
using System.IO;
using System.Linq;

using beltatra.Cfg.ConfigMappers;
using beltatra.Cfg.Helpers;
using beltatra.Oper;
using beltatra.Usr;
using obveza.Logs;
using obveza.Tools;
using obveza.Tools.UserTools;
using Xunit;

namespace beltatra.Tests
{
    public class StartTests
    {
        // The start as the program runs it, for an Operator (.ci/run puts the user who runs the
        // tests into the operator's Linux group): Main opens the log, checks the installed files,
        // loads the configuration, the schemas, the user's record, the crypto (the profile chosen
        // in its dialog), the storages and the gates, records the user's last access (leaving the
        // record's last change) and opens the operator's window; closing the window closes them
        // all, and Main returns 0.
        [Fact]
        public void MainOpensTheOperatorsWindowAndClosesEverythingAfterIt()
        {
            CommonToolsInstall.Ensure();
            Isolated.Run(typeof(StartTests), nameof(StartAsOperator));
        }

        private static void StartAsOperator()
        {
            foreach (var folder in new[] { Directories.Common.Stg, Directories.Common.Log })
            {
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
            }
            // The log's hash list, as the install's first start ("loginit") makes it.
            Directory.CreateDirectory(Directories.Common.Log);
            ObvezaLog.initLogRecovery(new HashedMainLogsDirectory(Directories.Common.Log));
            LogHash.IsMELNEMEXRecoveryState = false;

            // The addresses and folders an install's administrator sets, so that the gates start;
            // the configuration files of the shared test Root are given back afterwards.
            var cfg = Directory.GetFiles(Directories.Common.Cfg, "*.cfg", SearchOption.AllDirectories).ToDictionary(f => f, File.ReadAllBytes);
            beltatraCfg.Init();
            beltatraCfg.Envelope.From = "uic:" + OperatorSession.Uic;
            beltatraCfg.Envelope.To = "uic:4583001999";
            foreach (var folder in new[] { beltatraCfg.Ufebs.In, beltatraCfg.Ufebs.Out, beltatraCfg.Own.In, beltatraCfg.Own.Out,
                         beltatraCfg.Swift.In, beltatraCfg.Swift.Out, beltatraCfg.Transport.In, beltatraCfg.Transport.Out, Directories.Exchange.Snd })
                Directory.CreateDirectory(folder);
            beltatraCfg.Done();

            // The storages' description, as install.sh puts it into Cfg.
            File.Copy(Path.Combine(AdminEnv.DescDir, "storage.desc"), Path.Combine(Directories.Common.Cfg, "storage.desc"), true);
            BeltatraUsr.Init(Directories.Common.Stg, UserTools.CurrentUserName);
            BeltatraUsr.AddUser(new UserInfo { UserName = UserTools.CurrentUserName, FullName = "Операционист", Role = UserRole.Operator });
            var changed = BeltatraUsr.GetUser(UserTools.CurrentUserName).LastChange;
            BeltatraUsr.Done();
            var started = DateTime.Now.AddSeconds(-1);
            OperatorSession.WriteProfile();
            try
            {
                using (OperUi.Answer(OperatorSession.ProfileChosen()))
                using (var window = OperUi.Answer(OperUi.On<OperForm>(form => form.Close())))
                {
                    Assert.Equal(0, Program.Main(new string[0]));
                    Assert.Equal(0, window.Pending);
                }
            }
            finally
            {
                Directory.Delete(OperatorSession.ProfileDir, true);
                foreach (var saved in cfg)
                    File.WriteAllBytes(saved.Key, saved.Value);
            }

            var log = Directory.GetFiles(Directories.Common.Log, "*.log", SearchOption.AllDirectories).OrderBy(f => f).Last();
            var texts = LogWriter.ReadLog(log, 0, true).Select(r => r.Text.Trim()).ToList();
            Assert.Contains("Подсистема шлюзов инициализирована", texts);
            Assert.Contains("Приложение успешно инициализировано", texts);
            Assert.Equal("Протокол закрыт", texts.Last());
            Assert.True(File.Exists(Path.Combine(Directories.Common.Cfg, "Operator", "operator.cfg")));
            BeltatraUsr.Init(Directories.Common.Stg, UserTools.CurrentUserName);
            var user = BeltatraUsr.GetUsersWithOptions().Single();
            Assert.InRange(user.LastAccess, started, DateTime.Now);
            Assert.Equal(changed, user.LastChange);
        }

        // A start refused before the configuration is read (here by the software check of a
        // damaged schema) leaves the operator's file, and so the processing date, as it was.
        [Fact]
        public void AStartRefusedBeforeTheConfigurationKeepsTheProcessingDate()
        {
            CommonToolsInstall.Ensure();
            var cfg = Directory.GetFiles(Directories.Common.Cfg, "*.cfg", SearchOption.AllDirectories).ToDictionary(f => f, File.ReadAllBytes);
            var xsd = Directory.GetFiles(Directories.Common.Xsd, "*.xsd").First();
            var schema = File.ReadAllBytes(xsd);
            try
            {
                beltatraCfg.Init();
                OperatorConfigMapper.CreateFile();
                OperatorConfigMapper.Processing.ProcessingDate = new DateTime(2025, 3, 17);
                OperatorConfigMapper.Instance.Save();
                var day = File.ReadAllBytes(Path.Combine(Directories.Common.Cfg, "Operator", "operator.cfg"));
                File.AppendAllText(xsd, " ");
                Isolated.Run(typeof(StartTests), nameof(StartRefused));
                Assert.Equal(day, File.ReadAllBytes(Path.Combine(Directories.Common.Cfg, "Operator", "operator.cfg")));
            }
            finally
            {
                File.WriteAllBytes(xsd, schema);
                foreach (var saved in cfg)
                    File.WriteAllBytes(saved.Key, saved.Value);
            }
        }

        private static void StartRefused()
        {
            // The refusal's message box is answered OK.
            using (var ok = new System.Windows.Forms.Timer { Interval = 50, Enabled = true })
            {
                ok.Tick += (s, e) => System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().LastOrDefault(f => f.Modal)?.Close();
                Assert.Equal(1, Program.Main(new string[0]));
            }
        }
    }
}
