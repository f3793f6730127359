using System;
using System.IO;
using System.Windows.Forms;

using beltatra.Cfg.ConfigMappers;
using beltatra.Cfg.Constants;
using beltatra.Cfg.Helpers;
using beltatra.Common.Tools;
using beltatra.Common.Tools.XmlValidation;
using beltatra.Common.UI;
using beltatra.Gate;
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
    /// The start program: checks the install, opens the configuration, logs, crypto and storages,
    /// and closes them in reverse order on exit.
    /// </summary>
    public static class Program
    {
        private static readonly SingleApplicationRegistrator launch = new SingleApplicationRegistrator();

        [STAThread]
        public static int Main(string[] args)
        {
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
                return 1;
            }
            try
            {
                Start();
                return 0;
            }
            catch (Exception ex)
            {
                Log(LogMsgTypes.Error, Resource.beltatraCoreActionInitialization, ex.ToString());
                MsgBox.Show(ex.Message, Resource.beltatraCoreActionInitialization, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return 1;
            }
            finally
            {
                Stop();
            }
        }

        private static void Start()
        {
            // Root is the parent of the folder that holds Core.exe.
            Directory.CreateDirectory(Directories.Common.Log);
            Directory.CreateDirectory(Path.Combine(Directories.Common.Cfg, CfgConstants.OPERATOR_CONFIG_FOLDER));
            Directory.CreateDirectory(Directories.Common.Spr);
            Directory.CreateDirectory(Directories.Common.Tmp);

            var logError = ObvezaLog.Init(new HashedMainLogsDirectory(Directories.Common.Log),
                CfgConstants.APPLICATION_PREFIX, CfgConstants.APPLICATION_PREFIX);
            if (logError != null)
                Log(LogMsgTypes.Error, Resource.beltatraCoreProtocolOpening, string.Format(Resource.beltatraCoreLogJournalInitError, logError.Message));
            Log(LogMsgTypes.Info, Resource.beltatraCoreActionInitialization, string.Format(Resource.beltatraCoreLogLaunchFromFolder, Directories.Root));

            Log(LogMsgTypes.Info, Resource.beltatraCoreSoftwareIntegrityControl, Resource.beltatraCoreLogSoftwareChecking);
            SoftwareCheck.Check(false);
            Log(LogMsgTypes.Info, Resource.beltatraCoreSoftwareIntegrityControl, Resource.beltatraCoreLogSoftwareIsChecked);

            Log(LogMsgTypes.Info, Resource.beltatraCoreConfigurationLoading, Resource.beltatraCoreLogReadingConfiguration);
            if (!File.Exists(Path.Combine(Directories.Common.Cfg, CfgConstants.MAIN_CONFIG_FILENAME)))
            {
                if (!beltatraCfg.Init(out string reason))
                    throw new ObvezaApplicationException(string.Format(Resource.beltatraCoreLogConfReadError, reason));
                Log(LogMsgTypes.Info, Resource.beltatraCoreConfigurationLoading, Resource.beltatraCoreLogConfInitComplete);
            }
            beltatraCfg.Init();
            if (!File.Exists(Path.Combine(Directories.Common.Cfg, CfgConstants.STARTUP_CONFIG_FILENAME)))
                StartupConfigMapper.Instance.Save();
            StartupConfigMapper.Instance.Init();
            if (!File.Exists(Path.Combine(Directories.Common.Cfg, CfgConstants.OPERATOR_CONFIG_FOLDER, CfgConstants.OPERATOR_CONFIG_FILENAME)))
                OperatorConfigMapper.CreateFile();
            OperatorConfigMapper.Instance.Init();
            OperatorConfigMapper.UseHistoricalData();
            Log(LogMsgTypes.Info, Resource.beltatraCoreConfigurationLoading, Resource.beltatraCoreLogConfigurationLoaded);
            ObvezaLog.initSystemLogs(beltatraCfg.CreateObvezaLogsConfig());

            XmlValidators.InitUfebsValidator();
            XmlValidators.InitIsoValidator();
            XmlValidators.InitTslcValidator();
            Log(LogMsgTypes.Info, Resource.beltatraCoreXMLSchemasLoading, Resource.beltatraCoreLogSchemasLoaded);
            try
            {
                _ = SwiftBic.Instance;
                _ = ServiceOfficeSwiftBic.Instance;
                Log(LogMsgTypes.Info, Resource.beltatraCoreNSILoading, Resource.beltatraCoreLogSWIFTDictionaryInitialized);
            }
            catch (Exception ex)
            {
                Log(LogMsgTypes.Error, Resource.beltatraCoreNSILoading, string.Format(Resource.beltatraCoreLogSWIFTDictionaryInitializeError, ex.Message));
            }

            BeltatraUsr.Init(Directories.Common.Stg, UserTools.CurrentUserName);
            Log(LogMsgTypes.Info, Resource.beltatraCoreDefiningUserProfile, Resource.beltatraCoreLogPersonalStorageInitialized);

            ObvezaSign.Init(true, BeltatraUsr.GetUser(BeltatraUsr.UserName)?.AskPin ?? false);
            Log(LogMsgTypes.Info, Resource.beltatraCoreCryptoSystemInitializing, Resource.beltatraCoreLogCryptoSystemInitialized);

            BeltatraStg.Create(Directories.Common.Cfg);
            BeltatraStg.CreateShadowStorages();
            BeltatraStg.InitDocumentStg();
            BeltatraStg.InitMessageStg();
            BeltatraStg.InitErrorStg();
            Log(LogMsgTypes.Info, Resource.beltatraCoreDocStorageOpening, Resource.beltatraCoreLogMessStorageInitialized);

            Log(LogMsgTypes.Info, Resource.beltatraCoreGateSubsystemStarting, Resource.beltatraCoreGateSubsystemStarting);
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
        }

        private static void Stop()
        {
            Log(LogMsgTypes.Info, Resource.beltatraCoreApplicationClosing, Resource.beltatraCoreLogApplicationClosing);
            Try(RalneVan.Done);
            Try(() => BeltatraStg.Done(null));
            Try(ObvezaSign.Done);
            Try(BeltatraUsr.Done);
            Try(OperatorConfigMapper.Instance.Done);
            Try(StartupConfigMapper.Instance.Done);
            Try(beltatraCfg.Done);
            Log(LogMsgTypes.Info, Resource.beltatraCoreApplicationClosing, Resource.beltatraCoreLogProtocolClosed);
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
                Log(LogMsgTypes.Error, Resource.beltatraCoreApplicationClosing, ex.Message);
            }
        }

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
