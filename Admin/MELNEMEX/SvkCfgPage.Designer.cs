namespace beltatra.MELNEMEX
{
    partial class SvkCfgPage
    {
        /// <summary> 
        /// Требуется переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary> 
        /// Метод поддержки конструктора - не изменяйте 
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SvkCfgPage));
            this.gbSVKPrm = new System.Windows.Forms.GroupBox();
            this.tcSVKPrm = new System.Windows.Forms.TabControl();
            this.tpPrmConnect = new System.Windows.Forms.TabPage();
            this.reserveHostButton = new System.Windows.Forms.Button();
            this.cbReceiptByPiece = new System.Windows.Forms.CheckBox();
            this.bCheck = new System.Windows.Forms.Button();
            this.cbProtocol = new System.Windows.Forms.ComboBox();
            this.gbRcv = new System.Windows.Forms.GroupBox();
            this.lAdrFrom = new System.Windows.Forms.Label();
            this.tbQueueFrom = new System.Windows.Forms.TextBox();
            this.tbAdrFrom = new System.Windows.Forms.TextBox();
            this.nudAttempt = new System.Windows.Forms.NumericUpDown();
            this.cbFormatMarker = new System.Windows.Forms.ComboBox();
            this.gbSnd = new System.Windows.Forms.GroupBox();
            this.cbRequestCODTickets = new System.Windows.Forms.CheckBox();
            this.cbRequestCOATickets = new System.Windows.Forms.CheckBox();
            this.tbAnswerQueue = new System.Windows.Forms.TextBox();
            this.lQAnswer = new System.Windows.Forms.Label();
            this.tbAnswerManager = new System.Windows.Forms.TextBox();
            this.lManAnswer = new System.Windows.Forms.Label();
            this.lAdrTo = new System.Windows.Forms.Label();
            this.tbQueueTo = new System.Windows.Forms.TextBox();
            this.gbHTTP = new System.Windows.Forms.GroupBox();
            this.label17 = new System.Windows.Forms.Label();
            this.tbHTTPAdrFrom = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbHTTPAdrTo = new System.Windows.Forms.TextBox();
            this.nudTimeOut = new System.Windows.Forms.NumericUpDown();
            this.gbWMQ = new System.Windows.Forms.GroupBox();
            this.cbUseAppAuth = new System.Windows.Forms.CheckBox();
            this.tbMQPort = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbManager = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.tbChannel = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tbMQServer = new System.Windows.Forms.TextBox();
            this.tpPrmAuth = new System.Windows.Forms.TabPage();
            this.gbProxy = new System.Windows.Forms.GroupBox();
            this.tbProxyPort = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.tbProxyDomain = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.proxyPasswordTextBox = new obveza.Common.Ui.ExtendedControls.PasswordTextBox();
            this.tbProxyUser = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.tbProxyURL = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.cbProxyDefault = new System.Windows.Forms.CheckBox();
            this.cbProxy = new System.Windows.Forms.CheckBox();
            this.gbAppAuth = new System.Windows.Forms.GroupBox();
            this.applicationPasswordTextBox = new obveza.Common.Ui.ExtendedControls.PasswordTextBox();
            this.tbAppUser = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label lProtocol = new System.Windows.Forms.Label();
            System.Windows.Forms.Label lSndAttempt = new System.Windows.Forms.Label();
            System.Windows.Forms.Label lSndFormat = new System.Windows.Forms.Label();
            System.Windows.Forms.Label lTimeOut = new System.Windows.Forms.Label();
            this.gbSVKPrm.SuspendLayout();
            this.tcSVKPrm.SuspendLayout();
            this.tpPrmConnect.SuspendLayout();
            this.gbRcv.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudAttempt)).BeginInit();
            this.gbSnd.SuspendLayout();
            this.gbHTTP.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudTimeOut)).BeginInit();
            this.gbWMQ.SuspendLayout();
            this.tpPrmAuth.SuspendLayout();
            this.gbProxy.SuspendLayout();
            this.gbAppAuth.SuspendLayout();
            this.SuspendLayout();
            // 
            // lProtocol
            // 
            resources.ApplyResources(lProtocol, "lProtocol");
            lProtocol.Name = "lProtocol";
            // 
            // lSndAttempt
            // 
            resources.ApplyResources(lSndAttempt, "lSndAttempt");
            lSndAttempt.Name = "lSndAttempt";
            // 
            // lSndFormat
            // 
            resources.ApplyResources(lSndFormat, "lSndFormat");
            lSndFormat.Name = "lSndFormat";
            // 
            // lTimeOut
            // 
            resources.ApplyResources(lTimeOut, "lTimeOut");
            lTimeOut.Name = "lTimeOut";
            // 
            // gbSVKPrm
            // 
            this.gbSVKPrm.Controls.Add(this.tcSVKPrm);
            resources.ApplyResources(this.gbSVKPrm, "gbSVKPrm");
            this.gbSVKPrm.Name = "gbSVKPrm";
            this.gbSVKPrm.TabStop = false;
            // 
            // tcSVKPrm
            // 
            resources.ApplyResources(this.tcSVKPrm, "tcSVKPrm");
            this.tcSVKPrm.Controls.Add(this.tpPrmConnect);
            this.tcSVKPrm.Controls.Add(this.tpPrmAuth);
            this.tcSVKPrm.Name = "tcSVKPrm";
            this.tcSVKPrm.SelectedIndex = 0;
            // 
            // tpPrmConnect
            // 
            this.tpPrmConnect.Controls.Add(this.reserveHostButton);
            this.tpPrmConnect.Controls.Add(this.cbReceiptByPiece);
            this.tpPrmConnect.Controls.Add(this.bCheck);
            this.tpPrmConnect.Controls.Add(this.cbProtocol);
            this.tpPrmConnect.Controls.Add(lProtocol);
            this.tpPrmConnect.Controls.Add(this.gbRcv);
            this.tpPrmConnect.Controls.Add(lSndAttempt);
            this.tpPrmConnect.Controls.Add(this.nudAttempt);
            this.tpPrmConnect.Controls.Add(lSndFormat);
            this.tpPrmConnect.Controls.Add(this.cbFormatMarker);
            this.tpPrmConnect.Controls.Add(this.gbSnd);
            this.tpPrmConnect.Controls.Add(this.gbHTTP);
            this.tpPrmConnect.Controls.Add(this.gbWMQ);
            resources.ApplyResources(this.tpPrmConnect, "tpPrmConnect");
            this.tpPrmConnect.Name = "tpPrmConnect";
            this.tpPrmConnect.UseVisualStyleBackColor = true;
            // 
            // reserveHostButton
            // 
            resources.ApplyResources(this.reserveHostButton, "reserveHostButton");
            this.reserveHostButton.Name = "reserveHostButton";
            this.reserveHostButton.UseVisualStyleBackColor = true;
            this.reserveHostButton.Click += new System.EventHandler(this.reserveHostButton_Click);
            // 
            // cbReceiptByPiece
            // 
            resources.ApplyResources(this.cbReceiptByPiece, "cbReceiptByPiece");
            this.cbReceiptByPiece.Name = "cbReceiptByPiece";
            this.cbReceiptByPiece.UseVisualStyleBackColor = true;
            // 
            // bCheck
            // 
            resources.ApplyResources(this.bCheck, "bCheck");
            this.bCheck.Name = "bCheck";
            this.bCheck.UseVisualStyleBackColor = true;
            this.bCheck.Click += new System.EventHandler(this.bCheck_Click);
            // 
            // cbProtocol
            // 
            this.cbProtocol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cbProtocol, "cbProtocol");
            this.cbProtocol.Items.AddRange(new object[] {
            resources.GetString("cbProtocol.Items"),
            resources.GetString("cbProtocol.Items1")});
            this.cbProtocol.Name = "cbProtocol";
            this.cbProtocol.Tag = "";
            this.cbProtocol.SelectedIndexChanged += new System.EventHandler(this.cbProtocol_SelectedIndexChanged);
            // 
            // gbRcv
            // 
            resources.ApplyResources(this.gbRcv, "gbRcv");
            this.gbRcv.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gbRcv.Controls.Add(this.lAdrFrom);
            this.gbRcv.Controls.Add(this.tbQueueFrom);
            this.gbRcv.Controls.Add(this.tbAdrFrom);
            this.gbRcv.Name = "gbRcv";
            this.gbRcv.TabStop = false;
            // 
            // lAdrFrom
            // 
            resources.ApplyResources(this.lAdrFrom, "lAdrFrom");
            this.lAdrFrom.Name = "lAdrFrom";
            // 
            // tbQueueFrom
            // 
            resources.ApplyResources(this.tbQueueFrom, "tbQueueFrom");
            this.tbQueueFrom.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbQueueFrom.Name = "tbQueueFrom";
            // 
            // tbAdrFrom
            // 
            resources.ApplyResources(this.tbAdrFrom, "tbAdrFrom");
            this.tbAdrFrom.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbAdrFrom.Name = "tbAdrFrom";
            // 
            // nudAttempt
            // 
            resources.ApplyResources(this.nudAttempt, "nudAttempt");
            this.nudAttempt.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nudAttempt.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudAttempt.Name = "nudAttempt";
            this.nudAttempt.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            // 
            // cbFormatMarker
            // 
            resources.ApplyResources(this.cbFormatMarker, "cbFormatMarker");
            this.cbFormatMarker.Items.AddRange(new object[] {
            resources.GetString("cbFormatMarker.Items"),
            resources.GetString("cbFormatMarker.Items1"),
            resources.GetString("cbFormatMarker.Items2"),
            resources.GetString("cbFormatMarker.Items3")});
            this.cbFormatMarker.Name = "cbFormatMarker";
            this.cbFormatMarker.Tag = "Gate_ZK_Check";
            // 
            // gbSnd
            // 
            resources.ApplyResources(this.gbSnd, "gbSnd");
            this.gbSnd.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gbSnd.Controls.Add(this.cbRequestCODTickets);
            this.gbSnd.Controls.Add(this.cbRequestCOATickets);
            this.gbSnd.Controls.Add(this.tbAnswerQueue);
            this.gbSnd.Controls.Add(this.lQAnswer);
            this.gbSnd.Controls.Add(this.tbAnswerManager);
            this.gbSnd.Controls.Add(this.lManAnswer);
            this.gbSnd.Controls.Add(this.lAdrTo);
            this.gbSnd.Controls.Add(this.tbQueueTo);
            this.gbSnd.Name = "gbSnd";
            this.gbSnd.TabStop = false;
            // 
            // cbRequestCODTickets
            // 
            resources.ApplyResources(this.cbRequestCODTickets, "cbRequestCODTickets");
            this.cbRequestCODTickets.Name = "cbRequestCODTickets";
            this.cbRequestCODTickets.UseVisualStyleBackColor = true;
            // 
            // cbRequestCOATickets
            // 
            resources.ApplyResources(this.cbRequestCOATickets, "cbRequestCOATickets");
            this.cbRequestCOATickets.Name = "cbRequestCOATickets";
            this.cbRequestCOATickets.UseVisualStyleBackColor = true;
            // 
            // tbAnswerQueue
            // 
            resources.ApplyResources(this.tbAnswerQueue, "tbAnswerQueue");
            this.tbAnswerQueue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbAnswerQueue.Name = "tbAnswerQueue";
            // 
            // lQAnswer
            // 
            resources.ApplyResources(this.lQAnswer, "lQAnswer");
            this.lQAnswer.Name = "lQAnswer";
            // 
            // tbAnswerManager
            // 
            resources.ApplyResources(this.tbAnswerManager, "tbAnswerManager");
            this.tbAnswerManager.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbAnswerManager.Name = "tbAnswerManager";
            // 
            // lManAnswer
            // 
            resources.ApplyResources(this.lManAnswer, "lManAnswer");
            this.lManAnswer.Name = "lManAnswer";
            // 
            // lAdrTo
            // 
            resources.ApplyResources(this.lAdrTo, "lAdrTo");
            this.lAdrTo.Name = "lAdrTo";
            // 
            // tbQueueTo
            // 
            resources.ApplyResources(this.tbQueueTo, "tbQueueTo");
            this.tbQueueTo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbQueueTo.Name = "tbQueueTo";
            // 
            // gbHTTP
            // 
            resources.ApplyResources(this.gbHTTP, "gbHTTP");
            this.gbHTTP.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gbHTTP.Controls.Add(this.label17);
            this.gbHTTP.Controls.Add(this.tbHTTPAdrFrom);
            this.gbHTTP.Controls.Add(this.label2);
            this.gbHTTP.Controls.Add(this.tbHTTPAdrTo);
            this.gbHTTP.Controls.Add(this.nudTimeOut);
            this.gbHTTP.Controls.Add(lTimeOut);
            this.gbHTTP.Name = "gbHTTP";
            this.gbHTTP.TabStop = false;
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // tbHTTPAdrFrom
            // 
            resources.ApplyResources(this.tbHTTPAdrFrom, "tbHTTPAdrFrom");
            this.tbHTTPAdrFrom.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbHTTPAdrFrom.Name = "tbHTTPAdrFrom";
            this.tbHTTPAdrFrom.Leave += new System.EventHandler(this.tbHTTPAdrTo_Leave);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // tbHTTPAdrTo
            // 
            resources.ApplyResources(this.tbHTTPAdrTo, "tbHTTPAdrTo");
            this.tbHTTPAdrTo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbHTTPAdrTo.Name = "tbHTTPAdrTo";
            this.tbHTTPAdrTo.Leave += new System.EventHandler(this.tbHTTPAdrTo_Leave);
            // 
            // nudTimeOut
            // 
            resources.ApplyResources(this.nudTimeOut, "nudTimeOut");
            this.nudTimeOut.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.nudTimeOut.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudTimeOut.Name = "nudTimeOut";
            this.nudTimeOut.Value = new decimal(new int[] {
            30,
            0,
            0,
            0});
            // 
            // gbWMQ
            // 
            resources.ApplyResources(this.gbWMQ, "gbWMQ");
            this.gbWMQ.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gbWMQ.Controls.Add(this.cbUseAppAuth);
            this.gbWMQ.Controls.Add(this.tbMQPort);
            this.gbWMQ.Controls.Add(this.label4);
            this.gbWMQ.Controls.Add(this.tbManager);
            this.gbWMQ.Controls.Add(this.label6);
            this.gbWMQ.Controls.Add(this.tbChannel);
            this.gbWMQ.Controls.Add(this.label5);
            this.gbWMQ.Controls.Add(this.label3);
            this.gbWMQ.Controls.Add(this.tbMQServer);
            this.gbWMQ.Name = "gbWMQ";
            this.gbWMQ.TabStop = false;
            // 
            // cbUseAppAuth
            // 
            resources.ApplyResources(this.cbUseAppAuth, "cbUseAppAuth");
            this.cbUseAppAuth.Name = "cbUseAppAuth";
            this.cbUseAppAuth.UseVisualStyleBackColor = true;
            // 
            // tbMQPort
            // 
            resources.ApplyResources(this.tbMQPort, "tbMQPort");
            this.tbMQPort.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbMQPort.Name = "tbMQPort";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // tbManager
            // 
            resources.ApplyResources(this.tbManager, "tbManager");
            this.tbManager.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbManager.Name = "tbManager";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // tbChannel
            // 
            resources.ApplyResources(this.tbChannel, "tbChannel");
            this.tbChannel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbChannel.Name = "tbChannel";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // tbMQServer
            // 
            resources.ApplyResources(this.tbMQServer, "tbMQServer");
            this.tbMQServer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbMQServer.Name = "tbMQServer";
            // 
            // tpPrmAuth
            // 
            this.tpPrmAuth.Controls.Add(this.gbProxy);
            this.tpPrmAuth.Controls.Add(this.gbAppAuth);
            resources.ApplyResources(this.tpPrmAuth, "tpPrmAuth");
            this.tpPrmAuth.Name = "tpPrmAuth";
            this.tpPrmAuth.UseVisualStyleBackColor = true;
            // 
            // gbProxy
            // 
            resources.ApplyResources(this.gbProxy, "gbProxy");
            this.gbProxy.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gbProxy.Controls.Add(this.tbProxyPort);
            this.gbProxy.Controls.Add(this.label16);
            this.gbProxy.Controls.Add(this.tbProxyDomain);
            this.gbProxy.Controls.Add(this.label15);
            this.gbProxy.Controls.Add(this.proxyPasswordTextBox);
            this.gbProxy.Controls.Add(this.tbProxyUser);
            this.gbProxy.Controls.Add(this.label13);
            this.gbProxy.Controls.Add(this.label14);
            this.gbProxy.Controls.Add(this.tbProxyURL);
            this.gbProxy.Controls.Add(this.label12);
            this.gbProxy.Controls.Add(this.cbProxyDefault);
            this.gbProxy.Controls.Add(this.cbProxy);
            this.gbProxy.Name = "gbProxy";
            this.gbProxy.TabStop = false;
            // 
            // tbProxyPort
            // 
            resources.ApplyResources(this.tbProxyPort, "tbProxyPort");
            this.tbProxyPort.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbProxyPort.Name = "tbProxyPort";
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // tbProxyDomain
            // 
            resources.ApplyResources(this.tbProxyDomain, "tbProxyDomain");
            this.tbProxyDomain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbProxyDomain.Name = "tbProxyDomain";
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // proxyPasswordTextBox
            // 
            resources.ApplyResources(this.proxyPasswordTextBox, "proxyPasswordTextBox");
            this.proxyPasswordTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.proxyPasswordTextBox.Name = "proxyPasswordTextBox";
            this.proxyPasswordTextBox.UseSystemPasswordChar = true;
            // 
            // tbProxyUser
            // 
            resources.ApplyResources(this.tbProxyUser, "tbProxyUser");
            this.tbProxyUser.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbProxyUser.Name = "tbProxyUser";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // tbProxyURL
            // 
            resources.ApplyResources(this.tbProxyURL, "tbProxyURL");
            this.tbProxyURL.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbProxyURL.Name = "tbProxyURL";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // cbProxyDefault
            // 
            resources.ApplyResources(this.cbProxyDefault, "cbProxyDefault");
            this.cbProxyDefault.Name = "cbProxyDefault";
            this.cbProxyDefault.UseVisualStyleBackColor = true;
            this.cbProxyDefault.CheckedChanged += new System.EventHandler(this.cbProxyDefault_CheckedChanged);
            // 
            // cbProxy
            // 
            resources.ApplyResources(this.cbProxy, "cbProxy");
            this.cbProxy.Name = "cbProxy";
            this.cbProxy.UseVisualStyleBackColor = true;
            this.cbProxy.CheckedChanged += new System.EventHandler(this.cbProxy_CheckedChanged);
            // 
            // gbAppAuth
            // 
            resources.ApplyResources(this.gbAppAuth, "gbAppAuth");
            this.gbAppAuth.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gbAppAuth.Controls.Add(this.applicationPasswordTextBox);
            this.gbAppAuth.Controls.Add(this.tbAppUser);
            this.gbAppAuth.Controls.Add(this.label10);
            this.gbAppAuth.Controls.Add(this.label11);
            this.gbAppAuth.Name = "gbAppAuth";
            this.gbAppAuth.TabStop = false;
            // 
            // applicationPasswordTextBox
            // 
            resources.ApplyResources(this.applicationPasswordTextBox, "applicationPasswordTextBox");
            this.applicationPasswordTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.applicationPasswordTextBox.Name = "applicationPasswordTextBox";
            this.applicationPasswordTextBox.UseSystemPasswordChar = true;
            // 
            // tbAppUser
            // 
            resources.ApplyResources(this.tbAppUser, "tbAppUser");
            this.tbAppUser.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbAppUser.Name = "tbAppUser";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // SvkCfgPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.gbSVKPrm);
            resources.ApplyResources(this, "$this");
            this.Name = "SvkCfgPage";
            this.gbSVKPrm.ResumeLayout(false);
            this.tcSVKPrm.ResumeLayout(false);
            this.tpPrmConnect.ResumeLayout(false);
            this.tpPrmConnect.PerformLayout();
            this.gbRcv.ResumeLayout(false);
            this.gbRcv.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudAttempt)).EndInit();
            this.gbSnd.ResumeLayout(false);
            this.gbSnd.PerformLayout();
            this.gbHTTP.ResumeLayout(false);
            this.gbHTTP.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudTimeOut)).EndInit();
            this.gbWMQ.ResumeLayout(false);
            this.gbWMQ.PerformLayout();
            this.tpPrmAuth.ResumeLayout(false);
            this.gbProxy.ResumeLayout(false);
            this.gbProxy.PerformLayout();
            this.gbAppAuth.ResumeLayout(false);
            this.gbAppAuth.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gbSVKPrm;
        private System.Windows.Forms.TabControl tcSVKPrm;
        private System.Windows.Forms.TabPage tpPrmConnect;
        private System.Windows.Forms.Button bCheck;
        private System.Windows.Forms.ComboBox cbProtocol;
        private System.Windows.Forms.GroupBox gbRcv;
        private System.Windows.Forms.Label lAdrFrom;
        private System.Windows.Forms.TextBox tbQueueFrom;
        private System.Windows.Forms.TextBox tbAdrFrom;
        private System.Windows.Forms.NumericUpDown nudAttempt;
        private System.Windows.Forms.ComboBox cbFormatMarker;
        private System.Windows.Forms.GroupBox gbSnd;
        private System.Windows.Forms.TextBox tbAnswerQueue;
        private System.Windows.Forms.Label lQAnswer;
        private System.Windows.Forms.TextBox tbAnswerManager;
        private System.Windows.Forms.Label lManAnswer;
        private System.Windows.Forms.Label lAdrTo;
        private System.Windows.Forms.TextBox tbQueueTo;
        private System.Windows.Forms.GroupBox gbWMQ;
        private System.Windows.Forms.TextBox tbMQPort;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tbManager;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox tbChannel;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbMQServer;
        private System.Windows.Forms.GroupBox gbHTTP;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbHTTPAdrTo;
        private System.Windows.Forms.NumericUpDown nudTimeOut;
        private System.Windows.Forms.TabPage tpPrmAuth;
        private System.Windows.Forms.GroupBox gbProxy;
        private System.Windows.Forms.TextBox tbProxyPort;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox tbProxyDomain;
        private System.Windows.Forms.Label label15;
        private obveza.Common.Ui.ExtendedControls.PasswordTextBox proxyPasswordTextBox;
        private System.Windows.Forms.TextBox tbProxyUser;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox tbProxyURL;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.CheckBox cbProxyDefault;
        private System.Windows.Forms.CheckBox cbProxy;
        private System.Windows.Forms.GroupBox gbAppAuth;
        private obveza.Common.Ui.ExtendedControls.PasswordTextBox applicationPasswordTextBox;
        private System.Windows.Forms.TextBox tbAppUser;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox tbHTTPAdrFrom;
        private System.Windows.Forms.CheckBox cbUseAppAuth;
        private System.Windows.Forms.CheckBox cbReceiptByPiece;
        private System.Windows.Forms.Button reserveHostButton;
        private System.Windows.Forms.CheckBox cbRequestCODTickets;
        private System.Windows.Forms.CheckBox cbRequestCOATickets;



    }
}
