/*
 * Shows and writes back the message storage settings held in beltatraCfg.Storages as a
 * configuration page. LoadConfig copies the stored type, delay-load flag, server, database and
 * authentication into the controls, and SaveConfig writes the controls back in the same shape.
 * Checking a type option runs rbType_CheckedChanged, which enables the folder group or the DBMS
 * group to match that type. The name and tree-key properties give the host the page's labels.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.IO;

using obveza.Tools;
using obveza.Logs;

using beltatra.Cfg;
using beltatra.Cfg.ConfigMappers;
using beltatra.Cfg.Helpers;
using beltatra.Common.UI;
using ADIS = beltatra.Admin.ConfigurationPages;
using EnumTypes = beltatra.Cfg.EnumTypes;

namespace beltatra.Admin
{
    /// <summary>
    /// Конфигурация хранилища сообщений
    /// </summary>
    public class StorageCfgPage : UserControl, ADIS.IConfigPage
    {
        #region Fields

        /// <summary>
        /// gbFile holds only the storage folder box; gbDBMS holds the server, database and
        /// authentication inputs that the type handler enables and disables.
        /// </summary>
        private GroupBox gbFile;
        private GroupBox groupBoxType;
        private GroupBox gbDBMS;
        private DirectoryBox dbStg;
        private ImageList imageList;
        private RadioButton rbTypeSubDir;
        private RadioButton rbTypeFile;
        private RadioButton rbTypeSQL;
        private RadioButton rbTypeOracle;
        private Label lBase;
        private Label lServer;
        private TextBox tbBase;
        private TextBox tbServer;

        /// <summary>
        /// The delay-load box sits in groupBoxType, which the type handler never touches, so it
        /// stays editable for every storage type.
        /// </summary>
        private CheckBox chbDelayLoad;
        private ComboBox cbAuth;
        private Label lAuth;
        private IContainer components;

        #endregion

        #region Public

        /// <summary>
        /// The storage type is shown read-only: every type option is disabled, so the operator
        /// cannot change it here.
        /// </summary>
        public StorageCfgPage()
        {
            // InitializeComponent must run first: it creates the radio buttons that the next lines
            // disable.
            InitializeComponent();

            // Disabling a radio button blocks only user clicks, so LoadConfig can still set
            // Checked in code.
            rbTypeFile.Enabled = false;
            rbTypeSubDir.Enabled = false;
            rbTypeSQL.Enabled = false;
            rbTypeOracle.Enabled = false;
        }

        #endregion

        #region IConfigPage mambers

        public void Import(obveza.Tools.DataObject data)
        {
            data.Get("", "");
        }

        public void LoadConfig()
        {
            // A type matching none of the cases leaves no option checked, and
            // rbType_CheckedChanged never runs, so group enablement keeps its designer state.
            EnumTypes.StorageType sType = beltatraCfg.Storages.StorageType;
            if (sType == EnumTypes.StorageType.File)
            {
                rbTypeFile.Checked = true;
            } 
            else if (sType == EnumTypes.StorageType.Directory)
            {
                rbTypeSubDir.Checked = true;
            }
            else if (sType == EnumTypes.StorageType.MySql)
            {
                rbTypeSQL.Checked = true;
            }
            else if (sType == EnumTypes.StorageType.Oracle)
            {
                rbTypeOracle.Checked = true;
            }

            chbDelayLoad.Checked = beltatraCfg.Storages.DelayLoad;
            tbServer.Text = beltatraCfg.Storages.Server;
            tbBase.Text = beltatraCfg.Storages.Database;
            // Windows maps to index 0 and every other value to 1; SaveConfig casts the index back,
            // so the item order must match the enum values.
            cbAuth.SelectedIndex = (beltatraCfg.Storages.Authentication == EnumTypes.AuthenticationType.Windows) ? 0 : 1;

            // The folder is shown here but not written by SaveConfig.
            dbStg.Directory = Directories.Common.Stg;
        }

        public void SaveConfig()
        {
            // Directory is the fallback when no other type option is checked.
            EnumTypes.StorageType sType = EnumTypes.StorageType.Directory;
            // All four type options share groupBoxType, so at most one is checked and the order of
            // these tests does not change the result.
            if (rbTypeFile.Checked)
            {
                sType = EnumTypes.StorageType.File;
            }
            else if (rbTypeSQL.Checked)
            {
                sType = EnumTypes.StorageType.MySql;
            }
            else if (rbTypeOracle.Checked)
            {
                sType = EnumTypes.StorageType.Oracle;
            }
            // Since the user cannot change the type, this writes back the loaded type; for a
            // stored type matching no case, LoadConfig checked nothing and Directory is written.
            beltatraCfg.Storages.StorageType = sType;
            beltatraCfg.Storages.DelayLoad = chbDelayLoad.Checked;
            beltatraCfg.Storages.Server = tbServer.Text;
            beltatraCfg.Storages.Database = tbBase.Text;
            // LoadConfig always sets the index to 0 or 1, so after a load the cast yields the enum
            // value with that number.
            beltatraCfg.Storages.Authentication = (EnumTypes.AuthenticationType)cbAuth.SelectedIndex;
        }

        /// <summary>
        /// Both names come from the project's resources, so they follow the UI culture.
        /// </summary>
        public string PageName
        {
            get { return Properties.Resources.StorageCfgPageName; }
        }

        public string ShortName
        {
            get { return Properties.Resources.StorageCfgShortName; }
        }

        public string TreeImageKey
        {
            get { return "Storage"; }
        }

        #endregion

        #region Local handles

        /// <summary>
        /// Wired to the CheckedChanged event of all four type options; a switch fires it once for
        /// the option losing the check and once for the one gaining it, and both runs compute from
        /// the current state of every option.
        /// </summary>
        private void rbType_CheckedChanged(object sender, EventArgs e)
        {
            // Also runs when LoadConfig sets Checked, so the groups follow the loaded type.
            gbFile.Enabled = rbTypeFile.Checked || rbTypeSubDir.Checked;

            gbDBMS.Enabled = (rbTypeSQL.Checked || rbTypeOracle.Checked);
            // lBase and tbBase sit inside gbDBMS but also get their own Enabled value here.
            lBase.Enabled = tbBase.Enabled = (rbTypeSQL.Checked || rbTypeOracle.Checked);
            // Authentication choice applies only to the MySql type.
            lAuth.Enabled = cbAuth.Enabled = rbTypeSQL.Checked;
            // Oracle uses a schema name in place of a database name, so the label is switched.
            lBase.Text = rbTypeOracle.Checked ? Properties.Resources.SchemaName : Properties.Resources.DataBaseName;
        }

        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			// components owns imageList, which was created with it, so disposing the container
			// releases the image list.
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Код, автоматически созданный конструктором компонентов

		/// <summary> 
		/// Требуемый метод для поддержки конструктора — не изменяйте 
		/// содержимое этого метода с помощью редактора кода.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StorageCfgPage));
            this.gbFile = new System.Windows.Forms.GroupBox();
            this.dbStg = new beltatra.Common.UI.DirectoryBox();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.groupBoxType = new System.Windows.Forms.GroupBox();
            this.chbDelayLoad = new System.Windows.Forms.CheckBox();
            this.rbTypeOracle = new System.Windows.Forms.RadioButton();
            this.rbTypeSQL = new System.Windows.Forms.RadioButton();
            this.rbTypeSubDir = new System.Windows.Forms.RadioButton();
            this.rbTypeFile = new System.Windows.Forms.RadioButton();
            this.gbDBMS = new System.Windows.Forms.GroupBox();
            this.cbAuth = new System.Windows.Forms.ComboBox();
            this.lAuth = new System.Windows.Forms.Label();
            this.lBase = new System.Windows.Forms.Label();
            this.lServer = new System.Windows.Forms.Label();
            this.tbBase = new System.Windows.Forms.TextBox();
            this.tbServer = new System.Windows.Forms.TextBox();
            this.gbFile.SuspendLayout();
            this.groupBoxType.SuspendLayout();
            this.gbDBMS.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbFile
            // 
            this.gbFile.Controls.Add(this.dbStg);
            resources.ApplyResources(this.gbFile, "gbFile");
            this.gbFile.Name = "gbFile";
            this.gbFile.TabStop = false;
            this.gbFile.Tag = "Storage_dir";
            // 
            // dbStg
            // 
            resources.ApplyResources(this.dbStg, "dbStg");
            this.dbStg.Directory = "";
            this.dbStg.Image = ((System.Drawing.Image)(resources.GetObject("dbStg.Image")));
            this.dbStg.ImageIndex = 0;
            this.dbStg.ImageList = this.imageList;
            this.dbStg.Label = "";
            this.dbStg.MarkChecked = true;
            this.dbStg.MarkEnabled = true;
            this.dbStg.MarkVisible = false;
            this.dbStg.Name = "dbStg";
            this.dbStg.Tag = "Storage_dir";
            this.dbStg.TextBoxOffset = 30;
            this.dbStg.Type = beltatra.Common.UI.DirectoryBox.DirectoryBoxType.Folder;
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "bck_1.ico");
            // 
            // groupBoxType
            // 
            this.groupBoxType.Controls.Add(this.chbDelayLoad);
            this.groupBoxType.Controls.Add(this.rbTypeOracle);
            this.groupBoxType.Controls.Add(this.rbTypeSQL);
            this.groupBoxType.Controls.Add(this.rbTypeSubDir);
            this.groupBoxType.Controls.Add(this.rbTypeFile);
            resources.ApplyResources(this.groupBoxType, "groupBoxType");
            this.groupBoxType.Name = "groupBoxType";
            this.groupBoxType.TabStop = false;
            // 
            // chbDelayLoad
            // 
            resources.ApplyResources(this.chbDelayLoad, "chbDelayLoad");
            this.chbDelayLoad.Name = "chbDelayLoad";
            this.chbDelayLoad.UseVisualStyleBackColor = true;
            // 
            // rbTypeOracle
            // 
            resources.ApplyResources(this.rbTypeOracle, "rbTypeOracle");
            this.rbTypeOracle.Name = "rbTypeOracle";
            this.rbTypeOracle.TabStop = true;
            this.rbTypeOracle.UseVisualStyleBackColor = true;
            this.rbTypeOracle.CheckedChanged += new System.EventHandler(this.rbType_CheckedChanged);
            // 
            // rbTypeSQL
            // 
            resources.ApplyResources(this.rbTypeSQL, "rbTypeSQL");
            this.rbTypeSQL.Name = "rbTypeSQL";
            this.rbTypeSQL.TabStop = true;
            this.rbTypeSQL.UseVisualStyleBackColor = true;
            this.rbTypeSQL.CheckedChanged += new System.EventHandler(this.rbType_CheckedChanged);
            // 
            // rbTypeSubDir
            // 
            resources.ApplyResources(this.rbTypeSubDir, "rbTypeSubDir");
            this.rbTypeSubDir.Name = "rbTypeSubDir";
            this.rbTypeSubDir.TabStop = true;
            this.rbTypeSubDir.UseVisualStyleBackColor = true;
            this.rbTypeSubDir.CheckedChanged += new System.EventHandler(this.rbType_CheckedChanged);
            // 
            // rbTypeFile
            // 
            resources.ApplyResources(this.rbTypeFile, "rbTypeFile");
            this.rbTypeFile.Name = "rbTypeFile";
            this.rbTypeFile.TabStop = true;
            this.rbTypeFile.UseVisualStyleBackColor = true;
            this.rbTypeFile.CheckedChanged += new System.EventHandler(this.rbType_CheckedChanged);
            // 
            // gbDBMS
            // 
            this.gbDBMS.Controls.Add(this.cbAuth);
            this.gbDBMS.Controls.Add(this.lAuth);
            this.gbDBMS.Controls.Add(this.lBase);
            this.gbDBMS.Controls.Add(this.lServer);
            this.gbDBMS.Controls.Add(this.tbBase);
            this.gbDBMS.Controls.Add(this.tbServer);
            resources.ApplyResources(this.gbDBMS, "gbDBMS");
            this.gbDBMS.Name = "gbDBMS";
            this.gbDBMS.TabStop = false;
            // 
            // cbAuth
            // 
            this.cbAuth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cbAuth, "cbAuth");
            this.cbAuth.FormattingEnabled = true;
            this.cbAuth.Items.AddRange(new object[] {
            resources.GetString("cbAuth.Items"),
            resources.GetString("cbAuth.Items1")});
            this.cbAuth.Name = "cbAuth";
            // 
            // lAuth
            // 
            resources.ApplyResources(this.lAuth, "lAuth");
            this.lAuth.Name = "lAuth";
            // 
            // lBase
            // 
            resources.ApplyResources(this.lBase, "lBase");
            this.lBase.Name = "lBase";
            // 
            // lServer
            // 
            resources.ApplyResources(this.lServer, "lServer");
            this.lServer.Name = "lServer";
            // 
            // tbBase
            // 
            this.tbBase.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.tbBase, "tbBase");
            this.tbBase.Name = "tbBase";
            // 
            // tbServer
            // 
            this.tbServer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.tbServer, "tbServer");
            this.tbServer.Name = "tbServer";
            // 
            // StorageCfgPage
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.gbDBMS);
            this.Controls.Add(this.groupBoxType);
            this.Controls.Add(this.gbFile);
            this.Name = "StorageCfgPage";
            this.Tag = "Storage_default";
            this.gbFile.ResumeLayout(false);
            this.groupBoxType.ResumeLayout(false);
            this.groupBoxType.PerformLayout();
            this.gbDBMS.ResumeLayout(false);
            this.gbDBMS.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion
        #endregion
    }
}
