/*
 * A static configuration facade over the arms.cfg file. Init creates one BeltatraCfgData, hands
 * that same object to every section mapper, loads the file and then loads the SVK and NTF gate
 * parameters from it. Init(out string) is the other entry point: instead of loading the file, it
 * applies SetDefaults and writes the result. Save writes the shared data, while Done saves it and
 * drops it, so the next Init builds fresh mappers. Every mapper property is null until an Init has
 * run, so the forwarding properties such as Mode throw NullReferenceException before then.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using obveza.Crypto;
using obveza.Logs;
using obveza.Tools;
using beltatra.Cfg.ConfigReaders;
using beltatra.Cfg.SectionMappers;
using beltatra.Cfg.Properties;
using beltatra.Cfg.Helpers;
using System.Collections.Generic;
using beltatra.Cfg.EnumTypes;
using beltatra.Cfg.Constants;
using System.IO;

namespace beltatra.Cfg.ConfigMappers
{
	public sealed class beltatraCfg
	{
		#region Private Fields

		/// <summary>
		/// Eight getter and setter pairs over the user names and passwords of the SVK, notification
		/// and CAS AMQP settings. The third argument is true for the three password entries and
		/// false for the three user names. The lambdas read GatePrm and CasTransport only when
		/// invoked, so they work only after Init has created those mappers.
		/// </summary>
		public static readonly ReadOnlyCollection<PropertyWrapper> PropertyWrapperCollection = new ReadOnlyCollection<PropertyWrapper>(
			new List<PropertyWrapper> {
				new PropertyWrapper(
					x => GatePrm.SvkParameters.appPsw = x,
					() => GatePrm.SvkParameters.appPsw,
					true),
				new PropertyWrapper(
					x => GatePrm.SvkParameters.AppUser = x,
					() => GatePrm.SvkParameters.AppUser,
					false),
				new PropertyWrapper(
					x => GatePrm.SvkParameters.proxyPsw = x,
					() => GatePrm.SvkParameters.proxyPsw,
					true),
				new PropertyWrapper(
					x => GatePrm.SvkParameters.ProxyUser = x,
					() => GatePrm.SvkParameters.ProxyUser,
					false),
				new PropertyWrapper(
					x => GatePrm.NotificationParameters.psw = x,
					() => GatePrm.NotificationParameters.psw,
					true),
				new PropertyWrapper(
					x => GatePrm.NotificationParameters.user = x,
					() => GatePrm.NotificationParameters.user,
					false),
				new PropertyWrapper(
					x => CasTransport.Amqp.Password = x,
					() => CasTransport.Amqp.Password,
					true),
				new PropertyWrapper(
					x => CasTransport.Amqp.Username = x,
					() => CasTransport.Amqp.Username,
					false)
		});

        /// <summary>
        /// The one data object that all mappers share. It is null before Init and again after Done,
        /// and Init builds the mappers only while it is null.
        /// </summary>
        private static BeltatraCfgData _configData;
		#endregion

		#region Properties

		public static CommonMapper Common { get; private set; }

		/// <summary>
		/// Stored in startup.cfg through StartupConfigMapper, so this class's Save, which writes
		/// only the arms.cfg data, does not persist it.
		/// </summary>
		public static string Language
		{
			get { return StartupConfigMapper.Startup.Language; }
			set { StartupConfigMapper.Startup.Language = value; }
		}

		public static WorkMode Mode
		{
			get { return Common.Mode; }
			set { Common.Mode = value; }
		}
		
		public static BeltatraWorkMode BeltatraWorkMode
		{
			get { return Common.BeltatraMode; }
			set { Common.BeltatraMode = value; }
		}

		public static GateMapper Gate { get; private set; }

		public static ClientInfoMapper ClientInfo { get; private set; }
		
		public static UicMatchingGuideMapper UicMatchingGuide { get; private set; }

		public static ProcessingMapper Processing { get; private set; }

		public static InputMapper Input { get; private set; }

		public static EnvelopeMapper Envelope { get; private set; }
		
		public static SignatureMapper Signature { get; private set; }
		
		public static OwnMapper Own { get; private set; }

		public static SwiftMapper Swift { get; private set; }

		public static SwiftMxMapper SwiftMx { get; private set; }

		public static ServiceOfficeMapper ServiceOffice { get; private set; }

		public static IsoMapper Iso { get; private set; }

		public static UfebsMapper Ufebs { get; private set; }
		
		public static AgentMapper Agent { get; private set; }

		/// <summary>
		/// Reads the shared data directly, so it throws NullReferenceException before Init or after
		/// Done.
		/// </summary>
		public static bool IsModified
		{
			get { return _configData.Modified; }
		}
		
		public static TransportMapper Transport { get; private set; }

		public static LogMapper LogParams { get; private set; }

		public static ServiceOfficeClientMapper ServiceOfficeClients { get; private set; }

		public static StoragesMapper Storages { get; private set; }

		public static GateParametersWrapper GatePrm { get; private set; }

		public static CasTransportMapper CasTransport { get; private set; }
		#endregion

		#region CTOR

		private beltatraCfg() {}

		/// <summary>
		/// Swallows any failure of the logger, so a logging error inside Init's catch blocks cannot
		/// replace the exception being reported.
		/// </summary>
		public static void LogInfo(string message)
		{
			try
			{
				ObvezaLog.Print(LogMsgTypes.Info, Properties.Resource.beltatraCfgConfigurationCaption, message);
			}
			catch (Exception)
			{
			}
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Only the first six WorkMode members have resource text. Every other member, for example
		/// Debug or Agent, yields "?????".
		/// </summary>
		public static string ModeDesc
		{
			get
			{
				switch (Mode)
				{
					case WorkMode.Input:
						return Properties.Resource.beltatraCfgWorkModeInput;
					case WorkMode.AutoGate:
						return Properties.Resource.beltatraCfgWorkModeAutoGate;
					case WorkMode.ManualGate:
						return Properties.Resource.beltatraCfgWorkModeManualGate;
					case WorkMode.Combined:
						return Properties.Resource.beltatraCfgWorkModeCombined;
					case WorkMode.Auto:
						return Properties.Resource.beltatraCfgWorkModeAuto;
					case WorkMode.Manual:
						return Properties.Resource.beltatraCfgWorkModeManual;
					default:
						return "?????";
				}
			}
		}

		/// <summary>
		/// Copies the log section's settings; the syslog source and SD-ID prefix are fixed strings
		/// rather than config values.
		/// </summary>
		public static ObvezaLogsConfig CreateObvezaLogsConfig()
		{
			return new ObvezaLogsConfig
			{
				UseEventLog = LogParams.UseEventLog,
				UseMail = LogParams.UseMail,
				MailAddress = LogParams.MailAddress,
				UseSysLog = LogParams.UseSysLog,
				SysLogHost = LogParams.SysLogHost,
				SysLogPort = LogParams.SysLogPort,
				SysLogProtocol = LogParams.SysLogProtocol,
				SysLogSource = "AWS-S",
				SysLogSdIdPrefix = "arms"
			};
		}

		/// <summary>
		/// Needs Init first, because it reads the folder and name from _configData. It throws when
		/// the file is missing, then loads arms.cfg into a separate throwaway object, so any error
		/// from Load surfaces without touching the live data.
		/// </summary>
		public static void CheckHashCfg()
		{
			if (!Directories.IsFileExists(_configData.ConfigFolder, _configData.ConfigFileName))
			{
				throw new ObvezaApplicationException(String.Format(Properties.Resource.beltatraCfgConfFileNotFoundException, _configData.ConfigFileName));
			}

			BeltatraCfgData configData = new BeltatraCfgData("arms.cfg");
			configData.Load();
		}


		/// <summary>
		/// The mappers are built only on the first call or after Done, so a repeated Init reuses
		/// them and reloads their shared data.
		/// </summary>
		public static void Init()
		{
			try
			{
				if (_configData == null)
				{
					_configData = new BeltatraCfgData("arms.cfg");
					InitConfigMappers(_configData);
				}
                // This check runs after the mappers are created. A missing file therefore still
                // leaves _configData set, and the exception is rewrapped by the catch below.
                if (!File.Exists(_configData.GetCfgFileName()))
                {
                    throw new ObvezaApplicationException(String.Format(Properties.Resource.beltatraCfgConfFileNotFoundException, "arms.cfg"));
                }
                // Clearing before Load makes a repeated Init read the file fresh instead of
                // keeping values from the previous load.
                _configData.Clear(false);
				_configData.Load();
				// These two loads must follow the main Load because they read their values from
				// the same data object.
				GatePrm.SvkParameters.Load(_configData, "SVK");
				GatePrm.NotificationParameters.Load(_configData, "NTF");
				// When the Swift section has no SendNotification value, or an empty one, it is
				// filled from Processing and saved at once. The next Init then finds the key and
				// skips this step.
				if (String.IsNullOrEmpty(_configData.Get(Swift.SectionName, "SendNotification")))
				{
					Swift.SendNotification = beltatraCfg.Processing.SendNotification;
					Save();
				}
            }
			catch (Exception ex)
			{
                // The full exception text goes to the log. Callers get an
                // ObvezaApplicationException that carries only the message.
                LogInfo(ex.ToString());
				throw new ObvezaApplicationException(ex.Message);
			}
		}

		/// <summary>
		/// Does not read the existing file. It resets the shared data to SetDefaults values and
		/// saves them over it. Any exception is turned into a false result with its message in
		/// strReason, so this overload reports failure instead of throwing.
		/// </summary>
		public static bool Init(out string strReason)
		{
			strReason = String.Empty;
			try
			{
				if (_configData == null)
				{
					_configData = new BeltatraCfgData("arms.cfg");
					InitConfigMappers(_configData);
				}
				SetDefaults();
				Save();
				LogInfo(Resource.beltatraCfgDefaultSettingsAppliedLog);
			}
			catch (Exception ex)
			{
				LogInfo(ex.ToString());
				strReason = ex.Message;
				return false;
			}
			return true;
		}

        /// <summary>
        /// Every mapper receives the same data object, so one Save writes what all of them hold.
        /// CasTransport alone is given its section name, "CasTransport", explicitly.
        /// </summary>
        private static void InitConfigMappers(BeltatraCfgData beltatraCfgData)
        {
            Agent = new AgentMapper(beltatraCfgData);
            ClientInfo = new ClientInfoMapper(beltatraCfgData);
            Common = new CommonMapper(beltatraCfgData);
            Envelope = new EnvelopeMapper(beltatraCfgData);
            Gate = new GateMapper(beltatraCfgData);
            Input = new InputMapper(beltatraCfgData);
            Iso = new IsoMapper(beltatraCfgData);
            LogParams = new LogMapper(beltatraCfgData);
            Own = new OwnMapper(beltatraCfgData);
            Processing = new ProcessingMapper(beltatraCfgData);
            ServiceOffice = new ServiceOfficeMapper(beltatraCfgData);
            ServiceOfficeClients = new ServiceOfficeClientMapper(beltatraCfgData);
            Signature = new SignatureMapper(beltatraCfgData);
            Storages = new StoragesMapper(beltatraCfgData);
            Swift = new SwiftMapper(beltatraCfgData);
            SwiftMx = new SwiftMxMapper(beltatraCfgData);
            Transport = new TransportMapper(beltatraCfgData);
            Ufebs = new UfebsMapper(beltatraCfgData);
            UicMatchingGuide = new UicMatchingGuideMapper(beltatraCfgData);

            GatePrm = new GateParametersWrapper(beltatraCfgData);
            CasTransport = new CasTransportMapper(beltatraCfgData, "CasTransport");
        }

        /// <summary>
        /// True for Agent and AgentCombined.
        /// </summary>
        public static bool IsAgentWorkMode()
        {
            return beltatraCfg.BeltatraWorkMode == BeltatraWorkMode.Agent
                   || beltatraCfg.BeltatraWorkMode == BeltatraWorkMode.AgentCombined;
        }

        /// <summary>
        /// Combined modes count under two roles. AgentCombined is both agent and participant, and
        /// ServiceOfficeCombined is both service office and participant, while plain Agent is not a
        /// participant.
        /// </summary>
        public static bool IsParticipantWorkMode()
        {
            return beltatraCfg.BeltatraWorkMode == BeltatraWorkMode.Participant
                   || beltatraCfg.BeltatraWorkMode == BeltatraWorkMode.AgentCombined
                   || beltatraCfg.BeltatraWorkMode == BeltatraWorkMode.ServiceOfficeCombined;
        }

        /// <summary>
        /// True for ServiceOffice and ServiceOfficeCombined; ServiceOfficeCombined also passes
        /// IsParticipantWorkMode.
        /// </summary>
        public static bool IsServiceOfficeWorkMode()
        {
            return beltatraCfg.BeltatraWorkMode == BeltatraWorkMode.ServiceOffice
                   || beltatraCfg.BeltatraWorkMode == BeltatraWorkMode.ServiceOfficeCombined;
        }

        /// <summary>
        /// Saves before releasing the data. After this, Save does nothing until Init, and the next
        /// Init rebuilds every mapper.
        /// </summary>
        public static void Done()
		{
			if (_configData != null)
			{
				_configData.Save();
				_configData = null;
			}
		}

		/// <summary>
		/// Does nothing before Init or after Done.
		/// </summary>
		public static void Save()
		{
			if (_configData != null)
			{
				_configData.Save();
			}
		}

        private static void SetDefaults()
        {
            beltatraCfg.Mode = WorkMode.Combined;
            beltatraCfg.Input.DocNumberSeed = 800000000;
            beltatraCfg.Envelope.Priority = "5";
            beltatraCfg.Envelope.MessageType = "1";
            beltatraCfg.Envelope.UseAppMessageId = true;
            beltatraCfg.Envelope.SequenceNumberSeed = 1;
            beltatraCfg.Envelope.UseAckRequest = true;
            beltatraCfg.Signature.KaSignOids = new string[] { OidConst.KA_SIGN_OID };
            beltatraCfg.Signature.ZkCheckOids = new string[] { OidConst.ZK_CHECK_OID };
            beltatraCfg.Signature.KaCheckOids = new string[] { OidConst.KA_CHECK_OID };
            beltatraCfg.Signature.CryptOid = OidConst.CRYPT_OID;
            beltatraCfg.Storages.StorageType = StorageType.FileStorage;
            // Records the current machine name and the application's product version at the time
            // the defaults are applied.
            beltatraCfg.Common.InstallMachineName = Environment.MachineName;
            beltatraCfg.Common.Version = Application.ProductVersion;

            string serviceRoot = Path.Combine(Directories.Root, "Exg");
            string ufebsRoot = Path.Combine(serviceRoot, "ufebs");
            beltatraCfg.Ufebs.In = Path.Combine(ufebsRoot, "cli");
            beltatraCfg.Ufebs.Out = Path.Combine(ufebsRoot, "chk");
            beltatraCfg.Ufebs.InEnabled = beltatraCfg.Ufebs.OutEnabled = true;

            string swiftRoot = Path.Combine(serviceRoot, "swift");
            beltatraCfg.Swift.In = Path.Combine(swiftRoot, "cli");
            beltatraCfg.Swift.Out = Path.Combine(swiftRoot, "chk");
            beltatraCfg.Swift.InEnabled = beltatraCfg.Swift.OutEnabled = true;

            // SwiftMx gets folders only; its enabled flags are not set here.
            string swiftmxRoot = Path.Combine(serviceRoot, "swiftmx");
            beltatraCfg.SwiftMx.In = Path.Combine(swiftmxRoot, "cli");
            beltatraCfg.SwiftMx.Out = Path.Combine(swiftmxRoot, "chk");

            string ownRoot = Path.Combine(serviceRoot, "own");
            beltatraCfg.Own.In = Path.Combine(ownRoot, "cli");
            beltatraCfg.Own.Out = Path.Combine(ownRoot, "chk");
            beltatraCfg.Own.InEnabled = beltatraCfg.Own.OutEnabled = true;

            string isoRoot = Path.Combine(serviceRoot, "iso");
            // The service office inputs reuse the channel roots: iso\cli for SwiftMx506In, and a
            // clisb subfolder under swiftmx, swift and own for the others.
            beltatraCfg.ServiceOffice.SwiftMx506In = Path.Combine(isoRoot, "cli");
            beltatraCfg.ServiceOffice.SwiftMx514In = Path.Combine(swiftmxRoot, "clisb");
            beltatraCfg.ServiceOffice.SwiftMtIn = Path.Combine(swiftRoot, "clisb");
            beltatraCfg.ServiceOffice.OwnIn = Path.Combine(ownRoot, "clisb");

            string agentRoot = Path.Combine(serviceRoot, "agent");
            beltatraCfg.Agent.In = Path.Combine(agentRoot, "cli");
            beltatraCfg.Agent.Out = Path.Combine(agentRoot, "chk");
            beltatraCfg.Agent.InEnabled = beltatraCfg.Agent.OutEnabled = true;

            beltatraCfg.Transport.UseSvkSnd = false;
            beltatraCfg.Transport.OutEnabled = beltatraCfg.Transport.InEnabled = true;
            beltatraCfg.Transport.PauseBetweenFailureSend = "60";
            beltatraCfg.Transport.TimeoutSend = "60";
            beltatraCfg.Transport.Out = Path.Combine(serviceRoot, "out");
            beltatraCfg.Transport.In = Path.Combine(serviceRoot, "inc");
            beltatraCfg.Transport.Info = Path.Combine(serviceRoot, "info");

            beltatraCfg.Input.IsEd501Enabled = true;
            beltatraCfg.Input.IsEd503Enabled = true;
            beltatraCfg.Input.IsEd504Enabled = true;
            beltatraCfg.Input.IsEd506Enabled = true;
            beltatraCfg.Input.IsEd509Enabled = true;
            beltatraCfg.Input.IsEd512Enabled = true;
            beltatraCfg.Input.IsEd513Enabled = true;
            beltatraCfg.Input.IsEd514Enabled = true;
            beltatraCfg.Input.IsEd540Enabled = true;
            beltatraCfg.Input.IsEd542Enabled = true;
            beltatraCfg.Input.IsEd573Enabled = true;
            beltatraCfg.Input.IsEd599Enabled = true;

            // No automatic day change, no day shift, and ProcessingMapper's default timezone for
            // timed opening.
            beltatraCfg.Processing.DayOpeningMode = DayOpeningMode.None;
            beltatraCfg.Processing.DaysShifting = 0;
            beltatraCfg.Processing.AutoDayOpeningTimeZone = ProcessingMapper.DefaultTimezoneId;
            beltatraCfg.Processing.UseDuplicateCheck = false;
            beltatraCfg.Processing.UseLogicalCheckGate = true;
            beltatraCfg.Processing.UseLogicalCheckInp = true;
            beltatraCfg.Processing.Use574SprAuto = true;
            beltatraCfg.Processing.EdReceiver = "7777777000";

            // Each size limit is set to 500 but left disabled, so it applies only once its flag is
            // turned on.
            beltatraCfg.Ufebs.IsEd504MaxSizeEnabled = false;
            beltatraCfg.Ufebs.Ed504MaxSize = 500;
            beltatraCfg.Ufebs.IsEd506MaxSizeEnabled = false;
            beltatraCfg.Ufebs.Ed506MaxSize = 500;
            beltatraCfg.Ufebs.IsEd509MaxSizeEnabled = false;
            beltatraCfg.Ufebs.Ed509MaxSize = 500;
            beltatraCfg.Ufebs.IsEd513MaxSizeEnabled = false;
            beltatraCfg.Ufebs.Ed513MaxSize = 500;

            beltatraCfg.CasTransport.InterfaceType = Constants.InterfaceType.File;
        }

        /// <summary>
        /// The SVK and NTF gate parameter sets are written first, and Save then performs the single
        /// file write for the shared data.
        /// </summary>
        public static void SaveAfterMigration()
        {
	        beltatraCfg.GatePrm.SaveSvk();
	        beltatraCfg.GatePrm.SaveNtf();
            beltatraCfg.Save();
        }
        #endregion
    }
}
