/*
 * Edits the transport settings: a channel type and, when AMQP is chosen, the host name, SSL and
 * durable flags, credentials and receive timeout. LoadConfig copies beltatraCfg.CasTransport into
 * the controls, and SaveConfig writes the controls back. CheckEmptyText records empty text boxes
 * in the error provider. IsSwitchedToInvalidField reads those marks, plus the host name, to decide
 * whether to bring this page forward and focus the first bad input. Choosing a channel type shows
 * or hides the AMQP group and raises ChannelTypeChanged.
 */
using System;
using System.Windows.Forms;
using obveza.Transport;
using beltatra.Cfg;
using beltatra.Cfg.Constants;
using beltatra.Cfg.ConfigMappers;
using beltatra.Common.UI;

namespace beltatra.Admin.ConfigurationPages
{
    public partial class CasTransportConfigurationPage : UserControl, IConfigPageValidator
    {
        /// <summary>
        /// Unboxes SelectedValue directly, so it needs a selected item; a null SelectedValue cannot
        /// be unboxed to InterfaceType and throws.
        /// </summary>
        private bool IsAmqpInterfaceSelected => (InterfaceType)channelTypeComboBox.SelectedValue == InterfaceType.Amqp;

        private bool IsHostNameInvalid
        {
            get
            {
                if (IsAmqpInterfaceSelected)
                {
                    // Reads the text itself rather than the error provider; null or empty counts
                    // as missing.
                    return string.IsNullOrEmpty(hostNameTextBox?.Text);
                }

                return false;
            }
        }

        /// <summary>
        /// Judged by the error text CheckEmptyText left on the box, and only while SSL is on, since
        /// the credential boxes are disabled without SSL.
        /// </summary>
        private bool IsUserNameInvalid => IsAmqpInterfaceSelected && sslCheckBox.Checked &&
                                          !string.IsNullOrEmpty(errorProvider.GetError(usernameTextBox));

        private bool IsPasswordInvalid => IsAmqpInterfaceSelected && sslCheckBox.Checked &&
                                          !string.IsNullOrEmpty(errorProvider.GetError(passwordTextBox));

        private bool IsAmqpParametersInvalid => IsHostNameInvalid || IsUserNameInvalid || IsPasswordInvalid;

        public string PageName => Properties.Resources.CasTransportConfigurationPageName;

        public string ShortName => Properties.Resources.CasTransportConfigurationPageShortName;

        public string TreeImageKey => "Transport";

        public event EventHandler<InterfaceType> ChannelTypeChanged;

        public CasTransportConfigurationPage()
        {
            InitializeComponent();
            // Through the designer's DisplayMember "Value" and ValueMember "Key", each entry's
            // value is shown while its key, an InterfaceType, becomes SelectedValue.
            channelTypeComboBox.DataSource = new BindingSource(CfgConstants.CasChannelTypes, null);
        }

        private void ChannelTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Returns without raising the event while no InterfaceType is selected.
            if (!(channelTypeComboBox.SelectedValue is InterfaceType interfaceType))
            {
                return;
            }
            
            if (interfaceType == InterfaceType.Amqp)
            {
                amqpGroupBox.Visible = true;
            }
            else
            {
                amqpGroupBox.Visible = false;
            }

            ChannelTypeChanged?.Invoke(this, interfaceType);
        }

        public void LoadConfig()
        {
            if (CfgConstants.CasChannelTypes.TryGetValue(beltatraCfg.CasTransport.InterfaceType, out var channelType))
            {
                // Selects by the display text of the configured type; if the type has no entry in
                // the table, the current selection is kept.
                channelTypeComboBox.SelectedIndex = channelTypeComboBox.FindStringExact(channelType);
            }

            hostNameTextBox.Text = beltatraCfg.CasTransport.Amqp.Authority;
            sslCheckBox.Checked = beltatraCfg.CasTransport.Amqp.IsSslEnabled;
            durableCheckBox.Checked = beltatraCfg.CasTransport.Amqp.IsDurableEnabled;
            usernameTextBox.Text = beltatraCfg.CasTransport.Amqp.DecryptedUsername;
            passwordTextBox.Text = beltatraCfg.CasTransport.Amqp.DecryptedPassword;
            // Throws if the stored timeout lies outside the control's designer Minimum and
            // Maximum.
            receiveTimeoutNumericUpDown.Value = beltatraCfg.CasTransport.Amqp.ReceiveTimeout;
        }

        public void SaveConfig()
        {
            // All AMQP fields are stored even when another channel type is selected.
            beltatraCfg.CasTransport.InterfaceType = (InterfaceType) channelTypeComboBox.SelectedValue;
            beltatraCfg.CasTransport.Amqp.IsSslEnabled = sslCheckBox.Checked;
            beltatraCfg.CasTransport.Amqp.IsDurableEnabled = durableCheckBox.Checked;
            beltatraCfg.CasTransport.Amqp.Authority = hostNameTextBox.Text;
            beltatraCfg.CasTransport.Amqp.DecryptedUsername = usernameTextBox.Text;
            beltatraCfg.CasTransport.Amqp.DecryptedPassword = passwordTextBox.Text;
            // The control's maximum is int.MaxValue, so the value fits the int cast.
            beltatraCfg.CasTransport.Amqp.ReceiveTimeout = (int) receiveTimeoutNumericUpDown.Value;
        }

        public bool IsSwitchedToInvalidField(IConfigPageSwitcher pageSwitcher)
        {
            if (IsAmqpParametersInvalid)
            {
                // With a null switcher only the focus moves; returning true tells the caller an
                // invalid field was found.
                pageSwitcher?.SwitchTo(this);
                SetFocusToInvalidInput();

                return true;
            }

            return false;
        }

        private void SetFocusToInvalidInput()
        {
            // Only the first invalid input, checked in the order host, username, password,
            // receives focus.
            if (IsHostNameInvalid)
            {
                hostNameTextBox.Focus();
            }
            else if (IsUserNameInvalid)
            {
                usernameTextBox.Focus();
            }
            else if (IsPasswordInvalid)
            {
                passwordTextBox.Focus();
            }
        }

        private void SslCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Disabling the boxes raises EnabledChanged, which reruns CheckEmptyText and may mark
            // them empty again.
            usernameTextBox.Enabled = sslCheckBox.Checked;
            passwordTextBox.Enabled = sslCheckBox.Checked;

            // Clearing afterwards removes those marks, so disabled credentials never count as
            // invalid.
            if (!sslCheckBox.Checked)
            {
                errorProvider.SetError(usernameTextBox, string.Empty);
                errorProvider.SetError(passwordTextBox, string.Empty);
            }
        }

        private void TestConnectionButton_Click(object sender, EventArgs e)
        {
            try
            {
                testConnectionButton.Enabled = false;

                new CheckConnectionForm(
                    hostNameTextBox.Text,
                    sslCheckBox.Checked,
                    usernameTextBox.Text,
                    passwordTextBox.Text).ShowDialog();
            }
            finally
            {
                // Runs even if the dialog throws, so the button is never left disabled.
                testConnectionButton.Enabled = true;
            }
        }

        /// <summary>
        /// Raises the event for the current selection without changing the group's visibility.
        /// </summary>
        public void InvokeChannelTypeChanged()
        {
            if (!(channelTypeComboBox.SelectedValue is InterfaceType interfaceType))
            {
                return;
            }

            ChannelTypeChanged?.Invoke(this, interfaceType);
        }

        private void CheckEmptyText(object sender, EventArgs e)
        {
            if (!(sender is TextBox textBox))
            {
                return;
            }

            // Cleared first so that a box which now has text loses its mark; whitespace-only text
            // counts as empty.
            errorProvider.SetError(textBox, string.Empty);

            if (string.IsNullOrWhiteSpace(textBox.Text))
            {
                errorProvider.SetError(textBox, Properties.Resources.NeedFillField);
            }

            // Example: host "mq", SSL on, username "u", empty password gives false; with SSL off
            // it gives true whatever the credentials hold.
            testConnectionButton.Enabled = !string.IsNullOrWhiteSpace(hostNameTextBox.Text) &&
                                           (!sslCheckBox.Checked ||
                                            !string.IsNullOrWhiteSpace(usernameTextBox.Text) &&
                                            !string.IsNullOrWhiteSpace(passwordTextBox.Text));
        }

        private void TextBox_EnabledChanged(object sender, EventArgs e)
        {
            // Rechecks whenever a credential box is enabled or disabled, so its mark follows the
            // SSL state.
            CheckEmptyText(sender, e);
        }

        private void HostNameTextBox_VisibleChanged(object sender, EventArgs e)
        {
            // Rechecks when the host box becomes visible with the AMQP group, so an empty host is
            // marked at once.
            CheckEmptyText(sender, e);
        }
    }
}
