/*
 * Tests the tools library against real files in throwaway folders: a hashed config is saved,
 * reloaded and then refused once edited, user records and options are kept with their hashes, a
 * folder-nested zip is extracted, Packman round-trips data under its size limit, user and group
 * lookups are compared with the `id` command, and SoapAddress strings are split and checked. Each
 * test gets its own folder from NewFolder, so tests share no files. Tests that edit stored files
 * read and rewrite them in code page 1251.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using obveza.Tools;
using obveza.Tools.Package;
using obveza.Tools.UserStorage;
using obveza.Tools.UserTools;
using Xunit;

namespace beltatra.Tests
{
    public class ToolsTests
    {
        internal static string NewFolder()
        {
            // The "N" format gives 32 hex digits with no dashes, so every call yields a new, empty
            // folder under temp/beltatra-tests.
            var folder = Path.Combine(Path.GetTempPath(), "beltatra-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        // A config file as 008's BeltatraCfgData keeps it: a CfgData with the code's own hash calculator.
        private sealed class TestCfgData : CfgData
        {
            /// <summary>
            /// The base gets the folder, the file name and the hash calculator, and the test checks
            /// that GetCfgFileName joins the first two.
            /// </summary>
            public TestCfgData(string folder) : base(folder, "arms.cfg", new HashCalculator()) { }
        }

        /// <summary>
        /// Lets the test check that an enum property survives a save and a load through a section.
        /// </summary>
        private enum Mode { Off, On }

        // A section as 022's SvkConfig maps it onto the config.
        private sealed class TestSection : ConfigSection
        {
            public string Host { get; set; }
            public bool Enabled { get; set; }
            [DefaultValue(1414)] public int Port { get; set; }
            public Mode Mode { get; set; }
            /// <summary>
            /// The test later removes the key "svkPort", which shows keys are stored as this prefix
            /// followed by the property name.
            /// </summary>
            protected override string GetSubSectionPrefix() => "svk";
        }

        [Fact]
        public void SealedConfigIsReloadedAndTamperedFileRefused()
        {
            var folder = NewFolder();
            var cfg = new TestCfgData(folder);
            cfg.Set("Common", "Uic", "0123456789");
            // The second element is Cyrillic, so the round trip also checks non-ASCII text.
            cfg.SetArray("Common", "dir", new[] { "/tmp/a", "/tmp/б" });
            new TestSection { Host = "127.0.0.1", Enabled = true, Mode = Mode.On }.Save(cfg, "SVK");
            cfg.Save();
            Assert.Equal(Path.Combine(folder, "arms.cfg"), cfg.GetCfgFileName());

            var loaded = new TestCfgData(folder);
            loaded.Load();
            Assert.Equal("0123456789", loaded.Get("Common", "Uic"));
            Assert.Equal(new[] { "/tmp/a", "/tmp/б" }, loaded.GetArray("Common", "dir"));
            var section = new TestSection();
            section.Load(loaded, "SVK");
            Assert.Equal("127.0.0.1", section.Host);
            Assert.True(section.Enabled);
            Assert.Equal(Mode.On, section.Mode);
            Assert.Equal(0, section.Port);  // saved as 0; the default applies only to a missing key
            // With the key gone, the next Load finds it missing and falls back to the DefaultValue
            // of 1414.
            loaded.Remove("SVK", "svkPort");
            section.Load(loaded, "SVK");
            Assert.Equal(1414, section.Port);

            var file = cfg.GetCfgFileName();
            var enc = Encoding.GetEncoding(1251);
            // Changes one digit of the stored Uic and rewrites the file in the same code page, so
            // the file stays well formed and only its content differs.
            File.WriteAllText(file, File.ReadAllText(file, enc).Replace("0123456789", "0123456780"), enc);
            Assert.Throws<DataSerializerException>(() => new TestCfgData(folder).Load());
            // The object that wrote the file is still open, and the test expects it to refuse any
            // further Set once the file has changed.
            Assert.Throws<PersistentObjectException>(() => cfg.Set("1st", "x", "y"));
        }

        [Fact]
        public void UserRecordsAndOptionsAreKeptWithTheirHash()
        {
            var root = NewFolder();
            // The test creates the storage and preferences folders before Init, and later paths
            // spell them as "usr" and "Preferences".
            Directory.CreateDirectory(Path.Combine(root, UsrStorage.USR_STORAGE_FOLDERNAME, UsrStorage.USR_PREFERENCES_FOLDERNAME));
            var storage = new UsrStorage(root, "kbraib");
            storage.Init();
            Assert.True(storage.Add(new UserInfo { UserName = "kbraib", Role = UserRole.MELNEMEX }));
            Assert.True(storage.Add(new UserInfo { UserName = "ivanov", FullName = "Иванов И.И.", Role = UserRole.Operator, AskPin = true }));
            // A name that differs only in case counts as a duplicate, and lookups such as
            // GetProperties("Ivanov") ignore case in the same way.
            Assert.False(storage.Add(new UserInfo { UserName = "IVANOV" }));
            var options = new UserOptions();
            options.Set("DocBrowser", "TableView", "true");
            options["Print/Font"] = "Liberation Mono";
            storage.SetOptions("ivanov", options);
            // The update leaves out FullName and AskPin, yet the checks below expect FullName
            // kept, AskPin false and the role replaced.
            storage.Update(new UserInfo { UserName = "ivanov", Role = UserRole.Controler });

            // A fresh instance reads everything back from disk, not from the first instance's
            // memory.
            var again = new UsrStorage(root, "kbraib");
            again.Init();
            Assert.True(again.CheckMediaIntegrity());
            Assert.True(again.CheckIntegrity());
            var user = again.GetProperties("Ivanov");
            Assert.Equal("Иванов И.И.", user.FullName);
            Assert.Equal(UserRole.Controler, user.Role);
            Assert.False(user.AskPin);
            Assert.Equal(UserRole.MELNEMEX, again.GetProperties("kbraib").Role);
            Assert.True(again.GetOptions("ivanov", out var read));
            Assert.Equal("true", read.Get("DocBrowser", "TableView", "false"));
            Assert.Equal("Liberation Mono", read["Print/Font"]);
            // No options were ever set for kbraib, so the call reports false.
            Assert.False(again.GetOptions("kbraib", out _));

            // The full name is stored in usr.Admin.rec, so editing it must fail the media check
            // and ivanov's check while kbraib's record still passes.
            var adminFile = Path.Combine(root, "usr", "usr.Admin.rec");
            File.WriteAllText(adminFile, File.ReadAllText(adminFile, Encoding.GetEncoding(1251)).Replace("Иванов", "Петров"), Encoding.GetEncoding(1251));
            var tampered = new UsrStorage(root, "kbraib");
            tampered.Init();
            Assert.False(tampered.CheckMediaIntegrity());
            Assert.False(tampered.CheckIntegrity("ivanov"));
            Assert.True(tampered.CheckIntegrity("kbraib"));

            // Single throws unless exactly one preferences file is non-empty, which here is
            // ivanov's options.
            var optionsFile = Directory.GetFiles(Path.Combine(root, "usr", "Preferences")).Single(f => new FileInfo(f).Length > 0);
            File.WriteAllText(optionsFile, File.ReadAllText(optionsFile, Encoding.GetEncoding(1251)).Replace("Liberation", "Tampered"), Encoding.GetEncoding(1251));
            // `again` was initialised before the edit, so GetOptions reads the file and checks its
            // hash on each call.
            Assert.Throws<DataSerializerException>(() => again.GetOptions("ivanov", out _));
        }

        // A user deleted and added again under the same name starts without the old role.
        [Fact]
        public void UserAddedAgainAfterDeletionHasNoRole()
        {
            var root = NewFolder();
            Directory.CreateDirectory(Path.Combine(root, UsrStorage.USR_STORAGE_FOLDERNAME, UsrStorage.USR_PREFERENCES_FOLDERNAME));
            var storage = new UsrStorage(root, "kbradm");
            storage.Init();
            Assert.True(storage.Add(new UserInfo { UserName = "ivanov", Role = UserRole.Operator }));
            storage.Delete("ivanov");
            Assert.True(storage.Add(new UserInfo { UserName = "Ivanov" }));

            var again = new UsrStorage(root, "kbradm");
            again.Init();
            // Re-adding with a differently cased name gives a record with no role, Unknown, not
            // the deleted user's Operator.
            Assert.Equal(UserRole.Unknown, again.GetProperties("ivanov").Role);
        }

        // An archive whose entries sit in folders is extracted with its folders.
        [Fact]
        public void ArchiveWithFoldersIsExtracted()
        {
            var root = NewFolder();
            var archive = Path.Combine(root, "backup.zip");
            // System.IO.Packaging writes the part under the nested path /Stg/in/a.rec, so
            // extraction must create the Stg/in folders.
            using (var package = System.IO.Packaging.Package.Open(archive, FileMode.Create))
            using (var part = package.CreatePart(new Uri("/Stg/in/a.rec", UriKind.Relative), "text/plain").GetStream())
                part.Write(new byte[] { 1, 2 }, 0, 2);

            using (var zip = new UnzipFile(archive, root))
                zip.GetFiles(Path.Combine(root, "out"));
            Assert.Equal(new byte[] { 1, 2 }, File.ReadAllBytes(Path.Combine(root, "out", "Stg", "in", "a.rec")));
        }

        [Fact]
        public void PackedDataIsUnpacked()
        {
            // The fragment is 37 UTF-8 bytes (17 ASCII, 12 for six Cyrillic letters, 8 ASCII), so
            // data is 74000 bytes, repetitive enough to pack below a tenth of that.
            var data = Encoding.UTF8.GetBytes(string.Concat(Enumerable.Repeat("<ED101 Sum=\"100\">платеж</ED101>", 2000)));
            var packed = Packman.PackMemory(data);
            Assert.True(packed.Length < data.Length / 10);
            Assert.Equal(data, Packman.UnpackMemory(packed));

            var folder = NewFolder();
            File.WriteAllBytes(Path.Combine(folder, "a.xml"), data);
            Packman.PackFile(Path.Combine(folder, "a.xml"), Path.Combine(folder, "a.pak"));
            Packman.UnpackFile(Path.Combine(folder, "a.pak"), Path.Combine(folder, "b.xml"));
            Assert.Equal(data, File.ReadAllBytes(Path.Combine(folder, "b.xml")));

            // Empty input is refused, not packed.
            Assert.Throws<ObvezaApplicationException>(() => Packman.PackMemory(new byte[0]));
            // MaxDataSize is static and shared, so the finally block restores it for other tests.
            var limit = Packman.MaxDataSize;
            try {
                // With the limit at 73999, one byte under the data, both unpacking to 74000 bytes
                // and packing 74000 bytes must be refused.
                Packman.MaxDataSize = data.Length - 1;
                Assert.Throws<ObvezaApplicationException>(() => Packman.UnpackMemory(packed));
                Assert.Throws<ObvezaApplicationException>(() => Packman.PackMemory(data));
            } finally {
                Packman.MaxDataSize = limit;
            }
        }

        private static string Id(string args)
        {
            // Output is read to the end before WaitForExit, so a full pipe cannot stall the child
            // process.
            var p = Process.Start(new ProcessStartInfo("id", args) { RedirectStandardOutput = true, UseShellExecute = false });
            var output = p.StandardOutput.ReadToEnd().Trim();
            p.WaitForExit();
            return output;
        }

        // The role comes from the Linux groups kbradm, kbraib and kbroper, as `id` reports them.
        [Fact]
        public void CurrentUserAndRoleGroupComeFromTheOs()
        {
            Assert.Equal(Id("-un"), UserTools.CurrentUserName);
            // The user's groups in the group database, which getgrouplist reads (a running
            // process keeps the groups it started with).
            var groups = Id("-Gn " + UserTools.CurrentUserName).Split(' ');
            // `id -gn` prints the user's primary group, which must count as a membership.
            Assert.True(LinuxUserTools.IsUserMemberOf(Id("-gn")));
            Assert.False(LinuxUserTools.IsUserMemberOf("no-such-group"));
            var roles = new[] { UserRole.Admin, UserRole.MELNEMEX, UserRole.Operator };
            // For each of the three roles, membership must match whether `id` lists that role's
            // group.
            foreach (var role in roles)
                Assert.Equal(groups.Contains(LinuxUserTools.GetRoleGroup(role)), LinuxUserTools.IsUserMemberOf(LinuxUserTools.GetRoleGroup(role)));
            // True only when exactly one of the three role groups appears in the user's groups.
            Assert.Equal(roles.Count(r => groups.Contains(LinuxUserTools.GetRoleGroup(r))) == 1, LinuxUserTools.IsUserMemberOfOnlyOneGroup());
            Assert.Equal("kbraib", LinuxUserTools.GetRoleGroup(UserRole.MELNEMEX));
            // Controler maps to no group, so an empty string comes back.
            Assert.Equal(string.Empty, LinuxUserTools.GetRoleGroup(UserRole.Controler));
        }

        [Fact]
        public void SoapAddressSplitsUicAndWorkplace()
        {
            // After "uic:" the first ten digits are the UIC and the last two the workplace number.
            var address = new SoapAddress("uic:012345678901");
            Assert.Equal("0123456789", address.UIC);
            Assert.Equal("01", address.WPNumber);
            address.WPNumber = "07";
            Assert.Equal("uic:012345678907", address.ToString());
            // Ten digits alone give an empty workplace, while a missing prefix, a non-digit or
            // eleven digits make TryParse return null.
            Assert.Equal("", SoapAddress.TryParse("uic:0123456789").WPNumber);
            Assert.Null(SoapAddress.TryParse("0123456789"));
            Assert.Null(SoapAddress.TryParse("uic:01234x678901"));
            Assert.Null(SoapAddress.TryParse("uic:01234567890"));
        }
    }
}
