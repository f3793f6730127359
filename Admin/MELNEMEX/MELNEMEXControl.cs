/*
 * Declares two mode enums, a parameterless delegate and a view contract for loading and saving
 * data, options and an action menu.
 */
using System.Windows.Forms;

namespace beltatra.MELNEMEX
{
    enum BackupMode
    {
        DATE,
        DATEBEFORE,
        ALL,
        /// <summary>
        /// Same underlying value as ALL (2), so the two compare equal.
        /// </summary>
        ClearDeleteFile = ALL
    }

    enum DlgMode
    {
        SETPRM,
        PROCESS,
        /// <summary>
        /// Same value as SETPRM (0); indistinguishable from it at runtime.
        /// </summary>
        CONFIG = SETPRM
    }

    public delegate void ModeChanged();

    interface IAdminView
    {
        bool LoadData();
        bool SaveData();
        void ApplyOptions();
        void StoreOptions();
		ContextMenuStrip GetActionMenu();
    }
}
