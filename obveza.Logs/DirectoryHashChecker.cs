/*
 * Verifies every log file recorded in the central hash. For each day counter it reads that day's
 * list of names, resolves each name against the day folder and classifies the file as intact,
 * missing, or failing LogWriter.Check. Totals go out as one summary record, and if any file is
 * missing or damaged the check throws after writing the summary.
 */
using System.IO;
using System.Diagnostics;

using obveza.Tools;
using obveza.Tools.Extensions;

using obveza.Logs.Properties;

namespace obveza.Logs
{
	/// <summary>
	/// Класс-алгоритм проверки хэш сумм файлов протоколов в центральном каталоге.
	/// </summary>
	public static class DirectoryHashChecker
	{
		#region Типы

		private enum CheckLogHashResult
		{
			Ok, Loss, Fault
		}

		#endregion
		#region Методы

		/// <summary>
		/// Основная функция проверки хэш сумм файлов.
		/// </summary>
		/// <param name="hashfile">Центральный файл-хэш.</param>
		public static void CheckHashAllLogs(MainLogsHashFile hashfile) {
			int filesCount = 0, filesCorrupted = 0, filesLost = 0;

			foreach (LogsCounter _counter in hashfile.GetCounters()) {
				// Names come from the day's list file rather than the folder, so files on disk
				// that are not listed are never examined.
				foreach (string _logFileName in _counter.Directory.GetLogFilesFromHash()) {
					string _logAbsolutePath = Path.Combine(_counter.Directory.FullFolderPath, _logFileName);
					++filesCount;

					switch (checkLogHash(_logAbsolutePath)) {
						case CheckLogHashResult.Loss:
							++filesLost;
							break;

						case CheckLogHashResult.Fault:
							++filesCorrupted;
							break;

						default: // Ok
							break;
					}
				}
			}

			bool _prtclOk = (filesCorrupted == 0 && filesLost == 0);
			ObvezaLog.PrintArgs(_prtclOk ? LogMsgTypes.Info : LogMsgTypes.Error, Resources.obvezaLogProtocolCheck,
				Resources.obvezaLogPrtclCheckingDetails, _prtclOk ? Resources.obvezaLogNotDamaged : Resources.obvezaLogDamaged,
				filesCount, filesCorrupted, filesLost);
			if (!_prtclOk)
				throw new FileLogException(Resources.obvezaLogPrtclFileDamagedException);
		}

		private static CheckLogHashResult checkLogHash(string log_filename) {
			if (!File.Exists(log_filename)) {
				ObvezaLog.PrintFileName(LogMsgTypes.Error, Resources.obvezaLogProtocolCheck, log_filename,
					Resources.obvezaLogPrtclFileIsMissingError, log_filename);
				return CheckLogHashResult.Loss;
			}

			// The log currently being written, matched ignoring case, is not verified and counts
			// as intact.
			if (string.Compare(log_filename, ObvezaLog.LogFileName, true) != 0) {
				try { LogWriter.Check(log_filename); }
				catch (FileLogException ex) {
					// The failure's message is logged as an error and its stack trace as a trace
					// record; other exception types are not caught here.
					ex.Parse(out string exMessage, out string exStackTrace);
					ObvezaLog.Print(LogMsgTypes.Error, Resources.obvezaLogProtocolCheck, exMessage);
					ObvezaLog.Print(LogMsgTypes.Trace, Resources.obvezaLogProtocolCheck, exStackTrace);
					return CheckLogHashResult.Fault;
				}
			}

			return CheckLogHashResult.Ok;
		}

		#endregion
	}
}
