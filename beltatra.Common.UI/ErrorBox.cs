/*
 * Shows a modal error, warning or information dialog built from an exception or plain strings,
 * logging the message first if asked. The public Show overloads turn their input into action, text
 * and stack strings and all pass them to one private Show. That method logs, builds the form,
 * looks for an owner form and shows the box modally. ErrorBoxState is static and shared, so each
 * new box opens in the brief or full mode and at the position the previous box left. In full mode,
 * Save writes the shown fields to a text file.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

using obveza.Common.Ui.Forms;
using obveza.Logs;
using obveza.Tools;
using obveza.Tools.Extensions;
using obveza.Tools.UserTools;

using beltatra.Common.UI.ExtendedControls;
using Res = beltatra.Common.UI.Properties.Resources;

namespace beltatra.Common.UI
{
	///<summary>Displays pretty error message box with handy features</summary>
	public class ErrorBox : Form
    {
		#region ErrorBoxState

		/// <summary>
		/// Shared by every ErrorBox in the process, so detail mode and last position carry over
		/// from one box to the next.
		/// </summary>
		private static class ErrorBoxState
		{
			/// <summary>
			/// True means brief mode. btnDetail_Click flips it and RepositionControls reads it, so
			/// the setting outlives any single box.
			/// </summary>
			public static bool Short { get; set; } = true;

			/// <summary>
			/// Point.Empty means no box has been closed yet, and the constructor then centers on
			/// screen.
			/// </summary>
			public static Point Position { get; set; } = Point.Empty;
		}
		#endregion

		private IContainer components = null;
		private GradientPanel pnlButtons;
		private TextPanel tpSource;
		private TextPanel tpAction;
		private TextPanel tpText;
		private TextPanel tpStack;
		private GradientButton btnDetail;
		private GradientButton btnClose;
		private GradientButton btnSave;
		private GradientPanel tpTitle;
		private ToolTip toolTip;
		private Panel TitlePanel;
		private SplitContainer ContentSplitContainer;

		/// <summary>
		/// Day.month.year with 24-hour time, for example "05.03.2021 14:07:09". It is only read by
		/// btnSave_Click.
		/// </summary>
		private readonly string _registrationMoment;

		/// <summary>
		/// Takes an explicit stack string and no defaults, then reorders the arguments for the
		/// private Show.
		/// </summary>
		public static void Show(string action, string text, string stack, LogMsgTypes msgType, bool writeLog)
		{
			Show(msgType, action, text, stack, writeLog);
		}

		public static void Show(string action, string text, LogMsgTypes msgType = LogMsgTypes.Error, bool writeLog = true)
		{
			// The stack comes from MakeStackString, so its top lines are ErrorBox's own frames
			// (MakeStackString, then this overload) before the caller's frames.
			Show(msgType, action, text, MakeStackString(), writeLog);
		}

		public static void Show(string text, LogMsgTypes msgType = LogMsgTypes.Error, bool writeLog = true)
		{
			// The action is null, so the action panel shows nothing.
			Show(msgType, null, text, MakeStackString(), writeLog);
		}

		/// <summary>
		/// Action becomes "Source:TargetSite"; a null TargetSite leaves just "Source:".
		/// </summary>
		public static void Show(Exception e, bool writeLog = true)
		{
			var action = string.Format("{0}:{1}", e.Source, e.TargetSite);
			Show(e, action, writeLog);
		}

		public static void Show(Exception e, string action, bool writeLog = true)
		{
			string text, stack;
			// Text and stack both come from the Parse extension, while the action is the caller's
			// string.
			e.Parse(out text, out stack);
			Show(LogMsgTypes.Error, action, text, stack, writeLog);
		}

		public static void Show(Exception e, string action, LogMsgTypes msgType)
		{
			string text, stack;
			e.Parse(out text, out stack);
			// Unlike the other exception overloads, this one always logs, and the caller picks the
			// message type.
			Show(msgType, action, text, stack, true);
		}

		/// <summary>
		/// Exception maps to the Asterisk icon, and any value not listed maps to Question.
		/// </summary>
		private static Icon LogMsgTypes2SystemIcon(LogMsgTypes msgType)
		{
			switch (msgType)
			{
				case LogMsgTypes.Error:
					return SystemIcons.Error;

				case LogMsgTypes.Information:
					return SystemIcons.Information;

				case LogMsgTypes.Warning:
					return SystemIcons.Warning;

				case LogMsgTypes.Exception:
					return SystemIcons.Asterisk;

				default:
					return SystemIcons.Question;
			}
		}

		/// <summary>
		/// One "Type.Method" per line, newline-separated, starting with this method's own frame.
		/// </summary>
		private static string MakeStackString()
		{
			var sb = new StringBuilder();
			// Frame 0 is skipped over nothing and file info is requested, but only the type and
			// method names are written.
			var st = new StackTrace(0, true);
			for (var j = 0; j < st.FrameCount; j++)
			{
				var mb = st.GetFrame(j).GetMethod();
				sb.AppendFormat("{0}.{1}\n", mb.ReflectedType.ToString(), mb.Name);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Writes the log before showing the dialog, so the entry exists even if the dialog is
		/// dismissed or fails.
		/// </summary>
		private static void Show(LogMsgTypes msgType, string action, string text, string stack, bool writeLog)
		{
			if (writeLog)
				WriteLog(action, text, msgType);

			// The constructor reads the shared state and beeps before anything appears.
			var box = new ErrorBox(msgType, action, text, stack);
			Form activeForm = null;
			// Keeps the last top-level form in OpenForms as owner, not necessarily the focused
			// one; stays null when none is open.
			for (var j = 0; j < Application.OpenForms.Count; j++)
			{
				// Every open form is checked, and the last top-level one found is the one kept.
				if (Application.OpenForms[j].TopLevel)
					activeForm = Application.OpenForms[j];
			}

			try
			{
				if (activeForm != null)
				{
					// Blocks until the box closes. btnClose carries DialogResult.OK and is both
					// the Accept and the Cancel button, so Enter, Esc or a click closes it.
					box.ShowDialog(activeForm);
					return;
				}
			}
			catch(InvalidOperationException)
			{
				// happens when called in non-ui thread
			}
			// Reached when no top-level form exists or the owned call threw, so the box still
			// appears without an owner.
			box.ShowDialog();
		}

		#region Logging

		public static void WriteLog(string action, string text, LogMsgTypes msgType)
		{
			ObvezaLog.Print(msgType, action, text);
		}

		public static void WriteLog(string action, string text)
		{
			// Always logs as Information and prefixes the action with the application name, so the
			// action "Load" in an application named "App" is logged as "App:Load".
			ObvezaLog.Print(LogMsgTypes.Information, ApplicationState.Name + ':' + action, text);
		}

		public static void WriteLog(Exception e)
		{
			// Source, TargetSite, Message and StackTrace fill the resource format's slots {0} to
			// {3} in that order. The logged action is e.Source.
			var text = string.Format(Res.errBoxLogString,
				e.Source,
				e.TargetSite,
				e.Message,
				e.StackTrace);
			WriteLog(e.Source, text, LogMsgTypes.Error);
		}

		#endregion

		protected ErrorBox(LogMsgTypes msgType, string action, string text, string stack)
		{
			// InitializeComponent sets FormBorderStyle again afterwards, so the designer value
			// replaces this one.
			FormBorderStyle = FormBorderStyle.FixedDialog;

			InitializeComponent();
			tpTitle.LikeCaptionBar = true;
			// This icon is replaced below by the one that matches the message type.
			tpTitle.Icon = beltatraRes.TitleIcon;
			tpTitle.ShowLogo = false;

			// Captured when the box is built, so a saved report shows when the error appeared, not
			// when it was saved.
			_registrationMoment = DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss");

			// Exception and any other type fall through to the trace title.
			if (msgType == LogMsgTypes.Error)
				tpTitle.Text = Res.errBoxError;
			else if(msgType == LogMsgTypes.Warning)
				tpTitle.Text = Res.errBoxWarning;
			else if(msgType == LogMsgTypes.Information)
				tpTitle.Text = Res.errBoxInfo;
			else
				tpTitle.Text = Res.errBoxTrace;

			// The source panel always shows the application name, whatever produced the error.
			tpSource.Text = ApplicationState.Name;
			tpAction.Text = action;
			tpText.Text = text;
			tpStack.Text = stack;

			// Uses the same mapping that chooses the title text, but Exception gets its own icon
			// here while it shares the trace title.
			tpTitle.Icon = LogMsgTypes2SystemIcon(msgType);

			// Position is only written in ErrorBox_Closing, so it stays empty until the first box
			// in the process has closed.
			if (ErrorBoxState.Position.IsEmpty)
			{
				StartPosition = FormStartPosition.CenterScreen;
			}
			else
			{
				Location = ErrorBoxState.Position;
			}

			// Applies the shared mode before the box is first shown.
			RepositionControls();
			Console.Beep();
		}

		/// <summary>
		/// Adapts controls to current 'detail' mode
		/// </summary>
		private void RepositionControls()
		{
			// Brief mode collapses the stack panel and hides Save; the button label names the
			// other mode.
			btnDetail.Text = ErrorBoxState.Short ? Res.Full : Res.Brief;

			// Save is only reachable in full mode, so a saved report is always made while the
			// stack panel is visible.
			btnSave.Visible = !ErrorBoxState.Short;

			// Collapsing Panel2 hides the stack panel and gives its space to the message text.
			ContentSplitContainer.Panel2Collapsed = ErrorBoxState.Short;

			// Forces an immediate repaint so the toggle shows without waiting for the message
			// loop.
			Invalidate();
			Update();
		}

		#region Event handlers

		private void ErrorBox_Closing(object sender, CancelEventArgs e)
		{
			// Remembered so the next box opens where this one was closed.
			ErrorBoxState.Position = Location;
		}

		/// <summary>
		/// The cached brush is sized to the panel's client rectangle at creation time, so it has to
		/// be rebuilt after a resize.
		/// </summary>
		LinearGradientBrush brButtons = null;
		private void pnlButtons_Paint(object sender, PaintEventArgs e)
		{
			if (brButtons == null)
				brButtons = new LinearGradientBrush(pnlButtons.ClientRectangle, SystemColors.Control, SystemColors.ControlLightLight, LinearGradientMode.Vertical);
			// For example, after the panel grows from 300 to 400 px wide, the resize handler drops
			// the old brush and this paint builds one spanning the full 400 px.
			e.Graphics.FillRectangle(brButtons, pnlButtons.ClientRectangle);
		}

		/// <summary>
		/// Dropping the brush here makes the next paint create one for the new size.
		/// </summary>
		private void pnlButtons_Resize(object sender, EventArgs e)
		{
			if (brButtons != null)
			{
				brButtons.Dispose();
				brButtons = null;
			}
		}

		private void btnDetail_Click(object sender, EventArgs e)
		{
			// The toggled mode stays static, so later boxes open in the same mode.
			ErrorBoxState.Short = !ErrorBoxState.Short;
			// Changes the layout of the open box straight away, and later boxes start in the same
			// mode.
			RepositionControls();
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			// The suggested file name is "beltatra.error", and the ".error" extension is added
			// when the user types none.
			var dialog = LocalizedSaveFileDialog.Create();
			dialog.FileName = "beltatra.error";
			dialog.CheckPathExists = true;
			dialog.DefaultExt = "error";
			dialog.Filter = "Error files (*.error)|*.error|All files (*.*)|*.*";
			dialog.FilterIndex = 0;
			dialog.OverwritePrompt = true;

			// If the dialog is cancelled, nothing is written.
			if (dialog.ShowDialog(this) != DialogResult.OK)
				return;

			// On Mono an explicit overwrite question is asked; elsewhere OverwritePrompt on the
			// dialog covers it.
			if (RuntimeChecker.IsRunningOnMono() && File.Exists(dialog.FileName))
				if(MsgBox.Show(this,
					string.Format(Res.stgCntrlOverwriteFileQuestion, dialog.FileName), Common.UI.Properties.Resources.uiSave, MessageBoxButtons.OKCancel, MessageBoxIcon.None) == DialogResult.Cancel)
					return;

			// Overwrites rather than appends; the report is five lines built from resource format
			// strings.
			using (var sw = new StreamWriter(dialog.FileName, false, Encoding.GetEncoding(1251)))
			{
				// The first line holds the product name and the moment the box was built.
				sw.WriteLine(Res.errBoxLine1, beltatraRes.Product, _registrationMoment);
				// The machine name and current user name identify where the error happened.
				sw.WriteLine(Res.errBoxLine2, Environment.MachineName, UserTools.CurrentUserName);
				sw.WriteLine(Res.errBoxLine3, tpSource.Text, tpAction.Text);
				// The text is read back from the panels, so the file matches what the box
				// displayed.
				sw.WriteLine(Res.errBoxLine4, tpText.Text);
				// The stack is written from its panel as shown.
				sw.WriteLine(Res.errBoxLine5, tpStack.Text);
			}
		}

		private void ErrorBox_Paint(object sender, PaintEventArgs e)
		{
			// Draws a red outset frame, then an inset one 2 px inside it; a 400x300 client gives
			// an inner rectangle of (2,2,396,296).
			var rc = ClientRectangle;
			// Drawn on every paint of the form, on top of the client area's edges.
			ControlPaint.DrawBorder(e.Graphics, rc, Color.Red, ButtonBorderStyle.Outset);
			rc.Inflate(-2,-2);
			ControlPaint.DrawBorder(e.Graphics, rc, Color.Red, ButtonBorderStyle.Inset);
		}

		#endregion Event handlers

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(beltatra.Common.UI.ErrorBox));
            this.tpSource = new beltatra.Common.UI.ExtendedControls.TextPanel();
            this.tpAction = new beltatra.Common.UI.ExtendedControls.TextPanel();
            this.tpText = new beltatra.Common.UI.ExtendedControls.TextPanel();
            this.tpStack = new beltatra.Common.UI.ExtendedControls.TextPanel();
            this.pnlButtons = new beltatra.Common.UI.ExtendedControls.GradientPanel();
            this.btnClose = new beltatra.Common.UI.ExtendedControls.GradientButton();
            this.btnDetail = new beltatra.Common.UI.ExtendedControls.GradientButton();
            this.btnSave = new beltatra.Common.UI.ExtendedControls.GradientButton();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.tpTitle = new beltatra.Common.UI.ExtendedControls.GradientPanel();
            this.TitlePanel = new System.Windows.Forms.Panel();
            this.ContentSplitContainer = new System.Windows.Forms.SplitContainer();
            this.pnlButtons.SuspendLayout();
            this.TitlePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ContentSplitContainer)).BeginInit();
            this.ContentSplitContainer.Panel1.SuspendLayout();
            this.ContentSplitContainer.Panel2.SuspendLayout();
            this.ContentSplitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // tpSource
            // 
            this.tpSource.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.tpSource, "tpSource");
            this.tpSource.Name = "tpSource";
            this.tpSource.ShadowSize = 2;
            this.toolTip.SetToolTip(this.tpSource, resources.GetString("tpSource.ToolTip"));
            this.tpSource.WrapText = false;
            // 
            // tpAction
            // 
            resources.ApplyResources(this.tpAction, "tpAction");
            this.tpAction.BackColor = System.Drawing.SystemColors.Control;
            this.tpAction.Name = "tpAction";
            this.tpAction.ShadowSize = 2;
            this.toolTip.SetToolTip(this.tpAction, resources.GetString("tpAction.ToolTip"));
            this.tpAction.WrapText = false;
            // 
            // tpText
            // 
            this.tpText.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.tpText, "tpText");
            this.tpText.Name = "tpText";
            this.tpText.ShadowSize = 2;
            this.toolTip.SetToolTip(this.tpText, resources.GetString("tpText.ToolTip"));
            this.tpText.WrapText = false;
            // 
            // tpStack
            // 
            this.tpStack.BackColor = System.Drawing.SystemColors.Control;
            this.tpStack.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.tpStack, "tpStack");
            this.tpStack.Name = "tpStack";
            this.tpStack.ShadowSize = 2;
            this.toolTip.SetToolTip(this.tpStack, resources.GetString("tpStack.ToolTip"));
            this.tpStack.WrapText = false;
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
            this.toolTip.SetToolTip(this.btnClose, resources.GetString("btnClose.ToolTip"));
            this.btnClose.UseVisualStyleBackColor = false;
            // 
            // btnDetail
            // 
            this.btnDetail.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.btnDetail, "btnDetail");
            this.btnDetail.Name = "btnDetail";
            this.toolTip.SetToolTip(this.btnDetail, resources.GetString("btnDetail.ToolTip"));
            this.btnDetail.UseVisualStyleBackColor = false;
            this.btnDetail.Click += new System.EventHandler(this.btnDetail_Click);
            // 
            // btnSave
            // 
            this.btnSave.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.toolTip.SetToolTip(this.btnSave, resources.GetString("btnSave.ToolTip"));
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // tpTitle
            // 
            this.tpTitle.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.tpTitle, "tpTitle");
            this.tpTitle.Icon = null;
            this.tpTitle.LikeCaptionBar = false;
            this.tpTitle.Name = "tpTitle";
            this.tpTitle.ShowLogo = true;
            this.tpTitle.WrapText = false;
            // 
            // TitlePanel
            // 
            this.TitlePanel.Controls.Add(this.tpSource);
            this.TitlePanel.Controls.Add(this.tpAction);
            resources.ApplyResources(this.TitlePanel, "TitlePanel");
            this.TitlePanel.Name = "TitlePanel";
            // 
            // ContentSplitContainer
            // 
            resources.ApplyResources(this.ContentSplitContainer, "splitContainer1");
            this.ContentSplitContainer.Name = "splitContainer1";
            // 
            // ContentSplitContainer.Panel1
            // 
            this.ContentSplitContainer.Panel1.Controls.Add(this.tpText);
            // 
            // ContentSplitContainer.Panel2
            // 
            this.ContentSplitContainer.Panel2.Controls.Add(this.tpStack);
            // 
            // ErrorBox
            // 
            this.AcceptButton = this.btnClose;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.btnClose;
            this.ControlBox = false;
            this.Controls.Add(this.ContentSplitContainer);
            this.Controls.Add(this.TitlePanel);
            this.Controls.Add(this.tpTitle);
            this.Controls.Add(this.pnlButtons);
            this.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ErrorBox";
            this.ShowInTaskbar = false;
            this.toolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.TopMost = true;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.ErrorBox_Closing);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ErrorBox_Paint);
            this.pnlButtons.ResumeLayout(false);
            this.TitlePanel.ResumeLayout(false);
            this.ContentSplitContainer.Panel1.ResumeLayout(false);
            this.ContentSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ContentSplitContainer)).EndInit();
            this.ContentSplitContainer.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// When disposing is true, the components container disposes what it owns, including
			// the tooltip, before the base Form cleans up its controls.
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
	}
}
