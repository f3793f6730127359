/*
 * Builds a status strip of five icon panels for error, warning, info, trace and total, each set to
 * spring so they share the width, and exposes them through Panels for callers to fill in.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;



namespace beltatra.MELNEMEX
{
    /// <summary>
    /// Панель Состояния
    /// </summary>
    public class PanelsControl : UserControl
    {
        private IContainer components;
        private StatusBar statusBar;
        private StatusBarPanel statusBarPanelError;
        private StatusBarPanel statusBarPanelWarning;
        private StatusBarPanel statusBarPanelInfo;
        private StatusBarPanel statusBarPanelTrace;
        private StatusBarPanel statusBarPanelTotal;

        public PanelsControl()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
        }

        /// <summary>
        /// Returns the status bar's live collection, indexed in the order the panels were added:
        /// error 0, warning 1, info 2, trace 3, total 4.
        /// </summary>
        public StatusBar.StatusBarPanelCollection Panels
        {
            get { return statusBar.Panels; }
        }

        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit Dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PanelsControl));
            statusBar = new StatusBar();
            statusBarPanelError = new StatusBarPanel();
            statusBarPanelWarning = new StatusBarPanel();
            statusBarPanelInfo = new StatusBarPanel();
            statusBarPanelTrace = new StatusBarPanel();
            statusBarPanelTotal = new StatusBarPanel();
            ((ISupportInitialize)(statusBarPanelError)).BeginInit();
            ((ISupportInitialize)(statusBarPanelWarning)).BeginInit();
            ((ISupportInitialize)(statusBarPanelInfo)).BeginInit();
            ((ISupportInitialize)(statusBarPanelTrace)).BeginInit();
            ((ISupportInitialize)(statusBarPanelTotal)).BeginInit();
            SuspendLayout();
            // 
            // statusBar
            // 
            statusBar.Location = new Point(0, 0);
            statusBar.Name = "statusBar";
            statusBar.Panels.AddRange(new StatusBarPanel[] {
                                                               statusBarPanelError,
                                                               statusBarPanelWarning,
                                                               statusBarPanelInfo,
                                                               statusBarPanelTrace,
                                                               statusBarPanelTotal});
            statusBar.ShowPanels = true;
            statusBar.Size = new Size(657, 25);
            statusBar.TabIndex = 1;
            // 
            // statusBarPanelError
            // 
            statusBarPanelError.AutoSize = StatusBarPanelAutoSize.Spring;
            statusBarPanelError.Icon = ((Icon)(resources.GetObject("statusBarPanelError.Icon")));
            statusBarPanelError.Name = "statusBarPanelError";
            statusBarPanelError.ToolTipText = MELNEMEX.Properties.Resources.panelControlStatusBarPanelErrorToolTipText;
            statusBarPanelError.Width = 128;
            // 
            // statusBarPanelWarning
            // 
            statusBarPanelWarning.AutoSize = StatusBarPanelAutoSize.Spring;
            statusBarPanelWarning.Icon = ((Icon)(resources.GetObject("statusBarPanelWarning.Icon")));
            statusBarPanelWarning.Name = "statusBarPanelWarning";
            statusBarPanelWarning.ToolTipText = MELNEMEX.Properties.Resources.panelControlStatusBarPanelWarningToolTipText;
            statusBarPanelWarning.Width = 128;
            // 
            // statusBarPanelInfo
            // 
            statusBarPanelInfo.AutoSize = StatusBarPanelAutoSize.Spring;
            statusBarPanelInfo.Icon = ((Icon)(resources.GetObject("statusBarPanelInfo.Icon")));
            statusBarPanelInfo.Name = "statusBarPanelInfo";
            statusBarPanelInfo.ToolTipText = MELNEMEX.Properties.Resources.panelControlStatusBarPanelInfoToolTipText;
            statusBarPanelInfo.Width = 128;
            // 
            // statusBarPanelTrace
            // 
            statusBarPanelTrace.AutoSize = StatusBarPanelAutoSize.Spring;
            statusBarPanelTrace.Icon = ((Icon)(resources.GetObject("statusBarPanelTrace.Icon")));
            statusBarPanelTrace.Name = "statusBarPanelTrace";
            statusBarPanelTrace.ToolTipText = MELNEMEX.Properties.Resources.panelControlStatusBarPanelTraceToolTipText;
            statusBarPanelTrace.Width = 128;
            // 
            // statusBarPanelTotal
            // 
            statusBarPanelTotal.AutoSize = StatusBarPanelAutoSize.Spring;
            statusBarPanelTotal.Icon = ((Icon)(resources.GetObject("statusBarPanelTotal.Icon")));
            statusBarPanelTotal.Name = "statusBarPanelTotal";
            statusBarPanelTotal.ToolTipText = MELNEMEX.Properties.Resources.panelControlStatusBarPanelTotalToolTipText;
            statusBarPanelTotal.Width = 128;
            // 
            // PanelsControl
            // 
            AutoScaleDimensions = new SizeF(8F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(statusBar);
            Name = "PanelsControl";
            Size = new Size(657, 25);
            ((ISupportInitialize)(statusBarPanelError)).EndInit();
            ((ISupportInitialize)(statusBarPanelWarning)).EndInit();
            ((ISupportInitialize)(statusBarPanelInfo)).EndInit();
            ((ISupportInitialize)(statusBarPanelTrace)).EndInit();
            ((ISupportInitialize)(statusBarPanelTotal)).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
