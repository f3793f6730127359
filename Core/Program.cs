/*
 * Main takes the single-copy registration first, then runs Start inside a try whose finally always
 * runs Stop. Any exception from Start is logged with its full text, shown to the user by its
 * message only, and turned into exit code 1. Start opens the subsystems in a fixed order, each
 * needing what came before it: folders, log, software check, the three configurations, the XML
 * validators, the SWIFT directories, user storage, crypto, document storages and numbering, the
 * user's role, the gates, and finally the role's window. Stop undoes them in the opposite order,
 * each step through Try, and closes the log last. Log falls back to standard error whenever the
 * log cannot print.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using beltatra.Cfg;
using beltatra.Cfg.ConfigMappers;
using beltatra.Cfg.Constants;
using beltatra.Cfg.Helpers;
using beltatra.Common.Tools;
using beltatra.Common.Tools.XmlValidation;
using beltatra.Common.UI;
using beltatra.Gate;
using beltatra.MELNEMEX;
using beltatra.Oper;
using beltatra.Properties;
using beltatra.Stg;
using beltatra.Usr;
using obveza.Common.Ui.Forms;
using obveza.Logs;
using obveza.Sign;
using obveza.Tools;
using obveza.Tools.UserTools;

namespace beltatra
{
    /// <summary>
    /// The start program: checks the install, opens the log, configuration, crypto, storages and
    /// gates, finds the user's role and opens its window, and closes them all in reverse order when
    /// the window closes.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Kept for the whole life of the process so that Stop can release the same registration at
        /// the very end.
        /// </summary>
        private static readonly SingleApplicationRegistrator launch = new SingleApplicationRegistrator();

        /// <summary>
        /// Windows Forms dialogs and controls need a single-threaded apartment on the main thread.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            // Both calls must come before the first window is created, including the message box
            // shown when registration fails.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            try
            {
                launch.TryToRegister(SingleApplicationRegistrator.ARMS_PRODUCT_NAME);
            }
            catch (ObvezaApplicationException)
            {
                MsgBox.Show(Resource.beltatraCoreMultipleLaunchException, Resource.beltatraCoreActionInitialization,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Returning here never reaches Stop, so a refused second copy does not call
                // launch.Unregister.
                return 1;
            }
            try
            {
                // Start returns only after the role's window has closed, so exit code 0 means that
                // window ran to its end.
                Start();
                return 0;
            }
            catch (Exception ex)
            {
                // The log gets ex.ToString() with the stack trace, while the user sees only
                // ex.Message.
                Log(LogMsgTypes.Error, Resource.beltatraCoreActionInitialization, ex.ToString());
                MsgBox.Show(ex.Message, Resource.beltatraCoreActionInitialization, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return 1;
            }
            finally
            {
                // Runs on success and on failure alike, even when Start failed halfway; each step
                // inside Stop is wrapped by Try for that reason.
                Stop();
            }
        }

        private static void Start()
        {
            // Root is the parent of the folder that holds Core.exe.
            Directory.CreateDirectory(Directories.Common.Log);
            // CreateDirectory also creates every missing parent folder and does nothing when the
            // folder exists; this folder must be in place before the operator configuration file
            // is created further on.
            Directory.CreateDirectory(Path.Combine(Directories.Common.Cfg, CfgConstants.OPERATOR_CONFIG_FOLDER));
            Directory.CreateDirectory(Directories.Common.Spr);
            Directory.CreateDirectory(Directories.Common.Tmp);

            // Init returns its error instead of throwing it, so startup goes on with a log that
            // may not work; Log then falls back to standard error.
            var logError = ObvezaLog.Init(new HashedMainLogsDirectory(Directories.Common.Log),
                CfgConstants.APPLICATION_PREFIX, CfgConstants.APPLICATION_PREFIX);
            if (logError != null)
                Log(LogMsgTypes.Error, Resource.beltatraCoreProtocolOpening, string.Format(Resource.beltatraCoreLogJournalInitError, logError.Message));
            Log(LogMsgTypes.Info, Resource.beltatraCoreActionInitialization, string.Format(Resource.beltatraCoreLogLaunchFromFolder, Directories.Root));

            Log(LogMsgTypes.Info, Resource.beltatraCoreSoftwareIntegrityControl, Resource.beltatraCoreLogSoftwareChecking);
            // Runs before any configuration is read; if it throws, Start ends here and Main
            // reports the error.
            SoftwareCheck.Check(false);
            Log(LogMsgTypes.Info, Resource.beltatraCoreSoftwareIntegrityControl, Resource.beltatraCoreLogSoftwareIsChecked);

            Log(LogMsgTypes.Info, Resource.beltatraCoreConfigurationLoading, Resource.beltatraCoreLogReadingConfiguration);
            // When the main configuration file is missing, the Init overload with a reason runs
            // first, and its failure becomes an exception that stops startup.
            if (!File.Exists(Path.Combine(Directories.Common.Cfg, CfgConstants.MAIN_CONFIG_FILENAME)))
            {
                if (!beltatraCfg.Init(out string reason))
                    throw new ObvezaApplicationException(string.Format(Resource.beltatraCoreLogConfReadError, reason));
                Log(LogMsgTypes.Info, Resource.beltatraCoreConfigurationLoading, Resource.beltatraCoreLogConfInitComplete);
            }
            // Runs on every start, after the file check above.
            beltatraCfg.Init();
            // A missing startup file is written by Save first, so that Init always has a file to
            // read.
            if (!File.Exists(Path.Combine(Directories.Common.Cfg, CfgConstants.STARTUP_CONFIG_FILENAME)))
                StartupConfigMapper.Instance.Save();
            // StartupConfigMapper.Instance.Init reads the startup file, which the Save above has
            // provided if it was missing.
            StartupConfigMapper.Instance.Init();
            // The same pattern for the operator file; its folder was created at the top of Start.
            if (!File.Exists(Path.Combine(Directories.Common.Cfg, CfgConstants.OPERATOR_CONFIG_FOLDER, CfgConstants.OPERATOR_CONFIG_FILENAME)))
                OperatorConfigMapper.CreateFile();
            OperatorConfigMapper.Instance.Init();
            OperatorConfigMapper.UseHistoricalData();
            Log(LogMsgTypes.Info, Resource.beltatraCoreConfigurationLoading, Resource.beltatraCoreLogConfigurationLoaded);
            // The system logs are configured only now, because their settings come from the loaded
            // configuration.
            ObvezaLog.initSystemLogs(beltatraCfg.CreateObvezaLogsConfig());

            XmlValidators.InitUfebsValidator();
            XmlValidators.InitIsoValidator();
            XmlValidators.InitTslcValidator();
            Log(LogMsgTypes.Info, Resource.beltatraCoreXMLSchemasLoading, Resource.beltatraCoreLogSchemasLoaded);
            try
            {
                // Reading Instance is enough to load each directory. A failure here is only
                // logged: the application still starts without the SWIFT dictionaries.
                _ = SwiftBic.Instance;
                _ = ServiceOfficeSwiftBic.Instance;
                Log(LogMsgTypes.Info, Resource.beltatraCoreNSILoading, Resource.beltatraCoreLogSWIFTDictionaryInitialized);
            }
            catch (Exception ex)
            {
                Log(LogMsgTypes.Error, Resource.beltatraCoreNSILoading, string.Format(Resource.beltatraCoreLogSWIFTDictionaryInitializeError, ex.Message));
            }

            // The user storage is opened for the current OS user name, which is what
            // BeltatraUsr.UserName returns below.
            BeltatraUsr.Init(Directories.Common.Stg, UserTools.CurrentUserName);
            Log(LogMsgTypes.Info, Resource.beltatraCoreDefiningUserProfile, Resource.beltatraCoreLogPersonalStorageInitialized);

            // On the first run the user list may still be empty, so GetUser gives null and AskPin
            // defaults to false.
            ObvezaSign.Init(true, BeltatraUsr.GetUser(BeltatraUsr.UserName)?.AskPin ?? false);
            Log(LogMsgTypes.Info, Resource.beltatraCoreCryptoSystemInitializing, Resource.beltatraCoreLogCryptoSystemInitialized);

            // Create runs first and takes the configuration folder, then the shadow storages, then
            // the individual storages.
            BeltatraStg.Create(Directories.Common.Cfg);
            BeltatraStg.CreateShadowStorages();
            BeltatraStg.InitDocumentStg();
            BeltatraStg.InitMessageStg();
            BeltatraStg.InitErrorStg();
            Log(LogMsgTypes.Info, Resource.beltatraCoreDocStorageOpening, Resource.beltatraCoreLogMessStorageInitialized);
            // Numbering needs the client's UIC from the operator configuration, which must already
            // be loaded.
            BeltatraSeq.Init(OperatorConfigMapper.ClientInfo.Uic);

            // The role check happens before the gates start, so a refused user never starts them;
            // its exceptions end startup here.
            var role = DefineUserRole();
            // The last access is kept in the user's options, written at once for the user lists.
            new UserInfo { Options = BeltatraUsr.Options }.LastAccess = DateTime.Now;
            // The user storage is closed right after the last access is written, and Stop calls
            // BeltatraUsr.Done again through Try.
            BeltatraUsr.Done();

            Log(LogMsgTypes.Info, Resource.beltatraCoreGateSubsystemStarting, Resource.beltatraCoreGateSubsystemStarting);
            // Only GateSaxException is handled here; any other exception from the gates ends
            // startup through Main.
            try
            {
                RalneVan.Init();
                RalneVan.Start();
                Log(LogMsgTypes.Info, Resource.beltatraCoreGateSubsystemStarting, Resource.beltatraCoreLogGateInitialized);
            }
            catch (GateSaxException ex)
            {
                // A gate the configuration enables but can't run is reported; the windows still
                // open, so that the administrator can mend the configuration.
                ErrorBox.Show(ex, Resource.beltatraCoreGateSubsystemStarting);
            }

            Log(LogMsgTypes.Info, Resource.beltatraCoreActionLaunchApp, Resource.beltatraCoreApplicationInitializedSuccessfully);
            Log(LogMsgTypes.Info, Resource.beltatraCoreActionLaunchApp, Resource.beltatraCoreUserInterfaceCreating);
            // The role cannot be Unknown here, because DefineUserRole throws in that case; any
            // role other than Admin and MELNEMEX gets the operator window.
            switch (role)
            {
                case UserRole.Admin:
                    AdminForm.Run();
                    break;
                case UserRole.MELNEMEX:
                    MELNEMEXForm.Run();
                    break;
                default:
                    OperForm.Run();
                    break;
            }
        }

        /// <summary>
        /// The role comes from the user list; the OS user must be in that role's Linux group and in
        /// no other role's. With no user list yet (the first run) the install dialog registers the
        /// Administrator and the Security officer first.
        /// </summary>
        private static UserRole DefineUserRole()
        {
            Log(LogMsgTypes.Info, Resource.beltatraCoreDefiningUserProfile, Resource.beltatraCoreLogReadUserListFromStorage);
            // An empty user list marks the first run; the dialog starts from an empty array.
            if (!BeltatraUsr.GetUsers().Any())
            {
                Log(LogMsgTypes.Info, Resource.beltatraCoreDefiningUserProfile, string.Format(Resource.beltatraCoreLogInstallingUnderUser, BeltatraUsr.UserName));
                using (var install = new InstallDialog { Users = new UserInfo[0] })
                {
                    Log(LogMsgTypes.Info, Resource.beltatraCoreDefiningUserProfile, Resource.beltatraCoreLogLaunchInstallDialog);
                    // Cancelling the dialog ends startup, and nothing from the dialog is stored.
                    if (install.ShowDialog() != DialogResult.OK)
                        throw new ObvezaApplicationException(Resource.beltatraCoreLogInstallationAbandoned);
                    Log(LogMsgTypes.Info, Resource.beltatraCoreDefiningUserProfile, Resource.beltatraCoreLogSaveUserListIntoStorage);
                    foreach (var user in install.Users)
                        BeltatraUsr.AddUser(user);
                }
                Log(LogMsgTypes.Info, Resource.beltatraCoreDefiningUserProfile, Resource.beltatraCoreLogFinishInstallDialog);
            }
            // Even after the install, the current OS user must be among the registered users.
            if (BeltatraUsr.GetUser(BeltatraUsr.UserName) == null)
                throw new ObvezaApplicationException(string.Format(Resource.beltatraCoreLogUserUnregisteredException, BeltatraUsr.UserName));
            var role = BeltatraUsr.Role;
            if (role == UserRole.Unknown)
                throw new ObvezaApplicationException(string.Format(Resource.beltatraCoreUserRoleNotDefinedException, BeltatraUsr.UserName));

            Log(LogMsgTypes.Info, Resource.beltatraCoreDefiningUserProfile, Resource.beltatraCoreUserGroupCheck);
            // Both checks must pass: a user in two role groups fails the first check even when one
            // of them is the right group.
            if (!LinuxUserTools.IsUserMemberOfOnlyOneGroup() || !LinuxUserTools.IsUserMemberOf(LinuxUserTools.GetRoleGroup(role)))
                throw new ObvezaApplicationException(string.Format(Resource.beltatraCoreUserIsMemberOfWrongGroup, BeltatraUsr.UserName));
            Log(LogMsgTypes.Info, Resource.beltatraCoreDefiningUserProfile, string.Format(Resource.beltatraCoreLogUserProfileDefined, BeltatraUsr.UserName, role));
            return role;
        }

        private static void Stop()
        {
            // Steps run in the opposite order of Start; the log stays open until the other steps
            // are closed, so their errors can still be written.
            Log(LogMsgTypes.Info, Resource.beltatraCoreApplicationClosing, Resource.beltatraCoreLogApplicationClosing);
            Try(RalneVan.Done);
            // BeltatraStg.Done takes null as its argument here, and its exceptions are logged by
            // Try.
            Try(() => BeltatraStg.Done(null));
            Try(ObvezaSign.Done);
            Try(BeltatraUsr.Done);
            Try(OperatorConfigMapper.Instance.Done);
            Try(StartupConfigMapper.Instance.Done);
            Try(beltatraCfg.Done);
            Log(LogMsgTypes.Info, Resource.beltatraCoreApplicationClosing, Resource.beltatraCoreLogProtocolClosed);
            // After this, Log calls, including those from Try, fall back to standard error.
            Try(ObvezaLog.Done);
            launch.Unregister();
        }

        /// <summary>
        /// Each closing step runs even when an earlier one fails, or never opened.
        /// </summary>
        private static void Try(Action done)
        {
            try
            {
                done();
            }
            catch (Exception ex)
            {
                // Only the message is logged, not the stack trace.
                Log(LogMsgTypes.Error, Resource.beltatraCoreApplicationClosing, ex.Message);
            }
        }

        /// <summary>
        /// Never throws, so a broken log cannot stop startup or shutdown; for example, if creating
        /// a folder fails before the log is opened, Main's error still reaches standard error.
        /// </summary>
        private static void Log(LogMsgTypes type, string action, string text)
        {
            try
            {
                ObvezaLog.Print(type, action, text);
            }
            catch (Exception)
            {
                Console.Error.WriteLine(action + ": " + text);
            }
        }
    }
}
