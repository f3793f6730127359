/*
 * Base for the gate components. It holds the gate name, status and error text, plus shared helpers
 * for logging, file deletion and error mail. init resets the error to E_SUCCESS and runs the
 * derived initialize; only on success does it start the status and raise OnUpdateStatus. done
 * stops the status only if it was started. Errors are recorded by code through aErrorText, and
 * both setError overloads always return false so callers can write return setError(...).
 */
using System;
using System.Security.Permissions;
using obveza.Logs;
using obveza.Tools;
using obveza.Transport;
using beltatra.Cfg;
using beltatra.Cfg.ConfigMappers;
using beltatra.Gate.Properties;
using beltatra.Stg;

namespace beltatra.Gate
{
	public abstract class MessageProcessor : IMessageProcessor
	{
		/// <summary>
		/// Created only when sending on error is enabled in the configuration; otherwise it stays
		/// null and sendErrorMessageOnEmail does nothing.
		/// </summary>
		private readonly MailSender _mailSender;
		internal readonly FileEraser _fileEraser;

		public string GateName { get; private set; }
		public string ErrorText { get; protected set; }
		public GateComponentType ComponentType { get; private set; }
		public GateComponentStatus Status { get; protected set; } = new GateComponentStatus();

		protected string _incDir = string.Empty;
		protected string _outPath;
		protected bool _isNeedValidation;

		/// <summary>
		/// The codes index aErrorText, so their values must stay in step with that array's order:
		/// code 0 is its first entry and code 8 its ninth.
		/// </summary>
		public const int E_SUCCESS = 0;
		public const int E_EXTERNAL = 1;
		public const int E_WRONG_DIR = 2;
		public const int E_SCH_NOT_FOUND = 3;
		public const int E_VALIDATION_ERR = 4;
		public const int E_WRONG_OID = 5;
		public const int E_NO_OID = 6;
		public const int E_NO_OUT_DIR = 7;
		public const int E_WRONG_KEY_USAGE = 8;

		protected string[] aErrorText = new[]
		{
			Resource.ralneVanErrorTextNoError,
			Resource.ralneVanErrorTextInBrackets,
			Resource.ralneVanErrorTextWrongFolder,
			Resource.ralneVanErrorTextEmptyFolder,
			Resource.ralneVanErrorTextValidationError,
			Resource.ralneVanErrorTextInvalidKey,
			Resource.ralneVanErrorTextMissingID,
			Resource.ralneVanErrorTextMissingOutputFolder,
			Resource.ralneVanErrorTextInvalidKeyUsage
		};

		protected MessageProcessor(string strName, GateComponentType componentType)
		{
			GateName = strName;
			ComponentType = componentType;

			if (beltatraCfg.GatePrm.NotificationParameters.bSendOnError)
			{
				_mailSender = new MailSender(beltatraCfg.GatePrm.NotificationParameters, Resource.trnsPrmMailName);
			}

			_fileEraser = new FileEraser(GateName);
		}

		protected void sendErrorMessageOnEmail(string subject, string message_text)
		{
			_mailSender?.SendErrorMessage(beltatraCfg.GatePrm.NotificationParameters.addrErrorTo, subject, message_text);
		}

		public event UpdateStatusEventHandler OnUpdateStatus;

		public void UpdateStatus(UpdateStatusReason reason = UpdateStatusReason.Activate)
		{
			OnUpdateStatus?.Invoke(this, reason);
		}

		public abstract bool IsStartEnabled();
		public abstract MessageRegistrar.RegistrarStatus start();
		public virtual bool IsProcessing { get; protected set; }

		public virtual bool init()
		{
			setError(E_SUCCESS);

			// A false from initialize returns at once, leaving the status unstarted and ErrorText
			// as initialize left it after the reset above.
			if (!initialize())
			{
				return false;
			}

			printLog(LogMsgTypes.debug, Resource.ralneVanLogMessInitialized);

			Status.start();
			UpdateStatus(UpdateStatusReason.Activate);

			return true;
		}

		public abstract bool initialize();

		public virtual void done()
		{
			try
			{
				// Status is stopped only if init got that far, so calling done on a gate that
				// never initialized does nothing.
				if (Status.Inited)
				{
					Status.stop();
					UpdateStatus(UpdateStatusReason.Activate);
					printLog(LogMsgTypes.info, Resource.gateEnd);
				}
			}
			catch (Exception exception)
			{
				// A failure while stopping is logged and swallowed, so RalneVan.Done can go on to
				// stop the remaining gates.
				printLog(LogMsgTypes.info, Resource.gateEndError, exception);
			}
		}

		protected bool setError(int pErrorCode)
		{
			// With nine entries, a code outside 0..8 gives "???"; for example, setError(4) yields
			// the gate name, ": " and the validation-error text.
			ErrorText = GateName + ": " + (pErrorCode >= 0 && pErrorCode < aErrorText.Length ? aErrorText[pErrorCode] : "???");
			return false;
		}

		protected bool setError(int pErrorCode, string msg)
		{
			// With a known code, msg fills the text's {0} placeholder; with an unknown code, msg
			// itself becomes the text.
			ErrorText = GateName + ": " + (pErrorCode >= 0 && pErrorCode < aErrorText.Length ? string.Format(aErrorText[pErrorCode], msg) : msg);
			return false;
		}

		protected void delFile(string strFileName)
		{
			_fileEraser.DeleteFile(strFileName);
		}

		protected void delExistFile(string strFileName, bool pauseIfExists = false)
		{
			_fileEraser.DeleteExistingFile(strFileName, pauseIfExists);
		}

		protected void printLogFileName(LogMsgTypes msgtype, string fileName, string msg)
		{
			ObvezaLog.PrintFileName(msgtype, GateName, fileName, msg);
		}

		protected void printLog(LogMsgTypes msgtype, string msg)
		{
			ObvezaLog.Print(msgtype, GateName, msg);
		}

		protected void printLog(LogMsgTypes msgtype, string format, params object[] args)
		{
			ObvezaLog.PrintArgs(msgtype, GateName, format, args);
		}

		protected static string makeErrorDetailsMessage(Exception e, string filename)
		{
			// The report holds the formatted error, the stack trace and, one level deep only, the
			// inner exception's message and stack trace; deeper inner exceptions are left out.
			var result = string.Format(Resource.ralneVanLogFileProcessingError, filename, e.Message);
			result += "\n" + e.StackTrace;
			if (e.InnerException != null)
			{
				result += "\nInnerException:\n" + e.InnerException.Message;
				result += "\n" + e.InnerException.StackTrace;
			}
			return result;
		}

		protected static string InsertIntoStorage(IStorageAdapterForGates storageAdapter, string fileName, StorageAttributes attributes)
			=> storageAdapter.Insert(fileName, attributes);
	}
}
