using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Windows.Forms;
using beltatra.Cfg.ConfigMappers;
using beltatra.Admin.ConfigurationPages;
using beltatra.Admin.Properties;
using beltatra.Cfg.Constants;
using beltatra.Common.UI;

namespace beltatra.MELNEMEX
{
    /// <summary>
    /// Настройки обработчика УФЭБС
    /// </summary>
    public partial class UfebsCfgPage : UserControl, IConfigPageValidator, IConfigPage, IChannelTypesObserver {

        private readonly IReadOnlyCollection<IAuditable> _auditabilitedUserControlCollection;

        #region IConfigPage implementation

        /// <summary>
        /// Возвращает полное имя страницы редактирования конфигурации.
        /// </summary>
        public string PageName {
            get { return Resources.ufebsPageName; }
        }

        /// <summary>
        /// Возвращает краткое имя страницы редактирования конфигурации.
        /// </summary>
        public string ShortName {
            get { return Resources.ufebsShortName; }
        }

        /// <summary>
        /// Возвращает ключ образа
        /// </summary>
        public string TreeImageKey {
            get { return "Ufebs"; }
        }

        #endregion

        public UfebsCfgPage() {
            InitializeComponent();
            // Only the two folder boxes take part in validation; the subfolder count and checkbox
            // are never audited.
            _auditabilitedUserControlCollection = new ReadOnlyCollection<IAuditable>(new List<IAuditable> {dbIn, dbOut});
        }

        public void LoadConfig() {
            //------------------ вход ---------------------------------
            dbIn.MarkChecked = beltatraCfg.Ufebs.InEnabled;
            dbIn.Directory = beltatraCfg.Ufebs.In;
			// The AMQP queue is loaded alongside the folder; which one is in effect follows the
			// channel type set in OnChannelTypeChanged.
			dbIn.AmqpQueue = beltatraCfg.Ufebs.InAmqp;
            cbValidate.Checked = beltatraCfg.Ufebs.Validate;
            //------------------ выход --------------------------------
            dbOut.MarkChecked = beltatraCfg.Ufebs.OutEnabled;
            dbOut.Directory = beltatraCfg.Ufebs.Out;
			dbOut.AmqpQueue = beltatraCfg.Ufebs.OutAmqp;
            cbValidate.Checked = beltatraCfg.Ufebs.Validate;
            //------------------ подкаталоги ---------------------------
            nbUfebsSubfolders.MarkChecked = beltatraCfg.Ufebs.SubfoldersEnabled;
            // NumericValue is bounded by the designer to 2 through 99, so a stored amount outside
            // that range may not load as stored.
            nbUfebsSubfolders.NumericValue = beltatraCfg.Ufebs.SubfoldersAmount;
            // The validation checkbox follows the input mark as loaded and, through MarkChanged,
            // as the user changes it.
            dbIn_MarkChanged(this, dbIn.MarkChecked);
        }

        public void SaveConfig() {
            //------------------ вход ---------------------------------
            beltatraCfg.Ufebs.InEnabled = dbIn.MarkChecked;
            beltatraCfg.Ufebs.In = dbIn.Directory;
	        beltatraCfg.Ufebs.InAmqp = dbIn.AmqpQueue;
            beltatraCfg.Ufebs.Validate = cbValidate.Checked;
            //------------------ выход --------------------------------
            beltatraCfg.Ufebs.OutEnabled = dbOut.MarkChecked;
            beltatraCfg.Ufebs.Out = dbOut.Directory;
	        beltatraCfg.Ufebs.OutAmqp = dbOut.AmqpQueue;
            //------------------ подкаталоги ---------------------------
            beltatraCfg.Ufebs.SubfoldersEnabled = nbUfebsSubfolders.MarkChecked;
            // The count is saved even when subfolders are off or the field is hidden, so the
            // stored amount survives toggling.
            beltatraCfg.Ufebs.SubfoldersAmount = Convert.ToInt32(nbUfebsSubfolders.NumericValue);
            
        }

        #region Control's methods

        private void dbIn_MarkChanged(object sender, bool cbChecked) {
            cbValidate.Enabled = dbIn.MarkChecked;
        }

        /// <summary>
        /// Нотификация об изменении типа канала в конфигурации.
        /// </summary>
        /// <param name="sender">Отправитель нотификации.</param>
        /// <param name="interfaceType">Новый тип канала в конфигурации.</param>
        public void OnChannelTypeChanged(object sender, InterfaceType interfaceType) {
            // Both boxes take the new channel type so they show the matching input and output
            // fields.
            dbIn.InterfaceType = interfaceType;
            dbOut.InterfaceType = interfaceType;
            // The subfolder count is shown only for the default channel type, yet its value is
            // still saved for other types.
            nbUfebsSubfolders.Visible = (interfaceType == InterfaceType.Default);
        }

        #endregion

        /// <summary>
        /// Переключает страницу на контрол с ошибкой валидации.
        /// </summary>
        /// <param name="pageSwitcher">Интерфейс переключения страниц конфигурации.</param>
        /// <returns>True, если страница произвела переключение на контрол с ошибкой, в противном случае - false.</returns>
        public bool IsSwitchedToInvalidField(IConfigPageSwitcher pageSwitcher) {
            // Returns true when one of the folder boxes is invalid and the page has switched to
            // it, so the caller can stop saving.
            return _auditabilitedUserControlCollection.SwitchToInvalid(pageSwitcher, this);
        }
    }
}
