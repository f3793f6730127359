using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using obveza.Common.Ui.Forms;
using obveza.Logs;
using obveza.Sign;
using obveza.Tools;
using beltatra.Cfg.Helpers;
using beltatra.Common.UI.ExtendedControls;
using ColumnHeader = System.Windows.Forms.ColumnHeader;

namespace beltatra.Common.UI
{
    /// <summary>
    /// Summary description for AboutBox.
    /// </summary>
    public class AboutBox : Form
    {
        private GradientPanel pnlButtons;
        private GradientButton btnClose;
        private GradientButton btnDetail;
        private GradientButton btnSave;
        private ListView lvModuleInfo;
        private ColumnHeader chFileName;
        private ColumnHeader chFileDate;
        private ColumnHeader chVersion;
        private TextPanel tpProduct;
        private TextPanel tpVersion;
        private TextPanel tpCopyright;
        private PictureBox pbCbr;
        private GradientPanel tpTitle;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private Container components;

        /// <summary>
        /// Protected, so callers go through Execute; the wait cursor covers InitializeComponent and
        /// the file scan, and the saved cursor is put back only at the end of the constructor.
        /// </summary>
        protected AboutBox()
        {
            var saveCursor = Cursor.Current;

            Cursor.Current = Cursors.WaitCursor;
            InitializeComponent();

            // Position stays empty until the first instance closes, because AboutBox_Closed is the
            // only place that stores it.
            if (AboutBoxState.Position.IsEmpty)
                StartPosition = FormStartPosition.CenterScreen;
            else
                Location = AboutBoxState.Position;

            tpTitle.LikeCaptionBar = true;
            tpTitle.ShowLogo = false;
            tpTitle.Icon = beltatraRes.TitleIcon;

            // Applies the stored brief/full state before the texts are filled, so the first paint
            // already has the right height and visible controls.
            RepositionControls();
            tpProduct.Text = SignatureInfo.IsExportVersion
                ? Properties.Resources.aboutSoftwareNameOBVEZA
                : Properties.Resources.aboutSoftwareNameOBVEZA_BELTATRA;
            tpCopyright.Text = Properties.Resources.aboutCopyright;

            // The shown timestamp is the running executable's last write time in day.month.year
            // hour:minute form, placed next to Application.ProductVersion.
            DateTime date = File.GetLastWriteTime(Application.ExecutablePath);
            tpVersion.Text = string.Format(Properties.Resources.aboutSoftwareVersion, Application.ProductVersion,
                                           date.ToString("dd.MM.yyyy HH:mm"));

            CreateFileList();
            Cursor.Current = saveCursor;
        }

        private void CreateFileList()
        {
            lvModuleInfo.Items.Clear();
            string[] names = null;

            try
            {
                // Each GetNames key is a relative folder that is paired with the matching
                // directory below. An exception from loading or from any folder skips the
                // remaining folders but keeps rows already added, and shows one error box.
                beltatra.Cfg.HashMap hashes = beltatra.Cfg.HashMap.LoadHashes();
                names = hashes.GetNames("Bin");
                AddFilesToList(Directories.Common.Bin, names);
                names = hashes.GetNames("Xsd");
                AddFilesToList(Directories.Common.Xsd, names);
                names = hashes.GetNames(@"Xsd\ed");
                AddFilesToList(Path.Combine(Directories.Common.Xsd, "ed"), names);
                names = hashes.GetNames(@"Xsd\iso20022");
                AddFilesToList(Path.Combine(Directories.Common.Xsd, "iso20022"), names);
                names = hashes.GetNames(@"Xsd\iso20022\tslc");
                AddFilesToList(Path.Combine(Directories.Common.Xsd, @"iso20022\tslc"), names);
                names = hashes.GetNames("Hlp");
                AddFilesToList(Directories.Common.Hlp, names);
            }
            catch (Exception ex)
            {
                ErrorBox.Show(ex, Properties.Resources.aboutReadingModulesList, true);
            }
        }

        private void AddFilesToList(string strPath, string[] FileNames)
        {
            // A null or empty name list adds nothing; each name is joined to strPath and becomes
            // one three-column row.
            if (FileNames != null && FileNames.Length > 0)
            {
                foreach (string fileName in FileNames)
                    lvModuleInfo.Items.Add(new ListViewItem(getFileInfo(Path.Combine(strPath, fileName))));
            }
        }

        /// <summary>
        /// Returns name, date and version; any entry not reached before an exception stays null.
        /// The error is logged only if it happens before getVersion is set. A failed Assembly.Load,
        /// as for schema or help files, leaves the version empty without logging.
        /// </summary>
        private string[] getFileInfo(string fileName)
        {
            string[] aInfo = new string[3];
            var getVersion = false;

            try
            {
                aInfo[0] = Path.GetFileName(fileName);
                aInfo[1] = File.GetLastWriteTime(fileName).ToShortDateString();
                getVersion = true;
                string[] nameInfo = Assembly.Load(Path.GetFileNameWithoutExtension(fileName)).FullName.Split(",".ToCharArray());
                nameInfo = nameInfo[1].Split("=".ToCharArray());
                aInfo[2] = nameInfo[1];
            }
            catch (Exception ex)
            {
                if (!getVersion)
                    ObvezaLog.Print(LogMsgTypes.BaseLevelLog, Text, ex.Message);
            }

            return aInfo;
        }

        private void RepositionControls()
        {
            btnDetail.Text = AboutBoxState.Short ? Properties.Resources.Full : Properties.Resources.Brief;
            btnSave.Visible = !AboutBoxState.Short;
            lvModuleInfo.Visible = !AboutBoxState.Short;
            // Brief mode hides the list and save button and uses a client height of 300; full mode
            // uses 400.
            ClientSize = new Size(ClientSize.Width, AboutBoxState.Short ? 300 : 400);
        }

        public static void Execute()
        {
            var t = new AboutBox();
            t.ShowDialog();
        }

        private void btnDetail_Click(object sender, EventArgs e)
        {
            // The toggled value is static, so the next AboutBox opens in the same mode.
            AboutBoxState.Short = !AboutBoxState.Short;
            RepositionControls();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            var saveFileDlg = LocalizedSaveFileDialog.Create();

            saveFileDlg.FileName = "beltatra.info";
            saveFileDlg.CheckPathExists = true;
            saveFileDlg.DefaultExt = "info";
            saveFileDlg.Filter = @"Info files (*.info)|*.info|All files (*.*)|*.*";
            saveFileDlg.FilterIndex = 0;
            if (saveFileDlg.ShowDialog(this) != DialogResult.OK)
                return;

            // The extra overwrite confirmation runs only under Mono and only if the chosen file
            // exists; Cancel aborts the save.
            if (RuntimeChecker.IsRunningOnMono() &&
                File.Exists(saveFileDlg.FileName) &&
                obveza.Common.Ui.Forms.MsgBox.Show((IWin32Window)this, string.Format(Properties.Resources.stgCntrlOverwriteFileQuestion, saveFileDlg.FileName), Properties.Resources.uiSave, MessageBoxButtons.OKCancel, MessageBoxIcon.None) == DialogResult.Cancel)
                return;

            // The file is overwritten, not appended, and encoded in code page 1251. Sections go in
            // this order: system info, a blank line with a heading, one tab-separated row per
            // module, then disk info. The rows exist even in brief mode, because the list is
            // filled in the constructor.
            using (var f = new StreamWriter(saveFileDlg.FileName, false, Encoding.GetEncoding(1251)))
            {
                writeSysInfo(f);
                f.WriteLine("\r\n" + Properties.Resources.aboutModulesInfo);
                foreach (ListViewItem lvItem in lvModuleInfo.Items)
                    f.WriteLine("{0}\t{1}\t{2}", lvItem.SubItems[0].Text, lvItem.SubItems[1].Text, lvItem.SubItems[2].Text);

                writeDiskInfo(f);
            }
        }
        private void writeDiskInfo(StreamWriter sw)
        {
            sw.WriteLine("\r\nDisks: ");
            var allDrives = DriveInfo.GetDrives();
            // Writes the drive count before the per-drive blocks.
            sw.WriteLine(allDrives.Length);
            foreach (var di in allDrives)
            {
                sw.WriteLine("\r\nDrive {0} {1}; ", di.Name, di.DriveType);
                // Label, format and space values are read only for ready drives, because DriveInfo
                // throws for these properties on a drive that is not ready.
                if (di.IsReady)
                {
                    sw.WriteLine("label: {0}; {1}", di.VolumeLabel, di.DriveFormat);
                    sw.WriteLine("Avl space {0} bytes", di.AvailableFreeSpace);
                    sw.WriteLine("Total avl space {0} bytes", di.TotalFreeSpace);
                    sw.WriteLine("Total size {0} bytes ", di.TotalSize);
                }
            }
            // A lone "." line closes the disk section.
            sw.WriteLine(".");
        }

        private void AboutBox_Closed(object sender, EventArgs e)
        {
            // Saved on close and read by the next constructor.
            AboutBoxState.Position = Location;
        }

        private void writeSysInfo(StreamWriter sw)
        {
            // Each Get call writes its own section to sw in the order called.
            LinuxSystemInformation lsi = new LinuxSystemInformation(sw);
            lsi.GetCommonInfo();
            lsi.GetFrameworkInfo();
            lsi.GetSystemInfo();
            lsi.GetWoW64();
            lsi.GetMemoryStatus();
            lsi.GetProcessInfo();
        }

        private static class AboutBoxState
        {
            /// <summary>
            /// Defaults to true, so the first opening in a process is brief.
            /// </summary>
            public static bool Short { get; set; } = true;

            public static Point Position { get; set; } = Point.Empty;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AboutBox));
            this.pbCbr = new System.Windows.Forms.PictureBox();
            this.pnlButtons = new GradientPanel();
            this.btnClose = new GradientButton();
            this.btnDetail = new GradientButton();
            this.btnSave = new GradientButton();
            this.tpProduct = new TextPanel();
            this.tpVersion = new TextPanel();
            this.tpCopyright = new TextPanel();
            this.lvModuleInfo = new System.Windows.Forms.ListView();
            this.chFileName = new System.Windows.Forms.ColumnHeader();
            this.chFileDate = new System.Windows.Forms.ColumnHeader();
            this.chVersion = new System.Windows.Forms.ColumnHeader();
            this.tpTitle = new GradientPanel();
            ((System.ComponentModel.ISupportInitialize)(this.pbCbr)).BeginInit();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // pbCbr
            // 
            this.pbCbr.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.pbCbr, "pbCbr");
            this.pbCbr.Name = "pbCbr";
            this.pbCbr.TabStop = false;
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnClose);
            this.pnlButtons.Controls.Add(this.btnDetail);
            this.pnlButtons.Controls.Add(this.btnSave);
            this.pnlButtons.Cursor = System.Windows.Forms.Cursors.Arrow;
            resources.ApplyResources(this.pnlButtons, "pnlButtons");
            this.pnlButtons.Icon = null;
            this.pnlButtons.LikeCaptionBar = false;
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.ShowLogo = false;
            this.pnlButtons.WrapText = false;
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.BackColor = System.Drawing.SystemColors.Control;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = false;
            // 
            // btnDetail
            // 
            this.btnDetail.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.btnDetail, "btnDetail");
            this.btnDetail.Name = "btnDetail";
            this.btnDetail.UseVisualStyleBackColor = false;
            this.btnDetail.Click += new System.EventHandler(this.btnDetail_Click);
            // 
            // btnSave
            // 
            this.btnSave.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // tpProduct
            // 
            resources.ApplyResources(this.tpProduct, "tpProduct");
            this.tpProduct.Name = "tpProduct";
            this.tpProduct.ShadowSize = 2;
            this.tpProduct.WrapText = false;
            // 
            // tpVersion
            // 
            resources.ApplyResources(this.tpVersion, "tpVersion");
            this.tpVersion.Name = "tpVersion";
            this.tpVersion.ShadowSize = 2;
            this.tpVersion.WrapText = false;
            // 
            // tpCopyright
            // 
            resources.ApplyResources(this.tpCopyright, "tpCopyright");
            this.tpCopyright.Name = "tpCopyright";
            this.tpCopyright.ShadowSize = 2;
            this.tpCopyright.WrapText = false;
            // 
            // lvModuleInfo
            // 
            resources.ApplyResources(this.lvModuleInfo, "lvModuleInfo");
            this.lvModuleInfo.BackColor = System.Drawing.SystemColors.Control;
            this.lvModuleInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvModuleInfo.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chFileName,
            this.chFileDate,
            this.chVersion});
            this.lvModuleInfo.FullRowSelect = true;
            this.lvModuleInfo.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvModuleInfo.HideSelection = false;
            this.lvModuleInfo.Name = "lvModuleInfo";
            this.lvModuleInfo.UseCompatibleStateImageBehavior = false;
            this.lvModuleInfo.View = System.Windows.Forms.View.Details;
            // 
            // chFileName
            // 
            resources.ApplyResources(this.chFileName, "chFileName");
            // 
            // chFileDate
            // 
            resources.ApplyResources(this.chFileDate, "chFileDate");
            // 
            // chVersion
            // 
            resources.ApplyResources(this.chVersion, "chVersion");
            // 
            // tpTitle
            // 
            this.tpTitle.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.tpTitle, "tpTitle");
            this.tpTitle.Icon = ((System.Drawing.Icon)(resources.GetObject("tpTitle.Icon")));
            this.tpTitle.LikeCaptionBar = false;
            this.tpTitle.Name = "tpTitle";
            this.tpTitle.ShowLogo = true;
            this.tpTitle.WrapText = false;
            // 
            // AboutBox
            // 
            this.AcceptButton = this.btnClose;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnClose;
            this.ControlBox = false;
            this.Controls.Add(this.tpTitle);
            this.Controls.Add(this.pbCbr);
            this.Controls.Add(this.tpCopyright);
            this.Controls.Add(this.tpVersion);
            this.Controls.Add(this.tpProduct);
            this.Controls.Add(this.pnlButtons);
            this.Controls.Add(this.lvModuleInfo);
            this.KeyPreview = true;
            this.Name = "AboutBox";
            this.ShowInTaskbar = false;
            this.Closed += new System.EventHandler(this.AboutBox_Closed);
            ((System.ComponentModel.ISupportInitialize)(this.pbCbr)).EndInit();
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
