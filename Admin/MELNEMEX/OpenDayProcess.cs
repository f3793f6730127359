/*
 * Opens a new operational day in several steps. SetDay writes the new processing date to the
 * operator configuration and the document and sequence number seeds to beltatraCfg. BackupStg
 * archives the message storages into per-date zip files, ClearStg purges those storages, and
 * ClearDir deletes files from the exchange folders. Each of the last three takes a BackupMode
 * (ALL, DATE or DATEBEFORE) that selects which dates or files are affected. Each of them shows a
 * WaitBox, closes it in finally, reports any exception through ErrorBox and returns false instead
 * of passing the exception on.
 */
using System;
using System.Windows.Forms;
using System.IO;

using obveza.Tools;
using obveza.Tools.Extensions;
using obveza.Logs;
using obveza.Common.Ui.Forms;

using beltatra.Cfg.ConfigMappers;
using beltatra.Stg;
using beltatra.Cfg;
using beltatra.Common.UI;
using beltatra.Common.Tools;

using beltatra.Cfg.Helpers;

using Properties = beltatra.Admin.Properties;

namespace beltatra.MELNEMEX
{
    /// <summary>
    /// Для открытия операционного дня beltatra
    /// </summary>
    public static class OpenDayProcess
    {
        #region Fields

        internal static DlgPrm dlgPrm;

        #endregion

        #region Methods

        /// <summary>
        /// Начало открытия ООД
        /// </summary>
        public static void Open()
        {
            // The dialog is modal, so Open returns only after the operator closes it.
            new OpenDayProcessDlg().ShowDialog();
        }

        /// <summary>
        /// Установка текущего операционного дня для передачи в сервис приема
        /// </summary>
        internal static void SetDay(DateTime dt, long docnum, long seqnum)
        {
            // All the steps share one try block. A failure partway keeps what was already saved,
            // for example the new date saved without the new seeds.
            try
            {
                // The previous date is read before it is overwritten, so the rejected-message
                // check below looks at the day being closed, not the new one.
                DateTime oldDt = OperatorConfigMapper.Processing.ProcessingDate;
                OperatorConfigMapper.Processing.ProcessingDate = dt;
                OperatorConfigMapper.Instance.Save();
                // Number seeds go to beltatraCfg and are saved separately from the operator date.
                beltatraCfg.Input.DocNumberSeed = docnum;
                beltatraCfg.Envelope.SequenceNumberSeed = seqnum;
                beltatraCfg.Save();

                // BeltatraSeq.Clear runs only after both configurations have been saved without an
                // exception.
                BeltatraSeq.Clear();

                // Rejected messages in the old day only produce a warning; the new day is still
                // set.
                if (OpenDayUtils.CheckErrorsInDay(oldDt))
                {
                    MsgBox.Show(Properties.Resources.procDateThereAreRejected, Properties.Resources.procDateAttention, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                // The date is logged through the mapper after the update, so the log shows the new
                // day. Only docnum is logged; seqnum is not.
                ObvezaLog.PrintArgs(LogMsgTypes.Info, Properties.Resources.odaySettingCaption, Properties.Resources.odaySettingText,
                    OperatorConfigMapper.Processing.ProcessingDateAsString, docnum);

                OpenDayUtils.CheckOutputFolders();
            }
            catch (Exception ex)
            {
                // Any exception from the steps above ends here and is not rethrown, so the caller
                // cannot tell whether the day was set.
                ErrorBox.Show(ex, Properties.Resources.odaySettingCaption, true);
            }
        }
        
        #region Stg

        /// <summary>
        /// Резервное копирование (и удаление) ХД
        /// </summary>
        internal static bool BackupStg(BackupMode backupMode, DateTime dt)
        {
            try
            {
                WaitBox.Show(Properties.Resources.odayStoresArchivingInProcess, 8);

                // The temporary folder is emptied before archiving, with its description file
                // kept.
                ClearTmpDirectory(Directories.Common.Tmp);

                string bckPath = Directories.Common.Bck;
                // The operator is asked only when the backup root is missing. "No" cancels with
                // false and no error. "Yes" continues, and BackupStorage then creates the per-date
                // folders with Directory.CreateDirectory, which also creates the missing parents.
                if (!Directory.Exists(bckPath) && MsgBox.Show(String.Format(Properties.Resources.odayBackupFolderNotExists, bckPath), Properties.Resources.odayOpeningCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return false;

                // An exception from any storage stops the rest, is reported in the catch below and
                // turns into false.
                return BackupAllStorages(backupMode, dt);
            }
            catch(Exception ex)
            {
                ErrorBox.Show(ex, Properties.Resources.odayStoresArchiving, true);
                return false;
            }
            finally
            {
                WaitBox.Close();
            }
        }
        /// <summary>
        /// Удаление сообщений из ХД
        /// </summary>
        internal static bool ClearStg(BackupMode backupMode, DateTime dt)
        {
            try
            {
                WaitBox.Show(Properties.Resources.odayStoresClearingInProcess, 10);
                ClearAllStorages(backupMode, dt);
                return true;
            }
            catch (Exception ex)
            {
                ErrorBox.Show(ex, Properties.Resources.odayStoresClearing, true);
                return false;
            }
            finally
            {
                WaitBox.Close();
            }
        }
        
        /// <summary>
        /// Резервное копирование ХД
        /// </summary>
        private static bool BackupAllStorages(BackupMode backupMode, DateTime dt)
        {
            DateTime tdt = DateTime.Now;
            bool result = true;

            // The &= operator does not short-circuit, so every storage is attempted even after a
            // false result. BackupStorage returns true on every path that does not throw, so
            // result stays true unless an exception escapes.
            result &= BackupStorage(BeltatraStg.Storages.Input, backupMode, dt);
            result &= BackupStorage(BeltatraStg.Storages.Accept, backupMode, dt);
            result &= BackupStorage(BeltatraStg.Storages.Send, backupMode, dt);
            result &= BackupStorage(BeltatraStg.Storages.Receive, backupMode, dt);
            result &= BackupStorage(BeltatraStg.Storages.Ticket, backupMode, dt);
            // The Error storage is archived here but does not appear in ClearAllStorages, so
            // ClearStg never purges it.
            result &= BackupStorage(BeltatraStg.Storages.Error, backupMode, dt);
            TimeSpan ts = DateTime.Now - tdt;
            ObvezaLog.PrintArgs(LogMsgTypes.Info, Properties.Resources.odayOpeningCaption, Properties.Resources.odayStoresForDateAreBackuped, ts.ToString());
            return result;
        }
        /// <summary>
        /// Резервное копирование ХД Storage. Архивируется информация только за определенные даты
        /// </summary>
        private static bool BackupStorage(IStorageForGui Storage, BackupMode backupMode, DateTime dt)
        {
            string[] backupDates = null;
            switch (backupMode)
            {
                case BackupMode.ALL:
                    // ALL archives every date the storage reports. A storage with no dates counts
                    // as a success and produces no archive.
                    backupDates = Storage.GetEdDates();
                    if (backupDates.Length == 0)
                        return true;
                    break;
                case BackupMode.DATE:
                    backupDates = new string[1];
                    // DATE archives only dt's date, without checking that the storage has messages
                    // for it.
                    backupDates[0] = dt.ToGostDateString();
                    break;
                case BackupMode.DATEBEFORE:
                    backupDates = Storage.GetEdDates();
                    if (backupDates.Length == 0)
                        return true;
                    for (int i = 0; i < backupDates.Length; i++)
                    {
                        // DATEBEFORE keeps only dates earlier than dt. Entries equal to or later
                        // than dt's string are set to null and skipped in the loop below. The
                        // comparison is on the date strings, not on DateTime values.
                        if (backupDates[i].CompareTo(dt.ToGostDateString()) >= 0)
                            backupDates[i] = null;
                    }
                    break;
                default:
                    // Any other mode archives nothing and still reports success.
                    return true;
            }
            foreach (string date in backupDates)
            {
                // This skips the entries nulled by DATEBEFORE.
                if (string.IsNullOrEmpty(date))
                    continue;
                FilterAttributes filter;
                try
                {
                    filter = new FilterAttributes(StorageAttribute.EdDate, date);
                }
                catch (ObvezaApplicationException ex)
                {
                    // A date the filter rejects is reported and skipped; the remaining dates are
                    // still archived.
                    ErrorBox.Show(ex, true);
                    continue;
                }
                // Each date gets its own folder under the backup root, named by the date string
                // with the dashes removed.
                string folder = Path.Combine(Directories.Common.Bck, date.Replace("-", ""));
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                string fileName = Path.Combine(folder, Storage.NickName + ".zip");
                int counter = 0;
                // Existing archives are not overwritten. If Input.zip and Input_0.zip already
                // exist, the counter moves on and the name becomes Input_1.zip.
                while (File.Exists(fileName))
                    fileName = Path.Combine(folder, String.Format("{0}_{1}.zip",Storage.NickName, counter++));
                WaitBox.Step(String.Format(Properties.Resources.odayStoreArchiving, Storage.Name));
                ObvezaLog.PrintFileName(LogMsgTypes.Info, Properties.Resources.odayOpeningCaption, fileName, 
                    Properties.Resources.odayStoreBackuping, Storage.Name, fileName);
                DateTime ldt = DateTime.Now;
                // The returned count is only logged with the elapsed time. It does not affect the
                // result.
                int count = StorageBackup.BackupStorage(Storage, fileName, filter);
                TimeSpan ts = DateTime.Now - ldt;
                ObvezaLog.PrintArgs(LogMsgTypes.Info, Properties.Resources.odayOpeningCaption, Properties.Resources.odayStoreBackupReport, ts.ToString(), count);
            }
            return true;
        }
        /// <summary>
        /// Очистка всех ХД
        /// </summary>
        private static void ClearAllStorages(BackupMode backupMode, DateTime dt)
        {
            // The elapsed time covers all five storages and is logged once at the end.
            DateTime tdt = DateTime.Now;
            ClearStorage(BeltatraStg.Storages.Input, backupMode, dt);
            ClearStorage(BeltatraStg.Storages.Accept, backupMode, dt);
            ClearStorage(BeltatraStg.Storages.Send, backupMode, dt);
            ClearStorage(BeltatraStg.Storages.Receive, backupMode, dt);
            ClearStorage(BeltatraStg.Storages.Ticket, backupMode, dt);
            TimeSpan ts = DateTime.Now - tdt;
            ObvezaLog.PrintArgs(LogMsgTypes.Info, Properties.Resources.odayOpeningCaption, Properties.Resources.odayStoresClearedReport, ts.ToString());
        }
        /// <summary>
        /// Очищение ХД
        /// </summary>
        private static void ClearStorage(IStorageForGui Storage, BackupMode backupMode, DateTime dt)
        {
            WaitBox.Step(String.Format(Properties.Resources.odayStoreClearing, Storage.Name));
            switch (backupMode)
            {
                case BackupMode.ALL:
                    ObvezaLog.PrintArgs(LogMsgTypes.Debug, Properties.Resources.odayOpeningCaption, Properties.Resources.odayStoreClearing, Storage.Name);
                    // ALL clears the whole storage, and dt is ignored.
                    Storage.Clear();
                    break;
                case BackupMode.DATE:
                    ObvezaLog.PrintArgs(LogMsgTypes.Debug, Properties.Resources.odayOpeningCaption, Properties.Resources.odayStoreClearingDatedMess,
                    Storage.Name, dt.Date.ToString("dd-MM-yyyy"));
                    // DATE and DATEBEFORE pass the mode as its integer value, and
                    // StorageBackup.ClearStorage decides which messages are removed for that value
                    // and dt. Any other mode removes nothing here.
                    StorageBackup.ClearStorage(Storage, (int)backupMode, dt);
                    break;
                case BackupMode.DATEBEFORE:
                    ObvezaLog.PrintArgs(LogMsgTypes.Debug, Properties.Resources.odayOpeningCaption, Properties.Resources.odayStoreClearingOldMess,
                    Storage.Name, dt.Date.ToString("dd-MM-yyyy"));
                    StorageBackup.ClearStorage(Storage, (int)backupMode, dt);
                    break;
            }
        }

        #endregion

        #region Dir

        /// <summary>
        /// Очищение обменных каталогов
        /// </summary>
        internal static bool ClearDir(BackupMode backupMode, DateTime dt)
        {
            try
            {
                WaitBox.Show(Properties.Resources.odayExcangeFoldersClearingInProcess, 26);
                ClearAllDirectories(backupMode, dt);
                return true;
            }
            catch (Exception ex)
            {
                ErrorBox.Show(ex, Properties.Resources.odayExcangeFoldersClearing, true);
                return false;
            }
            finally
            {
                WaitBox.Close();
            }
        }
        /// <summary>
        /// Очищение обменных каталогов
        /// </summary>
        private static void ClearAllDirectories(BackupMode backupMode, DateTime dt)
        {
            DateTime tdt = DateTime.Now;
            // The Out folders pass true, so their immediate subfolders are cleared as well; the In
            // and other folders handle only their own files.
            ClearDirectory(beltatraCfg.Agent.In, backupMode, dt);
            ClearDirectory(beltatraCfg.Agent.Out, backupMode, dt, true);
            ClearDirectory(beltatraCfg.Transport.In, backupMode, dt);
            ClearDirectory(beltatraCfg.Transport.Info, backupMode, dt);
            ClearDirectory(beltatraCfg.Transport.Out, backupMode, dt);
            ClearDirectory(beltatraCfg.Own.In, backupMode, dt);
            ClearDirectory(beltatraCfg.Own.Out, backupMode, dt, true);
            ClearDirectory(beltatraCfg.Gate.Rcv, backupMode, dt);
            ClearDirectory(beltatraCfg.Gate.Snd, backupMode, dt);
            ClearDirectory(beltatraCfg.Swift.In, backupMode, dt);
            ClearDirectory(beltatraCfg.Swift.Out, backupMode, dt, true);
            ClearDirectory(beltatraCfg.SwiftMx.In, backupMode, dt);
            ClearDirectory(beltatraCfg.SwiftMx.Out, backupMode, dt, true);
            ClearDirectory(beltatraCfg.Iso.In, backupMode, dt);
            ClearDirectory(beltatraCfg.ServiceOffice.SwiftMxIn, backupMode, dt);
            ClearDirectory(beltatraCfg.ServiceOffice.SwiftMx506In, backupMode, dt);
            ClearDirectory(beltatraCfg.ServiceOffice.SwiftMx514In, backupMode, dt);
            ClearDirectory(beltatraCfg.ServiceOffice.SwiftMtIn, backupMode, dt);
            ClearDirectory(beltatraCfg.ServiceOffice.OwnIn, backupMode, dt);
            ClearDirectory(beltatraCfg.Ufebs.In, backupMode, dt);
            ClearDirectory(beltatraCfg.Ufebs.Out, backupMode, dt, true);
            // The temporary folder is emptied after the exchange folders, whatever the mode, with
            // its description file kept.
            ClearTmpDirectory(Directories.Common.Tmp);
            TimeSpan ts = DateTime.Now - tdt;
            ObvezaLog.PrintArgs(LogMsgTypes.Info, Properties.Resources.odayOpeningCaption, Properties.Resources.odayFoldersClearedReport, ts.ToString());
        }
        /// <summary>
        /// Очищение обменных каталогов кроме рекурсии
        /// </summary>
        private static void ClearDirectory(string dir, BackupMode backupMode, DateTime dt)
        {
            // This overload never descends into subfolders.
            ClearDirectory(dir, backupMode, dt, false);
        }
        /// <summary>
        /// Очищение обменных каталогов
        /// </summary>
        private static void ClearDirectory(string dir, BackupMode backupMode, DateTime dt, bool clearSubDir)
        {
            // некоторые настройки директорий не заданы, тогда не нужно	ничего трогать
			if (String.IsNullOrEmpty(dir))
                return;

            if (!Directory.Exists(dir))
            {
                ObvezaLog.PrintArgs(LogMsgTypes.Warning, Properties.Resources.odayOpeningCaption, Properties.Resources.odayClearedFolderNotExists, dir);
                return;
            }
            WaitBox.Step(String.Format(Properties.Resources.odayFolderClearing, dir));

            #region Удалять файлы?
            int count = 0;
            // Despite its name, dirs holds the files directly in dir; subfolders are collected
            // separately further down.
            string[] dirs = Directory.GetFiles(dir);
            if (dirs.Length > 0)
            {
                // The operator is asked once per non-empty folder. "No" keeps every file and logs
                // how many were kept.
                if (MsgBox.Show(String.Format(Properties.Resources.odayClearNonEmptyFolderQuestion, dir, dirs.Length), Properties.Resources.odayOpeningCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // The chosen mode is logged once per folder, before any file is checked.
                    PrintBackupMode(dir, backupMode, dt);
                    foreach (string path in dirs)
                    {
                        string fullname = Path.Combine(dir, path);
                        try
                        {
                            #region Удалять? 
                            // Each file is checked against the mode by its creation time. A failed
                            // check or delete is logged, and the loop goes on with the next file.
                            if (GetDeleteFlag(backupMode, dt, fullname))
                            {
                                File.Delete(fullname);
                                ObvezaLog.PrintFileName(LogMsgTypes.Warning, Properties.Resources.odayOpeningCaption, fullname, Properties.Resources.odayFileDeleted, fullname);
                                // Only files that were actually deleted are counted, so the report
                                // can be lower than the number of files the operator agreed to.
                                count++;
                            }
                            #endregion
                        }
                        catch (Exception ex)
                        {
                            ObvezaLog.PrintFileName(LogMsgTypes.Error, Properties.Resources.odayOpeningCaption, fullname, Properties.Resources.odayFileDeleteFailedReport, fullname, ex.Message);
                        }
                    }
                    ObvezaLog.PrintArgs(LogMsgTypes.Info, Properties.Resources.odayOpeningCaption, Properties.Resources.odayFilesDeletedReport, dir, count);
                }
                else
                {
                    ObvezaLog.PrintArgs(LogMsgTypes.Info, Properties.Resources.odayOpeningCaption, Properties.Resources.odayFilesNotDeletedReport, dir, dirs.Length);
                }
            }
            // Subfolders are handled even if the operator declined the parent folder, and each
            // non-empty subfolder asks its own question. The recursive call passes false, so only
            // one level below dir is cleared.
            if (clearSubDir)
            {
                dirs = Directory.GetDirectories(dir);
                if (dirs.Length > 0)
                {
                    foreach (string path in dirs)
                    {
                        ClearDirectory(path, backupMode, dt, false);
                    }
                }
            }
            #endregion
        }
        /// <summary>
        /// Очищение служебного каталога
        /// </summary>
        private static void ClearTmpDirectory(string dir)
        {
			// A missing temporary folder is logged as a warning and is not created.
			if (String.IsNullOrEmpty(dir) || !Directory.Exists(dir))
            {
                ObvezaLog.PrintArgs(LogMsgTypes.Warning, Properties.Resources.odayOpeningCaption, Properties.Resources.odayFolderNotExistsReport, dir);
                return;
            }
            WaitBox.Step(String.Format(Properties.Resources.odayFolderClearing, dir));

            // This name is compared against each file name alone, without its path.
            string descriptionPath = "tmp.description"; // файл не удаляем, т.к. он может быть редактирован из шаблона
            int count = 0;
            string[] dirs = Directory.GetFiles(dir);
            // A folder whose only file is the description file counts as already empty and returns
            // without a log entry.
            if (dirs == null || dirs.Length == 0 || (dirs.Length == 1 && Path.GetFileName(dirs[0]) == descriptionPath))
                return;

            ObvezaLog.PrintArgs(LogMsgTypes.Info, Properties.Resources.odayOpeningCaption, Properties.Resources.odayFolderClearing, dir);
            foreach (string path in dirs)
            {
                // The description file is skipped on every pass, so it survives each cleaning of
                // the temporary folder.
                if (Path.GetFileName(path) == descriptionPath)
                    continue;
                string fullname = Path.Combine(dir, path);
                try
                {
                    // This folder is cleared without asking the operator and regardless of
                    // BackupMode.
                    File.Delete(fullname);
                    count++;
                }
                catch (Exception ex)
                {
                    ObvezaLog.PrintFileName(LogMsgTypes.Error, Properties.Resources.odayOpeningCaption, fullname, Properties.Resources.odayFileDeleteFailedReport, fullname, ex.Message);
                }
            }
            ObvezaLog.PrintArgs(LogMsgTypes.Info, Properties.Resources.odayOpeningCaption, Properties.Resources.odayFilesDeletedReport, dir, count);
        }

        /// <summary>
        /// Проверка даты создания файла
        /// </summary>
        private static bool GetDeleteFlag(BackupMode backupMode, DateTime dt, string fullname)
        {
            switch (backupMode)
            {
                case BackupMode.DATE:
                    // Only the date part of the local creation time is compared. With dt on the
                    // 10th, DATE deletes files created at any hour of the 10th.
                    return File.GetCreationTime(fullname).Date == dt.Date;
                case BackupMode.DATEBEFORE:
                    // DATEBEFORE is strict. With dt on the 10th, a file created on the 9th at
                    // 23:59 is deleted, and one created on the 10th at 00:01 is kept.
                    return File.GetCreationTime(fullname).Date < dt.Date;
                case BackupMode.ALL:
                    return true;
            }
            // Any other mode keeps every file.
            return false;
        }
        /// <summary>
        /// Вывод режима удаления файлов в лог
        /// </summary>
        private static void PrintBackupMode(string dir, BackupMode backupMode, DateTime dt)
        {
            switch (backupMode)
            {
                case BackupMode.DATE:
                    // The date here uses the culture's short date pattern "d", while ClearStorage
                    // logs dates as dd-MM-yyyy, so the two logs may show the same day differently.
                    ObvezaLog.PrintArgs(LogMsgTypes.Info, Properties.Resources.odayOpeningCaption, Properties.Resources.odayDatedFolderClearing, dir, dt.Date.ToString("d"));
                    break;
                case BackupMode.DATEBEFORE:
                    ObvezaLog.PrintArgs(LogMsgTypes.Info, Properties.Resources.odayOpeningCaption, Properties.Resources.odayOldFolderClearing, dir, dt.Date.ToString("d"));
                    break;
                case BackupMode.ALL:
                    // ALL reuses the general folder-clearing message and logs no date.
                    ObvezaLog.PrintArgs(LogMsgTypes.Info, Properties.Resources.odayOpeningCaption, Properties.Resources.odayFolderClearing, dir);
                    break;
            }
        }

        #endregion

        #endregion
    }
}
