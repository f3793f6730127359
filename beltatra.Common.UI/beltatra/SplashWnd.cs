using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using obveza.Common.Ui;
using obveza.Sign;

namespace beltatra
{
    /// <summary>
    /// Class defines the splash screen form
    /// </summary>
    public class SplashWnd : Form
	{
		/// <summary>
		/// Member contains an array of stages to be reflected by splash screen
		/// </summary>
		string[] Stages;

        /// <summary>
        /// Member contains labels of the stages
        /// </summary>
        private readonly System.Collections.Generic.List<StageLabel> stageLabelList = new System.Collections.Generic.List<StageLabel>();

		int Current;

		//------------------------------------------------------------
		//
		// Controls which are added on the splash in the designer 
		// 
		//------------------------------------------------------------
		private Label versionLabel;
		private PictureBox pictureBox1;
		private IContainer components;

		/// <summary>
		/// Constructor creates a new splash screen.
		/// Stages are set by call of SetStages method, every stage is notified by call of EnterStage method.
		/// </summary>
		public SplashWnd()
		{
			// 
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Size must be taken before Init runs, because Init places versionLabel from Width and
			// Height.
			Size = this.BackgroundImage.Size;

			Init();
		}

		/// <summary>
		/// Method performs initialization for SplashWnd labes. This assignes stages 
		///   label to relevant position on form. Label font, color and size are also
		///   set in thas method.
		/// </summary>
		private void Init()
		{
			this.BackgroundImage = global::beltatra.Common.UI.Properties.Resources.beltatraSplash;
			// dynamically set labels for compilation and version number
			string[] strVersion = Application.ProductVersion.Split('.');

			versionLabel.Text = strVersion[0] + "." + strVersion[1] + "." + strVersion[2];

		    versionLabel.Font = Fonts.SegoeUi1100Font;

		    productName.Text = SignatureInfo.IsExportVersion ? global::beltatra.Common.UI.Properties.Resources.splashSoftwareName : global::beltatra.Common.UI.Properties.Resources.splashSoftwareBELTATRAName;
		    // The Russian layout is chosen when either the configured language or the current UI
		    // culture is Russian.
		    if (Cfg.ConfigMappers.beltatraCfg.Language == "ru" ||
                CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.ToLower() == "ru")
		    {
		        if (SignatureInfo.IsExportVersion)
		        {
		            productName.Font = Fonts.SegoeUiSemibold1400Font;
		            // The start position is static and read when a StageLabel is built, so it must
		            // be set before SetStages creates the labels.
		            StageLabel.SetStartVerticalPosition(115);
		        }
		        else
		        {
		            productName.Font = Fonts.SegoeUiSemibold1500Font;
                    StageLabel.SetStartVerticalPosition(85);
		        }
                // Anchors the label 12 pixels from the right edge and 55 from the bottom; for a
                // 500 pixel wide form and a 60 pixel label, X is 428.
                versionLabel.Location = new Point(Width - versionLabel.Width - 12, Height - 55);

            }
		    else
		    {
		        productName.Font = Fonts.SegoeUiSemibold1800Font;
                StageLabel.SetStartVerticalPosition(85);
                versionLabel.Location = new Point(Width - versionLabel.Width - 7, Height - 48);

            }
		}

	    /// <summary>
	    /// The first call creates one label per stage; later calls reuse those labels, so the new
	    /// array must not be longer than the first one, and labels beyond its length keep their old
	    /// text.
	    /// </summary>
	    public void SetStages(string[] strStages)
        {
            Stages = strStages;

            if (stageLabelList.Count > 0)
            {
                for (int i = 0; i < Stages.Length; i++)
                {
                    stageLabelList[i].LabelOfStage.Text = Stages[i];
                    // Reapplies the static start position, which may have changed since the label
                    // was built.
                    stageLabelList[i].ChangeStartVerticalPosition();
                }
            }
            else
            {
                for (int i = 0; i < Stages.Length; i++)
                {
                    stageLabelList.Add(new StageLabel(this, Stages[i], i));
                }
            }
        }

		/// <summary>
		///  This function has to be used to notify that splash form entered somewhere
		///  for example to initialization
		/// </summary>
		/// <param name="index">index in string array of stages</param>
		public void EnterStage(int index)
		{
			// SetStages must have been called before, as Stages is read here.
			if (index < 0 || index >= Stages.Length) 
				return; // invalid index

			// Remembered so LeaveStage recolours the stage last entered; until the first
			// EnterStage it is 0.
			Current = index;

		    stageLabelList[Current].UpdateStageLabelColor(StageState.Active);
        }

		/// <summary>
		/// Method performs return of the form to some coretain point in case of error or
		///   success. The title of label relevant to the current stage is colored accoringly
		///   to the stage: green in success, red in failure.
		/// </summary>
		public void LeaveStage(StageState state)
		{
            stageLabelList[Current].UpdateStageLabelColor(state);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplashWnd));
			this.versionLabel = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.productName = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// versionLabel
			// 
			resources.ApplyResources(this.versionLabel, "versionLabel");
			this.versionLabel.BackColor = global::System.Drawing.Color.Transparent;
			this.versionLabel.Name = "versionLabel";
			// 
			// pictureBox1
			// 
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this.pictureBox1.BackColor = global::System.Drawing.Color.Transparent;
			this.pictureBox1.BackgroundImage = global::beltatra.Common.UI.Properties.Resources.beltatraStar1;
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			// 
			// productName
			// 
			resources.ApplyResources(this.productName, "productName");
			this.productName.BackColor = System.Drawing.Color.Transparent;
			this.productName.ForeColor = System.Drawing.Color.Black;
			this.productName.Name = "productName";
			// 
			// SplashWnd
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
		    this.BackgroundImage = global::beltatra.Common.UI.Properties.Resources.beltatraSplash;
            this.ControlBox = false;
			this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.productName);
            this.Controls.Add(this.versionLabel);
			this.ForeColor = System.Drawing.Color.Black;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SplashWnd";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.TransparencyKey = System.Drawing.Color.Transparent;
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

	    private Label productName;
	}

    /// <summary>
    /// Класс корректного отображения этапов загрузки приложения
    /// </summary>
    public class StageLabel
    {
        #region Consts

        /// <summary>
        /// Left margin of every stage label and the vertical step between consecutive stages, in
        /// pixels.
        /// </summary>
        private const int StartX = 20;
        private const int Distance = 20;

        #endregion

        #region Fields
        /// <summary>
        /// Контрол этапа загрузки
        /// </summary>
        internal readonly Label LabelOfStage;
        
        /// <summary>
        /// Порядковый номер этапа
        /// </summary>
        private readonly int OrderNumber;
        private readonly Font stageLabelFont = new Font("Segoe UI", 11, FontStyle.Regular);
        private readonly Font activeStageLabelFont = new Font("Segoe UI", 11, FontStyle.Bold);
        /// <summary>
        /// Shared by all labels; 110 stays in effect unless SetStartVerticalPosition is called
        /// first.
        /// </summary>
        private static int StartVerticalPosition = 110;
        #endregion

        #region Public methods

        /// <summary>
        /// Метод установки координаты У первый этап, от которой вычисляются координаты последующих этапов
        /// </summary>
        /// <param name="position">Координата У</param>
        public static void SetStartVerticalPosition(int position)
        {
            StartVerticalPosition = position;
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Конструктор, инициализирующий метку этапа
        /// </summary>
        public StageLabel(Form form, string stageName, int orderNumber)
        {
            OrderNumber = orderNumber;

            LabelOfStage = new Label();
            LabelOfStage.AutoSize = true;
            // Stages stack downwards, e.g. start 85 and order 3 give Y = 85 + 20 * 3 = 145.
            LabelOfStage.Location = new Point(StartX, StartVerticalPosition + Distance * OrderNumber);
            LabelOfStage.Name = string.Format("stageLabel{0}", orderNumber);
            LabelOfStage.Text = stageName;
            LabelOfStage.Font = stageLabelFont;
            LabelOfStage.BackColor = Color.Transparent;

            form.Controls.Add(LabelOfStage);
        }
        #endregion Constructor

        #region Public methods

        /// <summary>
        /// Метод обновления цвета метки этапа загрузки
        /// </summary>
        /// <param name="state">Стадия жизни приложения</param>
        public void UpdateStageLabelColor(StageState state)
        {
            // Every state, Active included, switches to the bold font, so a stage once entered
            // stays bold.
            LabelOfStage.Font = activeStageLabelFont;
            switch (state)
            {
                case StageState.Active:
                    LabelOfStage.ForeColor = Color.Black;
                    break;
                case StageState.Passed:
                    LabelOfStage.ForeColor = Color.DarkGreen;
                    break;
                case StageState.Skipped:
                    LabelOfStage.ForeColor = Color.Gray;
                    break;
                case StageState.Failed:
                    LabelOfStage.ForeColor = Color.Red;
                    break;
            }
            // Processes pending window messages so the new colour is painted before the caller
            // goes on with its loading step.
            Application.DoEvents();
        }


        /// <summary>
        /// Метод обновления координат этапов. Вызывается при смене языка.
        /// </summary>
        public void ChangeStartVerticalPosition()
        {
            LabelOfStage.Location = new Point(StartX, StartVerticalPosition + Distance * OrderNumber);
        }

        #endregion
    }
}
