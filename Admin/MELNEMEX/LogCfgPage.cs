/*
 * Settings page that moves logging and notification settings between the config objects and the
 * controls. LoadConfig fills the controls from beltatraCfg.LogParams and
 * _gateWrapper.NotificationParameters, then runs both CheckedChanged handlers so the enabled
 * states match the loaded values. SaveConfig writes the controls back in the same groups and then
 * calls SaveNtf.
 */
using System;
using System.Windows.Forms;
using beltatra.Admin.Properties;
using beltatra.Cfg.ConfigMappers;

namespace beltatra.MELNEMEX
{
    /// <summary>
    /// публичный класс, реализующий вкладку настроек журналирования и уведомлений.
    /// </summary>
    public partial class LogCfgPage
        : UserControl, beltatra.Admin.ConfigurationPages.IConfigPage
    {
        /// <summary>
        /// Set once, when the page is constructed; every notification read and write on this page
        /// goes through this wrapper.
        /// </summary>
        private readonly beltatra.Cfg.GateParametersWrapper _gateWrapper = beltatraCfg.GatePrm;

        /// <summary>
        /// публичный конструктор класса LogCfgPage.
        /// </summary>
        public LogCfgPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// метод загрузки настроек из конфигураций.
        /// </summary>
        public void LoadConfig()
        {
            cbEventLog.Checked = beltatraCfg.LogParams.UseEventLog;
            cbSysLog.Checked = beltatraCfg.LogParams.UseSysLog;
            tbHost.Text = beltatraCfg.LogParams.SysLogHost;
            mtbPort.Text = beltatraCfg.LogParams.SysLogPort ?? string.Empty;
            cbProtocol.Text = beltatraCfg.LogParams.SysLogProtocol;

            // CheckedChanged fires only when the value actually changes, so setting Checked above
            // may not raise it; calling the handler directly makes the syslog fields' enabled
            // state match the loaded flag. It ignores both arguments, so null is fine.
            cbSysLog_CheckedChanged(null, null);

            cbLostScreen.Checked = _gateWrapper.NotificationParameters.bMsgOnScreen;
            cbLostTo.Checked = _gateWrapper.NotificationParameters.bMsgOnMail;
            tbLostTo.Text = _gateWrapper.NotificationParameters.addrConnectionTo;

            cbError.Checked = _gateWrapper.NotificationParameters.bSendOnError;
            tbErrorTo.Text = _gateWrapper.NotificationParameters.addrErrorTo;

            tbServerSMTP.Text = _gateWrapper.NotificationParameters.host;
            tbEmailUser.Text = _gateWrapper.NotificationParameters.DecryptedUser;
            emailPasswordTextBox.Text = _gateWrapper.NotificationParameters.DecryptedPassword;
            tbEmailFrom.Text = _gateWrapper.NotificationParameters.from;
            startTlsCheckBox.Checked = _gateWrapper.NotificationParameters.IsStartTlsEnabled;
            // nudDaysAdmin has a Maximum of 45 and the default Minimum of 0; a stored value
            // outside that range makes the Value setter throw ArgumentOutOfRangeException.
            nudDaysAdmin.Value = Convert.ToInt32(_gateWrapper.NotificationParameters.daysAdmin);

            // This one handler serves both cbLostTo and cbError, so it runs only after both
            // checkboxes are loaded.
            cbLostTo_CheckedChanged(cbLostTo, EventArgs.Empty);
        }

        /// <summary>
        /// метод сохранения настроек в конфигурации.
        /// </summary>
        public void SaveConfig()
        {
            beltatraCfg.LogParams.UseEventLog = cbEventLog.Checked;
            beltatraCfg.LogParams.UseSysLog = cbSysLog.Checked;
            beltatraCfg.LogParams.SysLogHost = tbHost.Text;
            // Stored as raw text; LoadConfig turns a null port back into an empty string.
            beltatraCfg.LogParams.SysLogPort = mtbPort.Text;
            beltatraCfg.LogParams.SysLogProtocol = cbProtocol.Text;

            _gateWrapper.NotificationParameters.bMsgOnScreen = cbLostScreen.Checked;
            _gateWrapper.NotificationParameters.bMsgOnMail = cbLostTo.Checked;
            _gateWrapper.NotificationParameters.addrConnectionTo = tbLostTo.Text;

            _gateWrapper.NotificationParameters.bSendOnError = cbError.Checked;
            _gateWrapper.NotificationParameters.addrErrorTo = tbErrorTo.Text;

            _gateWrapper.NotificationParameters.host = tbServerSMTP.Text;
            _gateWrapper.NotificationParameters.DecryptedUser = tbEmailUser.Text;
            _gateWrapper.NotificationParameters.DecryptedPassword = emailPasswordTextBox.Text;
            _gateWrapper.NotificationParameters.from = tbEmailFrom.Text;
            // The decimal from the spinner always holds a whole number from 0 to 45, so the cast
            // loses nothing.
            _gateWrapper.NotificationParameters.daysAdmin = (int)nudDaysAdmin.Value;
            _gateWrapper.NotificationParameters.IsStartTlsEnabled = startTlsCheckBox.Checked;

            // Runs last, after every notification field has been assigned.
            _gateWrapper.SaveNtf();
        }

        /// <summary>
        /// свойство соответствия наименования вкладки с ресурсами.
        /// </summary>
        public string PageName => Resources.LogPageName;

        public string ShortName => Resources.LogShortName;

        public string TreeImageKey => "Log";

        private const int amsNotEmpty = 1026;

        private void cbSysLog_CheckedChanged(object sender, EventArgs e)
        {
            tbHost.Enabled = cbProtocol.Enabled = mtbPort.Enabled = cbSysLog.Checked;
        }

        /// <summary>
        /// For example, with cbLostTo off and cbError on, tbLostTo is disabled, tbErrorTo is
        /// enabled, and the mail server group stays enabled because one mail option still needs it.
        /// </summary>
        private void cbLostTo_CheckedChanged(object sender, EventArgs e)
        {
            tbLostTo.Enabled = cbLostTo.Checked;
            tbErrorTo.Enabled = cbError.Checked;
            gbMailPrm.Enabled = cbLostTo.Checked || cbError.Checked;
        }
    }
}
