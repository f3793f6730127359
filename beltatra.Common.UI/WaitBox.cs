/*
 * Keeps one shared progress window that long-running code drives through static methods, each of
 * which takes _waitLock before touching _instance. Show creates the window on first use and resets
 * the bar to nSteps steps. Set and the Step overloads update the text or position and then pump
 * messages; they do nothing when no window is open. Close clears _instance and disposes the
 * window, so the next Show builds a fresh one at the last stored position.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using beltatra.Common.UI.Properties;

namespace beltatra.Common.UI
{
    public class WaitBox : Form
    {
        private beltatra.Common.UI.ExtendedControls.GradientPanel pnlButtons;
        private beltatra.Common.UI.ExtendedControls.GradientButton btnClose;
        private System.Windows.Forms.Label lbWait;
        private System.Windows.Forms.ProgressBar pbWait;
        private beltatra.Common.UI.ExtendedControls.GradientPanel tpTitle;
        private System.ComponentModel.Container components;
        /// <summary>
        /// The last screen position of any instance, shared by all instances; Point.Empty means
        /// none has been stored yet, so the first window is centred.
        /// </summary>
        private static System.Drawing.Point _storedLocation = System.Drawing.Point.Empty;
        private static WaitBox _instance = null;
        private static readonly object _waitLock = new object();

        private WaitBox()
        {
            InitializeComponent();
            tpTitle.LikeCaptionBar = true;
            tpTitle.Icon = beltatraRes.TitleIcon;
            if (_storedLocation.IsEmpty)
                StartPosition = FormStartPosition.CenterScreen;
            else
                Location = _storedLocation;
        }

        /// <summary>
        /// Reuses an open window if there is one, restarting its bar at 0 with the new maximum.
        /// With nSteps 5 and a step of 1, five PerformStep calls fill the bar.
        /// </summary>
        public static void Show(string strText, int nSteps)
        {
            lock (_waitLock)
            {
                if (_instance == null)
                {
                    _instance = new WaitBox();
                }
                _instance.lbWait.Text = strText;
                _instance.pbWait.Value = 0;
                _instance.pbWait.Maximum=nSteps;
                _instance.pbWait.Step=1;
                _instance.Show();
                _instance.Update();
            }
        }

        /// <summary>
        /// nPos must lie within the bar's Minimum to Maximum range, or the ProgressBar setter
        /// throws. Application.DoEvents lets the window repaint and handle input while the caller
        /// keeps the UI thread busy.
        /// </summary>
        public static void Set(string strText, int nPos)
        {
            lock (_waitLock)
            {
                if (_instance == null)
                    return;
                _instance.lbWait.Text = strText;
                _instance.pbWait.Value=nPos;
                _instance.Update();
                Application.DoEvents();
            }
        }

        /// <summary>
        /// PerformStep adds 1 and stops at Maximum, so calls beyond nSteps leave the bar full.
        /// </summary>
        public static void Step(string strText)
        {
            lock (_waitLock)
            {
                if (_instance == null)
                    return;
                _instance.lbWait.Text = strText;
                _instance.pbWait.PerformStep();
                _instance.Update();
                Application.DoEvents();
            }
        }

        public static void Step(int nPos)
        {
            lock (_waitLock)
            {
                if (_instance == null)
                    return;
                _instance.pbWait.Value = nPos;
                _instance.Update();
                Application.DoEvents();
            }
        }

        public static void Step()
        {
            lock (_waitLock)
            {
                if (_instance == null)
                    return;
                _instance.pbWait.PerformStep();
                _instance.Update();
                Application.DoEvents();
            }
        }

        /// <summary>
        /// _instance is cleared before Dispose, so any later Set or Step call finds no window and
        /// returns.
        /// </summary>
        public static void Close()
        {
            lock (_waitLock)
            {
                if (_instance == null)
                    return;
                WaitBox i = _instance;
                _instance = null;
                i.Dispose();
            }
        }

        /// <summary>
        /// Records every move, so the next WaitBox opens where this one was last placed.
        /// </summary>
        protected override void OnLocationChanged(EventArgs e)
        {
            _storedLocation = Location;
        }

        private void WaitBox_Closed(object sender, System.EventArgs e)
        {
            _storedLocation = Location;
        }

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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WaitBox));
            this.pnlButtons = new beltatra.Common.UI.ExtendedControls.GradientPanel();
            this.btnClose = new beltatra.Common.UI.ExtendedControls.GradientButton();
            this.lbWait = new System.Windows.Forms.Label();
            this.pbWait = new System.Windows.Forms.ProgressBar();
            this.tpTitle = new beltatra.Common.UI.ExtendedControls.GradientPanel();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnClose);
            this.pnlButtons.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            resources.ApplyResources(this.pnlButtons, "pnlButtons");
            this.pnlButtons.Icon = null;
            this.pnlButtons.LikeCaptionBar = false;
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.ShowLogo = false;
            this.pnlButtons.UseWaitCursor = true;
            this.pnlButtons.WrapText = false;
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.BackColor = System.Drawing.SystemColors.Control;
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.UseWaitCursor = true;
            // 
            // lbWait
            // 
            resources.ApplyResources(this.lbWait, "lbWait");
            this.lbWait.Name = "lbWait";
            this.lbWait.UseWaitCursor = true;
            // 
            // pbWait
            // 
            resources.ApplyResources(this.pbWait, "pbWait");
            this.pbWait.Name = "pbWait";
            this.pbWait.UseWaitCursor = true;
            // 
            // tpTitle
            // 
            this.tpTitle.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            resources.ApplyResources(this.tpTitle, "tpTitle");
            this.tpTitle.Icon = ((System.Drawing.Icon)(resources.GetObject("tpTitle.Icon")));
            this.tpTitle.LikeCaptionBar = false;
            this.tpTitle.Name = "tpTitle";
            this.tpTitle.ShowLogo = false;
            this.tpTitle.UseWaitCursor = true;
            this.tpTitle.WrapText = false;
            // 
            // WaitBox
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.tpTitle);
            this.Controls.Add(this.pbWait);
            this.Controls.Add(this.lbWait);
            this.Controls.Add(this.pnlButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WaitBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.UseWaitCursor = true;
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
