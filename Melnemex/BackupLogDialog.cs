/*
 * Shows a Windows Forms dialog that collects a backup folder, a From/To date range and a clear
 * checkbox. Callers set and read these through properties that wrap the controls directly, so no
 * other state is kept. Pressing OK closes the dialog with OK only when the folder validates.
 * Cancel closes it through its own DialogResult and the form's CancelButton, and one ValueChanged
 * handler keeps the two pickers ordered.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using obveza.Common.Ui.Forms;



namespace beltatra.MELNEMEX
{
    /// <summary>
    /// Collects a folder, a date range and a clear flag, which callers read through the properties.
    /// </summary>
    public class BackupLogDialog : BaseForm
    {
        private IContainer components;
        private DirectoryBox dbDir;
        private CheckBox chbClear;
        private ErrorProvider epDir;
        private ImageList imageList;
        private DateTimePicker dtTo;
        private DateTimePicker dtFrom;
        private Label label1;
        private Label label2;
        private Panel panelDates;
        private Button bOK;
        private Button bCancel;

        public BackupLogDialog()
        {
            InitializeComponent();
            // A form that has just been constructed has no parent control yet, so this check
            // centers the dialog on screen.
            if (this.Parent == null) this.StartPosition = FormStartPosition.CenterScreen;
        }
        /// <summary>
        /// Disabling the panel disables both pickers and their labels at once.
        /// </summary>
        public bool DatesEnabled
        {
            get { return panelDates.Enabled; }
            set { panelDates.Enabled = value; }
        }
        /// <summary>
        /// Setting this later than DateTo is clamped back by the picker handler, so order matters:
        /// with From 1 and To 5, setting From 7 and then To 9 ends at 5..9, while setting To first
        /// keeps 7..9.
        /// </summary>
        public DateTime DateFrom
        {
            get { return dtFrom.Value; }
            set { dtFrom.Value = value; }
        }
        public DateTime DateTo
        {
            get { return dtTo.Value; }
            set { dtTo.Value = value; }
        }
        public string Dir
        {
            get { return dbDir.Directory; }
            set { dbDir.Directory = value; }
        }
        public bool DoClear
        {
            get { return chbClear.Checked; }
            set { chbClear.Checked = value; }
        }
        public bool DoClearEnabled
        {
            get { return chbClear.Enabled; }
            set { chbClear.Enabled = value; }
        }
        /// <summary>
        /// bOK carries no DialogResult: the form closes only when this handler sets OK for a good
        /// folder, so a bad folder keeps the dialog open.
        /// </summary>
        private void OnBackupClick(object sender, EventArgs e)
        {
            // The empty check runs first, so an empty folder gets its own message instead of the
            // does-not-exist one.
            if (string.IsNullOrEmpty(Dir))
            {
                MsgBox.Show(
                    MELNEMEX.Properties.Resources.melnemexFolderNotDefined,
                    MELNEMEX.Properties.Resources.melnemexUploadingCaption,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                this.DialogResult = DialogResult.None;
                return;
            }
            if (!Directory.Exists(Dir))
            {
                MsgBox.Show(
                    MELNEMEX.Properties.Resources.melnemexFolderNotExists,
                    MELNEMEX.Properties.Resources.melnemexUploadingCaption,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                this.DialogResult = DialogResult.None;
                return;
            }
            this.DialogResult = DialogResult.OK;
        }
        /// <summary>
        /// Shared by both pickers, this keeps From no later than To by pulling the changed picker
        /// back to the other's value. That assignment raises ValueChanged again, and the second
        /// pass finds the values equal and stops.
        /// </summary>
        private void dtTo_ValueChanged(object sender, EventArgs e)
        {
            DateTimePicker dt = (DateTimePicker)sender;
            // Only one of the two tests can match, because the sender is a single picker.
            if (dt.Equals(dtFrom))
            {
                // CompareTo compares the full DateTime including time of day, which the Short
                // format hides, so two pickers showing the same day can still be clamped.
                if (dt.Value.CompareTo(dtTo.Value) > 0) dt.Value = dtTo.Value;
            }
            if (dt.Equals(dtTo))
            {
                if (dt.Value.CompareTo(dtFrom.Value) < 0) dt.Value = dtFrom.Value;
            }
        }
        protected override void Dispose(bool disposing)
        {
            // components owns imageList and epDir, so disposing it releases them too.
            if (disposing && (this.components != null))
                this.components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout and text come from the resource file through ApplyResources. Both pickers are
        /// wired to the same handler.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(BackupLogDialog));
            dbDir = new DirectoryBox();
            imageList = new ImageList(components);
            chbClear = new CheckBox();
            epDir = new ErrorProvider(components);
            dtTo = new DateTimePicker();
            dtFrom = new DateTimePicker();
            label1 = new Label();
            label2 = new Label();
            panelDates = new Panel();
            bOK = new Button();
            bCancel = new Button();
            ((ISupportInitialize)(epDir)).BeginInit();
            panelDates.SuspendLayout();
            SuspendLayout();
            // 
            // dbDir
            // 
            resources.ApplyResources(dbDir, "dbDir");
            dbDir.Description = MELNEMEX.Properties.Resources.logBackupDialogDescr;
            dbDir.Directory = "";
            epDir.SetIconAlignment(dbDir, ((ErrorIconAlignment)(resources.GetObject("dbDir.IconAlignment"))));
            dbDir.Label = MELNEMEX.Properties.Resources.logBackupDialogLabel;
            dbDir.MarkChecked = true;
            dbDir.MarkEnabled = false;
            dbDir.MarkVisible = false;
            dbDir.Name = "dbDir";
            dbDir.TextBoxOffset = 190;
            dbDir.Type = DirectoryBox.DirectoryBoxType.Text;
            // 
            // imageList
            // 
            imageList.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            imageList.TransparentColor = Color.Transparent;
            imageList.Images.SetKeyName(0, "save.ico");
            imageList.Images.SetKeyName(1, "exit_crest.ico");
            // 
            // chbClear
            // 
            resources.ApplyResources(chbClear, "chbClear");
            epDir.SetIconAlignment(chbClear, ((ErrorIconAlignment)(resources.GetObject("chbClear.IconAlignment"))));
            chbClear.ImageList = imageList;
            chbClear.Name = "chbClear";
            chbClear.UseMnemonic = false;
            chbClear.UseVisualStyleBackColor = true;
            // 
            // epDir
            // 
            epDir.ContainerControl = dbDir;
            // 
            // dtTo
            // 
            dtTo.Format = DateTimePickerFormat.Short;
            resources.ApplyResources(dtTo, "dtTo");
            dtTo.Name = "dtTo";
            dtTo.Tag = MELNEMEX.Properties.Resources.logBackupSelectOperDate;
            dtTo.ValueChanged += new EventHandler(dtTo_ValueChanged);
            // 
            // dtFrom
            // 
            dtFrom.Format = DateTimePickerFormat.Short;
            resources.ApplyResources(dtFrom, "dtFrom");
            dtFrom.Name = "dtFrom";
            dtFrom.Tag = MELNEMEX.Properties.Resources.logBackupSelectOperDate;
            dtFrom.ValueChanged += new EventHandler(dtTo_ValueChanged);
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // panelDates
            // 
            panelDates.Controls.Add(label2);
            panelDates.Controls.Add(label1);
            panelDates.Controls.Add(dtFrom);
            panelDates.Controls.Add(dtTo);
            resources.ApplyResources(panelDates, "panelDates");
            panelDates.Name = "panelDates";
            // 
            // bOK
            // 
            resources.ApplyResources(bOK, "bOK");
            bOK.Name = "bOK";
            bOK.UseVisualStyleBackColor = true;
            bOK.Click += new EventHandler(OnBackupClick);
            // 
            // bCancel
            // 
            resources.ApplyResources(bCancel, "bCancel");
            bCancel.DialogResult = DialogResult.Cancel;
            bCancel.Name = "bCancel";
            bCancel.UseVisualStyleBackColor = true;
            // 
            // BackupLogDialog
            // 
            AutoScaleMode = AutoScaleMode.None;
            CancelButton = bCancel;
            resources.ApplyResources(this, "$this");
            Controls.Add(bCancel);
            Controls.Add(bOK);
            Controls.Add(panelDates);
            Controls.Add(dbDir);
            Controls.Add(chbClear);
            FormBorderStyle = FormBorderStyle.Sizable;
            MinimizeBox = false;
            MaximizeBox = false;
            Name = "BackupLogDialog";            
            ((ISupportInitialize)(epDir)).EndInit();
            panelDates.ResumeLayout(false);
            panelDates.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
