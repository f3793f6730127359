/*
 * Window that runs a connection check for HTTP, MQ, a single AMQP host or a named list of AMQP
 * hosts, and shows the checker's progress text. The check starts on load and again from the start
 * button. It runs on a thread-pool task and writes to the text box through Invoke. Closing the
 * form while a check runs cancels the token that the checkers receive, and that token source is
 * created once per form.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading.Tasks;
using obveza.Common.Ui.Forms;
using obveza.Tools;
using obveza.Transport.Amqp;
using obveza.Transport.Http;
using obveza.Transport.Properties;
using obveza.Mq;
using System.Threading;

namespace obveza.Transport
{
    public class CheckConnectionForm : BaseForm, IAlert
    {
        private enum Protocols
        {
            HTTP,
            MQ,
            AMQP,
            AMQP_LIST
        }

        
        /// <summary>
        /// HTTP and MQ checks share the private constructor, which stores the protocol and the
        /// reserved host string later passed to the checker.
        /// </summary>
        public CheckConnectionForm(HttpCheckParameters connectionParameters, string reservedHosts) : this(reservedHosts, Protocols.HTTP)
        {
            _httpConnectionParameters = connectionParameters;
        }

        
        public CheckConnectionForm(MqConnectionParameters connectionParameters, string reservedHosts) : this(reservedHosts, Protocols.MQ)
        {
            _mqConnectionParameters = connectionParameters;
        }

        
        private readonly CancellationTokenSource _cancellationSource = new CancellationTokenSource();

        
        private CheckConnectionForm(string reservedHosts, Protocols protocol)
        {
            _reservedHosts = reservedHosts;
            _protocol = protocol;
            InitializeComponent();
        }

        
        public CheckConnectionForm(string host, bool isSslEnabled, string userName, string password)
        {
            _protocol = Protocols.AMQP;
            _host = host;
            _isSslEnabled = isSslEnabled;
            _userName = userName;
            _password = password;
            InitializeComponent();
        }

        
        /// <summary>
        /// Each key is written as a heading before its value is checked as a host.
        /// </summary>
        public CheckConnectionForm(Dictionary<string, string> hostDictionary, bool isSslEnabled, string userName, string password)
        {
            _protocol = Protocols.AMQP_LIST;
            _hostDictionary = hostDictionary;
            _isSslEnabled = isSslEnabled;
            _userName = userName;
            _password = password;
            InitializeComponent();
        }

        
        private void CheckConnectionForm_Load(object sender, EventArgs e)
        {
            StartChecking();
        }

        
        private void _startButton_Click(object sender, EventArgs e)
        {
            StartChecking();
        }

        
        /// <summary>
        /// _checkingTask is non-null only while a check runs, so closing an idle form cancels
        /// nothing.
        /// </summary>
        private void CheckConnectionForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Если проверка работает, отдаём сигнал об отмене
            if (_checkingTask != null)
            {
                _cancellationSource.Cancel();
            }
        }

        
        private void StartChecking()
        {
            // Stays disabled until stopChecking enables it again.
            _startButton.Enabled = false;

            // The token given to Task.Run only keeps a not-yet-started task from running; the
            // checkers themselves watch it during the check.
            _checkingTask = Task.Run(async () =>
                {
                    switch (_protocol)
                    {
                        // HTTP and MQ checkers run synchronously on this worker thread, while the
                        // AMQP checks are awaited.
                        case Protocols.HTTP:
                            new HttpConnectionChecker(_httpConnectionParameters, this).CheckConnection(_reservedHosts, _cancellationSource.Token);
                            break;
                        case Protocols.MQ:
                            new MqConnectionChecker(_mqConnectionParameters, this).CheckConnection(_reservedHosts, _cancellationSource.Token);
                            break;
                        case Protocols.AMQP:
                            await AmqpFactory.CheckConnection(_host, _isSslEnabled, _userName, _password, this, _cancellationSource.Token);
                            break;
                        case Protocols.AMQP_LIST:
                            foreach (var kvpair in _hostDictionary)
                            {
                                AddMessageText(kvpair.Key);
                                AddMessageText(Environment.NewLine);
                                await AmqpFactory.CheckConnection(kvpair.Value, _isSslEnabled, _userName, _password, this, _cancellationSource.Token);
                                AddMessageText(Environment.NewLine);
                            }
                            break;
                    }
                    // Reached once the checker returns, including after cancellation.
                    stopChecking();
                },
                _cancellationSource.Token);
        }

        
        private void stopChecking()
        {
            _checkingTask = null;

            // A cancelled check means the form is closing, so the token source is disposed and the
            // controls are left alone.
            if (_cancellationSource.IsCancellationRequested)
            {
                // Если проверка отменена, закрываем форму, освобождаем ресурсы
                _cancellationSource.Dispose();
                return;
            }

            // Runs on the worker thread, so the buttons are enabled through Invoke on the UI
            // thread.
            Invoke(new Action(() => _startButton.Enabled = _closeButton.Enabled = true));
        }

        /// <summary>
        /// IAlert members let the checkers write to this form; each call blocks the worker until
        /// the UI thread has applied it.
        /// </summary>
        public void ShowWindow(string caption, string messageText)
        {
            Invoke(new Action(() => Text = caption));
            AddMessageText(messageText);
        }

        public void AddMessageText(string text)
        {
            Invoke(new Action(() => _messagesTextbox.AppendText(text)));
        }

        /// <summary>
        /// Does nothing; the form stays as it is.
        /// </summary>
        public void HideWindow()
        {
        }

        bool IAlert.IsDisposed => IsDisposed;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private readonly Dictionary<string, string> _hostDictionary;
        private readonly string _host;
        private readonly bool _isSslEnabled;
        private readonly string _userName;
        private readonly string _password;
        private readonly Protocols _protocol;

        private readonly HttpCheckParameters _httpConnectionParameters;
        private readonly MqConnectionParameters _mqConnectionParameters;

        private readonly string _reservedHosts;

        private Task _checkingTask;

        
        #region Инициализация компонентов формы
        private System.ComponentModel.IContainer components;
        private TextBox _messagesTextbox;
        private Button _closeButton;
        private Button _startButton;

        /// <summary>
        /// Builds the text box and buttons from resources and wires the Load and FormClosing
        /// handlers. The close button returns Cancel and is the form's CancelButton, so Escape
        /// closes the form.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CheckConnectionForm));
            this._messagesTextbox = new System.Windows.Forms.TextBox();
            this._closeButton = new System.Windows.Forms.Button();
            this._startButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _messagesTextbox
            // 
            resources.ApplyResources(this._messagesTextbox, "_messagesTextbox");
            this._messagesTextbox.Name = "_messagesTextbox";
            this._messagesTextbox.ReadOnly = true;
            // 
            // _closeButton
            // 
            resources.ApplyResources(this._closeButton, "_closeButton");
            this._closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._closeButton.Name = "_closeButton";
            this._closeButton.UseVisualStyleBackColor = true;
            // 
            // _startButton
            // 
            resources.ApplyResources(this._startButton, "_startButton");
            this._startButton.Name = "_startButton";
            this._startButton.UseVisualStyleBackColor = true;
            this._startButton.Click += new System.EventHandler(this._startButton_Click);
            // 
            // CheckConnectionForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._closeButton;
            this.Controls.Add(this._startButton);
            this.Controls.Add(this._closeButton);
            this.Controls.Add(this._messagesTextbox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "CheckConnectionForm";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CheckConnectionForm_FormClosing);
            this.Load += new System.EventHandler(this.CheckConnectionForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
