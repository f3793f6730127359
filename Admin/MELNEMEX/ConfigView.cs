/*
 * A settings dialog that keeps a list of configuration pages, shows them as children of one root
 * node in a tree, and docks the selected page into panelConfig. Which pages are listed depends on
 * the work mode in beltatraCfg, and the list is rebuilt when the mode page raises its change
 * event. On Load the tree is built, every page loads its values, and the window position, splitter
 * and last page are restored from user options. Save validates the pages, has them write into
 * beltatraCfg, runs cross-checks on the result and only then writes the configuration to disk; any
 * other close re-reads it.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using obveza.Common.Ui.Forms;
using obveza.Logs;
using obveza.Tools;
using beltatra.Admin;
using beltatra.Admin.ConfigurationPages;
using beltatra.Cfg;
using beltatra.Cfg.ConfigMappers;
using beltatra.Cfg.Constants;
using beltatra.Cfg.EnumTypes;
using beltatra.Cfg.Helpers;
using beltatra.Common.UI;
using beltatra.Usr;
using AMS.TextBox;
using Properties = beltatra.Admin.Properties;

namespace beltatra.MELNEMEX
{
	/// <summary>
	/// Конфигурация.
	/// </summary>
	public partial class ConfigView : GradientDialog, IConfigPageSwitcher
	{
		/// <summary>
		/// Checked by SwitchTo(TreeNode) to prefix a page title with its parent node's text;
		/// nothing is added to it here, so that prefix applies only if entries are added to it.
		/// </summary>
		private List<TreeNode> nodeKrm = new List<TreeNode>();
		/// <summary>
		/// Pages in tree order: TreeLoad adds one node per entry in this order, so a node's Index
		/// under nodeCom equals its position here, which StoreOptions and SwitchTo(int) rely on.
		/// </summary>
		private List<ConfigPage> configPages;
		/// <summary>
		/// The single root node built by TreeLoad; every page node is a direct child of it.
		/// </summary>
		private TreeNode nodeCom;
		private CommonCfgPage pageCommon;
		private ProcCfgPage pageProc;
		private SKCfgPage pageSK;
		private SignCfgPage pageSign;
		private OwnCfgPage pageOwn;
		private IsolatedCfgPage pageIsolated;
		private SwiftCfgPage pageSwift;
		private SwiftMxCfgPage pageSwiftMx;
		private CfgPageServiceOffice pageISO;
		private UfebsCfgPage pageUfebs;
		private SvkCfgPage pageSVK;
		private TransportCfgPage pageTransport;
		private LogCfgPage pageLogPrm;
		private ModeCfgPage pageMode;
		private CfgPageInput pageInput;
		private EdConfigurationPage edConfiguration;
		private CasTransportConfigurationPage casTransportConfiguration;

		/// <summary>
		/// InitializeComponent must run first because CreateControls and later code use the
		/// designer controls; the tree is filled only in Load.
		/// </summary>
		public ConfigView()
		{
			InitializeComponent();
			Caption = Properties.Resources.confCaption;
			CreateControls();
		}

		/// <summary>Создание контролов.</summary>
		private void CreateControls()
		{
			// Each page is created once and kept for the dialog's lifetime; CollectPages only
			// wraps these same instances again, so values typed into a page survive a rebuild of
			// the list.
			pageCommon      = new CommonCfgPage();
			pageProc        = new ProcCfgPage();
			pageSK          = new SKCfgPage();
			pageSign        = new SignCfgPage();
			pageOwn       	= new OwnCfgPage();
			pageIsolated    = new IsolatedCfgPage();
			pageSwift       = new SwiftCfgPage();
			pageSwiftMx     = new SwiftMxCfgPage();
			pageISO			= new CfgPageServiceOffice();
			pageUfebs       = new UfebsCfgPage();
			pageSVK         = new SvkCfgPage();
			pageTransport   = new TransportCfgPage();
			pageLogPrm      = new LogCfgPage();
			pageMode        = new ModeCfgPage();
			// A mode change can add or remove pages, so the list, tree and observers are rebuilt
			// through UpdateUiFromEvent.
			pageMode.OnModeChanged += UpdateUiFromEvent;
			pageInput       = new CfgPageInput();
			edConfiguration 			= new EdConfigurationPage();
			casTransportConfiguration	= new CasTransportConfigurationPage();

			// The list must exist before observers are subscribed, because subscription walks
			// configPages.
			CollectPages();
			SubscribeChannelTypeObservers();
		}


		private void SubscribeChannelTypeObservers()
		{
			// Each page in the current list that implements IChannelTypesObserver gets its handler
			// attached to the transport page's ChannelTypeChanged event; pages not in the list
			// (for the current mode) get no notifications.
			configPages.Select(uiControl => uiControl.page)
					   .OfType<IChannelTypesObserver>()
					   .ToList()
					   .ForEach(x =>
								{
									casTransportConfiguration.ChannelTypeChanged += x.OnChannelTypeChanged;
								});
			;
		}

		private void UnsubscribeChannelTypeObservers()
		{
			// Must walk the same list that was subscribed, so it has to run before CollectPages
			// replaces configPages; otherwise handlers on pages that stay would be attached a
			// second time.
			configPages.Select(uiControl => uiControl.page)
					   .OfType<IChannelTypesObserver>()
					   .ToList()
					   .ForEach(x =>
								{
									casTransportConfiguration.ChannelTypeChanged -= x.OnChannelTypeChanged;

								});
		}

		/// <summary>Собирает страницы настроек в дереве в зависимости от режима работы.</summary>
		private void CollectPages()
		{
			// A fresh list on each call; the input page is added only when BeltatraWorkMode equals
			// Agent, the isolated page when IsAgentWorkMode() is true, and the service office page
			// when IsServiceOfficeWorkMode() is true.
			configPages = new List<ConfigPage>();
			configPages.Add(new ConfigPage(pageCommon));
			configPages.Add(new ConfigPage(pageProc));
			if (beltatraCfg.BeltatraWorkMode == BeltatraWorkMode.Agent)
			{
				configPages.Add(new ConfigPage(pageInput));
			}
			configPages.Add(new ConfigPage(pageSK));
			configPages.Add(new ConfigPage(pageSign));
			configPages.Add(new ConfigPage(pageUfebs));
			configPages.Add(new ConfigPage(pageSwift));
			configPages.Add(new ConfigPage(pageSwiftMx));
			configPages.Add(new ConfigPage(pageOwn));
			configPages.Add(new ConfigPage(pageMode));
			if (beltatraCfg.IsServiceOfficeWorkMode())
			{
				configPages.Add(new ConfigPage(pageISO));
			}

			if (beltatraCfg.IsAgentWorkMode())
			{
				configPages.Add(new ConfigPage(pageIsolated));
			}
			configPages.Add(new ConfigPage(pageSVK));
			configPages.Add(new ConfigPage(pageTransport));
			configPages.Add(new ConfigPage(casTransportConfiguration));
			configPages.Add(new ConfigPage(pageLogPrm));
			configPages.Add(new ConfigPage(edConfiguration));
		}

		/// <summary>Настраивает дерево.</summary>
		private void TreeLoad()
		{
			// Node key and image key are both the page's TreeImageKey, so Nodes["Mode"] in
			// UpdateUiFromEvent finds the page whose key is "Mode"; the tooltip carries the full
			// PageName while the node shows ShortName.
			treeView.Nodes.Clear();
			nodeCom = treeView.Nodes.Add("Root", Properties.Resources.confShared, "Root", "Root");
			for (int i = 0; i < configPages.Count; i++) // страницы конфигурации
			{
				string imgKey = configPages[i].icfg.TreeImageKey;
				TreeNode node = nodeCom.Nodes.Add(imgKey, configPages[i].icfg.ShortName, imgKey, imgKey);
				node.Tag = configPages[i].icfg;
				node.ImageKey = imgKey;
				node.ToolTipText = configPages[i].icfg.PageName;;
				
			}
			
			nodeCom.Expand();
		}

		/// <summary>Перейти к странице установок.</summary>
		private void SwitchTo(TreeNode node)
		{
			// Starting from the chosen node, walks NextVisibleNode until a node whose Tag is a
			// page; selecting the root (Tag null) therefore shows the first page, and if none
			// follows, the panel stays empty.
			this.panelConfig.SuspendLayout();
			this.panelConfig.Controls.Clear();
			TreeNode workNode = node;
			labelTop.ForeColor =  SystemColors.WindowText;
			panelConfig.Text = "";
			while(!(workNode.Tag is IConfigPage))
			{
				workNode = workNode.NextVisibleNode;
				if (workNode == null) break;
			}

			Control ctrl = null;
			if (workNode != null)
			{
				ctrl = (Control)workNode.Tag;
			}
			if (ctrl != null)
			{
				// The page is hidden while it is docked and titled, then shown at the end, so it
				// is drawn once in its final layout.
				ctrl.Hide(); // не прорисовывается работающая страница
				panelConfig.Controls.Add(ctrl); // добавить текущую страницу
				ctrl.Dock = DockStyle.Fill;
				IConfigPage icfg = ctrl as IConfigPage;
				labelTop.Text = icfg?.PageName ?? workNode.Text;
				// Looks up the title image in imageList, not imageListTree, using the page's
				// TreeImageKey.
				labelTop.Image = this.imageList.Images[icfg?.TreeImageKey ?? string.Empty]; // картинка страницы
				// подчиненным крым страницам добавить приставку в начале
				if(nodeKrm.Contains(workNode.Parent))
				{
					// For example a parent node "Parent" and page title "Page" give "Parent.
					// Page".
					labelTop.Text = workNode.Parent.Text+". "+ labelTop.Text;  
				}
				ctrl.Show(); // восстановить страницу
			}

			this.panelConfig.ResumeLayout();
		}

		/// <summary>Перейти к странице по ее номеру в списке.</summary>
		private void SwitchTo(int nPage)
		{
			// An index outside the list, such as a stored value from a mode with more pages,
			// leaves ctrl null, which clears the panel and selects nothing.
			Control ctrl = null;
			if (nPage >= 0 && nPage < configPages.Count)
			{
				ConfigPage pg = configPages[nPage];
				labelTop.Text = pg.icfg.PageName;
				ctrl = pg.page;
			}
			SwitchTo(ctrl);
		}

		/// <summary>Перейти к заданной странице установок.</summary>
		public void SwitchTo(Control pageToSwitch)
		{
			// The search starts after the first top-level node, so the root itself is never
			// matched; setting SelectedNode raises AfterSelect, which docks the page again through
			// SwitchTo(TreeNode).
			TreeNode node = treeView.Nodes[0]; // первый - для работы без дерева
			node = node.NextVisibleNode; // второй - корневой
			for (; node != null; node = node.NextVisibleNode) // далее, перебор всех страниц
			{
				if ((node.Tag != null) && (node.Tag == pageToSwitch))
				{
					treeView.SelectedNode = node;
					break;
				}
			}

			this.panelConfig.SuspendLayout();
			this.panelConfig.Controls.Clear();
			// The page is docked here as well, so the caller sees it even if no tree node carries
			// it.
			if (pageToSwitch != null)
			{
				panelConfig.Controls.Add(pageToSwitch);
				pageToSwitch.Dock = DockStyle.Fill;
			}
			this.panelConfig.ResumeLayout();
		}

		/// <summary>Обновить списки страниц, отвалидированные данные</summary>
		private void UpdateUiFromEvent()
		{
			// Order matters: detach from the old list, rebuild it for the new mode, attach again,
			// then push the current channel type so newly listed observers start in step.
			UnsubscribeChannelTypeObservers();
			CollectPages();
			SubscribeChannelTypeObservers();
			casTransportConfiguration.InvokeChannelTypeChanged();
			TreeLoad();
			// Pages that may have just joined the list are loaded here; the service office and
			// isolated pages are loaded only if they have not yet loaded data, so edits already
			// made in them are kept.
			pageInput.LoadConfig();
			if (!pageISO.DataLoaded) pageISO.LoadConfig();
			if(!pageIsolated.DataLoaded)
				pageIsolated.LoadConfig();
			// Reselects the mode page, or the last page if no node has the key "Mode".
			treeView.SelectedNode = nodeCom.Nodes["Mode"] ?? nodeCom.Nodes[nodeCom.Nodes.Count - 1];
		}

		#region [Панель заголовка]

		private LinearGradientBrush brTop;
		private StringFormat sfTop = new StringFormat();
		/// <summary>
		/// Draws the header itself: fills with panel1's colour, insets the text by 2 px, draws the
		/// image unscaled at the left and moves the text right by the image width plus 2; a 16 px
		/// image puts the text at x = 20, vertically centred by sfTop.
		/// </summary>
		private void labelTop_Paint(object sender, PaintEventArgs e)
		{
			if (brTop == null)
			{
				sfTop.LineAlignment = StringAlignment.Center;
			}
			Rectangle rcText = this.labelTop.ClientRectangle;
			e.Graphics.FillRectangle(new SolidBrush(panel1.BackColor) , rcText);
			rcText.Offset(2, 0);
			rcText.Width -= 2;
			if (this.labelTop.Image != null)
			{
				e.Graphics.DrawImageUnscaled(this.labelTop.Image , rcText);
				rcText.Offset(this.labelTop.Image.Width + 2, 0);
				rcText.Width -= this.labelTop.Image.Width + 2;
			}
			e.Graphics.DrawString(labelTop.Text , labelTop.Font , new SolidBrush(labelTop.ForeColor) , rcText , sfTop);
		}
		#endregion

		/// <summary>Загрузить данные в контролы страниц параметров.</summary>
		public bool LoadData()
		{
			// Each page copies values from beltatraCfg into its controls, in list order; the
			// result is always true.
			for (int i = 0; i < configPages.Count; i++)
			{
				configPages[i].icfg.LoadConfig();
			}
			return true;
		}

		/// <summary>Сохранить данные со страниц параметров.</summary>
		public bool SaveData()
		{
			// Each page writes its controls back into beltatraCfg, which only changes the
			// in-memory configuration; the result is always true.
			for (int i = 0; i < configPages.Count; i++)
			{
				configPages[i].icfg.SaveConfig();
			}
			return true;
		}

		/// <summary>Применить установки.</summary>
		public void ApplyOptions()
		{
			// The position string must parse to exactly four numbers (left, top, width, height),
			// else the size from the designer is kept; the default gives 100,100 and 800×600.
			int[] arNums = UserOptions.ParseParamString(BeltatraUsr.Options.Get("Config", "FormPosition", "100,100, 800, 600"));
			if (arNums.Length == 4)
			{
				this.SuspendLayout();
				Left = arNums[0];
				Top = arNums[1];
				Width = arNums[2];
				Height = arNums[3];
				this.ResumeLayout();
			}

			this.splitContainer.SplitterDistance = Convert.ToInt32(BeltatraUsr.Options.Get("Config" , "SplitPosition" , "150"));
			// The stored value is a position in configPages, so after a mode change it can point
			// at a different page than the one saved.
			SwitchTo(Convert.ToInt32(BeltatraUsr.Options.Get("Config" , "CurrentConfigPage" , "0")));
		}

		/// <summary>Сохранить установки.</summary>
		public void StoreOptions()
		{
			// Position is stored only in the normal window state, so a minimized or maximized
			// window does not overwrite the last normal bounds.
			if(WindowState != FormWindowState.Minimized && WindowState != FormWindowState.Maximized)
				BeltatraUsr.Options.Set("Config", "FormPosition", UserOptions.MergeParamString(new int[] { Left, Top, Width, Height }));
			// Only a direct child of nodeCom yields its index; the root or no selection stores 0,
			// the first page.
			int idx = (treeView.SelectedNode != null) && (treeView.SelectedNode.Level == 1) && (treeView.SelectedNode.Parent == nodeCom)
							? treeView.SelectedNode.Index : 0;

			BeltatraUsr.Options.Set("Config", "CurrentConfigPage", idx.ToString());
			BeltatraUsr.Options.Set("Config", "SplitPosition", splitContainer.SplitterDistance.ToString());
		}

		/// <summary>
		/// Reload before ApplyOptions, because restoring the page selects a tree node that must
		/// already exist.
		/// </summary>
		private void ConfigView_Load(object sender, EventArgs e)
		{
			Reload();
			ApplyOptions();
		}

		private void Reload()
		{
			TreeLoad();
			LoadData();
		}

		private void ConfigView_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Any close but a passed Save (Cancel, the close box, which Mono leaves at None) can leave
			// beltatraCfg holding page values that were never saved. Re-reading the file and the
			// operator mapper, then reloading the pages, drops those values.
			if(DialogResult != DialogResult.OK)
			{
				if (beltatraCfg.IsModified)
				{
					ObvezaLog.Print(LogMsgTypes.Warning, Properties.Resources.Config, Properties.Resources.confChangesCancelled);
				}
				beltatraCfg.Init(); // перечитать конфиг-файл
				OperatorConfigMapper.Instance.Init();
				Reload();
			}

			// Runs on every close, including after a successful save.
			StoreOptions();
		}

		/// <summary>Проверить существование заданных в конфиге каталогов.</summary>
		private bool CheckPathesInvalid()
		{
			// Uses &= rather than &&, so all four folders are checked and each problem is shown;
			// the result is inverted, so true means at least one folder is missing or unset.
			bool ret = true;
			ret &= CheckPathExist(Properties.Resources.Storages, Directories.Common.Stg);
			ret &= CheckPathExist(Properties.Resources.Protocoles, Directories.Common.Log);
			ret &= CheckPathExist(Properties.Resources.Backups, Directories.Common.Bck);
			ret &= CheckPathExist(Properties.Resources.Temporary, Directories.Common.Tmp);
			return !ret;
		}

		/// <summary>Проверить корректность настрок соответствия коллекции сертификатов соответствия алгоритма назначения сертификата. #133565</summary>
		private bool SignIsFault()
		{
			// Each of the three OID lists in beltatraCfg.Signature must be non-null, non-empty and
			// pass CompareString against one of its two listed values; every failing list shows
			// its own warning, and any failure returns true.
			bool bRet = false;
			if (beltatraCfg.Signature.KaSignOids == null || beltatraCfg.Signature.KaSignOids.Length == 0 || (!beltatraCfg.Signature.KaSignOids.CompareString("1.3.6.1.4.1.10244.7.20.1") && !beltatraCfg.Signature.KaSignOids.CompareString("1.3.6.1.5.5.7.3.1.200.1")))
			{
				MsgBox.Show(Properties.Resources.confAuthCodeCreationFailedText, Properties.Resources.confInvalidDataCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				bRet = true;
			}

			if (beltatraCfg.Signature.ZkCheckOids == null || beltatraCfg.Signature.ZkCheckOids.Length == 0 || (!beltatraCfg.Signature.ZkCheckOids.CompareString("1.3.6.1.4.1.3670.5.10.27") && !beltatraCfg.Signature.ZkCheckOids.CompareString("1.3.6.1.5.5.7.3.1.200.27")))
			{
				MsgBox.Show(Properties.Resources.confProtectCodeCheckingFailedText, Properties.Resources.confInvalidDataCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				bRet = true;
			}

			if (beltatraCfg.Signature.KaCheckOids == null || beltatraCfg.Signature.KaCheckOids.Length == 0 || (!beltatraCfg.Signature.KaCheckOids.CompareString("1.3.6.1.4.1.3670.5.10.28") && !beltatraCfg.Signature.KaCheckOids.CompareString("1.3.6.1.5.5.7.3.1.200.28")))
			{
				MsgBox.Show(Properties.Resources.confAuthCodeCheckingFailedText, Properties.Resources.confInvalidDataCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				bRet = true;
			}
			return bRet;
		}

		/// <summary>Проверять существование каталога.</summary>
		private bool CheckPathExist(string parName, string strPath)
		{
			try
			{
				// An unset path is an error with no prompt; a missing folder is created only if
				// the user answers Yes, and the result is whether the folder exists afterwards.
				// Any exception is shown and counted as a failure.
				if (string.IsNullOrEmpty(strPath))
				{
					MsgBox.Show(Properties.Resources.confFolderNotSpecified + parName, Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
				if (!System.IO.Directory.Exists(strPath) && MsgBox.Show(Properties.Resources.confFolderNotExistsQuestion, Caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
				{
					System.IO.Directory.CreateDirectory(strPath);
				}
				return System.IO.Directory.Exists(strPath);
			}
			catch (Exception ex)
			{
				ErrorBox.Show(ex, true);
				return false;
			}
		}

		/// <summary>Проверить основной конфиг.</summary>
		private bool CfgIsFault()
		{
			// Collects every missing envelope field into one message, one line each; the
			// encryption OID is required only when UseCrypt is set.
			string mess = string.Empty;
			bool bRet = false;
			bool bCheck = string.IsNullOrEmpty(beltatraCfg.Envelope.To);
			if (bCheck)
			mess += Properties.Resources.confReceiverAddressNotSpecified + "\n"; // не задан адрес получателя.
			bRet |= bCheck;
			bCheck = string.IsNullOrEmpty(beltatraCfg.Envelope.From);
			if (bCheck)
			mess += Properties.Resources.confSenderAddressNotSpecified + "\n"; // не задан адрес отправителя.
			bRet |= bCheck;
			bCheck = string.IsNullOrEmpty(beltatraCfg.Envelope.Priority);
			if (bCheck)
			mess += Properties.Resources.confEnvPriorityNotSpecified + "\n"; // не задан приоритет конверта.
			bRet |= bCheck;
			bCheck = string.IsNullOrEmpty(beltatraCfg.Envelope.MessageType);
			if (bCheck)
			mess += Properties.Resources.confEnvTypeNotSpecified + "\n"; // не задан тип конверта.
			bRet |= bCheck;
			if (beltatraCfg.Envelope.UseCrypt)
			{
				bCheck = string.IsNullOrEmpty(beltatraCfg.Signature.CryptOid);
				if (bCheck)
				{
					mess += Properties.Resources.confEncryptOIDNotSpecified + "\n"; // OID сертификата не задан.
				}
				bRet |= bCheck;
			}
			// result
			DialogResult dr = DialogResult.OK;
			if (bRet) // если есть ошибки
			{
				// Only answering No returns true and keeps the dialog open; Yes lets the save go
				// on despite the listed gaps.
				dr = MsgBox.Show(mess + "\n" + Properties.Resources.confCloseEditFormQuestion, Caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning); // продолжить редактирование?
			}
			// вернуть признак, требуется ли закрывать форму
			return dr == DialogResult.No;
		}

		private void ConfigView_KeyDown(object sender, KeyEventArgs e)
		{
			// Escape and Return act through the dialog's buttons, so Return runs the full
			// validation and save path.
			if(e.KeyCode == Keys.Escape)
			{
				gBtnCancelCfg.PerformClick();
			}
			if(e.KeyCode == Keys.Return)
			{
				gBtnSaveCfg.PerformClick();
			}
		}

		private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			SwitchTo(e.Node);
		}

		private void treeView_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
		{
			// Collapsing is always cancelled, so the root stays expanded and every page node stays
			// visible, which the NextVisibleNode walks depend on.
			e.Cancel = true;
		}

		private void gradientButton1_Click(object sender, EventArgs e)
		{
			// Runs before anything is written to beltatraCfg. A page that fails validation has already
			// moved the dialog to its bad field, so the save simply stops.
			if (!CheckNewConfig()) return;
			SaveData();
			// SaveData runs before the checks because they read beltatraCfg, which the pages fill in
			// SaveConfig. The checks short-circuit, so only the first failing group shows its
			// messages. DialogResult.None keeps the dialog open. beltatraCfg and both mappers are
			// written to disk only after every check passes.
			if (CheckPathesInvalid() || CfgIsFault() || SignIsFault() || EnvelopeFault() || CheckServiceOfficePathes())
			{
				DialogResult = DialogResult.None;
				return;
			}
			// Set before the files are written; FormClosing then sees OK and skips re-reading the
			// configuration.
			DialogResult = DialogResult.OK;
			beltatraCfg.Save();
			StartupConfigMapper.Instance.Save();
			OperatorConfigMapper.Instance.Save();
			ObvezaLog.Print(LogMsgTypes.Warning, Properties.Resources.confCaption, Properties.Resources.confSaved);
		}

		/// <summary>Проверка новой конфигурации.</summary>
		private bool CheckNewConfig()
		{
			// Pages not implementing IConfigPageValidator are skipped; FirstOrDefault stops at the
			// first page reporting an invalid field, so later pages are not asked.
			var firstInvalidPage = configPages.Select(p => p.page)
											  .OfType<IConfigPageValidator>()
											  .FirstOrDefault(page => page.IsSwitchedToInvalidField(this));
			if (firstInvalidPage == null) return true;
			DialogResult = DialogResult.None;
			return false;
		}
		
		/// <summary>Проверка путей KAB для режима 4.</summary>
		private bool CheckServiceOfficePathes()
		{
			// Only the ServiceOffice work mode is checked; the folders are compared
			// case-insensitively through ToLower, and the first matching pair shows its error and
			// stops the save.
			if (beltatraCfg.BeltatraWorkMode != BeltatraWorkMode.ServiceOffice) return false;
			if(beltatraCfg.ServiceOffice.SwiftMtEnabled && beltatraCfg.Swift.InEnabled && (beltatraCfg.Swift.In.ToLower() == beltatraCfg.ServiceOffice.SwiftMtIn.ToLower()))
			{
				ErrorBox.Show(Properties.Resources.ConfigSwiftDirectoriesMatchedMessage);
				return true;
			}
			if(beltatraCfg.ServiceOffice.OwnEnabled && beltatraCfg.Own.InEnabled && (beltatraCfg.Own.In.ToLower() == beltatraCfg.ServiceOffice.OwnIn.ToLower()))
			{
				ErrorBox.Show(Properties.Resources.ConfigOwnDirectoriesMatchedMessage);
				return true;
			}
			return false;
		}

		/// <summary>Проверка конфигурации конверта, если адрес отправителя. #CSPFS-1191</summary>
		private bool EnvelopeFault()
		{
			// An empty sender address passes here; CfgIsFault already reports it.
			if (string.IsNullOrEmpty(beltatraCfg.Envelope.From)) return false;
			string mess = CheckEnvelopeAddr(beltatraCfg.Envelope.From);
			if (string.IsNullOrEmpty(mess)) return false;
			// Any non-empty message from CheckEnvelopeAddr blocks the save.
			MsgBox.Show(mess, "", MessageBoxButtons.OK, MessageBoxIcon.None);
			return true;
		}

		/// <summary>
		/// Проверка адреса самим собой для конверта. #CSPFS-1191
		/// Выдает предупреждение, если соответствует пользовательскому реквизиту. Разрешает продолжение настройки конфигурации.
		/// Запрещает, если соответствует реквизиту УФЭБС или реквизиту от расширенной конфигурации КП.
		/// </summary>
		private string CheckEnvelopeAddr(string Addr)
		{
			var strMessage = string.Empty;
			// An address that SoapAddress.TryParse rejects returns a message at once; otherwise
			// the UIC is looked up first and the WPNumber only if the UIC is not found, in the
			// guide for agent mode and in the client dictionary for service office mode, and an
			// empty string means the address is accepted.
			var soapAddress = SoapAddress.TryParse(Addr);
			if (soapAddress == null) return Properties.Resources.UicAddressCheckValid;
			if (beltatraCfg.IsAgentWorkMode())
			{
				if (beltatraCfg.UicMatchingGuide.ContainsUic(soapAddress.UIC))
				{
					strMessage = Properties.Resources.UicAddressCheckUicDict;
				}
				else if (beltatraCfg.UicMatchingGuide.ContainsNumber(soapAddress.WPNumber))
				{
					strMessage = Properties.Resources.UicAddressCheckArmNumberInDict;
				}
			}
			// If both mode checks are true, a message set here replaces the one from the agent
			// check.
			if (beltatraCfg.IsServiceOfficeWorkMode())
			{
				if (beltatraCfg.ServiceOfficeClients.IsUicInDict(soapAddress.UIC))
				{
					strMessage = Properties.Resources.UicAddressCheckUicDict;
				}
				else if (beltatraCfg.ServiceOfficeClients.IsNumberInDict(soapAddress.WPNumber))
				{
					strMessage = Properties.Resources.UicAddressCheckArmNumberInDict;
				}
			}
			return strMessage;
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			// A non-OK result makes FormClosing re-read the configuration and drop unsaved page
			// values.
			DialogResult = DialogResult.Cancel;
		}

		private void panelConfig_Paint(object sender, PaintEventArgs e)
		{
			// Draws panelConfig.Text, which SwitchTo(TreeNode) clears, over the page area.
			e.Graphics.DrawString(panelConfig.Text, panelConfig.Font, SystemBrushes.ControlText, panelConfig.ClientRectangle);
		}

		private void panelConfig_Resize(object sender, EventArgs e)
		{
			// Invalidates children too, so the docked page repaints after a resize.
			panelConfig.Invalidate(true);
		}

		/// <summary>
		/// Pairs a page control with its IConfigPage view; the cast in the constructor throws if
		/// the control does not implement IConfigPage.
		/// </summary>
		private class ConfigPage
		{
			internal UserControl page;
			internal IConfigPage icfg;

			internal ConfigPage(UserControl pg)
			{
				page = pg;
				icfg = (IConfigPage)pg;
				page.Dock = DockStyle.Fill;
			}
		}
	}
}
