using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Text;
using beltatra.Cfg;
using beltatra.Cfg.ConfigMappers;
using beltatra.Cfg.EnumTypes;
using beltatra.Cfg.Helpers;
using obveza.Tools;
using Xunit;

namespace beltatra.Tests
{
    /// <summary>
    /// The install the configuration and storages work in. Directories.Root is the parent of the
    /// folder of the entry exe, and the runner's test domain has no entry exe at all. So the tests
    /// make an empty exe in Bin of a temp Root and run it once in the test domain, which makes it
    /// the domain's entry assembly: Root is then that temp folder, as in an install. Root is fixed
    /// for the whole run; tests of other parts that need an install call Ensure too.
    /// </summary>
    internal static class CfgStgRoot
    {
        private static string _root;

        public static string Ensure()
        {
            if (_root != null)
                return _root;
            var root = Path.Combine(Path.GetTempPath(), "cfgstg-" + Guid.NewGuid().ToString("N"));
            var bin = Path.Combine(root, "Bin");
            Directory.CreateDirectory(bin);
            Directory.CreateDirectory(Path.Combine(root, "Cfg", "Operator"));
            var host = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("TestHost"), AssemblyBuilderAccess.Save, bin);
            var type = host.DefineDynamicModule("TestHost.exe", "TestHost.exe").DefineType("Program", TypeAttributes.Public);
            var main = type.DefineMethod("Main", MethodAttributes.Public | MethodAttributes.Static, typeof(void), Type.EmptyTypes);
            main.GetILGenerator().Emit(OpCodes.Ret);
            type.CreateType();
            host.SetEntryPoint(main);
            host.Save("TestHost.exe");
            AppDomain.CurrentDomain.ExecuteAssembly(Path.Combine(bin, "TestHost.exe"));
            Assert.Equal(root, Directories.Root);
            AppDomain.CurrentDomain.DomainUnload += (s, e) => { try { Directory.Delete(root, true); } catch (IOException) { } };

            Assert.True(beltatraCfg.Init(out var reason), reason);
            beltatraCfg.Init();
            return _root = root;
        }

        public static string ArmsCfg => Path.Combine(Ensure(), "Cfg", "arms.cfg");
    }

    public class CfgTests
    {
        public CfgTests() => CfgStgRoot.Ensure();

        // First run: no arms.cfg is refused with its name; Init(out) writes the defaults, which load
        // back, and the first load seeds Swift/SendNotification from ProcParams.
        [Fact]
        public void FirstRunWritesTheDefaultsThatLoadBack()
        {
            File.Delete(CfgStgRoot.ArmsCfg);
            var missing = Assert.Throws<ObvezaApplicationException>(() => beltatraCfg.Init());
            Assert.Contains("arms.cfg", missing.Message);

            Assert.True(beltatraCfg.Init(out var reason), reason);
            Assert.True(File.Exists(CfgStgRoot.ArmsCfg));
            beltatraCfg.Init();

            Assert.Equal(WorkMode.Combined, beltatraCfg.Mode);
            Assert.Equal(800000000, beltatraCfg.Input.DocNumberSeed);
            Assert.Equal(StorageType.FileStorage, beltatraCfg.Storages.StorageType);
            Assert.Equal(Path.Combine(CfgStgRoot.Ensure(), "Exg", "ufebs", "cli"), beltatraCfg.Ufebs.In);
            Assert.Equal(new[] { beltatra.Cfg.Constants.OidConst.KA_SIGN_OID }, beltatraCfg.Signature.KaSignOids);
            Assert.Equal(beltatraCfg.Processing.SendNotification, beltatraCfg.Swift.SendNotification);
            beltatraCfg.CheckHashCfg();
        }

        // A change is kept only once saved: a reload drops what was not saved. The log settings
        // saved here are what the start hands to the system logs.
        [Fact]
        public void SavedChangesLoadBackAndUnsavedOnesAreDropped()
        {
            beltatraCfg.Envelope.From = "saved-from";
            beltatraCfg.LogParams.UseSysLog = true;
            beltatraCfg.LogParams.SysLogHost = "127.0.0.1";
            beltatraCfg.Save();
            beltatraCfg.Envelope.To = "not-saved";
            Assert.True(beltatraCfg.IsModified);

            beltatraCfg.Init();

            Assert.Equal("saved-from", beltatraCfg.Envelope.From);
            Assert.Null(beltatraCfg.Envelope.To);
            var logs = beltatraCfg.CreateObvezaLogsConfig();
            Assert.True(logs.UseSysLog);
            Assert.Equal("127.0.0.1", logs.SysLogHost);
            Assert.Equal("AWS-S", logs.SysLogSource);
        }

        // The file is sealed by its hash: a value changed outside the program is refused, by Init
        // and by CheckHashCfg.
        [Fact]
        public void AFileChangedOutsideTheProgramIsRefused()
        {
            beltatraCfg.Envelope.Priority = "5";
            beltatraCfg.Save();
            var cp1251 = Encoding.GetEncoding(1251);
            var text = File.ReadAllText(CfgStgRoot.ArmsCfg, cp1251);
            Assert.Contains("<Priority>5</Priority>", text);
            File.WriteAllText(CfgStgRoot.ArmsCfg, text.Replace("<Priority>5</Priority>", "<Priority>1</Priority>"), cp1251);
            try
            {
                Assert.Throws<ObvezaApplicationException>(() => beltatraCfg.Init());
                Assert.ThrowsAny<Exception>(() => beltatraCfg.CheckHashCfg());
            }
            finally
            {
                Assert.True(beltatraCfg.Init(out var reason), reason);
                beltatraCfg.Init();
            }
        }

        // The operator's file: first made from the main config (CreateFile), then its own
        // processing date and UIC are saved and read back; UseHistoricalData fills only a missing
        // value and keeps an operator UIC.
        [Fact]
        public void OperatorProcessingDateAndUicAreSavedAndLoadedBack()
        {
            var file = Path.Combine(CfgStgRoot.Ensure(), "Cfg", "Operator", "operator.cfg");
            File.Delete(file);
            Assert.Throws<ObvezaApplicationException>(() => OperatorConfigMapper.Instance.Init());
            beltatraCfg.ClientInfo.Uic = "4525000000";
            OperatorConfigMapper.CreateFile();
            OperatorConfigMapper.Instance.Init();
            Assert.Equal("4525000000", OperatorConfigMapper.ClientInfo.Uic);

            OperatorConfigMapper.Processing.ProcessingDate = new DateTime(2025, 3, 14);
            OperatorConfigMapper.ClientInfo.Uic = "4525111111";
            OperatorConfigMapper.Instance.Save();
            OperatorConfigMapper.Processing.ProcessingDate = DateTime.MinValue;
            OperatorConfigMapper.Instance.Init();

            Assert.Equal(new DateTime(2025, 3, 14), OperatorConfigMapper.Processing.ProcessingDate);
            Assert.Equal("14.03.2025", OperatorConfigMapper.Processing.ProcessingDateAsString);
            Assert.Equal("4525111111", OperatorConfigMapper.ClientInfo.Uic);
            OperatorConfigMapper.Instance.CheckHashCfg();

            OperatorConfigMapper.UseHistoricalData();
            Assert.Equal("4525111111", OperatorConfigMapper.ClientInfo.Uic);
        }

        // startup.cfg holds the language the storages' names follow; beltatraCfg.Language reads it.
        [Fact]
        public void StartupLanguageIsSavedAndLoadedBack()
        {
            StartupConfigMapper.Startup.Language = "ru";
            StartupConfigMapper.Instance.Save();
            StartupConfigMapper.Startup.Language = "en";
            StartupConfigMapper.Instance.Init();

            Assert.Equal("ru", beltatraCfg.Language);
            StartupConfigMapper.Instance.CheckHashCfg();
        }

        private static void UseDay(DateTime day) => OperatorConfigMapper.Processing.ProcessingDate = day;

        // Documents are numbered per processing day and per UIC from Input/DocNumberSeed; the
        // envelope's counter is apart and keyed by Envelope/From.
        [Fact]
        public void DocumentsAreNumberedPerDayAndType()
        {
            beltatraCfg.Input.DocNumberSeed = 800000100;
            beltatraCfg.Envelope.SequenceNumberSeed = 7;
            beltatraCfg.Envelope.UseSequence = true;
            beltatraCfg.Envelope.From = "uic:4525000000/From";
            UseDay(new DateTime(2025, 4, 1));
            BeltatraSeq.Init("4525000000");

            Assert.Equal(800000100, BeltatraSeq.GetCurrentNoWithShift(SequenceType.SYVELIO, "4525000000"));
            Assert.Equal(800000101, BeltatraSeq.GetCurrentNoWithShift(SequenceType.Ed, "4525000000"));
            Assert.Equal(800000100, BeltatraSeq.GetCurrentNoWithShift(SequenceType.SYVELIO, "4525999999"));
            Assert.Equal(7, BeltatraSeq.GetCurrentNoWithShift(SequenceType.Send));
            Assert.Equal(1, BeltatraSeq.GetCurrentNoWithShift(SequenceType.Swift, "swift"));
            Assert.Equal(800000102, BeltatraSeq.GetCurrentNo(SequenceType.SYVELIO, "4525000000"));
            Assert.True(File.Exists(Path.Combine(Directories.Common.EdSequence, "250401_uic!4525000000!From.seqMsg")));

            UseDay(new DateTime(2025, 4, 2));
            Assert.Equal(800000100, BeltatraSeq.GetCurrentNoWithShift(SequenceType.SYVELIO, "4525000000"));
        }

        // Past the range's maximum the counter goes back to the minimum.
        [Fact]
        public void ANumberPastTheRangeStartsAgainAtTheMinimum()
        {
            UseDay(new DateTime(2025, 5, 1));
            BeltatraSeq.Init("4525000001");
            BeltatraSeq.SetCurrentNo(SequenceType.SYVELIO, EdNoRange.GetMax(SequenceType.SYVELIO) + 1);

            Assert.Equal(EdNoRange.MIN_EDNO_SYVELIO, BeltatraSeq.GetCurrentNoWithShift(SequenceType.SYVELIO));
        }

        // Clear keeps two weeks of counters, counted from the processing date.
        [Fact]
        public void ClearDropsCountersOlderThanTwoWeeks()
        {
            UseDay(new DateTime(2025, 6, 1));
            BeltatraSeq.Init("4525000002");
            UseDay(new DateTime(2025, 6, 20));
            BeltatraSeq.Init("4525000002");

            BeltatraSeq.Clear();

            var left = Directory.GetFiles(Directories.Common.EdSequence, "*4525000002*").Select(Path.GetFileName).ToArray();
            Assert.Equal(new[] { "250620_4525000002.seqEd" }, left);
        }
    }
}
