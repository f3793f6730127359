/*
 * Edits the SWIFT section of beltatraCfg through LoadConfig and SaveConfig. The input options
 * (renumbering, refresh interval) are enabled only while the input mark is checked, and the output
 * options (add source, subfolder count) only while the output mark is checked. On a channel-type
 * change, the subfolder count is shown only for File; otherwise the add-source box moves into its
 * slot, using positions captured in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.ObjectModel;
using beltatra.Admin.ConfigurationPages;
using beltatra.Cfg;
using beltatra.Cfg.ConfigMappers;
using beltatra.Cfg.Constants;
using beltatra.Common.UI;

namespace beltatra.MELNEMEX
{
    /// <summary>
    /// Страница конфигурирования обработки входящих и исходящих сообщений SWIFT.
    /// </summary>
    public partial class SwiftCfgPage : UserControl, IConfigPageValidator, IConfigPage, IChannelTypesObserver
    {
        private readonly IReadOnlyCollection<IAuditable> _auditabilitedUserControlCollection;

        /// <summary>
        /// Исходная точка расположения элемента управления подкаталогов.
        /// </summary>
        private readonly Point _swiftSubfolderNumBoxLocation;

        /// <summary>
        /// Исходная точка размещения элемента управления добавления источника.
        /// </summary>
        private readonly Point _addSourceCheckBoxLocation;

        /// <summary>
        /// Unlike the other controls, this field is declared here; InitializeComponent below
        /// creates it.
        /// </summary>
        private System.Windows.Forms.CheckBox cbIsNotice;
        /// <summary>
        /// Создает страницу SwiftCfgPage.
        /// </summary>
        public SwiftCfgPage()
        {
            InitializeComponent();

            // Read only after InitializeComponent has placed the controls. These are the designer
            // positions that OnChannelTypeChanged switches between.
            _swiftSubfolderNumBoxLocation = nbSwiftSubfolders.Location;
            _addSourceCheckBoxLocation = cbAddSource.Location;

            // Only the two directory boxes are audited.
            _auditabilitedUserControlCollection =
                new ReadOnlyCollection<IAuditable>(new List<IAuditable>
                {
                    // Здесь реестр элементов, которые должны проверяться на валидность.
                    dbSwiftIn,
                    dbSwiftOut
                });
        }

        #region IConfigPage Members

        public string PageName
        {
            get { return beltatra.Admin.Properties.Resources.swiftPageName; }
        }

        public string ShortName
        {
            get { return beltatra.Admin.Properties.Resources.swiftShortName; }
        }

        public string TreeImageKey
        {
            get { return "SwiftMt"; }
        }

        #endregion

        #region IConfigPageValidator members

        public bool IsSwitchedToInvalidField(IConfigPageSwitcher pageSwitcher)
        {
            return _auditabilitedUserControlCollection.SwitchToInvalid(pageSwitcher, this);
        }

        #endregion

        public void LoadConfig()
        {
            dbSwiftIn.MarkChecked = beltatraCfg.Swift.InEnabled;
            dbSwiftIn.Directory = beltatraCfg.Swift.In;
            dbSwiftIn.AmqpQueue = beltatraCfg.Swift.InAmqp;
            // The stored interval is clamped to the spinner range, 5..180 in the designer, because
            // NumericUpDown rejects an out-of-range Value. For example, a stored 3 loads as 5 and
            // 200 loads as 180. A non-numeric string makes Convert.ToInt32 throw.
            nudInterval.Value = Math.Min(Math.Max(Convert.ToInt32(beltatraCfg.Swift.RefreshInterval), nudInterval.Minimum), nudInterval.Maximum);
            cbRenum.Checked = beltatraCfg.Swift.Renum;
            dbSwiftOut.MarkChecked = beltatraCfg.Swift.OutEnabled;
            dbSwiftOut.Directory = beltatraCfg.Swift.Out;
            dbSwiftOut.AmqpQueue = beltatraCfg.Swift.OutAmqp;
            cbAddSource.Checked = beltatraCfg.Swift.AddSource;
            cbIsNotice.Checked = beltatraCfg.Swift.SendNotification;
            nbSwiftSubfolders.MarkChecked = beltatraCfg.Swift.SubfoldersEnabled;
            nbSwiftSubfolders.NumericValue = beltatraCfg.Swift.SubfoldersAmount;
            // The handlers are called directly so the Enabled state matches the loaded marks. The
            // true argument is ignored, since both handlers read MarkChecked themselves.
            dbSwiftIn_MarkChanged(this, true);
            dbSwiftOut_MarkChanged(this, true);
        }

        public void SaveConfig()
        {
            beltatraCfg.Swift.InEnabled = dbSwiftIn.MarkChecked;
            beltatraCfg.Swift.In = dbSwiftIn.Directory;
            beltatraCfg.Swift.InAmqp = dbSwiftIn.AmqpQueue;
            // Stored as text, which LoadConfig parses back and clamps.
            beltatraCfg.Swift.RefreshInterval = nudInterval.Value.ToString();
            beltatraCfg.Swift.Renum = cbRenum.Checked;
            beltatraCfg.Swift.SendNotification = cbIsNotice.Checked;
            beltatraCfg.Swift.OutEnabled = dbSwiftOut.MarkChecked;
            beltatraCfg.Swift.Out = dbSwiftOut.Directory;
            beltatraCfg.Swift.OutAmqp = dbSwiftOut.AmqpQueue;
            beltatraCfg.Swift.AddSource = cbAddSource.Checked;
            beltatraCfg.Swift.SubfoldersEnabled = nbSwiftSubfolders.MarkChecked;
            beltatraCfg.Swift.SubfoldersAmount =
                Convert.ToInt32(nbSwiftSubfolders.NumericValue);
        }

        private void dbSwiftIn_MarkChanged(object sender, bool cbChecked)
        {
            cbRenum.Enabled = nudInterval.Enabled = dbSwiftIn.MarkChecked;
        }

        private void dbSwiftOut_MarkChanged(object sender, bool cbChecked)
        {
            // The output-only options follow the output mark, just as renumbering and the interval
            // follow the input mark above.
            cbAddSource.Enabled = nbSwiftSubfolders.Enabled = dbSwiftOut.MarkChecked;
        }

        #region Члены IChannelTypesObserver

        public void OnChannelTypeChanged(object sender, InterfaceType interfaceType)
        {
            dbSwiftIn.InterfaceType = interfaceType;
            dbSwiftOut.InterfaceType = interfaceType;
            var isFile = interfaceType == InterfaceType.File;
            nbSwiftSubfolders.Visible = isFile;
            // Outside File mode the hidden subfolder box would leave a gap, so the add-source box
            // takes that box's original spot. In File mode it returns to its own designer
            // position.
            cbAddSource.Location = isFile ? _addSourceCheckBoxLocation : _swiftSubfolderNumBoxLocation;
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// The group box and the interval label are locals, reachable afterwards only through the
        /// control tree. BeginInit and EndInit on nudInterval defer its range checks until Minimum,
        /// Maximum and Value are all set.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SwiftCfgPage));
            this.cbRenum = new System.Windows.Forms.CheckBox();
            System.Windows.Forms.Label lRefreshInterval = new System.Windows.Forms.Label();
            this.cbAddSource = new System.Windows.Forms.CheckBox();
            System.Windows.Forms.GroupBox gbSwiftProcessing = new System.Windows.Forms.GroupBox();
            this.nbSwiftSubfolders = new beltatra.Common.UI.NumBox();
            this.cbIsNotice = new System.Windows.Forms.CheckBox();
            this.nudInterval = new System.Windows.Forms.NumericUpDown();
            this.dbSwiftOut = new beltatra.Common.UI.DirectoryBox();
            this.dbSwiftIn = new beltatra.Common.UI.DirectoryBox();
            gbSwiftProcessing.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudInterval)).BeginInit();
            this.SuspendLayout();
            // 
            // cbRenum
            // 
            resources.ApplyResources(this.cbRenum, "cbRenum");
            this.cbRenum.Name = "cbRenum";
            this.cbRenum.UseVisualStyleBackColor = true;
            // 
            // lRefreshInterval
            // 
            resources.ApplyResources(lRefreshInterval, "lRefreshInterval");
            lRefreshInterval.Name = "lRefreshInterval";
            // 
            // cbAddSource
            // 
            resources.ApplyResources(this.cbAddSource, "cbAddSource");
            this.cbAddSource.Name = "cbAddSource";
            this.cbAddSource.UseVisualStyleBackColor = true;
            // 
            // gbSwiftProcessing
            // 
            gbSwiftProcessing.BackColor = System.Drawing.SystemColors.ControlLight;
            gbSwiftProcessing.Controls.Add(this.nbSwiftSubfolders);
            gbSwiftProcessing.Controls.Add(this.cbIsNotice);
            gbSwiftProcessing.Controls.Add(this.nudInterval);
            gbSwiftProcessing.Controls.Add(this.dbSwiftOut);
            gbSwiftProcessing.Controls.Add(this.cbAddSource);
            gbSwiftProcessing.Controls.Add(this.cbRenum);
            gbSwiftProcessing.Controls.Add(lRefreshInterval);
            gbSwiftProcessing.Controls.Add(this.dbSwiftIn);
            resources.ApplyResources(gbSwiftProcessing, "gbSwiftProcessing");
            gbSwiftProcessing.Name = "gbSwiftProcessing";
            gbSwiftProcessing.TabStop = false;
            // 
            // nbSwiftSubfolders
            // 
            this.nbSwiftSubfolders.Label = "Создавать подкаталоги -";
            resources.ApplyResources(this.nbSwiftSubfolders, "nbSwiftSubfolders");
            this.nbSwiftSubfolders.MarkChecked = false;
            this.nbSwiftSubfolders.Maximum = new decimal(new int[] {
            99,
            0,
            0,
            0});
            this.nbSwiftSubfolders.Minimum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.nbSwiftSubfolders.Name = "nbSwiftSubfolders";
            this.nbSwiftSubfolders.NumericValue = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // cbIsNotice
            // 
            resources.ApplyResources(this.cbIsNotice, "cbIsNotice");
            this.cbIsNotice.Name = "cbIsNotice";
            this.cbIsNotice.Tag = "Input_params_UseShortNames";
            // 
            // nudInterval
            // 
            this.nudInterval.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
            resources.ApplyResources(this.nudInterval, "nudInterval");
            this.nudInterval.Maximum = new decimal(new int[] {
            180,
            0,
            0,
            0});
            this.nudInterval.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudInterval.Name = "nudInterval";
            this.nudInterval.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // dbSwiftOut
            // 
            this.dbSwiftOut.AmqpQueue = "";
            this.dbSwiftOut.Directory = "";
            resources.ApplyResources(this.dbSwiftOut, "dbSwiftOut");
            this.dbSwiftOut.Image = global::beltatra.Admin.Properties.Resources.krug_71;
            this.dbSwiftOut.ImageIndex = -1;
            this.dbSwiftOut.ImageList = null;
            this.dbSwiftOut.InterfaceType = beltatra.Cfg.Constants.InterfaceType.File;
            this.dbSwiftOut.Label = "Выход";
            this.dbSwiftOut.MarkChecked = true;
            this.dbSwiftOut.MarkEnabled = true;
            this.dbSwiftOut.MarkVisible = true;
            this.dbSwiftOut.Name = "dbSwiftOut";
            this.dbSwiftOut.TextBoxOffset = 104;
            this.dbSwiftOut.Type = beltatra.Common.UI.DirectoryBox.DirectoryBoxType.Out;
            this.dbSwiftOut.MarkChanged += new System.EventHandler<bool>(this.dbSwiftOut_MarkChanged);
            // 
            // dbSwiftIn
            // 
            this.dbSwiftIn.AmqpQueue = "";
            this.dbSwiftIn.Directory = "";
            resources.ApplyResources(this.dbSwiftIn, "dbSwiftIn");
            this.dbSwiftIn.Image = global::beltatra.Admin.Properties.Resources.krug_21;
            this.dbSwiftIn.ImageIndex = -1;
            this.dbSwiftIn.ImageList = null;
            this.dbSwiftIn.InterfaceType = beltatra.Cfg.Constants.InterfaceType.File;
            this.dbSwiftIn.Label = "Вход";
            this.dbSwiftIn.MarkChecked = true;
            this.dbSwiftIn.MarkEnabled = true;
            this.dbSwiftIn.MarkVisible = true;
            this.dbSwiftIn.Name = "dbSwiftIn";
            this.dbSwiftIn.TextBoxOffset = 104;
            this.dbSwiftIn.Type = beltatra.Common.UI.DirectoryBox.DirectoryBoxType.In;
            this.dbSwiftIn.MarkChanged += new System.EventHandler<bool>(this.dbSwiftIn_MarkChanged);
            // 
            // SwiftCfgPage
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(gbSwiftProcessing);
            resources.ApplyResources(this, "$this");
            this.Name = "SwiftCfgPage";
            gbSwiftProcessing.ResumeLayout(false);
            gbSwiftProcessing.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudInterval)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
