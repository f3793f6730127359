/*
 * Static host that builds, initializes, starts and stops the gates. Init loads the gate assembly
 * and creates the gates in a fixed order, wiring the check gate into both receive gates and
 * exposing the send gate's input registrator. It then initializes each enabled gate, throwing
 * GateSaxException on the first failure. Start launches the gates on a background task only after
 * Init has finished. Done waits for that task and shuts the gates down in reverse order, once.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using obveza.Logs;
using obveza.Transport;
using beltatra.Gate.Properties;
using beltatra.Gate.Unloading;

namespace beltatra.Gate
{
	public static class RalneVan
	{
		public static List<IMessageProcessor> Gates { get; } = new List<IMessageProcessor>();
		public static GateInputRegistrator InputRegistrator { get; private set; } = null;

		static bool isInit = false;
		static bool _alreadyStopped = false;
		static Task _startTask;

		public static string getActiveGatesNames()
		{
			var sb = new StringBuilder();

			foreach (IMessageProcessor gate in Gates)
			{
				// Null entries are skipped; the result lists the gates with work in progress, such
				// as " <GateMon> <GateSnd>", or is empty.
				if (gate != null && gate.IsProcessing)
				{
					sb.Append($" <{gate.GateName}>");
				}
			}

			return sb.ToString();
		}

		public static void Init()
		{
			var gateSaxAssembly = GateSaxAssembly.Load();
			MailSender.ApplicationName = Resource.trnsPrmMailName;

			Gates.Add(gateSaxAssembly.CreateGate("GateMon"));

			IUnloaderFactory unloaderFactory;
			// The transport interface type picks the unloader: INTERFACE_UN selects AMQP
			// unloading, any other value folder unloading, and both get the same channel
			// parameters.
			if (Cfg.ConfigMappers.beltatraCfg.CasTransport.InterfaceType == Cfg.Constants.InterfaceType.INTERFACE_UN)
			{
				unloaderFactory = new AmqpUnloaderFactory(Cfg.ConfigMappers.beltatraCfg.CasTransport);
			}
			else
			{
				unloaderFactory = new FolderUnloaderFactory();
			}
			unloaderFactory.AgentChannelParameters = Cfg.ConfigMappers.beltatraCfg.Agent;
			unloaderFactory.OwnChannelParameters = Cfg.ConfigMappers.beltatraCfg.Own;
			unloaderFactory.SwiftChannelParameters = Cfg.ConfigMappers.beltatraCfg.Swift;
			unloaderFactory.SwiftMxChannelParameters = Cfg.ConfigMappers.beltatraCfg.SwiftMx;
			unloaderFactory.UfebsChannelParameters = Cfg.ConfigMappers.beltatraCfg.Ufebs;

			// GateChkNext is created first because both receive gates below are given it.
			var gateChkNext = gateSaxAssembly.CreateGate("GateChkNext", new object[] { unloaderFactory });
			Gates.Add(gateChkNext);
			Gates.Add(gateSaxAssembly.CreateSvkGate("GateRcvFileNext", gateChkNext));
			Gates.Add(gateSaxAssembly.CreateSvkGate("GateRcvSvkNext", gateChkNext));
			Gates.Add(gateSaxAssembly.CreateGate("GateSndSVK"));

			var gateForInputRegistrator = (ISendGateMessageProcessor) gateSaxAssembly.CreateGate("GateSnd");
			InputRegistrator = gateForInputRegistrator.InputRegistrator;
			Gates.Add((IMessageProcessor) gateForInputRegistrator);

			// The assembly adds further gates after the fixed ones, using the send gate's input
			// registrator.
			gateSaxAssembly.AddGates(Gates, gateForInputRegistrator.InputRegistrator);

			foreach (var gate in Gates)
			{
				InitGateComponent(gate);
			}

			// Set only after every enabled gate initialized; a throw above leaves it false, so
			// Start then only logs.
			isInit = true;
		}

		static void InitGateComponent(IMessageProcessor gate)
		{
			// A disabled gate is logged and skipped rather than treated as a failure.
			if (!gate.IsStartEnabled())
			{
				ObvezaLog.Print(LogMsgTypes.info, gate.GateName, Resource.ralneVanLogMessInitializationDenied);
				return;
			}

			if (!gate.init())
			{
				ObvezaLog.PrintArgs(LogMsgTypes.error, gate.GateName, Resource.gateInitError, gate.ErrorText);
				throw new GateSaxException($"{gate.GateName} {gate.ErrorText}");
			}
		}

		public static void Start()
		{
			if (!isInit)
			{
				ObvezaLog.Print(LogMsgTypes.info, "ralneVan.Start", Resource.gateInitNotPerformed);
				return;
			}

			// Gates start one after another on a thread-pool task, so Start returns before they
			// run; Done waits for this task.
			_startTask = Task.Run(() =>
			{
				foreach (var gate in Gates)
				{
					StartGateComponent(gate);
				}
			});
		}

		static void StartGateComponent(IMessageProcessor gate)
		{
			if (!gate.IsStartEnabled())
			{
				return;
			}

			gate.start();
		}

		public static void Done()
		{
			// The flag is never reset, so any later Done call does nothing.
			if (_alreadyStopped)
				return;

			_alreadyStopped = true;

			try
			{
				try
				{
					// A failure during start is logged and shutdown continues.
					_startTask?.Wait();
				}
				catch (Exception ex)
				{
					ObvezaLog.PrintArgs(LogMsgTypes.error, "ralneVan.Done", Resource.gateStopError, ex);
				}

				ObvezaLog.Print(LogMsgTypes.info, "ralneVan.Done", Resource.gateStop);

				// Reversing in place stops the gates in the opposite order to their creation, and
				// Gates stays reversed afterwards.
				Gates.Reverse();

				foreach (var gate in Gates)
				{
					gate.done();
				}
			}
			catch (Exception ex)
			{
				ObvezaLog.PrintArgs(LogMsgTypes.error, "ralneVan.Done", Resource.gateStopError, ex);
			}
		}
	}
}
