/*
 * Tests the signing, hashing, encryption and password helpers against key profiles written to disk
 * beforehand. SignProfiles writes two profile directories under the user's home before the first
 * test and deletes them after the last; xUnit shares that one instance across all tests in
 * SignTests. Most tests open a SignProxy on a profile, sign or encrypt bytes and files, then check
 * that any changed byte or wrong recipient makes the check fail. One test drives the profile and
 * PIN dialogs from a timer, and the last test covers CryptoHelper alone.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using obveza.Crypto;
using obveza.Sign;
using Xunit;

namespace beltatra.Tests
{
    /// <summary>
    /// Two key profiles of the spki1 stand-in in ~/.Validata (where SignProxy and the library look):
    /// one without a PIN, one whose key needs PIN 1234. Removed again after the tests.
    /// </summary>
    public class SignProfiles : IDisposable
    {
        /// <summary>
        /// Directory names of the two profiles under Root; the tests pass them as profile names to
        /// Init and pick them in the profile dialog.
        /// </summary>
        public const string User = "beltatra-test-user", Pinned = "beltatra-test-pin";
        /// <summary>
        /// UserOid is the eku of both user certificates and BankOid that of the bank certificate;
        /// Encode takes one of them to choose the recipient.
        /// </summary>
        public const string UserOid = "1.2.643.6.3.1.1", BankOid = "1.2.643.6.3.1.2";
        /// <summary>
        /// The home directory comes from the passwd entry of the current user id, not from an
        /// environment variable.
        /// </summary>
        public readonly string Root = Path.Combine(Mono.Unix.Native.Syscall.getpwuid(Mono.Unix.Native.Syscall.getuid()).pw_dir, ".Validata");
        private readonly bool _rootCreated;

        public SignProfiles()
        {
            // Checked before any Write creates Root, so Dispose removes Root only if this fixture
            // created it.
            _rootCreated = !Directory.Exists(Root);
            Write(User, "local.pse", Cert("CN=Иванов Иван,SN=Иванов,OU=044525000,ST=Москва", "01A2B3", "4F3A2B1C", UserOid, "00112233445566778899aabbccddeeff00112233445566778899aabbccddeeff"));
            Write(User, "local.gdbm", Cert("CN=Банк,OU=044525001", "0B", "BANK01", BankOid, "ffeeddccbbaa99887766554433221100ffeeddccbbaa99887766554433221100"));
            // The pinned profile appends organization and pin lines after the certificate text;
            // the dialog test expects the organization in UserCertInfo and Description.
            Write(Pinned, "local.pse", Cert("CN=Петров Пётр,SN=Петров,OU=044525002", "0C", "5E6F7A8B", UserOid, "0102030405060708091011121314151617181920212223242526272829303132")
                + "organization=ООО \"Тест\"\npin=1234\n");
        }

        /// <summary>
        /// Builds newline-terminated key=value lines; the same issuer, keyusage and policy go into
        /// every certificate, while subject, serial, keyid, eku and key vary.
        /// </summary>
        private static string Cert(string subject, string serial, string keyid, string eku, string key) =>
            $"subject={subject}\nissuer=CN=Тестовый УЦ\nserial={serial}\nkeyid={keyid}\nnotbefore=2020-01-01\nnotafter=2099-12-31\n" +
            $"notbeforeprivate=2020-01-01\nnotafterprivate=2098-12-31\nkeyusage=3\neku={eku}\npolicy=1.3.6.1.4.1.3670.4.20.20\nkey={key}\n";

        private void Write(string profile, string file, string text)
        {
            // CreateDirectory does nothing if the directory exists, so both files of the User
            // profile can go in one directory.
            Directory.CreateDirectory(Path.Combine(Root, profile));
            File.WriteAllText(Path.Combine(Root, profile, file), text);
        }

        public void Dispose()
        {
            Directory.Delete(Path.Combine(Root, User), true);
            Directory.Delete(Path.Combine(Root, Pinned), true);
            // Root is deleted only when this fixture created it and nothing else is left in it.
            if (_rootCreated && !Directory.EnumerateFileSystemEntries(Root).Any())
                Directory.Delete(Root);
        }
    }

    public class SignTests : IClassFixture<SignProfiles>
    {
        private readonly SignProfiles _profiles;

        public SignTests(SignProfiles profiles)
        {
            _profiles = profiles;
        }

        /// <summary>
        /// Returns an initialised proxy on the User profile; the caller must end it with Done.
        /// </summary>
        private static SignProxy OpenUser()
        {
            var proxy = new SignProxy();
            proxy.Init(SignProfiles.User, true);
            return proxy;
        }

        // GOST R 34.11-2012, example 1: M1 and its 256-bit hash, in the byte order of the output.
        [Fact]
        public void HashOfStandardExampleIsStandardValue()
        {
            // A 63-byte ASCII message; the three hash entry points below must all give the
            // expected digest.
            var m1 = Encoding.ASCII.GetBytes("012345678901234567890123456789012345678901234567890123456789012");
            const string expected = "9d151eefd8590b89daa6ba6cb74af9275dd051026bb149a452fd84e5e57b5500";
            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, m1);
            try
            {
                Assert.Equal(expected, Hex(HashProxy.HashMem(m1)));
                Assert.Equal(expected, Hex(HashProxy.HashFile(file)));
                Assert.Equal(expected, Hex(HashProxy.HashStream(new MemoryStream(m1))));
                // Hashing only the first 62 of the 63 bytes must give another digest.
                Assert.NotEqual(expected, Hex(HashProxy.HashMem(m1.Take(62).ToArray())));
            }
            finally
            {
                File.Delete(file);
            }
        }

        // As 016 Utils.MakeSigEnvelope signs and 010 GateUfebs / 026 EdSendingController check.
        [Fact]
        public void DetachedSignatureChecksAndChangedByteFails()
        {
            var proxy = OpenUser();
            var data = Encoding.UTF8.GetBytes("<ED101>платёж</ED101>");
            proxy.Sign(data, out byte[] sig);

            // Check throws SignatureProxyException on a mismatch and otherwise returns the
            // signer's certificate fields through signer.
            proxy.Check(data, sig, out CertInfo signer);
            Assert.Equal("Иванов Иван", signer.Name);
            Assert.Equal("044525000", signer.Uis);

            // Clone keeps data unchanged for the later checks; flipping the low bit of byte 3
            // turns the ASCII '1' of ED101 into '0'.
            var changed = (byte[])data.Clone();
            changed[3] ^= 1;
            Assert.Throws<SignatureProxyException>(() => proxy.Check(changed, sig, out signer));
            var badSig = (byte[])sig.Clone();
            // A changed last byte of the signature must fail as well, with the data untouched.
            badSig[badSig.Length - 1] ^= 1;
            Assert.Throws<SignatureProxyException>(() => proxy.Check(data, badSig, out signer));

            // The .sig name is only derived, not created, so the finally block deletes both files.
            string dataFile = Path.GetTempFileName(), sigFile = dataFile + ".sig";
            try
            {
                File.WriteAllBytes(dataFile, data);
                proxy.Sign(dataFile, sigFile);
                proxy.Check(dataFile, sigFile, out signer);
                Assert.Equal("01A2B3", signer.KeySerialNum);
                // The signature file stays as it was and the data file is overwritten with the
                // changed bytes, so the file check must fail.
                File.WriteAllBytes(dataFile, changed);
                Assert.Throws<SignatureProxyException>(() => proxy.Check(dataFile, sigFile, out signer));
            }
            finally
            {
                File.Delete(dataFile);
                File.Delete(sigFile);
            }
            proxy.Done();
        }

        // As 010 GateSnd encrypts for the OID of the configuration and ReceivedMessageProcessorNext /
        // 026 FileBrowser decrypt: only a recipient with the private key can decrypt.
        [Fact]
        public void EncodedForOidDecodesOnlyForRecipient()
        {
            var proxy = OpenUser();
            var data = Encoding.UTF8.GetBytes("<PacketEPD>документы</PacketEPD>");
            // Encode without an OID argument encrypts for this Oid.
            proxy.Oid = SignProfiles.UserOid;
            byte[] enc = proxy.Encode(data);
            Assert.NotEqual(data, enc);
            Assert.Equal(data, proxy.Decode(enc));

            // The explicit OID overrides proxy.Oid; the User profile cannot decrypt data encrypted
            // for the bank OID.
            byte[] forBank = proxy.Encode(data, SignProfiles.BankOid);
            Assert.Throws<SignatureProxyException>(() => proxy.Decode(forBank));

            string file = Path.GetTempFileName(), encFile = file + ".enc", outFile = file + ".out";
            try
            {
                File.WriteAllBytes(file, data);
                proxy.Encode(file, encFile, SignProfiles.UserOid);
                proxy.Decode(encFile, outFile);
                Assert.Equal(data, File.ReadAllBytes(outFile));
            }
            finally
            {
                File.Delete(file);
                File.Delete(encFile);
                File.Delete(outFile);
            }
            proxy.Done();
        }

        // The start program's Init(pkcs7, askpin): the user picks the profile, then enters the PIN;
        // UserCertInfo then shows that certificate (as 026 EdSendingViewModel reports it).
        [Fact]
        public void InitAsksProfileAndPinThenShowsUserCertificate()
        {
            // The timer lambda captures pin, so changing it below changes what the next PIN dialog
            // receives.
            string pin = "0000";
            // A Windows Forms timer ticks on the UI message loop, which the modal dialogs keep
            // running while Init blocks; every 100 ms it fills whichever dialog is open and
            // presses its single OK button.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // ToArray takes a snapshot, because clicking OK closes the form and changes
                // OpenForms during the loop.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (form is ChooseProfile)
                        form.Controls.OfType<ComboBox>().Single().SelectedItem = SignProfiles.Pinned;
                    else if (form is EnterPin)
                        form.Controls.OfType<TextBox>().Single().Text = pin;
                    else
                        continue;
                    form.Controls.OfType<Button>().Single(b => b.DialogResult == DialogResult.OK).PerformClick();
                }
            };
            timer.Start();
            try
            {
                // The first start enters PIN 0000 against the pin 1234 in the profile and must
                // throw.
                Assert.Throws<SignatureProxyException>(() => ObvezaSign.Init(true, true));

                pin = "1234";
                ObvezaSign.Init(true, true);
                CertInfo info = ObvezaSign.Sign.UserCertInfo;
                Assert.Equal("CN=Петров Пётр,SN=Петров,OU=044525002", info.Subject);
                Assert.Equal("Петров", info.SecondName);
                Assert.Equal("0C", info.KeySerialNum);
                // TimeCert comes from notafter and TimeKey from notafterprivate; policy becomes
                // ReglamentKeyUsage and eku the KeyUsage array.
                Assert.Equal(new DateTime(2099, 12, 31), info.TimeCert);
                Assert.Equal(new DateTime(2098, 12, 31), info.TimeKey);
                Assert.Equal("1.3.6.1.4.1.3670.4.20.20", info.ReglamentKeyUsage);
                Assert.Equal(new[] { SignProfiles.UserOid }, info.KeyUsage);
                Assert.Equal("ООО \"Тест\"", info.OwnerOrganizationName);
                Assert.Contains("Петров Пётр", ObvezaSign.Sign.Description[0]);
                Assert.Equal("УГО: \"ООО \"Тест\"\"", ObvezaSign.Sign.Description[1]);

                ObvezaSign.Sign.Sign(new byte[] { 1, 2, 3 }, out byte[] sig);
                // After Done the session is closed, so a further Sign must throw.
                ObvezaSign.Done();
                Assert.Throws<SignatureProxyException>(() => ObvezaSign.Sign.Sign(new byte[] { 1 }, out sig));
            }
            finally
            {
                // Disposed in finally so that no tick fires into later tests.
                timer.Dispose();
            }
        }

        // A profile whose certificate has expired fails the crypto step of the start with the
        // signing error, not with an index error.
        [Fact]
        public void ExpiredCertificateFailsInitWithSignatureError()
        {
            // A third profile made only for this test, in the same Root, and deleted in finally.
            string dir = Path.Combine(_profiles.Root, "beltatra-test-expired");
            Directory.CreateDirectory(dir);
            // Both validity periods lie in the past, and the eku and policy lines are left out.
            File.WriteAllText(Path.Combine(dir, "local.pse"), "subject=CN=Сидоров\nserial=0D\nkeyid=6A7B8C9D\n" +
                "notbefore=2020-01-01\nnotafter=2021-12-31\nnotbeforeprivate=2020-01-01\nnotafterprivate=2021-12-31\nkey=" + new string('a', 64) + "\n");
            try
            {
                // Init must report the expired certificate as SignatureProxyException, not as any
                // other exception type.
                Assert.Throws<SignatureProxyException>(() => new SignProxy().Init("beltatra-test-expired", true));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        // The transport passwords of the configuration (022 SvkConfig, 008 AmqpMapper).
        [Fact]
        public void TransportPasswordIsStoredEncrypted()
        {
            string stored = CryptoHelper.EncryptAes("пароль-1");
            Assert.NotEqual("пароль-1", stored);
            // Encrypting the same text twice must give different results.
            Assert.NotEqual(stored, CryptoHelper.EncryptAes("пароль-1"));
            // The second argument of DecryptAes is the text that a failure message starts with, as
            // checked below.
            Assert.Equal("пароль-1", CryptoHelper.DecryptAes(stored, "To access app:"));
            // The length counts characters: six Cyrillic letters, the hyphen and the digit give 8.
            Assert.Equal(8, CryptoHelper.GetSecureString(stored, "To access app:").Length);
            Assert.Null(CryptoHelper.DecryptAes(null, "To access app:"));

            // Decrypting text that was never encrypted throws CryptographicException whose message
            // starts with the given text.
            var e = Assert.Throws<CryptographicException>(() => CryptoHelper.DecryptAes("пароль-1", "To access app:"));
            Assert.StartsWith("To access app:", e.Message);
        }

        /// <summary>
        /// BitConverter writes bytes as "9D-15-…"; removing the hyphens and lowering the case gives
        /// "9d15…", the form of the expected digest.
        /// </summary>
        private static string Hex(byte[] b) => BitConverter.ToString(b).Replace("-", "").ToLowerInvariant();
    }
}
