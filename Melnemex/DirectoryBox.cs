/*
 * Holds a folder path in a user control made of an optional checkbox, a label, a text box and a
 * browse button. Setting Type places the text box and fills the label from resources. The browse
 * button opens a folder dialog seeded from the text box or from the last folder chosen in any
 * instance. The checkbox enables or disables the path fields. The Enter and MouseHover events of
 * the child controls are raised again as the control's own events, and a tooltip shows the full
 * path when it does not fit.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using beltatra.MELNEMEX.Properties;
using obveza.Tools;

namespace beltatra.MELNEMEX
{
    /// <summary>
    /// Представляет элемент, в котором хранится имя каталога
    /// </summary>
    public class DirectoryBox : UserControl
    {
        #region Designer

        private Label label;
        private TextBox tbDir;
        private CheckBox chbMark;
        public Button btnBrowse;
        private Container components;

        /// <summary>
        /// Очистка используемых ресурсов.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Инициализация компонентов
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DirectoryBox));
            this.label = new System.Windows.Forms.Label();
            this.tbDir = new System.Windows.Forms.TextBox();
            this.chbMark = new System.Windows.Forms.CheckBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label
            // 
            this.label.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label, "label");
            this.label.Name = "label";
            this.label.UseMnemonic = false;
            this.label.Enter += new System.EventHandler(this.OnCtrlEnter);
            this.label.MouseHover += new System.EventHandler(this.OnCtrlHover);
            // 
            // tbDir
            // 
            resources.ApplyResources(this.tbDir, "tbDir");
            this.tbDir.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbDir.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.tbDir.Name = "tbDir";
            this.tbDir.Enter += new System.EventHandler(this.OnCtrlEnter);
            this.tbDir.MouseEnter += new System.EventHandler(this.tbDir_MouseEnter);
            this.tbDir.MouseLeave += new System.EventHandler(this.tbDir_MouseLeave);
            this.tbDir.MouseHover += new System.EventHandler(this.OnCtrlHover);
            // 
            // chbMark
            // 
            this.chbMark.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.chbMark, "chbMark");
            this.chbMark.Checked = true;
            this.chbMark.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbMark.Name = "chbMark";
            this.chbMark.UseVisualStyleBackColor = false;
            this.chbMark.CheckedChanged += new System.EventHandler(this.chbMark_CheckedChanged);
            // 
            // btnBrowse
            // 
            resources.ApplyResources(this.btnBrowse, "btnBrowse");
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            this.btnBrowse.Enter += new System.EventHandler(this.OnCtrlEnter);
            this.btnBrowse.MouseHover += new System.EventHandler(this.OnCtrlHover);
            // 
            // DirectoryBox
            // 
            this.Controls.Add(this.chbMark);
            this.Controls.Add(this.label);
            this.Controls.Add(this.tbDir);
            this.Controls.Add(this.btnBrowse);
            this.Name = "DirectoryBox";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        public DirectoryBox()
        {
            InitializeComponent();
            // This must run after InitializeComponent, because the Type setter touches tbDir and
            // label, which are null until then. It makes Input the default, so the label text and
            // offset come from the setter rather than from the designer resources.
            Type = DirectoryBoxType.Input;
        }

        #region Поля

        /// <summary>
        /// Backing field for Type. It only stores the value; the layout effects happen in the
        /// setter.
        /// </summary>
        DirectoryBoxType dbType;
        /// <summary>
        /// Stays null until the pointer first enters the text box.
        /// </summary>
        ToolTip tt; // для дополнительной подсказки о имени каталога

        /// <summary>
        /// Static, so the remembered folder is shared by every DirectoryBox in the process. It is
        /// null until a folder is confirmed in some dialog.
        /// </summary>
        private static class DirectoryBoxState
        {
            public static string LastDir { get; set; }
        }
        #endregion

        /// <summary>
        /// Тип каталога
        /// </summary>
        public enum DirectoryBoxType
        {
            /// <summary>
            /// Leaves the label text and text box offset as they currently are.
            /// </summary>
            Text = 0,
            Input = 1,
            Output = 2,
        }

        #region Методы
        /// <summary>
        /// Показать диалог выбора папки
        /// </summary>
        private void SelectFolder()
        {
            FolderBrowserDialog fd = LocalizedFolderBrowserDialog.Create();
            fd.RootFolder = Environment.SpecialFolder.Desktop;
            // A null Description is formatted as an empty string by String.Format.
            fd.Description = String.Format(Resources.melnemexSelectFolderDescr, Description);
            // An empty box falls back to the last folder chosen anywhere, which may still be null.
            fd.SelectedPath = (tbDir.Text == "" ? DirectoryBoxState.LastDir : tbDir.Text);
            // Only on OK are both the box and the shared last folder updated, by one chained
            // assignment with the same path.
            if (fd.ShowDialog(this) == DialogResult.OK)
                tbDir.Text = DirectoryBoxState.LastDir = fd.SelectedPath;
        }
        #endregion

        #region Обработчики событий
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            SelectFolder();
        }
        private void OnCtrlEnter(object sender, EventArgs e)
        {
            // Re-raises the event as this control's Enter, so subscribers see focus reaching any
            // child.
            OnEnter(e);
        }
        private void OnCtrlHover(object sender, EventArgs e)
        {
            // Re-raises the event as this control's MouseHover, so hovering any child counts as
            // hovering the control.
            OnMouseHover(e);
        }
        #endregion

        #region Свойства
        /// <summary>
        /// Тип каталога:
        /// Text - без подписи по типу
        /// Input - входной [по умолчанию]
        /// Output - выходной
        /// </summary>
        [Description("Тип каталога")]
        [Category("Appearance"), Browsable(true)]
        public DirectoryBoxType Type
        {
            get { return dbType; }
            set
            {
                dbType = value;
                // Switching back to Text keeps the previous label text and the 104 offset, because
                // nothing resets them.
                if (dbType != DirectoryBoxType.Text)
                {
                    TextBoxOffset = 104;
                    Label = dbType == DirectoryBoxType.Input ?  
                        Resources.melnemexEntry : 
                        Resources.melnemexExit;
                }
            }
        }

        /// <summary>
        /// Имя выбранного каталога
        /// </summary>
        [Description("Имя выбранного каталога")]
        [Category("Appearance"), Browsable(true)]
        public string Directory
        {
            get { return tbDir.Text; }
            set { tbDir.Text = value; }
        }

        /// <summary>
        /// Наименование каталога
        /// </summary>
        [Description("Наименование каталога")]
        [Category("Appearance"), Browsable(true)]
        public string Label
        {
            get { return label.Text; }
            set { label.Text = value; }
        }

        /// <summary>
        /// Отступ поля ввода пути от левого края элемента
        /// </summary>
        [Description("Отступ поля ввода от края элемента")]
        [Category("Appearance"), Browsable(true)]
        public int TextBoxOffset
        {
            get { return tbDir.Left; }
            set 
            { 
                // Width is computed from the old Right before Left moves, so the right edge stays
                // fixed. For example, Left 80 and Width 200 give Right 280; an offset of 104 gives
                // Width 176 and Right still 280.
                tbDir.Width = tbDir.Right - value;
                tbDir.Left = value;
                // The label fills the gap up to the text box minus 2 px; with label.Left 24 and
                // offset 104 its width is 78.
                label.Width = tbDir.Left - label.Left - 2;
            }
        }

        /// <summary>
        /// Описание назначения каталога
        /// </summary>
        [Description("Описание назначения каталога")]
        [Category("Appearance"), Browsable(true)]
        public string Description { get; set; }

        /// <summary>
        /// Признак отображения галочки
        /// </summary>
        [Description("Признак отображения галочки")]
        [Category("Appearance"), Browsable(true)]
        public bool MarkVisible
        {
            get { return chbMark.Visible; }
            set
            {
                chbMark.Visible = value;
                // 24 px leaves room for the checkbox; 2 px is used when it is hidden. The label
                // width is then recomputed so it still ends 2 px before the text box.
                label.Left = chbMark.Visible ? 24 : 2;
                label.Width = tbDir.Left - label.Left - 2;
            }
        }

        /// <summary>
        /// Признак доступности галочки
        /// </summary>
        [Description("Признак разрешения галочки")]
        [Category("Appearance"), Browsable(true)]
        public bool MarkEnabled
        {
            get { return chbMark.Enabled; }
            set { chbMark.Enabled = value; }
        }

        /// <summary>
        /// Выбрана галочка
        /// </summary>
        [Description("Состояние галочки")]
        [Category("Appearance"), Browsable(true)]
        public bool MarkChecked
        {
            get { return chbMark.Checked; }
            set { chbMark.Checked = value; }
        }

        /// <summary>
        /// Делает активными и неактивными элементы text box и btnBrowse
        /// </summary>
        private void chbMark_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking greys out the path fields, but Directory still returns the text.
            tbDir.Enabled = btnBrowse.Enabled = chbMark.Checked;
        }
        #endregion

        #region tooltip
        private void tbDir_MouseLeave(object sender, EventArgs e)
        {
            // The tooltip is only hidden if one has been created.
            if (tt != null)
                tt.Hide(tbDir);
        }

        private void tbDir_MouseEnter(object sender, EventArgs e)
        {
            if (tt == null)
                tt = new ToolTip();

            // The tooltip appears only when the measured text is wider than the box, meaning part
            // of the path is cut off.
            if (tbDir.CreateGraphics().MeasureString(tbDir.Text, tbDir.Font).Width > tbDir.Width)
                tt.Show(tbDir.Text, tbDir);
        }
        #endregion
    }
}
