/*
 * Edits the signature settings in beltatraCfg.Signature: three OID string lists, certificate and
 * key check periods, a crypt OID and a base OID. The constructor builds the designer controls and
 * then places a StringList in each of the three panels. Each list's button opens a
 * StringListEditor preloaded with the list's values, and the list takes the edited values only
 * when the dialog returns OK. LoadConfig fills the controls and the base OID choices, and
 * SaveConfig writes the values back.
 */
namespace beltatra.MELNEMEX
{
	using System;
	using System.Windows.Forms;
	using beltatra.Cfg.ConfigMappers;

    /// <summary>
	/// Страница электронная цифровая подпись.
	/// </summary>
    public class SignCfgPage : UserControl, beltatra.Admin.ConfigurationPages.IConfigPage
    {
        private Panel panelSignKA;
        private Panel panelCheckZK;
        private Panel panelCheckKA;
        private System.ComponentModel.Container components = null;
        private GroupBox groupBox1;
        private Label label1;
        private NumericUpDown tbKeyTime;
        private NumericUpDown tbCertTime;
        private Label label4;
        private Label label2;
        private Label label3;
        private TextBox tbCryptOID;
        private Label label5;
        private ComboBox cbBaseOID;
        private Label labelCryptOID;
        /// <summary>
        /// These three lists are created in CreateControls and are not part of InitializeComponent.
        /// </summary>
        private Common.UI.StringList lstSignKA;
        private Common.UI.StringList lstCheckKA;
        private Common.UI.StringList lstCheckZK;
        
        /// <summary>
		/// Освобождение занятых ресурсов.
		/// </summary>
		/// <param name="disposing">
		/// Признак необходимости вызова Dispose компонентов для контейнера.
		/// </param>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Код, автоматически созданный конструктором форм Windows

		/// <summary>
		/// Требуемый метод для поддержки конструктора - не изменяйте 
		/// содержимое этого метода с помощью редактора кода.
		/// </summary>
		private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( SignCfgPage ) );
            this.panelSignKA = new System.Windows.Forms.Panel();
            this.panelCheckZK = new System.Windows.Forms.Panel();
            this.panelCheckKA = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tbKeyTime = new System.Windows.Forms.NumericUpDown();
            this.tbCertTime = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tbCryptOID = new System.Windows.Forms.TextBox();
            this.labelCryptOID = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.cbBaseOID = new System.Windows.Forms.ComboBox();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbKeyTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbCertTime)).BeginInit();
            this.SuspendLayout();
            // 
            // panelSignKA
            // 
            resources.ApplyResources( this.panelSignKA, "panelSignKA" );
            this.panelSignKA.Name = "panelSignKA";
            // 
            // panelCheckZK
            // 
            resources.ApplyResources( this.panelCheckZK, "panelCheckZK" );
            this.panelCheckZK.Name = "panelCheckZK";
            // 
            // panelCheckKA
            // 
            resources.ApplyResources( this.panelCheckKA, "panelCheckKA" );
            this.panelCheckKA.Name = "panelCheckKA";
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.groupBox1.Controls.Add( this.tbKeyTime );
            this.groupBox1.Controls.Add( this.tbCertTime );
            this.groupBox1.Controls.Add( this.label4 );
            this.groupBox1.Controls.Add( this.label2 );
            this.groupBox1.Controls.Add( this.label3 );
            this.groupBox1.Controls.Add( this.label1 );
            resources.ApplyResources( this.groupBox1, "groupBox1" );
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            this.groupBox1.Tag = "Sign_CntDay";
            // 
            // tbKeyTime
            // 
            this.tbKeyTime.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources( this.tbKeyTime, "tbKeyTime" );
            this.tbKeyTime.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
            this.tbKeyTime.Name = "tbKeyTime";
            this.tbKeyTime.Tag = "Sign_KeyDay";
            // 
            // tbCertTime
            // 
            this.tbCertTime.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources( this.tbCertTime, "tbCertTime" );
            this.tbCertTime.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
            this.tbCertTime.Name = "tbCertTime";
            this.tbCertTime.Tag = "Sign_CertDay";
            // 
            // label4
            // 
            resources.ApplyResources( this.label4, "label4" );
            this.label4.Name = "label4";
            this.label4.Tag = "Sign_KeyDay";
            // 
            // label2
            // 
            resources.ApplyResources( this.label2, "label2" );
            this.label2.Name = "label2";
            this.label2.Tag = "Sign_CertDay";
            // 
            // label3
            // 
            resources.ApplyResources( this.label3, "label3" );
            this.label3.Name = "label3";
            this.label3.Tag = "Sign_KeyDay";
            // 
            // label1
            // 
            resources.ApplyResources( this.label1, "label1" );
            this.label1.Name = "label1";
            this.label1.Tag = "Sign_CertDay";
            // 
            // tbCryptOID
            // 
            this.tbCryptOID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources( this.tbCryptOID, "tbCryptOID" );
            this.tbCryptOID.Name = "tbCryptOID";
            this.tbCryptOID.Tag = "Sign_oid";
            // 
            // labelCryptOID
            // 
            resources.ApplyResources( this.labelCryptOID, "labelCryptOID" );
            this.labelCryptOID.Name = "labelCryptOID";
            // 
            // label5
            // 
            resources.ApplyResources( this.label5, "label5" );
            this.label5.Name = "label5";
            // 
            // cbBaseOID
            // 
            this.cbBaseOID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources( this.cbBaseOID, "cbBaseOID" );
            this.cbBaseOID.FormattingEnabled = true;
            this.cbBaseOID.Name = "cbBaseOID";
            // 
            // SignCfgPage
            // 
            resources.ApplyResources( this, "$this" );
            this.CausesValidation = false;
            this.Controls.Add( this.cbBaseOID );
            this.Controls.Add( this.label5 );
            this.Controls.Add( this.tbCryptOID );
            this.Controls.Add( this.labelCryptOID );
            this.Controls.Add( this.groupBox1 );
            this.Controls.Add( this.panelSignKA );
            this.Controls.Add( this.panelCheckZK );
            this.Controls.Add( this.panelCheckKA );
            this.Name = "SignCfgPage";
            this.Tag = "Sign_default";
            this.groupBox1.ResumeLayout( false );
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbKeyTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbCertTime)).EndInit();
            this.ResumeLayout( false );
            this.PerformLayout();

            }
        #endregion		// Код, автоматически созданный конструктором форм Windows

		/// <summary>
        /// Инициализация экземпляра класса.
        /// </summary>
		public SignCfgPage()
		{
			InitializeComponent();
            // This order is required, because CreateControls adds the lists to panels that
            // InitializeComponent creates.
            this.CreateControls();
        }

		/// <summary>
		/// Создать контролы.
		/// </summary>
		private void CreateControls() 
		{
            this.lstSignKA = new Common.UI.StringList();
			this.lstSignKA.Dock = DockStyle.Fill;
			this.lstSignKA.Caption = Admin.Properties.Resources.ScadGeneratingAuthCode;
			this.lstSignKA.ButtonClick += new EventHandler(lstSignKA_ButtonClick);
			this.lstSignKA.Tag = "Sign_sign_ka";
			this.panelSignKA.Controls.Add(this.lstSignKA);

            this.lstCheckZK = new Common.UI.StringList();
			this.lstCheckZK.Dock = DockStyle.Fill;
			this.lstCheckZK.Caption = Admin.Properties.Resources.ScadCheckingProtectionCode;
			this.lstCheckZK.ButtonClick += new EventHandler(lstCheckZK_ButtonClick);
			this.lstCheckZK.Tag = "Sign_check_zk";
            this.panelCheckZK.Controls.Add(this.lstCheckZK);

            this.lstCheckKA = new Common.UI.StringList();
			this.lstCheckKA.Dock = DockStyle.Fill;
			this.lstCheckKA.Caption = Admin.Properties.Resources.ScadCheckingAuthCode;
			this.lstCheckKA.ButtonClick += new EventHandler(lstCheckKA_ButtonClick);
			this.lstCheckKA.Tag = "Sign_check_ka";
			this.panelCheckKA.Controls.Add(this.lstCheckKA);
		}

		/// <summary>
		/// Загрузка сохраненных параметров страницы.
		/// </summary>
		public void LoadConfig()
		{
			this.lstSignKA.Values  = beltatra.Cfg.ConfigMappers.beltatraCfg.Signature.KaSignOids;
			this.lstCheckKA.Values = beltatra.Cfg.ConfigMappers.beltatraCfg.Signature.KaCheckOids;
			this.lstCheckZK.Values = beltatra.Cfg.ConfigMappers.beltatraCfg.Signature.ZkCheckOids;

		    // NumericUpDown.Value throws ArgumentOutOfRangeException outside Minimum to Maximum.
		    // Stored periods must therefore lie between 0 (the default Minimum) and 300 (the
		    // Maximum set in InitializeComponent).
		    this.tbCertTime.Value = beltatraCfg.Signature.CertCheckPeriod;
            this.tbKeyTime.Value = beltatraCfg.Signature.KeyCheckPeriod;
            tbCryptOID.Text = beltatraCfg.Signature.CryptOid;

		    // These two entries are the only choices in the drop-down list.
		    this.cbBaseOID.Items.Add("1.3.6.1.4.1.3670.4.20.20");
		    this.cbBaseOID.Items.Add("1.3.6.1.5.5.7.3.1.200.20");

            // A null or empty stored base OID falls back to the first listed entry.
            if (!string.IsNullOrEmpty(beltatraCfg.Signature.BaseOid))
		        cbBaseOID.SelectedItem = beltatraCfg.Signature.BaseOid;
            else
		        cbBaseOID.SelectedItem = "1.3.6.1.4.1.3670.4.20.20";
        }

		/// <summary>
		/// Сохранение параметров страницы.
		/// </summary>
		public void SaveConfig()
		{
			beltatra.Cfg.ConfigMappers.beltatraCfg.Signature.KaSignOids  = this.lstSignKA.Values;
			beltatra.Cfg.ConfigMappers.beltatraCfg.Signature.KaCheckOids = this.lstCheckKA.Values;
			beltatra.Cfg.ConfigMappers.beltatraCfg.Signature.ZkCheckOids = this.lstCheckZK.Values;

		    // Text is empty when the user has cleared the box, and then 0 is stored. Otherwise the
		    // decimal Value is cast to int, and the cast drops any fraction.
		    beltatra.Cfg.ConfigMappers.beltatraCfg.Signature.CertCheckPeriod = string.IsNullOrEmpty(tbCertTime.Text) ? 0 : (int)tbCertTime.Value;
            beltatra.Cfg.ConfigMappers.beltatraCfg.Signature.KeyCheckPeriod = string.IsNullOrEmpty(tbKeyTime.Text) ? 0 : (int)tbKeyTime.Value;
            beltatraCfg.Signature.CryptOid = tbCryptOID.Text;
            // In a DropDownList combo, Text is the text of the selected item.
            beltatraCfg.Signature.BaseOid = cbBaseOID.Text;
        }

		/// <summary>
		/// Имя страницы.
		/// </summary>
		public string PageName
		{
            get { return Admin.Properties.Resources.ScadPageName; }
		}

		/// <summary>
		/// Короткое имя страницы.
		/// </summary>
		public string ShortName
		{
            get { return Admin.Properties.Resources.ScadShortName; }
		}

		/// <summary>
		/// Иконка страницы.
		/// </summary>
		public string TreeImageKey
		{
			get { return "Sign"; }
		}

		private void lstSignKA_ButtonClick(object sender, EventArgs e)
		{
			// The editor starts with the current values, so cancelling the dialog leaves the list
			// unchanged. lstCheckZK and lstCheckKA follow the same pattern.
			Common.UI.StringListEditor ed = new Common.UI.StringListEditor();

			ed.Caption = this.lstSignKA.Caption;
			ed.Values = this.lstSignKA.Values;

			if(ed.ShowDialog() == DialogResult.OK)
			{
				this.lstSignKA.Values = ed.Values;
			}
		}
		private void lstCheckZK_ButtonClick(object sender, EventArgs e)
		{
			Common.UI.StringListEditor ed = new Common.UI.StringListEditor();

			ed.Caption = this.lstCheckZK.Caption;
			ed.Values = this.lstCheckZK.Values;

			if(ed.ShowDialog() == DialogResult.OK)
			{
				this.lstCheckZK.Values = ed.Values;
			}
		}
		private void lstCheckKA_ButtonClick(object sender, EventArgs e)
		{
			Common.UI.StringListEditor ed = new Common.UI.StringListEditor();

			ed.Caption = this.lstCheckKA.Caption;
			ed.Values = this.lstCheckKA.Values;

			if(ed.ShowDialog() == DialogResult.OK)
			{
				this.lstCheckKA.Values = ed.Values;
			}
		}
	}
}
