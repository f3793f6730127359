/*
 * Base for gates that handle several messages at once. A counter of messages in progress keeps
 * IsProcessing true while any is being handled, and doProcessingStateArea raises it around each
 * piece of work. StoreMessageTask and processGateMessage run the work and route its failures.
 * NotEnoughSpaceException is treated as fatal and ends in done; other exceptions are logged,
 * mailed and passed to performError. performError by default moves the message to the error
 * storage through performErrorExtension. enter and leave mark each message in the status and in
 * the message's own report.
 */
using System;
using System.Threading;
using beltatra.Common.Tools;
using beltatra.Gate.QueueProcessing;
using beltatra.Gate.Properties;
using beltatra.Common.Tools.XmlValidation;
using beltatra.Common.UI;
using obveza.Logs;
using obveza.Tools;
using obveza.Tools.Extensions;
using obveza.Ufebs.Enums;
using obveza.Ufebs;
using syvelio.Ufebs;

namespace beltatra.Gate
{
	public abstract class ParallelMessageProcessor : MessageProcessor
	{
		public const int MAX_QUEUE_COUNT = 500;

		private readonly object _processingStateLock = new object();
		private int _processingStateValue;

		protected ParallelMessageProcessor(string name, GateComponentType componentType) : base(name, componentType) { }

		protected int ProcessingState
		{
			get
			{
				lock (_processingStateLock)
				{
					return _processingStateValue;
				}
			}
		}

		/// <summary>
		/// The counter is changed atomically, so several worker threads can enter and leave at the
		/// same time.
		/// </summary>
		protected void IncProcessingState() => Interlocked.Increment(ref _processingStateValue);
		protected void DecProcessingState() => Interlocked.Decrement(ref _processingStateValue);

		public override bool IsProcessing => ProcessingState > 0;

		/// <summary>
		/// The decrement sits in finally, so the counter returns to its earlier value even when
		/// action throws; for example, two overlapping calls take it from 0 to 1 to 2 and back to
		/// 0.
		/// </summary>
		protected bool doProcessingStateArea(Func<bool> action)
		{
			try
			{
				IncProcessingState();
				return action();
			}
			finally
			{
				DecProcessingState();
			}
		}

		protected virtual void enter(ASourceGateMessage message)
		{
			message.ReportEnter();

			Status.enter();
			UpdateStatus(UpdateStatusReason.Activate);
		}

		protected virtual void leave(ASourceGateMessage message, bool successfully = true)
		{
			Status.leave(successfully);
			UpdateStatus(UpdateStatusReason.Deactivate);

			message.reportLeave();
		}

		protected bool StoreMessageTask(RegistratorQueueItem queueItem, Action<RegistratorQueueItem> queueItemSaver)
		{
			return doProcessingStateArea(() =>
			{
				try
				{
					queueItemSaver(queueItem);

					leave(queueItem.SourceMessage, true);
				}
				catch (NotEnoughSpaceException e)
				{
					// Running out of space is fatal: the error is reported, a dialog is shown and
					// done stops this gate, yet the lambda still returns true.
					notifyError(e, queueItem.SourceMessage.Filename);
					HandleFatalException(queueItem.SourceMessage, e);
				}
				catch (Exception exception)
				{
					notifyError(exception, (queueItem.SourceMessage as GateMessage)?.FullFilename);

					// If the processed message already reached storage, the store counts as
					// successful despite the exception, and nothing goes to the error storage.
					if (queueItem.ProcessedMessage.InStorage)
					{
						leave(queueItem.SourceMessage, true);
						return true;
					}

					// A false from performError means the message was already closed there, so
					// Remove and leave are skipped and false is returned.
					queueItem.SourceMessage.ClearSources(false);
					if (!performError(exception, queueItem.SourceMessage))
					{
						return false;
					}

					// Only when the error extension handled the message is it removed from the
					// queue and closed as failed.
					Remove(queueItem.SourceMessage);
					leave(queueItem.SourceMessage, false);
				}

				return true;
			});
		}

		protected bool processGateMessage(ASourceGateMessage gateMessage, Action processMethod)
		{
			try
			{
				processMethod();
			}
			catch (NotEnoughSpaceException e)
			{
				notifyError(e, gateMessage.Filename);
				HandleFatalException(gateMessage, e);
			}
			catch (Exception exception)
			{
				notifyError(exception, gateMessage.Filename);
				gateMessage.ClearSources(false);
				if (!performError(exception, gateMessage))
				{
					return false;
				}

				Remove(gateMessage);
				leave(gateMessage, false);
			}

			return true;
		}

		protected abstract void Remove(ASourceGateMessage sourceMessage);

		/// <summary>
		/// The two try blocks are independent: a failed log or mail still lets the status record
		/// the error, and nothing thrown here reaches the caller.
		/// </summary>
		protected void notifyError(Exception error, string filename)
		{
			try
			{
				var message = makeErrorDetailsMessage(error, filename);
				printLog(LogMsgTypes.error, message);
				sendErrorMessageOnEmail(string.Format(Resource.beltatraProcessErrorText, GateName), message);
			}
			catch (Exception ex)
			{
				printLog(LogMsgTypes.error, $"{Resource.beltatraMailSendError}: {ex}");
			}

			try
			{
				Status.setError(error.Message);
			}
			catch (Exception ex)
			{
				printLog(LogMsgTypes.error, $"Status.setError error: {ex}");
			}
		}

		/// <summary>
		/// Returns true only when the extension handled the error. On failure the message is closed
		/// here; the processing counter is left to the caller's processing-state area.
		/// </summary>
		protected bool performError(Exception error, ASourceGateMessage message)
		{
			try
			{
				if (performErrorExtension(error, message))
				{
					return true;
				}

				leave(message, false);
			}
			catch (NotEnoughSpaceException e)
			{
				HandleFatalException(message, e);
			}
			catch (Exception ex)
			{
				var errorText = LogFatalException(message, ex);
				leave(message, false);
				performFatalError(errorText, ex);
			}

			return false;
		}

		/// <summary>
		/// Logs the error, shows the error dialog, then calls done, which stops this gate's status
		/// and logs the end.
		/// </summary>
		protected void HandleFatalException(ASourceGateMessage sourceGateMessage, Exception ex)
		{
			var errorText = LogFatalException(sourceGateMessage, ex);
			ShowFatalErrorDialog(errorText, ex);
			done();
		}

		private string LogFatalException(ASourceGateMessage message, Exception exception)
		{
			// A GateMessage carries a full path; other messages fall back to the short file name.
			var filename = (message as GateMessage)?.FullFilename ?? message.Filename;
			var errorText = string.Format(Resource.ralneVanLogCarantineFatalError, filename, exception.Message);
			printLog(LogMsgTypes.error, errorText);
			return errorText;
		}

		protected virtual void performFatalError(string errorText, Exception exception)
		{
			ShowFatalErrorDialog(errorText, exception);
		}

		private protected void ShowFatalErrorDialog(string errorText, Exception exception)
		{
			exception.Parse(out var title, out var details);
			ErrorBox.Show(GateName, errorText, details, LogMsgTypes.error, true);
		}

		/// <summary>
		/// The default puts the message into the error storage and reports the error as handled; an
		/// override returning false makes performError close the message as failed.
		/// </summary>
		protected virtual bool performErrorExtension(Exception error, ASourceGateMessage message)
		{
			message.putMessageToErr(error);
			return true;
		}

		protected bool checkInputFile(QueueFileInfo queueFileInfo)
		{
			if (!queueFileInfo.FileExists)
			{
				return false;
			}

			// A read-only input file is skipped with a warning, while a missing file is skipped
			// without one.
			if ((System.IO.File.GetAttributes(queueFileInfo.FullName) & System.IO.FileAttributes.ReadOnly) == System.IO.FileAttributes.ReadOnly)
			{
				printLogFileName(LogMsgTypes.warn, queueFileInfo.Filename, string.Format(Resource.ralneVanLogWarnIgnoreReadOnlyFile, queueFileInfo.Filename));
				return false;
			}

			return true;
		}

		protected bool openMessageSource(StoredSourceMessage message)
		{
			// The open is tried up to 10 times; a null stream afterwards is logged as a wait-time
			// warning and reported as failure.
			message.OpenSourceFile(10);

			if (message.InputStream != null)
			{
				return true;
			}

			printLogFileName(LogMsgTypes.warn, message.FullFilename, string.Format(Resource.ralneVanLogWarnWaitTimeIsOver, message.FullFilename));
			return false;
		}

		protected void Validate(string filename, string logFileName)
			=> Validate(filename, filename, logFileName);

		protected void Validate(string fullFilename, string filename, string logFileName)
		{
			// When _isNeedValidation is off, the file is neither validated nor logged as
			// validated.
			if (!_isNeedValidation)
			{
				return;
			}

			XmlValidators.UfebsValidator.ValidateFile(fullFilename, false, logFileName);
			printLogFileName(LogMsgTypes.info, filename, string.Format(Resource.ralneVanLogMessValidated, filename));
		}

		/// <summary>
		/// The full path doubles as the name shown in the log.
		/// </summary>
		protected void Validate(GateMessage message, string logFilename)
			=> Validate(message, message.FullFilename, logFilename);

		protected void Validate(GateMessage message, string filename, string logFilename)
		{
			if (!_isNeedValidation)
			{
				return;
			}

			// An open input stream is checked through ValidateAndRewind, so later reading starts
			// from its beginning; without a stream the file on disk is validated.
			if (message.InputStream != null)
			{
				XmlValidators.UfebsValidator.ValidateAndRewind(message.InputStream, false, logFilename);
			}
			else
			{
				XmlValidators.UfebsValidator.ValidateFile(message.FullFilename, false, logFilename);
			}
			printLogFileName(LogMsgTypes.info, filename, string.Format(Resource.ralneVanLogMessValidated, filename));
		}
	}
}
