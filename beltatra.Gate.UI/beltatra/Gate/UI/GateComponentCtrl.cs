/*
 * Shows one gateway channel as a strip with an error LED, a work LED, incoming and outgoing
 * counters and a channel icon. A gate is attached with subscribeToUpdate; its update events only
 * copy the counters into atomic fields through procUpdateStatus. The UI changes happen when
 * something calls procUpdateStatusOnTimer, which compares gate status with cached values and swaps
 * images or repaints only on change. The digit boxes redraw through their Paint handlers, which
 * read the counters.
 */
namespace beltatra.Gate.UI{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using beltatra.Common.UI;
    using ralneVan= ralneVan.UI.Properties;

    /// <summary>
    /// Индикатор состояния канала шлюза.
    /// </summary>
    public partial class GateComponentCtrl : System.Windows.Forms.UserControl
    {
        #region Paint helpers.
        /// <summary>
        /// Four-step gradients for the sunken frame: OnPaintBackground draws one frame row per
        /// step.
        /// </summary>
        static GradientPaintHelper gphFrameDark = new GradientPaintHelper(SystemColors.Control, SystemColors.ControlDarkDark, 4);
        static GradientPaintHelper gphFrameLight = new GradientPaintHelper(SystemColors.Control, SystemColors.ControlLightLight, 4);
        #endregion


        private IMessageProcessor    ownGate;

        /// <summary>
        /// Last states shown on screen, compared with the gate's status on each timer pass.
        /// </summary>
        private bool bInited, bError, bWork;
        /// <summary>
        /// Counter values at the last repaint, so unchanged counters cause no redraw.
        /// </summary>
        private int  _storedIn, _storedOut;
        private int  _incomeCounter, _outcomeCounter;


        #region Properties.
        [Browsable(true), Description("Количество файлов на вход"), Category("Counters")]
        public int Inc
        {
            get
            {
                // Compares with 0 and writes 0 only if the value is already 0, so this atomically
                // reads the counter without changing it.
                return System.Threading.Interlocked.CompareExchange(ref _incomeCounter, 0, 0);
            }
            set
            {

                // Writes value only if the field still holds the value just read as comparand.
                System.Threading.Interlocked.CompareExchange(ref _incomeCounter, value, _incomeCounter);
            }
            
        }

         [Browsable(true), Description("Количество файлов на выход"), Category("Counters")]
        public int Out
        {
            get
            {
                return System.Threading.Interlocked.CompareExchange(ref _outcomeCounter, 0, 0);
            }
            set 
            {
                System.Threading.Interlocked.CompareExchange(ref _outcomeCounter, value, _outcomeCounter);
            }
        }

        [Browsable(true), Description("The normal image associated with the control"), Category("Appearance")]
        public Image NormalIcon { get; set; }

        /// <summary>
        /// False while no gate is attached.
        /// </summary>
        public bool GateInited { get{ return ownGate?.Status.Inited ?? false; } }
        #endregion


        public GateComponentCtrl()
        {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();

            // Дернули CreateHandle у UserControl, чтобы определился handle.Для этого переопределять CreateHandle не стали; 
            // к нему обращается dispatchInvoke, если в OnPaint была exception. Т.е. процесс  необходим для исправной работы.
            this.CreateHandle();

            // Both LEDs start on image 0, the image the timer also uses for a cleared error or an
            // idle gate.
            pbRed.Image   = imageListLed.Images[0];
            pbGreen.Image = imageListLed.Images[0];
        }

        // При установке - подключаем компонент к изменениям шлюза.
        internal void subscribeToUpdate(IMessageProcessor gate)
        {
            ownGate = gate;
            // Must run before unsubscribeToUpdate, which dereferences ownGate.
            ownGate.OnUpdateStatus += UpdateStatus;

            toolTip.SetToolTip (pbIcon, String.Format (ralneVan.Resources.cmpStateIndicator, ownGate.GateName) );
            pbIcon.Image = GateInited ? NormalIcon : null;
        }

        internal void unsubscribeToUpdate()
        {
            ownGate.OnUpdateStatus -= UpdateStatus;
        }

        internal void UpdateStatus(IMessageProcessor gate, UpdateStatusReason reason)
        {
            // Ignores both arguments and always refreshes from the attached gate.
            procUpdateStatus (ownGate, UpdateStatusReason.Undefined);
        }

        //Обработка события. Доступ к gate-у - имеется.
        internal void procUpdateStatus(IMessageProcessor gate, UpdateStatusReason reason)
        {
            if (gate == null) return;

            if (ownGate == null) ownGate = gate;

            // Only the counters are copied here; images and repaint follow on the next timer pass.
            Inc = gate.Status.Inc;
            Out  = gate.Status.Out;
        }

        internal bool procUpdateStatusOnTimer()
        {
            bool    bIdle;
            bool    bInit;
            bool    bInvalidate = false;
            bool    bUpdate = false;
            bool bErr;
            
                    // Each block below acts only when the gate's value differs from the cached
                    // one.
                    bErr = ownGate.Status.Error;
            if (bError != bErr)
            {
                bError = bErr;
                pbRed.Image = bError ? imageListLed.Images[2] : imageListLed.Images[0];
                // With an error set, the tooltip shows the gate's last error text.
                var _desc = bError ? ownGate.Status.LastError : ralneVan.Resources.cmpErrorIndicator;
                toolTip.SetToolTip( pbRed, _desc );
                bInvalidate = true;
            }

            bIdle = ownGate.Status.Idle;
            // Equality here means a change, since bWork holds the opposite of Idle.
            if (bWork == bIdle)
            {
                bWork = !bIdle;                
                pbGreen.Image = bWork ? imageListLed.Images[1] : imageListLed.Images[0];
                bInvalidate = true;
            }

            bInit = ownGate.Status.Inited;
            if (bInited != bInit)
            {
                bInited = bInit;
                pbIcon.Image = bInited ? NormalIcon : null;
                bInvalidate = true;
            }

            if (Inc != _storedIn || Out != _storedOut)
            {
                _storedIn  = Inc ;
                _storedOut = Out;
                bInvalidate = true;
                bUpdate = true;
            }

            if (bInvalidate)
            {
                Update();
                pbInc.Invalidate();
                pbOut.Invalidate();
            }

            // True only when a counter changed, not for LED or icon changes.
            return bUpdate;
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            var rect = (RectangleF)ClientRectangle;

            // Each row shrinks the rectangle by one pixel, drawing dark top and left edges and
            // light bottom and right edges.
            for (int row = 0; row < gphFrameLight.Steps; row++)
            {
                Pen penT = new Pen(gphFrameDark[row]);
                e.Graphics.DrawLine (penT, rect.Left, rect.Top, rect.Right, rect.Top);
                e.Graphics.DrawLine (penT, rect.Left, rect.Top, rect.Left, rect.Bottom);

                Pen penB = new Pen(gphFrameLight[row]);
                e.Graphics.DrawLine (penB, rect.Left, rect.Bottom, rect.Right, rect.Bottom);
                e.Graphics.DrawLine (penB, rect.Right, rect.Top, rect.Right, rect.Bottom);

                rect.Inflate (-1, -1);
            }


            // Half the inner height rounded, e.g. a height of 40 gives 20 lines shaded from each
            // edge toward the middle.
            int work_height = (int)((rect.Height + 0.5) / 2d);

            GradientPaintHelper p = new GradientPaintHelper (SystemColors.Control, SystemColors.ControlLightLight, work_height);

            for (int i=0; i <=work_height; i ++)
            {
                Pen pen = new Pen (p[i]);
                e.Graphics.DrawLine (pen, rect.Left, rect.Top +i, rect.Right, rect.Top +i);
                e.Graphics.DrawLine (pen, rect.Left, rect.Bottom -i, rect.Right, rect.Bottom - i);
            }
        }

        void pbInc_Paint (object sender, PaintEventArgs e)
        {
            DrawDigits(e.Graphics, pbInc.ClientRectangle, Inc);
        }

        void pbOut_Paint (object sender, PaintEventArgs e)
        {
            DrawDigits(e.Graphics, pbOut.ClientRectangle, Out);
        }

        private void DrawDigits (Graphics dc, Rectangle rect, int val)
        {

            // Centres the 24-pixel-high digit images vertically.
            int top = rect.Top + (rect.Height - 24) / 2;

            // Отображаем справа налево.
            for (int v = val, left = rect.Right - 12; left >= rect.Left && v >= 0; left -= 14)
            {
                // Digits come from the lowest up: 305 draws 5 at Right-12, 0 at Right-26, 3 at
                // Right-40, then stops; 0 draws a single 0, a negative value draws nothing, and
                // digits that would start left of rect are dropped.
                var l = v % 10;
                v /= 10;
                dc.DrawImage(imageListDigits.Images[l], left, top, 12, 24);

                if (v == 0) break;
            }
        }

        void pbRed_DoubleClick(object sender, EventArgs e)
        {
            if (ownGate != null)
            {
                // The red LED returns to image 0 on the next timer pass, once Status.Error reads
                // false.
                ownGate.Status.clearError();
                ownGate.UpdateStatus (UpdateStatusReason.Clear_Error);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            const int spacer = 8;
            var left = pbRed.Location.X + pbRed.Width + spacer;
            var right = pbIcon.Location.X - spacer;

            // The counters split the gap between the red LED and the icon; e.g. pbRed at X 10
            // width 16 and pbIcon at X 200 give left 34, right 192, width 75, so pbInc spans 34 to
            // 109 and pbOut 117 to 192.
            var width = ((right - left) - spacer) / 2;

            var leftOut = right - width;

            pbInc.Location = new Point(left, 8);
            pbInc.Width = width;

            pbOut.Location = new Point(leftOut, 8);
            pbOut.Width  = width;
        }
    }
}
