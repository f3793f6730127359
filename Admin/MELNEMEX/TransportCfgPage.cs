using System;
using System.Windows.Forms;
using beltatra.Cfg.ConfigMappers;
using beltatra.Admin.ConfigurationPages;
using beltatra.Admin.Properties;
using beltatra.Cfg;
using beltatra.Cfg.Constants;
using beltatra.Common.UI;
using Math = System.Math;
using obveza.Transport;

namespace beltatra.MELNEMEX {
    /// <summary>
    /// Страница конфигурации тракспорта.
    /// </summary>
    public partial class TransportCfgPage : UserControl, IConfigPage {

        #region IConfigPage implementation

        /// <summary>
        /// Возвращает полное имя страницы редактирования конфигурации.
        /// </summary>
        public string PageName {
            get { return Resources.transportName; }
        }

        /// <summary>
        /// Возвращает краткое имя страницы редактирования конфигурации.
        /// </summary>
        public string ShortName {
            get { return Resources.transportName; }
        }

        /// <summary>
        /// Возвращает ключ образа
        /// </summary>
        public string TreeImageKey {
            get { return "Transport"; }
        }

        #endregion


        #region Form's and control's events

        /// <summary>
        /// Конструктор <see cref="TransportCfgPage"/>.
        /// </summary>
        public TransportCfgPage() {
            InitializeComponent();
        }

        /// <summary>
        /// Загружает конфигурацию СПФС-А.
        /// </summary>
        public void LoadConfig() {
            cbSendToSVK.Checked = beltatraCfg.Transport.UseSvkSnd;
            // The enum value is used as a list index, so the Protocol order must match the order
            // of the two combo items.
            cbProtocolSnd.SelectedIndex = (int)beltatraCfg.Transport.Protocol;
            // Stored intervals are held within the spinner's Minimum..Maximum, since assigning
            // outside them would throw.
            nudIntervalSend.Value = Math.Min(Math.Max(Convert.ToInt32(beltatraCfg.Transport.RefreshIntervalSend), nudIntervalSend.Minimum), nudIntervalSend.Maximum);
            // A missing send timeout loads as 60 seconds instead of falling back to the minimum of
            // 5.
            nudTimeoutSend.Value = Math.Max(Convert.ToInt32(beltatraCfg.Transport.TimeoutSend ?? "60"), nudTimeoutSend.Minimum);
            // A missing pause after failure also loads as 60; Convert.ToInt32 throws on any
            // non-numeric text.
            nudPause.Value = Math.Max(Convert.ToInt32(beltatraCfg.Transport.PauseBetweenFailureSend ?? "60"), nudPause.Minimum);
            dbSnd.MarkChecked = beltatraCfg.Transport.OutEnabled;
            dbSnd.Directory = beltatraCfg.Transport.Out;

            cbRcvFromSVK.Checked = beltatraCfg.Transport.UseSvkRcv;
            nudInterval.Value = Math.Min(Math.Max(Convert.ToInt32(beltatraCfg.Transport.RefreshInterval), nudInterval.Minimum), nudInterval.Maximum);
            dbRcv.MarkChecked = beltatraCfg.Transport.InEnabled;
            dbRcv.Directory = beltatraCfg.Transport.In;
            dbInfo.MarkChecked = beltatraCfg.Transport.InfoEnabled;
            dbInfo.Directory = beltatraCfg.Transport.Info;

            // The handlers are called directly to sync enabled states with the loaded values,
            // because setting Checked to an unchanged value raises no event.
            cbSendToSVK_CheckedChanged(null, null);
            cbRcvFromSVK_CheckedChanged(null, null);
        }

        /// <summary>
        /// Сохраняет конфигурацию.
        /// </summary>
        public void SaveConfig() {
            beltatraCfg.Transport.UseSvkSnd = cbSendToSVK.Checked;
            beltatraCfg.Transport.Protocol = (Protocol)cbProtocolSnd.SelectedIndex;
            beltatraCfg.Transport.OutEnabled = dbSnd.MarkChecked;
            beltatraCfg.Transport.Out = dbSnd.Directory;

            // Intervals are stored as decimal text; the spinners have no decimal places, so the
            // text parses back with Convert.ToInt32.
            beltatraCfg.Transport.RefreshIntervalSend = nudIntervalSend.Value.ToString();
            beltatraCfg.Transport.PauseBetweenFailureSend = nudPause.Value.ToString();
            beltatraCfg.Transport.TimeoutSend = nudTimeoutSend.Value.ToString();

            beltatraCfg.Transport.UseSvkRcv = cbRcvFromSVK.Checked;
            beltatraCfg.Transport.InEnabled = dbRcv.MarkChecked;
            beltatraCfg.Transport.In = dbRcv.Directory;
            beltatraCfg.Transport.InfoEnabled = dbInfo.MarkChecked;
            beltatraCfg.Transport.Info = dbInfo.Directory;
            beltatraCfg.Transport.RefreshInterval = nudInterval.Value.ToString();
        }

        /// <summary>
        /// Управление видом настроек СВК на отправку
        /// </summary>
        private void cbSendToSVK_CheckedChanged(object sender, EventArgs e) {
            // Turning off sending over the control channel disables the protocol and interval
            // fields, but their values are still saved.
            nudIntervalSend.Enabled = cbProtocolSnd.Enabled = cbSendToSVK.Checked;
        }

        /// <summary>
        /// Управление видом настроек СВК на прием
        /// </summary>
        private void cbRcvFromSVK_CheckedChanged(object sender, EventArgs e) {
            // The info folder and receive interval depend only on this checkbox, not on the input
            // folder mark.
            cbProtocolRcv.Enabled = dbInfo.Enabled = nudInterval.Enabled = cbRcvFromSVK.Checked;
        }

        /// <summary>
        /// При изменении одного протокола, меняем аналогичный на другом входе на идентичный
        /// </summary>
        private void cbProtocolSnd_SelectedIndexChanged(object sender, EventArgs e) {
            // The two protocol lists mirror each other. The echo stops after one round because
            // setting an equal SelectedIndex raises no further event.
            cbProtocolRcv.SelectedIndex = cbProtocolSnd.SelectedIndex;
        }

        /// <summary>
        /// При изменении одного протокола, меняем аналогичный на другом выходе на идентичный
        /// </summary>
        private void cbProtocolRcv_SelectedIndexChanged(object sender, EventArgs e) {
            // Only the send-side index is saved, so this mirror keeps the receive choice from
            // being lost.
            cbProtocolSnd.SelectedIndex = cbProtocolRcv.SelectedIndex;
        }

        /// <summary>
        /// Использовать выход DirectoryBox.
        /// </summary>
        private void dbSnd_MarkChanged(object sender, bool cbChecked) {
            // This runs only on a mark change, not in LoadConfig, so after loading, pause and
            // timeout keep their previous enabled state.
            nudPause.Enabled = nudTimeoutSend.Enabled = dbSnd.MarkChecked;
        }
        #endregion
    }
}
