/*
 * Edits one gateway channel's connection settings held in the shared gatePrm.SvkParameters object:
 * LoadConfig copies its values into the controls, and SaveConfig copies them back and then calls
 * gatePrm.SaveSvk. The protocol combo picks the message-queue or the HTTP set of fields, and the
 * checkbox handlers show, hide, enable and disable controls to match. The check button and
 * IsSwitchedToInvalidField share the same per-protocol validators; the check button then opens a
 * connection test dialog built from the values as typed. Reserved hosts are edited in a separate
 * dialog, and its window position is kept in user options.
 */
using System;
using System.Windows.Forms;
using beltatra.Common.UI;
using obveza.Common.Ui.Forms;
using obveza.Crypto;
using obveza.Tools;
using obveza.Transport;
using obveza.Transport.Http;
using obveza.Mq;
using beltatra.Admin.ConfigurationPages;
using beltatra.Admin.Properties;
using beltatra.Cfg;
using ConfigMappers = beltatra.Cfg.ConfigMappers;

namespace beltatra.MELNEMEX
{
    public partial class SvkCfgPage : UserControl, IConfigPageValidator, IConfigPage
    {
        /// <summary>
        /// Read once when the page is constructed; every load, save and reserved-host edit works on
        /// this same SvkParameters object.
        /// </summary>
        private readonly GateParametersWrapper gatePrm = ConfigMappers.beltatraCfg.GatePrm;

        /// <summary>
        /// Created anew on each reserve-host click; ApplyOptions and StoreOptions dereference it,
        /// so they may only run after it has been assigned.
        /// </summary>
        private ReservedHostsForm reservedHost;

        #region IConfigPage implementation

        public string PageName
        {
            get { return Resources.SvkPageName; }
        }

        public string ShortName
        {
            get { return Resources.SvkShortName; }
        }

        public string TreeImageKey
        {
            get { return "Svk"; }
        }

        #endregion

        public SvkCfgPage()
        {
            InitializeComponent();
        }

        public void LoadConfig()
        {
            // The enum value is used directly as the combo index, so the numeric values of
            // Protocol must follow the item order; SaveConfig and cbProtocol_SelectedIndexChanged
            // rely on the same mapping.
            cbProtocol.SelectedIndex = (int)gatePrm.SvkParameters.Protocol;
            try
            {
                // Math.Max lifts a stored value below the control minimum (a stored TimeOut of 0
                // becomes 10). A value above Maximum (999 or 1000) makes the Value setter throw;
                // the catch swallows it and leaves the designer defaults of 30 and 3. A throw on
                // the timeout also skips the attempt count.
                nudTimeOut.Value = Math.Max(gatePrm.SvkParameters.TimeOut, nudTimeOut.Minimum);
                nudAttempt.Value = Math.Max(gatePrm.SvkParameters.Attempt, nudAttempt.Minimum);
            }
            catch (Exception)
            {
            }
            // An empty stored marker falls back to "XMLEPD".
            if (string.IsNullOrEmpty(gatePrm.SvkParameters.FormatMarker))
                cbFormatMarker.Text = "XMLEPD";
            else cbFormatMarker.Text = gatePrm.SvkParameters.FormatMarker;
            tbMQServer.Text = gatePrm.SvkParameters.Server;
            tbMQPort.Text = gatePrm.SvkParameters.Port;
            tbChannel.Text = gatePrm.SvkParameters.Channel;
            tbManager.Text = gatePrm.SvkParameters.Manager;
            cbUseAppAuth.Checked = gatePrm.SvkParameters.UseAppAuth;
            tbQueueTo.Text = gatePrm.SvkParameters.QueueTo;
            tbAnswerManager.Text = gatePrm.SvkParameters.ManagerReply;
            tbAnswerQueue.Text = gatePrm.SvkParameters.QueueReply;
            tbQueueFrom.Text = gatePrm.SvkParameters.QueueFrom;
            tbHTTPAdrTo.Text = gatePrm.SvkParameters.httpServerTo;
            tbHTTPAdrFrom.Text = gatePrm.SvkParameters.httpServerFrom;
            tbAppUser.Text = gatePrm.SvkParameters.DecryptedAppUser;
            applicationPasswordTextBox.Text = gatePrm.SvkParameters.DecryptedAppPassword;
            cbProxy.Checked = gatePrm.SvkParameters.ProxyUse;
            cbProxyDefault.Checked = gatePrm.SvkParameters.ProxyDefault;
            tbProxyURL.Text = gatePrm.SvkParameters.ProxyAddr;
            tbProxyPort.Text = gatePrm.SvkParameters.ProxyPort;
            tbProxyUser.Text = gatePrm.SvkParameters.DecryptedProxyUser;
            proxyPasswordTextBox.Text = gatePrm.SvkParameters.DecryptedProxyPassword;
            tbProxyDomain.Text = gatePrm.SvkParameters.ProxyDomain;
            cbReceiptByPiece.Checked = gatePrm.SvkParameters.ReceiptByPiece;
            cbRequestCOATickets.Checked = gatePrm.SvkParameters.RequestCOATickets;
            cbRequestCODTickets.Checked = gatePrm.SvkParameters.RequestCODTickets;

            // These handlers are called directly because assigning an unchanged value raises no
            // event. cbProxyDefault_CheckedChanged does not look at cbProxy, so cb_CheckedChanged
            // runs after it and finally sets every other control in the proxy group to cbProxy's
            // checked state.
            cbProtocol_SelectedIndexChanged(cbProtocol, EventArgs.Empty);
            cbProxyDefault_CheckedChanged(cbProxyDefault, EventArgs.Empty);
            cb_CheckedChanged(cbProxy, EventArgs.Empty);

        }

        public void SaveConfig()
        {
            // Runs without validation; IsSwitchedToInvalidField is the page's validator. The
            // decimal-to-int casts keep whole values because both spinners use the default of zero
            // decimal places.
            gatePrm.SvkParameters.Protocol = (Protocol)cbProtocol.SelectedIndex;
            gatePrm.SvkParameters.TimeOut = (int)nudTimeOut.Value;
            gatePrm.SvkParameters.Attempt = (int)nudAttempt.Value;
            gatePrm.SvkParameters.FormatMarker = cbFormatMarker.Text;
            gatePrm.SvkParameters.Server = tbMQServer.Text;
            gatePrm.SvkParameters.Port = tbMQPort.Text;
            gatePrm.SvkParameters.Manager = tbManager.Text;
            gatePrm.SvkParameters.Channel = tbChannel.Text;
            gatePrm.SvkParameters.QueueTo = tbQueueTo.Text;
            gatePrm.SvkParameters.ManagerReply = tbAnswerManager.Text;
            gatePrm.SvkParameters.QueueReply = tbAnswerQueue.Text;
            gatePrm.SvkParameters.QueueFrom = tbQueueFrom.Text;
            gatePrm.SvkParameters.UseAppAuth = cbUseAppAuth.Checked;
            gatePrm.SvkParameters.httpServerTo = tbHTTPAdrTo.Text;
            gatePrm.SvkParameters.httpServerFrom = tbHTTPAdrFrom.Text;
            gatePrm.SvkParameters.DecryptedAppUser = tbAppUser.Text;
            gatePrm.SvkParameters.DecryptedAppPassword = applicationPasswordTextBox.Text;
            gatePrm.SvkParameters.ProxyUse = cbProxy.Checked;
            gatePrm.SvkParameters.ProxyDefault = cbProxyDefault.Checked;
            gatePrm.SvkParameters.ProxyAddr = tbProxyURL.Text;
            gatePrm.SvkParameters.ProxyPort = tbProxyPort.Text;
            gatePrm.SvkParameters.DecryptedProxyUser = tbProxyUser.Text;
            gatePrm.SvkParameters.DecryptedProxyPassword = proxyPasswordTextBox.Text;
            gatePrm.SvkParameters.ProxyDomain = tbProxyDomain.Text;
            gatePrm.SvkParameters.ReceiptByPiece = cbReceiptByPiece.Checked;
            gatePrm.SvkParameters.RequestCOATickets = cbRequestCOATickets.Checked;
            gatePrm.SvkParameters.RequestCODTickets = cbRequestCODTickets.Checked;

            // Called only after every field is written. ReservedHosts is not set here;
            // reserveHostButton_Click writes it straight into the same object.
            gatePrm.SaveSvk();
        }

        private void cbProtocol_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Wmq shows the MQ, send and receive groups, and Http shows only gbHTTP. An index
            // matching neither value hides all four.
            gbWMQ.Visible = cbProtocol.SelectedIndex == (int)Protocol.Wmq;
            gbSnd.Visible = cbProtocol.SelectedIndex == (int)Protocol.Wmq;
            gbRcv.Visible = cbProtocol.SelectedIndex == (int)Protocol.Wmq;
            gbHTTP.Visible = cbProtocol.SelectedIndex == (int)Protocol.Http;
        }

        private void cb_CheckedChanged(object sender, EventArgs e)
        {
            // The sender must be a CheckBox with a parent. Every sibling, labels and other
            // checkboxes included, takes the checkbox's state.
            var checkBox = (CheckBox)sender;
            foreach (Control control in checkBox.Parent.Controls)
                if (control != sender)
                    control.Enabled = checkBox.Checked;
        }

        private void cbProxy_CheckedChanged(object sender, EventArgs e)
        {
            // When checked, cbProxyDefault is re-enabled and its rule is reapplied to the other
            // fields. When unchecked, everything in gbProxy except cbProxy is disabled,
            // cbProxyDefault included.
            if (cbProxy.Checked)
            {
                cbProxyDefault.Enabled = true;
                cbProxyDefault_CheckedChanged(cbProxyDefault, e);
            }
            else cb_CheckedChanged(cbProxy, e);
        }

        private void cbProxyDefault_CheckedChanged(object sender, EventArgs e)
        {
            // A checked default disables the address, port, user, password, domain fields and
            // their labels. The two checkboxes are never touched here.
            foreach (Control control in gbProxy.Controls)
                if (control != cbProxy && control != cbProxyDefault)
                    control.Enabled = !cbProxyDefault.Checked;
        }

        private void bCheck_Click(object sender, EventArgs e)
        {
            // Any index other than Http is treated as MQ.
            if (cbProtocol.SelectedIndex == (int)Protocol.Http)
            {
                CheckHttpConnection();
                return;
            }

            CheckMqConnection();
        }

        private void CheckHttpConnection()
        {
            // On the first invalid field, its control gets focus, the message is shown, and no
            // test dialog opens.
            var message = CheckHttpFields(out var focusTo);
            if (!string.IsNullOrEmpty(message))
            {
                focusTo?.Focus();
                MsgBox.Show(message);
                return;
            }

            // Only the receive address tbHTTPAdrFrom is tested, and the host part is extracted
            // from it. The credentials are passed exactly as typed.
            var param = new HttpCheckParameters
            {
                Url = tbHTTPAdrFrom.Text,
                Host = HttpUrlReserveList.GetHostFromAddress(tbHTTPAdrFrom.Text),
                Timeout = (int)nudTimeOut.Value,
                Login = tbAppUser.Text,
                Password = applicationPasswordTextBox.Text
            };
            // Gets the current reserved-host string, including any edit made since the last save.
            new CheckConnectionForm(param, gatePrm.SvkParameters.ReservedHosts).ShowDialog();
        }

        private void CheckMqConnection()
        {
            var message = CheckMqFields(out var focusTo);
            if (!string.IsNullOrEmpty(message))
            {
                focusTo?.Focus();
                MsgBox.Show(message);
                return;
            }

            if (!int.TryParse(tbMQPort.Text, out var port)) port = 1414;

            var _wmq = new MqConnectionParameters
            {
                Host = tbMQServer.Text,
                Port = port,
                ChannelName = tbChannel.Text,
                QueueManager = tbManager.Text,
                ReplyQueueManager = tbAnswerManager.Text,
                ReplyQueue = tbAnswerQueue.Text,
                InputQueue = tbQueueFrom.Text,
                OutputQueue = tbQueueTo.Text,
            };

            // The credentials are encrypted with CryptoHelper and attached only when cbUseAppAuth
            // is checked. Otherwise the MQ test runs without authentication.
            if (cbUseAppAuth.Checked)
            {
                var _User = CryptoHelper.Encrypt(tbAppUser.Text);
                var _Pass = CryptoHelper.Encrypt(applicationPasswordTextBox.Text);

                _wmq.EnableAuthentication(_User, _Pass);
            }

            new CheckConnectionForm(_wmq, gatePrm.SvkParameters.ReservedHosts).ShowDialog();
        }

        /// <summary>
        /// Fields are checked in order, and the first failure returns its message with the control
        /// to focus. An empty string means every field passed. The user and password fields live on
        /// the tpPrmAuth tab.
        /// </summary>
        private string CheckHttpFields(out Control focusTo)
        {
            focusTo = null;

            if (string.IsNullOrEmpty(tbHTTPAdrFrom.Text))
            {
                focusTo = tbHTTPAdrFrom;
                return Resources.SvkHTTPServerNotDefined;
            }

            if (string.IsNullOrEmpty(tbAppUser.Text))
            {
                tpPrmAuth.BringToFront();
                focusTo = tbAppUser;
                return Resources.SvkUserNotDefined;
            }

            if (string.IsNullOrEmpty(applicationPasswordTextBox.Text))
            {
                tpPrmAuth.BringToFront();
                focusTo = applicationPasswordTextBox;
                return Resources.SvkPasswordNotDefined;
            }

            return string.Empty;
        }

        /// <summary>
        /// Checks run in this order: server, port, channel, manager, send queue, reply manager,
        /// reply queue and receive queue. The port must parse as ushort, so "1414" passes while
        /// "70000" or "-1" returns SvkMQPortNotCorrect. The application credentials are not checked
        /// here, even when cbUseAppAuth is on.
        /// </summary>
        private string CheckMqFields(out Control focusTo)
        {
            focusTo = null;
            if (string.IsNullOrEmpty(tbMQServer.Text))
            {
                focusTo = tbMQServer;
                return Resources.SvkServerNotDefined;
            }
            if (string.IsNullOrEmpty(tbMQPort.Text))
            {
                focusTo = tbMQPort;
                return Resources.SvkMQPortNotDefined;
            }
            else if (!ushort.TryParse(tbMQPort.Text, out _))
            {
                focusTo = tbMQPort;
                return Resources.SvkMQPortNotCorrect;
            }
            if (string.IsNullOrEmpty(tbChannel.Text))
            {
                focusTo = tbChannel;
                return Resources.SvkMQChannelNotDefined;
            }
            if (string.IsNullOrEmpty(tbManager.Text))
            {
                focusTo = tbManager;
                return Resources.SvkMQManagerNotDefined;
            }
            if (string.IsNullOrEmpty(tbQueueTo.Text))
            {
                focusTo = tbQueueTo;
                return Resources.SvkSendQueueNotDefined;
            }
            if (string.IsNullOrEmpty(tbAnswerManager.Text))
            {
                focusTo = tbAnswerManager;
                return Resources.SvkAnswerManagerNotDefined;
            }
            if (string.IsNullOrEmpty(tbAnswerQueue.Text))
            {
                focusTo = tbAnswerQueue;
                return Resources.SvkAnswerQueueNotDefined;
            }
            if (string.IsNullOrEmpty(tbQueueFrom.Text))
            {
                focusTo = tbQueueFrom;
                return Resources.SvkReceiveQueueNotDefined;
            }

            return string.Empty;
        }

        private void tbHTTPAdrTo_Leave(object sender, EventArgs e)
        {
            var fieldUri = sender as TextBox;
            var text = fieldUri.Text.Trim();
            if (text.Length == 0 || text.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                fieldUri.Text = text;
            else fieldUri.Text = "http://" + text.Replace("http://", "").Replace("HTTP://", "");
        }

        private void reserveHostButton_Click(object sender, EventArgs e)
        {
            // The dialog starts from the current host string, and its saved position is applied
            // before it is shown. Only OK writes HostString back, straight into the shared
            // parameters. The position is stored whatever the result.
            reservedHost = new ReservedHostsForm(gatePrm.SvkParameters.ReservedHosts);

            ApplyOptions();

            reservedHost.ShowDialog();

            if (reservedHost.DialogResult == DialogResult.OK)
            {
                gatePrm.SvkParameters.ReservedHosts = reservedHost.HostString;
            }

            StoreOptions();
        }

        private void StoreOptions()
        {
            // Left, Top, Width and Height are merged into one string under the
            // "ReservedForm"/"FormPosition" key; ApplyOptions reads them back in the same order.
            Usr.BeltatraUsr.Options.Set("ReservedForm", "FormPosition", UserOptions.MergeParamString(new[] { reservedHost.Left, reservedHost.Top, reservedHost.Width, reservedHost.Height }));
        }

        private void ApplyOptions()
        {
            // Falls back to 200, 300, 531 and 404 when nothing is stored. The length check skips a
            // stored string that does not parse to exactly four numbers. Manual start position is
            // set in every case, so the saved Left and Top are used instead of the dialog's
            // default placement.
            int[] formParams = UserOptions.ParseParamString(Usr.BeltatraUsr.Options.Get("ReservedForm", "FormPosition", UserOptions.MergeParamString(new[] { 200, 300, 531, 404 })));
            if (formParams.Length == 4)
            {
                reservedHost.Left = formParams[0];
                reservedHost.Top = formParams[1];
                reservedHost.Width = formParams[2];
                reservedHost.Height = formParams[3];
            }
            reservedHost.StartPosition = FormStartPosition.Manual;
        }

        /// <summary>
        /// Dispatches by protocol exactly as bCheck_Click does. Returns false when the fields are
        /// valid. Otherwise it switches the host to this page, focuses the failing field, shows the
        /// message and returns true.
        /// </summary>
        public bool IsSwitchedToInvalidField(IConfigPageSwitcher pageSwitcher)
        {
            Control field = null;
            string error = cbProtocol.SelectedIndex == (int)Protocol.Http
                ? CheckHttpFields(out field)
                : CheckMqFields(out field);

            if (string.IsNullOrEmpty(error))
                return false;

            pageSwitcher.SwitchTo(this);
            field?.Focus();
            MsgBox.Show(error);
            return true;
        }
    }
}
