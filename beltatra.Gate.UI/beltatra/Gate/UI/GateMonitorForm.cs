/*
 * Shows one status row per gate message processor in a small tool window, with a tray icon, kept
 * as a single static instance that Init opens and Done closes. The constructor binds each gate to
 * its fixed row, subscribes the row to updates and asks the gate for an initial status. On load,
 * the form restores its position, top-most and active-only settings from user options, then stacks
 * the visible rows. On closing, it stops the timer, clears the instance and saves those settings.
 * While open, a timer polls every bound row and shortens its interval while any row asks for fast
 * refresh.
 */
namespace beltatra.Gate.UI {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Gate;
    using Usr;
    using obveza.Logs;
    using obveza.Tools;

    using ObvezaApplicationException = obveza.Tools.ObvezaApplicationException;

public class GateMonitorForm: Form {
    #region Windows Form Designer generated code

    private ImageList imageListToolBar;
    private ContextMenuStrip contextMenu;
    private ToolStripMenuItem menuItemShow;
    private ToolStripMenuItem menuItemHide;
    private ToolStripSeparator menuItem3;
    private ToolStripMenuItem menuItemOnTop;
    private ToolStripSeparator menuItem5;
    private ToolStripMenuItem menuItemHelp;
    private NotifyIcon notifyIcon;
    private IContainer components;
    private ToolStripButton tbbOnTop;
    private ToolStripButton tbbActiveOnly;
    private ToolStrip toolBar;

    private GateComponentCtrl gccVal;
    private GateComponentCtrl gccSnd;
    private GateComponentCtrl gccRcv;
    private GateComponentCtrl gccChk;
    private GateComponentCtrl gcc501;
    private GateComponentCtrl gcc503;
    private GateComponentCtrl gccMon;
    private ToolStripButton tbbHide;
    private GateComponentCtrl gccSndSVK;
    private GateComponentCtrl gccRcvSVK;
    private GateComponentCtrl gccServiceOfficeSwiftMxED506;
    private ToolStripSeparator toolBarButton1;
    private System.Windows.Forms.Timer refreshTimer;
    private GateComponentCtrl gccServiceOfficeOwn;
    private GateComponentCtrl gccServiceOfficeSwiftMt;
    private GateComponentCtrl gcc514;
    private GateComponentCtrl gccServiceOfficeSwiftMxED514;
    /// <summary>
    /// When true, RepositionControls hides rows whose gate is not inited; the toolbar toggles it
    /// and it is saved as the ActiveOnly option.
    /// </summary>
    private bool bActiveOnly;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing ) {
        // Bound rows are unsubscribed before the components are disposed; DoEvents lets queued
        // window messages run before that disposal.
        if( disposing ) {
            if( components != null ) {
                foreach (GateComponentCtrl gccGate in _gateComponents) {
                    gccGate.unsubscribeToUpdate();
                }

                Application.DoEvents();

                components.Dispose();
            }
        }
        base.Dispose( disposing );
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GateMonitorForm));
        this.imageListToolBar = new System.Windows.Forms.ImageList(this.components);
        this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.menuItemShow = new System.Windows.Forms.ToolStripMenuItem();
        this.menuItemHide = new System.Windows.Forms.ToolStripMenuItem();
        this.menuItem3 = new System.Windows.Forms.ToolStripSeparator();
        this.menuItemOnTop = new System.Windows.Forms.ToolStripMenuItem();
        this.menuItem5 = new System.Windows.Forms.ToolStripSeparator();
        this.menuItemHelp = new System.Windows.Forms.ToolStripMenuItem();
        this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
        this.toolBar = new System.Windows.Forms.ToolStrip();
        this.tbbHide = new System.Windows.Forms.ToolStripButton();
        this.toolBarButton1 = new System.Windows.Forms.ToolStripSeparator();
        this.tbbOnTop = new System.Windows.Forms.ToolStripButton();
        this.tbbActiveOnly = new System.Windows.Forms.ToolStripButton();
        this.gccServiceOfficeSwiftMxED506 = new beltatra.Gate.UI.GateComponentCtrl();
        this.gccRcvSVK = new beltatra.Gate.UI.GateComponentCtrl();
        this.gccSndSVK = new beltatra.Gate.UI.GateComponentCtrl();
        this.gccMon = new beltatra.Gate.UI.GateComponentCtrl();
        this.gcc503 = new beltatra.Gate.UI.GateComponentCtrl();
        this.gccSnd = new beltatra.Gate.UI.GateComponentCtrl();
        this.gccVal = new beltatra.Gate.UI.GateComponentCtrl();
        this.gccRcv = new beltatra.Gate.UI.GateComponentCtrl();
        this.gcc501 = new beltatra.Gate.UI.GateComponentCtrl();
        this.gccChk = new beltatra.Gate.UI.GateComponentCtrl();
        this.refreshTimer = new System.Windows.Forms.Timer(this.components);
        this.gccServiceOfficeOwn = new beltatra.Gate.UI.GateComponentCtrl();
        this.gccServiceOfficeSwiftMt = new beltatra.Gate.UI.GateComponentCtrl();
        this.gcc514 = new beltatra.Gate.UI.GateComponentCtrl();
        this.gccServiceOfficeSwiftMxED514 = new beltatra.Gate.UI.GateComponentCtrl();
        this.contextMenu.SuspendLayout();
        this.toolBar.SuspendLayout();
        this.SuspendLayout();
        // 
        // imageListToolBar
        // 
        this.imageListToolBar.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListToolBar.ImageStream")));
        this.imageListToolBar.TransparentColor = System.Drawing.Color.Transparent;
        this.imageListToolBar.Images.SetKeyName(0, "");
        this.imageListToolBar.Images.SetKeyName(1, "");
        this.imageListToolBar.Images.SetKeyName(2, "");
        this.imageListToolBar.Images.SetKeyName(3, "");
        // 
        // contextMenu
        // 
        this.contextMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
        this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                                                    this.menuItemShow,
                                                    this.menuItemHide,
                                                    this.menuItem3,
                                                    this.menuItemOnTop,
                                                    this.menuItem5,
                                                    this.menuItemHelp});
        this.contextMenu.Name = "contextMenu";
        this.contextMenu.Size = new System.Drawing.Size(176, 104);
        // 
        // menuItemShow
        // 
        this.menuItemShow.Name = "menuItemShow";
        this.menuItemShow.Size = new System.Drawing.Size(175, 22);
        this.menuItemShow.Text = global::ralneVan.UI.Properties.Resources.uiShow;
        this.menuItemShow.Click += new System.EventHandler(this.menuItemShow_Click);
        // 
        // menuItemHide
        // 
        this.menuItemHide.Name = "menuItemHide";
        this.menuItemHide.Size = new System.Drawing.Size(175, 22);
        this.menuItemHide.Text = global::ralneVan.UI.Properties.Resources.uiHide;
        this.menuItemHide.Click += new System.EventHandler(this.menuItemHide_Click);
        // 
        // menuItem3
        // 
        this.menuItem3.Name = "menuItem3";
        this.menuItem3.Size = new System.Drawing.Size(172, 6);
        // 
        // menuItemOnTop
        // 
        this.menuItemOnTop.Name = "menuItemOnTop";
        this.menuItemOnTop.Size = new System.Drawing.Size(175, 22);
        this.menuItemOnTop.Text = global::ralneVan.UI.Properties.Resources.uiOnTop;
        this.menuItemOnTop.Click += new System.EventHandler(this.menuItemOnTop_Click);
        // 
        // menuItem5
        // 
        this.menuItem5.Name = "menuItem5";
        this.menuItem5.Size = new System.Drawing.Size(172, 6);
        // 
        // menuItemHelp
        // 
        this.menuItemHelp.Name = "menuItemHelp";
        this.menuItemHelp.Size = new System.Drawing.Size(175, 22);
        this.menuItemHelp.Text = global::ralneVan.UI.Properties.Resources.uiHelp;
        // 
        // notifyIcon
        // 
        this.notifyIcon.ContextMenuStrip = this.contextMenu;
        this.notifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon.Icon")));
        this.notifyIcon.Text = global::ralneVan.UI.Properties.Resources.uiGatePanel;
        this.notifyIcon.Click += new System.EventHandler(this.notifyIcon_Click);
        // 
        // toolBar
        // 
        this.toolBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
        this.toolBar.ImageList = this.imageListToolBar;
        this.toolBar.ImageScalingSize = new System.Drawing.Size(20, 20);
        this.toolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                                                    this.tbbHide,
                                                    this.toolBarButton1,
                                                    this.tbbOnTop,
                                                    this.tbbActiveOnly});
        this.toolBar.Location = new System.Drawing.Point(0, 0);
        this.toolBar.Name = "toolBar";
        this.toolBar.Size = new System.Drawing.Size(293, 27);
        this.toolBar.TabIndex = 1;
        this.toolBar.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolBar_ButtonClick);
        // 
        // tbbHide
        // 
        this.tbbHide.Image = ((System.Drawing.Image)(resources.GetObject("tbbHide.Image")));
        this.tbbHide.Name = "tbbHide";
        this.tbbHide.Size = new System.Drawing.Size(24, 24);
        this.tbbHide.ToolTipText = global::ralneVan.UI.Properties.Resources.uiCloseForm;
        // 
        // toolBarButton1
        // 
        this.toolBarButton1.Name = "toolBarButton1";
        this.toolBarButton1.Size = new System.Drawing.Size(6, 27);
        // 
        // tbbOnTop
        // 
        this.tbbOnTop.ImageIndex = 0;
        this.tbbOnTop.Name = "tbbOnTop";
        this.tbbOnTop.Size = new System.Drawing.Size(24, 24);
        this.tbbOnTop.ToolTipText = global::ralneVan.UI.Properties.Resources.uiOverOtherForms;
        // 
        // tbbActiveOnly
        // 
        this.tbbActiveOnly.ImageIndex = 2;
        this.tbbActiveOnly.Name = "tbbActiveOnly";
        this.tbbActiveOnly.Size = new System.Drawing.Size(24, 24);
        this.tbbActiveOnly.ToolTipText = global::ralneVan.UI.Properties.Resources.uiOnlyActiveComponents;
        // 
        // gccServiceOfficeSwiftMxED506
        // 
        this.gccServiceOfficeSwiftMxED506.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.gccServiceOfficeSwiftMxED506.Inc = 0;
        this.gccServiceOfficeSwiftMxED506.Location = new System.Drawing.Point(0, 177);
        this.gccServiceOfficeSwiftMxED506.Name = "gccServiceOfficeSwiftMxED506";
        this.gccServiceOfficeSwiftMxED506.NormalIcon = global::ralneVan.UI.Properties.Resources.so_mxEd506;
        this.gccServiceOfficeSwiftMxED506.Out = 0;
        this.gccServiceOfficeSwiftMxED506.Size = new System.Drawing.Size(291, 39);
        this.gccServiceOfficeSwiftMxED506.TabIndex = 4;
        // 
        // gccRcvSVK
        // 
        this.gccRcvSVK.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.gccRcvSVK.Inc = 0;
        this.gccRcvSVK.Location = new System.Drawing.Point(0, 437);
        this.gccRcvSVK.Name = "gccRcvSVK";
        this.gccRcvSVK.NormalIcon = global::ralneVan.UI.Properties.Resources.rcv_svk;
        this.gccRcvSVK.Out = 0;
        this.gccRcvSVK.Size = new System.Drawing.Size(291, 39);
        this.gccRcvSVK.TabIndex = 3;
        // 
        // gccSndSVK
        // 
        this.gccSndSVK.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.gccSndSVK.Inc = 0;
        this.gccSndSVK.Location = new System.Drawing.Point(0, 359);
        this.gccSndSVK.Name = "gccSndSVK";
        this.gccSndSVK.NormalIcon = global::ralneVan.UI.Properties.Resources.snd_svk;
        this.gccSndSVK.Out = 0;
        this.gccSndSVK.Size = new System.Drawing.Size(291, 39);
        this.gccSndSVK.TabIndex = 2;
        // 
        // gccMon
        // 
        this.gccMon.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.gccMon.Inc = 0;
        this.gccMon.Location = new System.Drawing.Point(0, 515);
        this.gccMon.Name = "gccMon";
        this.gccMon.NormalIcon = ((System.Drawing.Image)(resources.GetObject("gccMon.NormalIcon")));
        this.gccMon.Out = 0;
        this.gccMon.Size = new System.Drawing.Size(291, 39);
        this.gccMon.TabIndex = 0;
        // 
        // gcc503
        // 
        this.gcc503.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.gcc503.Inc = 0;
        this.gcc503.Location = new System.Drawing.Point(0, 104);
        this.gcc503.Name = "gcc503";
        this.gcc503.NormalIcon = global::ralneVan.UI.Properties.Resources.swift;
        this.gcc503.Out = 0;
        this.gcc503.Size = new System.Drawing.Size(291, 39);
        this.gcc503.TabIndex = 0;
        // 
        // gccSnd
        // 
        this.gccSnd.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.gccSnd.Inc = 0;
        this.gccSnd.Location = new System.Drawing.Point(0, 320);
        this.gccSnd.Name = "gccSnd";
        this.gccSnd.NormalIcon = ((System.Drawing.Image)(resources.GetObject("gccSnd.NormalIcon")));
        this.gccSnd.Out = 0;
        this.gccSnd.Size = new System.Drawing.Size(291, 39);
        this.gccSnd.TabIndex = 0;
        // 
        // gccVal
        // 
        this.gccVal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.gccVal.Inc = 0;
        this.gccVal.Location = new System.Drawing.Point(0, 26);
        this.gccVal.Name = "gccVal";
        this.gccVal.NormalIcon = ralneVan.UI.Properties.Resources.ufebs;
        this.gccVal.Out = 0;
        this.gccVal.Size = new System.Drawing.Size(291, 39);
        this.gccVal.TabIndex = 0;
        // 
        // gccRcv
        // 
        this.gccRcv.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.gccRcv.Inc = 0;
        this.gccRcv.Location = new System.Drawing.Point(0, 398);
        this.gccRcv.Name = "gccRcv";
        this.gccRcv.NormalIcon = ((System.Drawing.Image)(resources.GetObject("gccRcv.NormalIcon")));
        this.gccRcv.Out = 0;
        this.gccRcv.Size = new System.Drawing.Size(291, 39);
        this.gccRcv.TabIndex = 0;
        // 
        // gcc501
        // 
        this.gcc501.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.gcc501.Inc = 0;
        this.gcc501.Location = new System.Drawing.Point(0, 65);
        this.gcc501.Name = "gcc501";
        this.gcc501.NormalIcon = global::ralneVan.UI.Properties.Resources.own;
        this.gcc501.Out = 0;
        this.gcc501.Size = new System.Drawing.Size(291, 39);
        this.gcc501.TabIndex = 0;
        // 
        // gccChk
        // 
        this.gccChk.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.gccChk.Inc = 0;
        this.gccChk.Location = new System.Drawing.Point(0, 476);
        this.gccChk.Name = "gccChk";
        this.gccChk.NormalIcon = ((System.Drawing.Image)(resources.GetObject("gccChk.NormalIcon")));
        this.gccChk.Out = 0;
        this.gccChk.Size = new System.Drawing.Size(291, 39);
        this.gccChk.TabIndex = 0;
        // 
        // refreshTimer
        // 
        this.refreshTimer.Interval = 1000;
        this.refreshTimer.Tick += new System.EventHandler(this.refreshTimer_Tick);
        // 
        // gccServiceOfficeOwn
        // 
        this.gccServiceOfficeOwn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.gccServiceOfficeOwn.Inc = 0;
        this.gccServiceOfficeOwn.Location = new System.Drawing.Point(0, 284);
        this.gccServiceOfficeOwn.Name = "gccServiceOfficeOwn";
        this.gccServiceOfficeOwn.NormalIcon = ralneVan.UI.Properties.Resources.so_own;
        this.gccServiceOfficeOwn.Out = 0;
        this.gccServiceOfficeOwn.Size = new System.Drawing.Size(291, 39);
        this.gccServiceOfficeOwn.TabIndex = 5;
        // 
        // gccServiceOfficeSwiftMt
        // 
        this.gccServiceOfficeSwiftMt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.gccServiceOfficeSwiftMt.Inc = 0;
        this.gccServiceOfficeSwiftMt.Location = new System.Drawing.Point(0, 248);
        this.gccServiceOfficeSwiftMt.Name = "gccServiceOfficeSwiftMt";
        this.gccServiceOfficeSwiftMt.NormalIcon = ralneVan.UI.Properties.Resources.so_mt;
        this.gccServiceOfficeSwiftMt.Out = 0;
        this.gccServiceOfficeSwiftMt.Size = new System.Drawing.Size(291, 39);
        this.gccServiceOfficeSwiftMt.TabIndex = 6;
        // 
        // gcc514
        // 
        this.gcc514.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.gcc514.Inc = 0;
        this.gcc514.Location = new System.Drawing.Point(0, 141);
        this.gcc514.Name = "gcc514";
        this.gcc514.NormalIcon = global::ralneVan.UI.Properties.Resources.swiftmx;
        this.gcc514.Out = 0;
        this.gcc514.Size = new System.Drawing.Size(291, 39);
        this.gcc514.TabIndex = 7;
        // 
        // gccServiceOfficeSwiftMxED514
        // 
        this.gccServiceOfficeSwiftMxED514.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
        this.gccServiceOfficeSwiftMxED514.Inc = 0;
        this.gccServiceOfficeSwiftMxED514.Location = new System.Drawing.Point(0, 213);
        this.gccServiceOfficeSwiftMxED514.Name = "gccServiceOfficeSwiftMxED514";
        this.gccServiceOfficeSwiftMxED514.NormalIcon = ralneVan.UI.Properties.Resources.so_mxEd514;
        this.gccServiceOfficeSwiftMxED514.Out = 0;
        this.gccServiceOfficeSwiftMxED514.Size = new System.Drawing.Size(291, 39);
        this.gccServiceOfficeSwiftMxED514.TabIndex = 8;
        // 
        // GateMonitorForm
        // 
        this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
        this.ClientSize = new System.Drawing.Size(293, 555);
        this.Controls.Add(this.gccServiceOfficeSwiftMxED514);
        this.Controls.Add(this.gcc514);
        this.Controls.Add(this.gccServiceOfficeSwiftMt);
        this.Controls.Add(this.gccServiceOfficeOwn);
        this.Controls.Add(this.gccServiceOfficeSwiftMxED506);
        this.Controls.Add(this.gccRcvSVK);
        this.Controls.Add(this.gccSndSVK);
        this.Controls.Add(this.gccMon);
        this.Controls.Add(this.toolBar);
        this.Controls.Add(this.gcc503);
        this.Controls.Add(this.gccSnd);
        this.Controls.Add(this.gccVal);
        this.Controls.Add(this.gccRcv);
        this.Controls.Add(this.gcc501);
        this.Controls.Add(this.gccChk);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "GateMonitorForm";
        this.ShowInTaskbar = false;
        this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
        this.Text = " ";
        this.Closing += new System.ComponentModel.CancelEventHandler(this.GateMonitorForm_Closing);
        this.Load += new System.EventHandler(this.GateMonitorForm_Load);
        this.contextMenu.ResumeLayout(false);
        this.toolBar.ResumeLayout(false);
        this.toolBar.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion

    /// <summary>
    /// Rows that BindComponent has subscribed, in the order of RalneVan.Gates; the timer and
    /// Dispose work only on these, not on every row control.
    /// </summary>
    private readonly List<GateComponentCtrl> _gateComponents = new List<GateComponentCtrl>();
    /// <summary>
    /// Window size minus client size (border and caption), measured in Load; RepositionControls
    /// adds it so the window fits the stacked rows, and before Load it is zero.
    /// </summary>
    private Size szExtra = new Size(0, 0);

    public GateMonitorForm() {
        //
        // Required for Windows Form Designer support
        //
        InitializeComponent();

        Text = ralneVan.UI.Properties.Resources.mntGate;
        notifyIcon.Text = Text;

        // BindComponent throws on an unknown component type, so one such gate makes the
        // constructor fail.
        foreach (IMessageProcessor gate in RalneVan.Gates) {
            BindComponent(gate);
        }
    }

    /// <summary>
    /// true, есль форма уже была создана
    /// </summary>
    public static bool IsInited {
        get {
            return null != _instance;
        }
    }
    /// <summary>
    /// Closing an existing form first runs its Closing handler, which clears _instance, so the new
    /// form replaces it; OnCloseView is attached only when given.
    /// </summary>
    public static void Init(Form owner, FormClosingEventHandler OnCloseView) {
        Done();

        ObvezaLog.Print(LogMsgTypes.Information,
                     ralneVan.UI.Properties.Resources.uiGatePanel,
                     ralneVan.UI.Properties.Resources.uiOpening);
        _instance = new GateMonitorForm();
        if (null != OnCloseView) {
            _instance.FormClosing += OnCloseView;
        }
        _instance.Owner = owner;
        _instance.Show(owner);
    }

    /// <summary>
    /// Does nothing when no form is open.
    /// </summary>
    public static void Done() {
        if (null != _instance) {
            _instance.Close();
        }
    }
    private static GateMonitorForm _instance;

    private static void ClearInstance() {
        _instance = null;
    }

    /// <summary>
    /// Rebuilds menu and toolbar state from Visible, TopMost and bActiveOnly; the on-top button
    /// shows image 1 when on top and 0 otherwise, and the active-only tooltip names what the next
    /// click would show.
    /// </summary>
    private void UpdateUI() {
        menuItemShow.Enabled = !Visible;
        menuItemHide.Enabled = Visible;

        tbbOnTop.ImageIndex = TopMost ? 1 : 0;
        menuItemOnTop.Checked = tbbOnTop.Checked = TopMost;
        tbbActiveOnly.Checked = bActiveOnly;
        tbbActiveOnly.ToolTipText = string.Format(ralneVan.UI.Properties.Resources.uiShowComponents,
                      tbbActiveOnly.Checked
                          ? ralneVan.UI.Properties.Resources.uiAll
                          : ralneVan.UI.Properties.Resources.uiActiveOnly);
    }
    private void procShow() {
        Show(Owner);
        UpdateUI();
    }
    private void procOnTop() {
        TopMost = !TopMost;
        UpdateUI();
    }

    private void procActiveOnly() {
        bActiveOnly = !bActiveOnly;
        RepositionControls();
        UpdateUI();
    }

    /// <summary>
    /// The chrome size must be measured before ApplyOptions, because RepositionControls uses
    /// szExtra to size the window; the timer starts only after the layout is set.
    /// </summary>
    private void GateMonitorForm_Load(object sender, EventArgs e) {
        szExtra.Width = Bounds.Width - ClientRectangle.Width;
        szExtra.Height = Bounds.Height - ClientRectangle.Height;
        ApplyOptions();
        refreshTimer.Enabled = true;
    }
    /// <summary>
    /// The timer stops first so no poll runs during shutdown; clearing the instance makes IsInited
    /// false and lets Init open a new form.
    /// </summary>
    private void GateMonitorForm_Closing(object sender, CancelEventArgs e) {
        refreshTimer.Enabled = false;
        ObvezaLog.Print(LogMsgTypes.Information,
                     ralneVan.UI.Properties.Resources.uiGatePanel,
                     ralneVan.UI.Properties.Resources.uiClosing);

        ClearInstance();
        StoreOptions();
    }

    private void toolBar_ButtonClick(object sender, ToolStripItemClickedEventArgs e) {
        // Cases follow the item order in toolBar.Items (hide, separator, on top, active only), so
        // reordering the toolbar items changes what each case does.
        switch (toolBar.Items.IndexOf(e.ClickedItem)) {
            case 0: // Close
                Close();
                break;
            case 1: // separator
                break;
            case 2: // On top
                procOnTop();
                break;
            case 3: // Active only
                procActiveOnly();
                break;
        }
    }

    private void menuItemShow_Click(object sender, EventArgs e) {
        procShow();
    }

    /// <summary>
    /// Hide closes the form rather than just hiding it, which also saves the options.
    /// </summary>
    private void menuItemHide_Click(object sender, EventArgs e) {
        Close();
    }

    private void menuItemOnTop_Click(object sender, EventArgs e) {
        procOnTop();
    }

    private void notifyIcon_Click(object sender, EventArgs e) {
        Activate();
    }

    /// <summary>
    /// Maps the gate's component type to its fixed row; Demo types leave ctrl null and return
    /// unbound, and any other unlisted type throws. After subscribing, the gate is asked for an
    /// Initial status so the row is filled without waiting for a change.
    /// </summary>
    public void BindComponent(IMessageProcessor gate) {
        GateComponentCtrl ctrl = null;
        switch (gate.ComponentType) {
            case GateComponentType.Valcon:
                ctrl = gccVal;
                break;
            case GateComponentType.Swift543:
                ctrl = gcc501;
                break;
            case GateComponentType.Swift599:
                ctrl = gcc503;
                break;
            case GateComponentType.Swift514:
                ctrl = gcc514;
                break;

            case GateComponentType.ServiceOfficeSwiftMxED506:
                ctrl = gccServiceOfficeSwiftMxED506;
                break;
            case GateComponentType.ServiceOfficeSwiftMxED514:
                ctrl = gccServiceOfficeSwiftMxED514;
                break;
            case GateComponentType.ServiceOfficeSwiftMt:
                ctrl = gccServiceOfficeSwiftMt;
                break;
            case GateComponentType.ServiceOfficeOwn:
                ctrl = gccServiceOfficeOwn;
                break;

            case GateComponentType.Snd:
                ctrl = gccSnd;
                break;
            case GateComponentType.Rcv:
                ctrl = gccRcv;
                break;
            case GateComponentType.SndSvk:
                ctrl = gccSndSVK;
                break;
            case GateComponentType.RcvSvk:
                ctrl = gccRcvSVK;
                break;
            case GateComponentType.Chk:
                ctrl = gccChk;
                break;
            case GateComponentType.Mon:
                ctrl = gccMon;
                break;

            case GateComponentType.DemoSrc:
            case GateComponentType.DemoDst:
                break; // not supported yet

            default:
                throw new ObvezaApplicationException("GateMonitorForm:BindComponent");
        }
        if (null == ctrl)
            return;
        ctrl.subscribeToUpdate(gate);
        _gateComponents.Add(ctrl);

        gate.UpdateStatus(UpdateStatusReason.Initial);
    }

    /// <summary>
    /// Сохранение опций
    /// </summary>
    private void StoreOptions() {
        // Position is stored as Left, Top, Width, Height in one merged string, and the flags as
        // "1" or "0".
        BeltatraUsr.Options.Set("GateMonitor", "FormPosition",
            obveza.Tools.UserOptions.MergeParamString(new[] {Left, Top, Width, Height})
        );

        BeltatraUsr.Options.Set("GateMonitor", "TopMost", TopMost ? "1" : "0");
        BeltatraUsr.Options.Set("GateMonitor", "ActiveOnly", bActiveOnly ? "1" : "0");
    }

    private void ApplyOptions() {
        SuspendLayout();

        // The saved position is applied only when it parses to exactly four numbers; otherwise the
        // designer bounds stay. The height set here is then replaced by RepositionControls.
        var prm = obveza.Tools.UserOptions.ParseParamString(
            BeltatraUsr.Options.Get("GateMonitor", "FormPosition", "10,10, 208, 296")
        );
        if (prm.Length == 4) {
            Left = prm[0];
            Top = prm[1];
            Width = prm[2];
            Height = prm[3];
        }

        // Any stored value other than "1" counts as off.
        TopMost = BeltatraUsr.Options.Get("GateMonitor", "TopMost", "0") == "1";
        bActiveOnly = BeltatraUsr.Options.Get("GateMonitor", "ActiveOnly", "0") == "1";
        UpdateUI();
        RepositionControls();

        ResumeLayout();
    }

    /// <summary>
    /// Stacks rows below the toolbar in this fixed order, skipping hidden rows. For example, with a
    /// 27-pixel toolbar and all fourteen 39-pixel rows visible, pnt.Y ends at 27 + 546 = 573, and
    /// the window height is that plus szExtra.Height.
    /// </summary>
    private void RepositionControls() {
        SuspendLayout();
        var pnt = new Point(0, toolBar.Bounds.Height);
        RepositionControl(gccVal, ref pnt);
        RepositionControl(gcc501, ref pnt);
        RepositionControl(gcc503, ref pnt);
        RepositionControl(gcc514, ref pnt);

        RepositionControl(gccServiceOfficeSwiftMxED506, ref pnt);
        RepositionControl(gccServiceOfficeSwiftMxED514, ref pnt);
        RepositionControl(gccServiceOfficeSwiftMt, ref pnt);
        RepositionControl(gccServiceOfficeOwn, ref pnt);

        RepositionControl(gccSnd, ref pnt);
        RepositionControl(gccSndSVK, ref pnt);
        RepositionControl(gccRcv, ref pnt);
        RepositionControl(gccRcvSVK, ref pnt);
        RepositionControl(gccChk, ref pnt);
        RepositionControl(gccMon, ref pnt);

        var sz = new Size(ClientRectangle.Width, pnt.Y);
        // обновление границ окна
        var cliR = new Rectangle(Location, sz + szExtra);

        // Equal minimum and maximum heights lock the height to the rows, so the user can resize
        // only the width, between 170 and 350.
        MaximumSize = new Size(350, cliR.Height);
        MinimumSize = new Size(170, cliR.Height);
        // BoundsSpecified.Size changes only the size; the location is kept.
        SetBounds(cliR.Left, cliR.Top, cliR.Width, cliR.Height, BoundsSpecified.Size);
        ResumeLayout();
    }

    private void RepositionControl(GateComponentCtrl ctrl, ref Point pnt) {
        // A hidden row does not advance pnt, so the rows below it move up.
        ctrl.Visible = !bActiveOnly || ctrl.GateInited;

        if (!ctrl.Visible)
            return;

        ctrl.Location = pnt;
        ctrl.Width = ClientRectangle.Width;
        pnt.Y += ctrl.Bounds.Height;
    }

    private void refreshTimer_Tick(object sender, EventArgs e) {
        var fFast = false;
        // |= does not short-circuit, so every row is polled even after one has asked for fast
        // refresh.
        foreach (var gateComponent in _gateComponents) {
            fFast |= gateComponent.procUpdateStatusOnTimer();
        }
        // When a row asks for fast refresh and the interval is above 100 ms, it drops to 100; in
        // every other case it is set to 500.
        if (fFast && refreshTimer.Interval > 100)
            refreshTimer.Interval = 100;
        else
            refreshTimer.Interval = 500;
    }
}
}
