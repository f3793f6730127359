/*
 * Shows a report as numbered fragments in a virtual, single-column list and lets the user page
 * through them, save, print, search and switch between table and detail views. The form holds no
 * report data of its own: the fragment list, the current index NomerEl, the fragment count and the
 * input stream live in the static DocBrowser. Navigation handlers move NomerEl, pass that fragment
 * to ShowString and then call ChangeStateBtns to update the buttons. The static Viewer reference
 * is how Table, the load handler and the navigation methods reach the form, so it has to point at
 * the open instance. Window bounds, view mode and font are read from the "DocBrowser" options
 * section on Load and written back on Closing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using obveza.Ufebs;
using obveza.Common.Ui.Forms;
using obveza.Tools;
using beltatra.Usr;

namespace beltatra.Common.UI
{
	internal class DocBrowserForm : Form
	{
        private IContainer components;
        private ToolStrip toolBar;
        private ToolStripButton toolBarBtnExit;
        private ToolStripButton toolBarBtnFont;
        private ImageList imageList;
        private ToolStripButton toolBarBtnBack;
        private ToolStripButton toolBarBtnNext;
        internal ToolStripButton toolBarBtnTable;
        internal ToolStripButton toolBarBtnDetail;
        private ToolStripButton toolBarBtnBegin;
        private ToolStripButton toolBarBtnEnd;
        private AMS.TextBox.IntegerTextBox atbNomerEl;
        private ToolStripSeparator toolBarBtnSep1;
        private ToolStripButton toolBarBtnSave;
        private ToolStripSeparator toolBarBtnSep2;
        private ToolStripSeparator toolBarBtnSep3;
        private ToolStripSeparator toolBarBtnSep4;
        internal ToolStripButton toolBarBtnPrint;
        public ListView listView;
        private ToolStripButton toolBarBtnSearch;
        private ColumnHeader columnHeader1;
        /// <summary>
        /// Lines of the fragment now on screen. listView_RetrieveVirtualItem indexes it directly,
        /// so it must hold the new array before VirtualListSize changes.
        /// </summary>
        public string[] arrStr;
        /// <summary>
        /// Holds only the most recently opened search window; procWinSearch replaces it on each
        /// call.
        /// </summary>
        private FormSearchDialog FindPanel;

	    /// <summary>
	    /// Read only in ChangeStateBtns, together with the user role, so a change takes effect on
	    /// the next ChangeStateBtns call.
	    /// </summary>
	    internal static bool PrintEnabled { get; set; } = true;
        /// <summary>
        /// Shared instance used by Table, the load handler and the navigation methods;
        /// DocBrowser_Closed sets it back to null.
        /// </summary>
        internal static DocBrowserForm Viewer { get; set; } = null;
        /// <summary>
        /// Reads and writes go through Viewer, so it must be assigned before use; ChangeStateBtns
        /// reads the stored setting instead while Viewer is null.
        /// </summary>
        internal static bool Table
        {
			get
			{
                return Viewer.toolBarBtnTable.Checked;
            }
			set
			{
                Viewer.toolBarBtnTable.Checked = value;
            }
		}
		/// <summary>
		/// ChangeStateBtns can run here before Viewer points at this form, which is why it has a
		/// branch that reads the TableView option directly. The font set here is replaced on Load
		/// when the stored font settings parse.
		/// </summary>
		internal DocBrowserForm()
        {
			InitializeComponent();

            // задаём начальное значение шрифта
            _fontDialog.Font = new Font("Courier New", 10, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));

			Icon = beltatraRes.TitleIcon;
			Text = beltatra.Common.UI.Properties.Resources.docViewingMess;
			ChangeStateBtns();
		}
        /// <summary>
        /// Field initializers run before the constructor body, so the dialog already exists when
        /// the constructor assigns its starting font.
        /// </summary>
        private readonly LocalizedFontDialog _fontDialog = new LocalizedFontDialog();
        private readonly SaveFileDialog _saveFileDialog = LocalizedSaveFileDialog.Create();
        private void ApplyOptions()
		{
			// Any failure here, including a null Viewer when Table is set, is swallowed and skips
			// the remaining settings, so the font may stay at its default.
			try
			{
			    // Position is "Left,Top,Width,Height"; the default "200,100,800,600" gives Left
			    // 200, Top 100, Width 800, Height 600. Any other count of values keeps the
			    // designer bounds.
			    int[] rectPos = UserOptions.ParseParamString(BeltatraUsr.Options.Get("DocBrowser", "Position", "200,100,800,600"));
                if (rectPos.Length == 4) // если параметр Position не отсутствует
                {
                    //размеры формы
                    Left = rectPos[0];
                    Top = rectPos[1];
                    Width = rectPos[2];
                    Height = rectPos[3];
                }
                //вид просмотра
                DocBrowserForm.Table = Convert.ToBoolean(BeltatraUsr.Options.Get("DocBrowser", "TableView", "false"));
                //шрифт
                // кириллица должна соответствовать DEFAULT_CHARSET
				string strFName = BeltatraUsr.Options.Get("DocBrowser", "FontFamily", "Courier New");
	            // Parsed with the current culture, as StoreOptions writes it with Size.ToString(),
	            // so the value round-trips when it is written and read under the same culture.
	            float nFSize = (float)Convert.ToDouble(BeltatraUsr.Options.Get("DocBrowser", "FontSize", "10"));
	            // FontStyle is a flags enum, so a stored "Bold, Italic" parses back into both
	            // bits.
	            FontStyle eFStyle = (FontStyle)Enum.Parse(typeof(FontStyle), BeltatraUsr.Options.Get("DocBrowser", "FontStyle", "Regular"));
                Font f = new Font(strFName, nFSize, eFStyle);
				listView.Font = f;
			}
			catch{}
		}

        /// <summary>
        /// Bounds are saved only in the normal window state, so closing while maximized or
        /// minimized leaves the previously stored position in place.
        /// </summary>
        private void StoreOptions()
		{
			//размеры и положение формы
            if (WindowState != FormWindowState.Minimized && WindowState != FormWindowState.Maximized)//если окно не свёрнуто или не развёрнуто
			{
                // Same Left, Top, Width, Height order that ApplyOptions reads back by index.
                var position = new [] { Left, Top, Width, Height };
                BeltatraUsr.Options.Set("DocBrowser", "Position", UserOptions.MergeParamString(position));
            }

            //вид просмотра
			BeltatraUsr.Options.Set("DocBrowser", "TableView", Table.ToString());
			//шрифт
			BeltatraUsr.Options.Set("DocBrowser", "FontFamily", listView.Font.FontFamily.Name.ToString());
			BeltatraUsr.Options.Set("DocBrowser", "FontSize", listView.Font.Size.ToString());
			BeltatraUsr.Options.Set("DocBrowser", "FontStyle", listView.Font.Style.ToString());
		}

        /// <summary>
        /// Wired to the form, the toolbar and the list, so Escape closes and Ctrl+F opens a new
        /// search window wherever focus is among them.
        /// </summary>
        private void DocBrowserForm_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				e.Handled = true;
				Close();
			}
			else if (e.KeyCode == Keys.F && e.Control == true)
			{
				procWinSearch();
			}

		}

        /// <summary>
        /// Runs before the form is first shown. ApplyOptions sets Table through Viewer, so Viewer
        /// must already point at this form.
        /// </summary>
        private void DocBrowser_Load(object sender, EventArgs e)
        {
            ApplyOptions();
            // The single column is sized to the longest report line, so the full width of the text
            // can be reached.
            Viewer.listView.Columns[0].Width = FormHelpers.GetTextWidth(Viewer.listView, DocBrowser.MaximalString);
        }
        private void DocBrowser_Closed(object sender, System.EventArgs e)
        {
            try
            {
                // Closed runs after Closing: Closing has already closed the stream and deleted
                // temporary files; here the shared report data is released and the stream
                // reference nulled.
                Viewer = null;
                DocBrowser.arrStrRep.Clear();
                if (DocBrowser.streamInData != null)
                {
                    DocBrowser.streamInData.Close();
                    DocBrowser.streamInData = null;
                }
                DocBrowser.FreeMemory();
            }
            catch { }
        }
        private void DocBrowserForm_Closing(System.Object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Options are stored before the list is cleared, while the current font is still
                // on listView.
                StoreOptions(); //запись параметров в XML-файл

                if (DocBrowser.streamInData != null) DocBrowser.streamInData.Close();
                DocBrowser.DelAllTmpFile();
                Viewer.listView.Clear();
            }
            catch { }
        }

		/// <summary>
		/// Keeps a reference to the caller's array rather than a copy, then redraws from it.
		/// </summary>
		internal void ShowString(string[] arrayStr)
        {
            arrStr = arrayStr;
			ShowString();
		}
		internal void ShowString()
        {
			//смена состояния кнопок
			ChangeStateBtns();

            // Dropping the size to 0 first makes the virtual list fetch its items again, even when
            // the new fragment has the same number of lines as the old one.
            Viewer.listView.VirtualListSize = 0;
            // Setting the size makes the list request its visible rows through
            // RetrieveVirtualItem, which reads arrStr.
            Viewer.listView.VirtualListSize = arrStr.Length;
            Viewer.listView.Columns[0].Width = FormHelpers.GetTextWidth(Viewer.listView, DocBrowser.MaximalString);
        }
        private void RefreshText()
        {
            // A null or empty stream leaves the current text as it is.
            if (DocBrowser.streamInData != null && DocBrowser.streamInData.Length > 0) DocBrowser.ShowStream(DocBrowser.streamInData, false, false);
        }
        private void toolBar_ButtonClick(object sender, ToolStripItemClickedEventArgs e)
        {
            // The case numbers are positions in toolBar.Items, separators included (1, 4, 6, 9 are
            // separators). Reordering or inserting items in InitializeComponent shifts every case.
            switch (toolBar.Items.IndexOf(e.ClickedItem))
            {
                case 0:
                    procExit();
                    break;
                case 2:
                    procSave();
                    break;
                case 3:
                    procPrint();
                    break;
                case 5:
                    procCaseFont();
                    break;
                case 7:
                    procPacketTable();
                    break;
                case 8:
                    procPacketDetail();
                    break;
                case 10:
                    procBegin();
                    break;
                case 11:
                    procBackDoc();
                    break;
                case 12:
                    procNextDoc();
                    break;
                case 13:
                    procEnd();
                    break;
                // Index 14 is the last toolbar item, the search button, which does the same as
                // Ctrl+F.
                case 14:
                    this.procWinSearch();
                    break;
            }
        }
		#region Обработка кнопок
		private void procExit(){ Close();}
        /// <summary>
        /// The same dialog object is reused on every save for the life of the form.
        /// </summary>
        private void procSave()
		{
            if (_saveFileDialog.ShowDialog() != DialogResult.OK)
                return;
            if (string.IsNullOrEmpty(_saveFileDialog.FileName))
                return;
            
            // Only on Mono does the form ask before overwriting an existing file itself. Cancel
            // aborts the save.
            if (RuntimeChecker.IsRunningOnMono())
            {
                if (File.Exists(_saveFileDialog.FileName))
                {
                    if (
                        MsgBox.Show(this,
                            string.Format(
                                beltatra.Common.UI.Properties.Resources.stgCntrlOverwriteFileQuestion,
                                _saveFileDialog.FileName),
                            beltatra.Common.UI.Properties.Resources.uiSave,
                            MessageBoxButtons.OKCancel, MessageBoxIcon.None) == DialogResult.Cancel)
                        return;
                }
            }
            try
            {
                // Writes arrStrRep, which holds every fragment and not just the one on screen.
                DocBrowser.SaveArrReports(_saveFileDialog.FileName, DocBrowser.arrStrRep);
            }
            catch(Exception ex)
            {
                // Write failures are shown to the user and not passed on to the caller.
                ErrorBox.Show(ex, true);
            }
        }
        private void procPrint()
        {
            // Both paths work from DocBrowser.strRepName, not from the lines in the list.
            // PrintWithPreview chooses between preview and direct printing.
            if (DocBrowser.PrintWithPreview) BeltatraPrint.preview(DocBrowser.strRepName, true);
            else BeltatraPrint.print(DocBrowser.strRepName, true);
        }
		private void procCaseFont()
        {

            // The dialog opens on the font currently in use.
            _fontDialog.Font = listView.Font;
            // Only fixed-pitch fonts are offered, so report columns stay aligned.
            _fontDialog.FixedPitchOnly = true;            
            
            if (_fontDialog.ShowDialog() == DialogResult.OK)
            {
                // Only OK changes the list font; Cancel leaves it as it is.
                listView.Font = _fontDialog.Font;
            }

			// The column is re-measured against MaximalString in the current font, even when the
			// dialog was cancelled.
			Viewer.listView.Columns[0].Width = FormHelpers.GetTextWidth(Viewer.listView, DocBrowser.MaximalString);
		}
        private void procPacketTable()
        {
			// The check marks are set before RefreshText so Table already reports the new mode
			// when the text is rebuilt.
			toolBarBtnDetail.Checked = false;
            toolBarBtnTable.Checked = true;

			RefreshText ();
			// ChangeStateBtns reads Table back, so the two check marks stay opposite.
			ChangeStateBtns();
		}
		private void procPacketDetail()
        {
			toolBarBtnTable.Checked = false;
            toolBarBtnDetail.Checked = true;
			
			RefreshText ();
			ChangeStateBtns();
		}
		private void procBackDoc()
        {
			// No bounds check here. Back is only enabled while NomerEl is not 0 (see
			// ChangeStateBtns), so it never goes below the first fragment.
			DocBrowser.NomerEl--;
			// With an empty fragment list, NomerEl still changes but nothing new is shown.
			if (DocBrowser.arrStrRep.Count > 0)
                Viewer.ShowString((string[]) DocBrowser.arrStrRep[DocBrowser.NomerEl]);
			
			ChangeStateBtns();
		}
        //переход на следующий документ
		private void procNextDoc()
        {
			// Next is only enabled while NomerEl is not arrCount - 1, which keeps the index inside
			// arrStrRep.
			DocBrowser.NomerEl++;
			if (DocBrowser.arrStrRep.Count > 0)
                Viewer.ShowString((string[]) DocBrowser.arrStrRep[DocBrowser.NomerEl]);
			
			ChangeStateBtns();
		}
		private void procEnd()
        {
			// Jumps to the last index. With five fragments, NomerEl becomes 4 and the number box
			// shows 5.
			DocBrowser.NomerEl = DocBrowser.arrStrRep.Count - 1;
			if (DocBrowser.arrStrRep.Count > 0)
                Viewer.ShowString( (string[]) DocBrowser.arrStrRep[DocBrowser.NomerEl]);
			
			ChangeStateBtns();
		}
		private void procBegin()
        {
			// Index 0 is the first fragment, shown as 1 in the number box.
			DocBrowser.NomerEl = 0;
			if (DocBrowser.arrStrRep.Count > 0)
                Viewer.ShowString((string[]) DocBrowser.arrStrRep[DocBrowser.NomerEl]);
			
			ChangeStateBtns();
		}
        private void procWinSearch()
        {
            // Each call opens a new search window; the previous one is not closed here.
            FindPanel = new FormSearchDialog();
            FindPanel.Activate();
            FindPanel.Show();
        }
		#endregion
		/// <summary>
		/// Метод управления активной/пассивной индикацией кнопок
		/// </summary>
		private void ChangeStateBtns()
		{
            // Viewer can still be null when the constructor calls this, so the check mark then
            // comes from the stored TableView option and not from the Table property.
            if (Viewer != null)
            {
                toolBarBtnTable.Checked = Table;
                toolBarBtnDetail.Checked = !toolBarBtnTable.Checked;
            }
            else
            {
                toolBarBtnTable.Checked = Convert.ToBoolean(BeltatraUsr.Options.Get("DocBrowser", "TableView", "false"));
                toolBarBtnDetail.Checked = !toolBarBtnTable.Checked;
            }
			// Print stays disabled for the Viewer and Archiver roles regardless of PrintEnabled.
			toolBarBtnPrint.Enabled = PrintEnabled && 
                BeltatraUsr.Role != obveza.Tools.UserRole.Viewer &&
                BeltatraUsr.Role != obveza.Tools.UserRole.Archiver; 
			// The number box accepts input only when there is more than one fragment to choose
			// from.
			atbNomerEl.Enabled = DocBrowser.arrCount > 1;
            // NomerEl is 0-based and the box is 1-based: NomerEl 2 is shown as "3".
            atbNomerEl.Text = (DocBrowser.NomerEl + 1).ToString();
            // frg decides whether table and detail views can be switched at all.
            toolBarBtnTable.Enabled = toolBarBtnDetail.Enabled = DocBrowser.frg;
            toolBarBtnNext.Enabled =
            toolBarBtnBack.Enabled =
            toolBarBtnBegin.Enabled =
            toolBarBtnEnd.Enabled = DocBrowser.arrCount > 1;
			
            // These two lines reassign all four buttons by position. With arrCount 3: NomerEl 0
            // disables only Back and Begin, NomerEl 2 disables only Next and End, and NomerEl 1
            // enables all four. With arrCount 1 and NomerEl 0, all four are off.
            toolBarBtnBack.Enabled = toolBarBtnBegin.Enabled = DocBrowser.NomerEl != 0; //пред. страницы есть?
            toolBarBtnNext.Enabled = toolBarBtnEnd.Enabled = DocBrowser.NomerEl != DocBrowser.arrCount - 1; //след. страницы есть?
		}
        private void atbNomerEl_KeyDown(object sender, KeyEventArgs e)
        {
			if (e.KeyCode == Keys.Return)
			{
                // An empty box falls through to the error message below.
                if (!string.IsNullOrEmpty(atbNomerEl.Text))
                {
					//число задало верное значение?
                    int nomer = Convert.ToInt32(atbNomerEl.Text);
                    // Accepted input is 1 to arrCount. For example, 3 shows arrStrRep[2]. Anything
                    // else shows a message and restores the current number.
                    if (nomer > 0 && nomer <= DocBrowser.arrCount)
                    {
                        //ОК, отобразим нужный документ
                        DocBrowser.NomerEl = nomer - 1;
                        Viewer.ShowString((string[]) DocBrowser.arrStrRep[DocBrowser.NomerEl]);
                        return;
                    }
                }
                    
                //ошибка, фрагмент отчета не существует
                MsgBox.Show(beltatra.Common.UI.Properties.Resources.docFragmentNotExistsText, beltatra.Common.UI.Properties.Resources.docFragmentChoiseCaption, 
                    MessageBoxButtons.OK, MessageBoxIcon.None);
                // Puts the box back to the 1-based number of the fragment still shown, so rejected
                // input does not stay visible.
                atbNomerEl.Text = (DocBrowser.NomerEl + 1).ToString();

	        }
	        else if (e.KeyCode == Keys.Escape)
	        {
				// The number box is not wired to DocBrowserForm_KeyDown, so it handles Escape
				// itself.
				Close();
	        }

        }

        

        private void DocBrowserForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Only the most recent search window is tracked, so only that one is closed with the
            // viewer.
            FindPanel?.Close();
        }

        private void listView_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            // ItemIndex stays below arrStr.Length because VirtualListSize is set from that same
            // array in ShowString.
            e.Item = GetLVI(arrStr[e.ItemIndex]);
        }
        /// <summary>
        /// Each report line becomes a single-column item. A new item is built on every request,
        /// since nothing here caches items.
        /// </summary>
        private ListViewItem GetLVI(string str)
        {
            return new ListViewItem(str);
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer-owned components, such as imageList, before the base form
            // cleans up.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// The order passed to toolBar.Items.AddRange fixes the indices that toolBar_ButtonClick
        /// switches on. The list runs in virtual mode, so it gets its rows only through
        /// listView_RetrieveVirtualItem, and its header is hidden so the single column reads as
        /// plain text. KeyDown on the toolbar, the list and the form all go to
        /// DocBrowserForm_KeyDown, while the number box has its own handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocBrowserForm));
            this.toolBar = new System.Windows.Forms.ToolStrip();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.toolBarBtnExit = new System.Windows.Forms.ToolStripButton();
            this.toolBarBtnSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolBarBtnSave = new System.Windows.Forms.ToolStripButton();
            this.toolBarBtnPrint = new System.Windows.Forms.ToolStripButton();
            this.toolBarBtnSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolBarBtnFont = new System.Windows.Forms.ToolStripButton();
            this.toolBarBtnSep3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolBarBtnTable = new System.Windows.Forms.ToolStripButton();
            this.toolBarBtnDetail = new System.Windows.Forms.ToolStripButton();
            this.toolBarBtnSep4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolBarBtnBegin = new System.Windows.Forms.ToolStripButton();
            this.toolBarBtnBack = new System.Windows.Forms.ToolStripButton();
            this.toolBarBtnNext = new System.Windows.Forms.ToolStripButton();
            this.toolBarBtnEnd = new System.Windows.Forms.ToolStripButton();
            this.toolBarBtnSearch = new System.Windows.Forms.ToolStripButton();
            this.atbNomerEl = new AMS.TextBox.IntegerTextBox();
            this.listView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.toolBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolBar
            // 
            resources.ApplyResources(this.toolBar, "toolBar");
            this.toolBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolBar.ImageList = this.imageList;
            this.toolBar.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.toolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolBarBtnExit,
            this.toolBarBtnSep1,
            this.toolBarBtnSave,
            this.toolBarBtnPrint,
            this.toolBarBtnSep2,
            this.toolBarBtnFont,
            this.toolBarBtnSep3,
            this.toolBarBtnTable,
            this.toolBarBtnDetail,
            this.toolBarBtnSep4,
            this.toolBarBtnBegin,
            this.toolBarBtnBack,
            this.toolBarBtnNext,
            this.toolBarBtnEnd,
            this.toolBarBtnSearch});
            this.toolBar.Name = "toolBar";
            this.toolBar.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolBar_ButtonClick);
            this.toolBar.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DocBrowserForm_KeyDown);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            this.imageList.Images.SetKeyName(2, "");
            this.imageList.Images.SetKeyName(3, "");
            this.imageList.Images.SetKeyName(4, "");
            this.imageList.Images.SetKeyName(5, "");
            this.imageList.Images.SetKeyName(6, "");
            this.imageList.Images.SetKeyName(7, "");
            this.imageList.Images.SetKeyName(8, "");
            this.imageList.Images.SetKeyName(9, "");
            this.imageList.Images.SetKeyName(10, "");
            this.imageList.Images.SetKeyName(11, "");
            // 
            // toolBarBtnExit
            // 
            resources.ApplyResources(this.toolBarBtnExit, "toolBarBtnExit");
            this.toolBarBtnExit.Name = "toolBarBtnExit";
            // 
            // toolBarBtnSep1
            // 
            resources.ApplyResources(this.toolBarBtnSep1, "toolBarBtnSep1");
            this.toolBarBtnSep1.Name = "toolBarBtnSep1";
            // 
            // toolBarBtnSave
            // 
            resources.ApplyResources(this.toolBarBtnSave, "toolBarBtnSave");
            this.toolBarBtnSave.Name = "toolBarBtnSave";
            // 
            // toolBarBtnPrint
            // 
            resources.ApplyResources(this.toolBarBtnPrint, "toolBarBtnPrint");
            this.toolBarBtnPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolBarBtnPrint.Name = "toolBarBtnPrint";
            // 
            // toolBarBtnSep2
            // 
            resources.ApplyResources(this.toolBarBtnSep2, "toolBarBtnSep2");
            this.toolBarBtnSep2.Name = "toolBarBtnSep2";
            // 
            // toolBarBtnFont
            // 
            resources.ApplyResources(this.toolBarBtnFont, "toolBarBtnFont");
            this.toolBarBtnFont.Name = "toolBarBtnFont";
            // 
            // toolBarBtnSep3
            // 
            resources.ApplyResources(this.toolBarBtnSep3, "toolBarBtnSep3");
            this.toolBarBtnSep3.Name = "toolBarBtnSep3";
            // 
            // toolBarBtnTable
            // 
            resources.ApplyResources(this.toolBarBtnTable, "toolBarBtnTable");
            this.toolBarBtnTable.Name = "toolBarBtnTable";
            // 
            // toolBarBtnDetail
            // 
            resources.ApplyResources(this.toolBarBtnDetail, "toolBarBtnDetail");
            this.toolBarBtnDetail.Name = "toolBarBtnDetail";
            // 
            // toolBarBtnSep4
            // 
            resources.ApplyResources(this.toolBarBtnSep4, "toolBarBtnSep4");
            this.toolBarBtnSep4.Name = "toolBarBtnSep4";
            // 
            // toolBarBtnBegin
            // 
            resources.ApplyResources(this.toolBarBtnBegin, "toolBarBtnBegin");
            this.toolBarBtnBegin.Name = "toolBarBtnBegin";
            // 
            // toolBarBtnBack
            // 
            resources.ApplyResources(this.toolBarBtnBack, "toolBarBtnBack");
            this.toolBarBtnBack.Name = "toolBarBtnBack";
            // 
            // toolBarBtnNext
            // 
            resources.ApplyResources(this.toolBarBtnNext, "toolBarBtnNext");
            this.toolBarBtnNext.Name = "toolBarBtnNext";
            // 
            // toolBarBtnEnd
            // 
            resources.ApplyResources(this.toolBarBtnEnd, "toolBarBtnEnd");
            this.toolBarBtnEnd.Name = "toolBarBtnEnd";
            // 
            // toolBarBtnSearch
            // 
            resources.ApplyResources(this.toolBarBtnSearch, "toolBarBtnSearch");
            this.toolBarBtnSearch.Name = "toolBarBtnSearch";
            // 
            // atbNomerEl
            // 
            resources.ApplyResources(this.atbNomerEl, "atbNomerEl");
            this.atbNomerEl.AllowNegative = false;
            this.atbNomerEl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.atbNomerEl.DigitsInGroup = 0;
            this.atbNomerEl.Flags = 65536;
            this.atbNomerEl.MaxDecimalPlaces = 0;
            this.atbNomerEl.MaxWholeDigits = 7;
            this.atbNomerEl.Name = "atbNomerEl";
            this.atbNomerEl.Prefix = "";
            this.atbNomerEl.RangeMax = new decimal(new int[] {
            9999999,
            0,
            0,
            0});
            this.atbNomerEl.RangeMin = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.atbNomerEl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.atbNomerEl_KeyDown);
            // 
            // listView
            // 
            resources.ApplyResources(this.listView, "listView");
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.listView.FullRowSelect = true;
            this.listView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listView.HideSelection = false;
            this.listView.Name = "listView";
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.Details;
            this.listView.VirtualMode = true;
            this.listView.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.listView_RetrieveVirtualItem);
            this.listView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DocBrowserForm_KeyDown);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // DocBrowserForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.listView);
            this.Controls.Add(this.atbNomerEl);
            this.Controls.Add(this.toolBar);
            this.MinimizeBox = false;
            this.Name = "DocBrowserForm";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.DocBrowserForm_Closing);
            this.Closed += new System.EventHandler(this.DocBrowser_Closed);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DocBrowserForm_FormClosed);
            this.Load += new System.EventHandler(this.DocBrowser_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DocBrowserForm_KeyDown);
            this.toolBar.ResumeLayout(false);
            this.toolBar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
