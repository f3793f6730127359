/*
 * Helpers for opening a day. OnEd574Receive raises an event with a date, and does nothing when
 * there are no subscribers. Other helpers check whether error storage holds message dates for an
 * operation day, and log warnings for output subfolders that still contain files.
 */
using System;
using System.IO;
using obveza.Logs;
using obveza.Tools.Extensions;
using beltatra.Cfg.ConfigMappers;
using beltatra.Common.Tools.Properties;
using beltatra.Stg;

namespace beltatra.Common.Tools
{
	public static class OpenDayUtils
	{
		public delegate void Ed574Handler(string date);

		public static event Ed574Handler ReceiveEd574ModeByReglament;
		public static void OnEd574Receive(string date)
		{
			ReceiveEd574ModeByReglament?.Invoke(date);
		}
		public static bool CheckErrorsInDay(DateTime operationDay)
		{
			string[] edDates = BeltatraStg.Storages.Error.GetEdDates();
			if (edDates.Length == 0)
				return false;

			// Stored dates are compared as strings, with the operation day formatted by
			// ToGostDateString.
			string operationDayString = operationDay.ToGostDateString();
			return Array.Exists(edDates, item => item == operationDayString);
		}

		public static void CheckOutputFolders()
		{
			CheckSubfolder(beltatraCfg.Own.Out);
			CheckSubfolder(beltatraCfg.Ufebs.Out);
			CheckSubfolder(beltatraCfg.Swift.Out);
			CheckSubfolder(beltatraCfg.SwiftMx.Out);
		}

		/// <summary>
		/// Only files directly inside each immediate subfolder count. A missing folder is skipped,
		/// and each non-empty subfolder logs one warning.
		/// </summary>
		public static void CheckSubfolder(string folder)
		{
			if (!Directory.Exists(folder))
				return;
			string[] subfolders = Directory.GetDirectories(folder);
			foreach (var subfolder in subfolders)
			{
				string[] files = Directory.GetFiles(subfolder);
				if (files.Length != 0)
					ObvezaLog.Print(LogMsgTypes.Warn, "CheckSubfolder",
						Resource.beltatraCommFolderIsNotEmpty + " " + Path.Combine(folder, subfolder));
			}
		}
	}
}
