/*
 * The constructor builds the menu, the toolbar and five storage tabs, and gives the window to
 * ChangeBusinessDayPresenter. OnLoad restores the saved bounds and each list's options and then
 * raises OperFormLoad; OnShown loads each storage's data; FormClosing saves the bounds and options
 * back. Menu commands create an ED504 or ED540 and store it in the input storage, send the rows
 * selected in the input list through EdSendingController, change the processing date through the
 * presenter, and open or close the message and gate monitor windows.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using obveza.Logs;
using obveza.Tools;
using obveza.Tools.Extensions;
using obveza.Ufebs;
using obveza.Ufebs.Enums;
using syvelio.Ufebs;
using syvelio.Ufebs.Serialization;
using beltatra.Cfg.ConfigMappers;
using beltatra.Common.UI;
using beltatra.Gate.UI;
using beltatra.Mon;
using beltatra.Oper.EdSending;
using beltatra.Oper.Properties;
using beltatra.Stg;
using beltatra.Usr;

namespace beltatra.Oper
{
    /// <summary>
    /// The operator's main window: the operator's storages, each in its own tab and refreshed as
    /// the gates change them, and the operator's screens opened from the menu and toolbar.
    /// </summary>
    public class OperForm : BaseMainForm, IOperForm
    {
        /// <summary>
        /// Section of the user's options that holds the window bounds and each list's settings.
        /// </summary>
        private const string SectionName = "Oper";

        private readonly ChangeBusinessDayPresenter _dayPresenter = new ChangeBusinessDayPresenter();
        private readonly TabControl tabStorages = new TabControl();
        private readonly ToolStripStatusLabel sbpProcDate = new ToolStripStatusLabel();
        private ToolStripMenuItem miMessages;
        private ToolStripMenuItem miGates;
        private StgControl ctrInp;
        private StgControl[] storageControls;

        public event EventHandler OperFormLoad;

        public OperForm()
        {
            InitializeComponent();
            Icon = beltatraRes.TitleIcon;
            ApplicationIcon.Icon = Icon;
            // The presenter receives the window before it loads, so it can subscribe to
            // OperFormLoad in time.
            _dayPresenter.SetForm(this);
        }

        /// <summary>
        /// Runs the window until it closes; an error that escapes it is shown, not lost.
        /// </summary>
        public static void Run()
        {
            try
            {
                Application.Run(new OperForm());
            }
            catch (Exception exception)
            {
                ErrorBox.Show(exception, true);
            }
        }

        /// <summary>
        /// The stored file name of a message, from its author, its date (yyyy-MM-dd) and number.
        /// </summary>
        public static string MakeFileName(string author, string date, string no)
        {
            return StorageAttributes.MakeFileName(author, Input.StrToDate(date), no);
        }

        /// <summary>
        /// Shows the operational day; the day may change on a gate's thread.
        /// </summary>
        public void SetOperationalDay(string date)
        {
            if (InvokeRequired)
            {
                // BeginInvoke does not wait, so the label changes later, on the window's thread.
                BeginInvoke(new Action<string>(SetOperationalDay), date);
                return;
            }
            sbpProcDate.Text = string.Format(Resources.operProcDate, date);
        }

        private void InitializeComponent()
        {
            Text = beltatraRes.Title + " - " + Resources.operOperator;
            Name = "OperForm";
            ClientSize = new System.Drawing.Size(900, 600);

            var menu = new MenuStrip();
            var toolBar = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
            var miFile = AddMenu(menu, Resources.operMenuFile);
            AddItem(miFile, toolBar, Resources.operMenuExit, (s, e) => Close());
            var miDocuments = AddMenu(menu, Resources.operMenuDocuments);
            toolBar.Items.Add(new ToolStripSeparator());
            AddItem(miDocuments, toolBar, Resources.operMenuNewEd504, (s, e) => procNewEd(new ED504Form(null)));
            AddItem(miDocuments, toolBar, Resources.operMenuNewEd540, (s, e) => procNewEd(new ED540Form(null)));
            AddItem(miDocuments, toolBar, Resources.operMenuSend, (s, e) => procSend());
            AddItem(miDocuments, null, Resources.operMenuViewFile, (s, e) => FileBrowser.Browse());
            var miService = AddMenu(menu, Resources.operMenuService);
            AddItem(miService, null, Resources.operMenuProcDate, (s, e) => procProcDate());
            var miView = AddMenu(menu, Resources.operMenuView);
            toolBar.Items.Add(new ToolStripSeparator());
            miMessages = AddItem(miView, toolBar, Resources.operMenuMessages, (s, e) => procMessages());
            miGates = AddItem(miView, toolBar, Resources.operMenuGates, (s, e) => procGates());

            storageControls = new[] { BeltatraStg.Storages.Input, BeltatraStg.Storages.Accept, BeltatraStg.Storages.Send,
                BeltatraStg.Storages.Receive, BeltatraStg.Storages.Ticket }.Select(AddStorage).ToArray();
            ctrInp = storageControls[0];
            tabStorages.Dock = DockStyle.Fill;

            var statusBar = new StatusStrip();
            statusBar.Items.Add(sbpProcDate);

            Controls.Add(tabStorages);
            Controls.Add(toolBar);
            Controls.Add(menu);
            Controls.Add(statusBar);
            MainMenuStrip = menu;
            MinimumSize = ctrInp.MinimumSize;
            FormClosing += OperForm_FormClosing;
        }

        private static ToolStripMenuItem AddMenu(MenuStrip menu, string text)
        {
            var item = new ToolStripMenuItem(text);
            menu.Items.Add(item);
            return item;
        }

        /// <summary>
        /// A menu command, also on the toolbar when one is given.
        /// </summary>
        private static ToolStripMenuItem AddItem(ToolStripMenuItem menu, ToolStrip toolBar, string text, EventHandler click)
        {
            var item = new ToolStripMenuItem(text, null, click);
            menu.DropDownItems.Add(item);
            // The toolbar text drops mnemonic ampersands and trailing dots: "&Send..." becomes
            // "Send".
            toolBar?.Items.Add(new ToolStripButton(text.Replace("&", string.Empty).TrimEnd('.'), null, click));
            return item;
        }

        /// <summary>
        /// Each list takes in the gates' changes as they come; a hidden one shows them when its tab
        /// is opened.
        /// </summary>
        private StgControl AddStorage(IStorageForGui storage)
        {
            var control = new StgControl { Storage = storage, Dock = DockStyle.Fill, PrintEnabled = false, IsActive = true };
            var page = new TabPage(storage.Name);
            page.Controls.Add(control);
            tabStorages.TabPages.Add(page);
            return control;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            var position = UserOptions.ParseParamString(BeltatraUsr.Options.Get(SectionName, "FormPosition", "100,100,900,600"));
            // Bounds are applied only when exactly four numbers were parsed; the default places
            // the window at 100,100 with a size of 900 by 600.
            if (position.Length == 4)
                SetBounds(position[0], position[1], position[2], position[3]);
            foreach (var control in storageControls)
                control.ApplyOptionsControl(SectionName, control.Storage.NickName);

            OperFormLoad?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Data is loaded once the window is already visible.
            foreach (var control in storageControls)
                control.LoadData();
        }

        private void OperForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Bounds are saved only in the normal state, so a maximized or minimized size never
            // becomes the next start position.
            if (WindowState == FormWindowState.Normal)
                BeltatraUsr.Options.Set(SectionName, "FormPosition", UserOptions.MergeParamString(new[] { Left, Top, Width, Height }));
            foreach (var control in storageControls)
                control.StoreOptionsControl(SectionName, control.Storage.NickName);
            // The monitor windows close together with the main window.
            MsgView.Done();
            GateMonitorForm.Done();
        }

        /// <summary>
        /// A message made in its form goes to the input storage, where it waits to be sent.
        /// </summary>
        private void procNewEd(BaseEsidForm form)
        {
            // The form is disposed whether or not it closed with OK.
            using (form)
            {
                if (form.ShowDialog(this) != DialogResult.OK)
                    return;

                var ed = form.Document;
                var attrs = BeltatraStg.Storages.Input.CreateAttributes();
                // The storage attributes are copied from the message; it is marked as entered,
                // with input as its source.
                attrs.DocType = ed.edType;
                attrs.EDNo = ed.EDNo;
                attrs.EDDate = ed.EDDate;
                attrs.EDAuthor = ed.EDAuthor;
                attrs.State = DocState.Entered;
                attrs.Source = DocSource.Input;
                using (var stream = new MemoryStream())
                {
                    // The message is serialized into memory, and the storage receives its bytes
                    // together with the attributes.
                    new EDSerializer().Serialize(stream, ed);
                    BeltatraStg.Storages.Input.Insert(stream.ToArray(), attrs);
                }
                ObvezaLog.Print(LogMsgTypes.Information, Resources.operOperator,
                    string.Format(Resources.operDocumentCreated, BaseDocType.GetTypeName(ed.edType), ed.EDNo, ed.EDDate));
            }
        }

        private void procSend()
        {
            var keys = ctrInp.SelectedKeys;
            // With nothing selected, keys is null and nothing is sent.
            if (keys != null)
                new EdSendingController(Text).Dispatch(keys);
        }

        private void procProcDate()
        {
            using (var dialog = new ProcDateDialog(OperatorConfigMapper.Processing.ProcessingDateAsString))
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    _dayPresenter.ChangeDay(dialog.ProcDate.ToGostDateString());
            }
        }

        private void procMessages()
        {
            // Each call toggles the window; the callback unchecks the menu item when the window is
            // closed some other way.
            if (MsgView.IsInited)
                MsgView.Done();
            else
                MsgView.Init(this, (s, e) => miMessages.Checked = false);
            // The check mark follows the actual state after the toggle, not the click.
            miMessages.Checked = MsgView.IsInited;
        }

        private void procGates()
        {
            if (GateMonitorForm.IsInited)
                GateMonitorForm.Done();
            else
                GateMonitorForm.Init(this, (s, e) => miGates.Checked = false);
            miGates.Checked = GateMonitorForm.IsInited;
        }
    }
}
