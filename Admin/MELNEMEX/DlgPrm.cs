using System;

namespace beltatra.MELNEMEX
{
    /// <summary>
    /// Структура значений параметров процедуры очистки контейнера.
    /// </summary>
    internal struct DlgPrm
    {
        /// <summary>
        /// Режим закрытия диалога.
        /// </summary>
        internal DlgMode dlgMode;

        /// <summary>
        /// Способ архивации.
        /// </summary>
        internal BackupMode archStgMode;

        /// <summary>
        /// Способ очистки БД.
        /// </summary>
        internal BackupMode clearStgMode;

        /// <summary>
        /// Способ очистки каталогов.
        /// </summary>
        internal BackupMode clearDirMode;

        /// <summary>
        /// Дата архивации.
        /// </summary>
        internal DateTime archStgDate;

        /// <summary>
        /// Дата очистки БД.
        /// </summary>
        internal DateTime clearStgDate;

        /// <summary>
        /// Дата очистки каталогов.
        /// </summary>
        internal DateTime clearDirDate;

        /// <summary>
        /// Синхронный режим работы процедуры очистки.
        /// </summary>
        internal bool synchro;

        /// <summary>
        /// Метод инициализации структуры DlgPrm значениями
        /// по умолчанию и дополнения ее содержимого значениями 
        /// параметров процедуры очистки *.Stg из строки параметров 
        /// конфигурационного файла.
        /// </summary>
        /// <param name="prm">строка параметров из конфигурационного файла</param>
        internal void setPrm(string prm)
        {
            this.clearDirMode = this.clearStgMode = this.archStgMode = BackupMode.ClearDeleteFile;
            // The dates are never read from the string. They always take the current time.
            this.archStgDate = this.clearStgDate = this.clearDirDate = DateTime.Now;
            this.synchro = false;
            // A null prm throws NullReferenceException here, after the defaults have already been
            // set.
            string[] words = prm.Split("#".ToCharArray());
            // With fewer than four '#'-separated fields, the defaults stay in place. Fields after
            // the fourth are ignored.
            if (words.Length < 4)
                return;

            // Convert.ToInt32 throws FormatException on a non-numeric field. The cast accepts any
            // int.
            this.archStgMode = (BackupMode)Convert.ToInt32(words[0]);
            this.clearStgMode = (BackupMode)Convert.ToInt32(words[1]);
            this.clearDirMode = (BackupMode)Convert.ToInt32(words[2]);
            // Only the exact text "1" turns synchronous mode on. "true" or " 1" leave it off.
            this.synchro = (words[3] == "1");
        }

        /// <summary>
        /// Возвращает строковое представление объекта.
        /// </summary>
        /// <returns>Строковое представление объекта.</returns>
        public override string ToString()
        {
            // This writes fields in the order setPrm reads them, and the dates are not included.
            // For example, modes 1, 0, 2 with synchro on give "1#0#2#1".
            return string.Format(
                "{0}#{1}#{2}#{3}",
                (int)archStgMode, (int)clearStgMode, (int)clearDirMode, synchro ? 1 : 0);
        }
    }
}
