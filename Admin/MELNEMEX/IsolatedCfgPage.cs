/*
 * Binds the agent input and output directory boxes and the split-subdirectory checkbox to
 * beltatraCfg.Agent. LoadConfig copies the stored values into the controls, but only on its first
 * call per instance. SaveConfig copies them back. The two directory boxes are also kept in a
 * read-only collection that validation uses to jump to an invalid field. The Out mark-change
 * handler and both Leave handlers run checkPathInOut, which splits In and Out apart when both
 * point at the same directory.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using obveza.Common.Ui.Forms;
using beltatra.Admin.ConfigurationPages;
using beltatra.Common.UI;
using beltatra.Cfg;
using beltatra.Cfg.ConfigMappers;
using beltatra.Cfg.Constants;

namespace beltatra.MELNEMEX
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Страница изолированное АИБ.
    /// </summary>
    public partial class IsolatedCfgPage : UserControl, IConfigPageValidator, IConfigPage, IChannelTypesObserver
    {
        /// <summary>
		/// Инициализация.
		/// </summary>
		public IsolatedCfgPage()
		{
			InitializeComponent();

		    // In is listed before Out, and IsSwitchedToInvalidField passes this list to
		    // SwitchToInvalid.
		    _auditabilitedUserControlCollection = new ReadOnlyCollection<IAuditable>(new List<IAuditable> {dbAgentIn, dbAgentOut});
		}

		/// <summary>
		/// Имя страницы.
		/// </summary>
		public string PageName
		{
            get { return Admin.Properties.Resources.IsolatedPageName; }
        }

		/// <summary>
		/// Короткое имя страницы.
		/// </summary>
		public string ShortName
		{
            get { return Admin.Properties.Resources.IsolatedShortName; }
        }

		/// <summary>
		/// Иконка страницы.
		/// </summary>
		public string TreeImageKey
		{
			get { return "Isolated"; }
		}

        /// <summary>
        /// Флаг, что данные страницы загружены.
        /// </summary>
        public bool DataLoaded { get; private set; }

		/// <summary>
		/// Загрузка сохраненных параметров страницы.
		/// </summary>
		public void LoadConfig()
		{
		    // Later calls return at once, so unsaved edits in the controls are not overwritten by
		    // stored values.
		    if (DataLoaded) return;

            DataLoaded = true;

			//Agent
			this.dbAgentIn.MarkChecked    = beltatraCfg.Agent.InEnabled;
			this.dbAgentIn.Directory      = beltatraCfg.Agent.In;
            this.dbAgentIn.AmqpQueue = beltatraCfg.Agent.InAmqp;

			this.dbAgentOut.MarkChecked   = beltatraCfg.Agent.OutEnabled;
			this.dbAgentOut.Directory     = beltatraCfg.Agent.Out;
            this.dbAgentOut.AmqpQueue = beltatraCfg.Agent.OutAmqp;

			this.chBoxSplitChkDir.Checked = beltatraCfg.Agent.OutSubDirCreate;

		    // The handler is called directly so the checkbox's enabled state follows the loaded
		    // Out mark and the path check runs on the loaded paths. The true argument is ignored,
		    // because the handler reads dbAgentOut.MarkChecked itself.
		    dbAgentOut_MarkChanged(this, true);
		}

		/// <summary>
		/// Сохранение параметров страницы.
		/// </summary>
		public void SaveConfig()
		{
			//Agent
 			beltatraCfg.Agent.InEnabled        = this.dbAgentIn.MarkChecked;
			beltatraCfg.Agent.In               = this.dbAgentIn.Directory;
            beltatraCfg.Agent.InAmqp = this.dbAgentIn.AmqpQueue;

			beltatraCfg.Agent.OutEnabled       = this.dbAgentOut.MarkChecked;
			beltatraCfg.Agent.Out              = this.dbAgentOut.Directory;
            beltatraCfg.Agent.OutAmqp = this.dbAgentOut.AmqpQueue;

			beltatraCfg.Agent.OutSubDirCreate  = this.chBoxSplitChkDir.Checked;
		}

		#region -- IConfigPageValidator --

	    private readonly IReadOnlyCollection<IAuditable> _auditabilitedUserControlCollection;

        /// <summary>
		/// Выполняет проверку вводимых параметров.
		/// </summary>
		/// <param name="pageSwitcher">
		/// Интерфейс для переключения к указанной странице.
		/// </param>
		/// <returns>
		/// Возвращает признак есть ли ошибочные значения на странице.
		/// </returns>
		public bool IsSwitchedToInvalidField(IConfigPageSwitcher pageSwitcher)
		{
		    return this._auditabilitedUserControlCollection.SwitchToInvalid(pageSwitcher, this);
		}

		#endregion

		#region -- OnUserChange --

        /// <summary>
        /// Смена типа интерфейса.
        /// </summary>
        /// <param name="interfaceType">Версия интерфейса.</param>
        public void OnChannelTypeChanged(object sender, InterfaceType interfaceType)
		{
            dbAgentIn.InterfaceType = interfaceType;
			dbAgentOut.InterfaceType = interfaceType;
            // Hiding the checkbox for non-Standart types leaves its Checked value unchanged, and
            // SaveConfig still stores it.
            chBoxSplitChkDir.Visible = interfaceType == InterfaceType.Standart;
        }

		#endregion

        #region .. Methods ..

        private void dbAgentOut_MarkChanged(object sender, bool bChecked)
		{
			// The checkbox can only be edited while Out is enabled. The bChecked argument is not
			// used.
			this.chBoxSplitChkDir.Enabled = this.dbAgentOut.MarkChecked;

			checkPathInOut();
		}

		private void dbAgentOut_Leave(object sender, EventArgs e)
		{
		    checkPathInOut();
		}

		private void dbAgentIn_Leave(object sender, EventArgs e)
		{
		    checkPathInOut();
		}

		private void checkPathInOut()
		{
			// The paths are rewritten only when both boxes are enabled, splitting is off, and both
			// paths are non-empty and equal after trailing backslashes are trimmed, using a
			// case-sensitive comparison. For example, In "C:\Data\" and Out "C:\Data" both trim to
			// "C:\Data" and so match.
			if (this.dbAgentOut.MarkChecked && this.dbAgentIn.MarkChecked &&
                !this.chBoxSplitChkDir.Checked &&
                !string.IsNullOrEmpty(this.dbAgentOut.Directory) && !string.IsNullOrEmpty(this.dbAgentIn.Directory) &&
				 this.dbAgentOut.Directory.TrimEnd('\\').Equals(this.dbAgentIn.Directory.TrimEnd('\\')))
            {
                // Continuing the example, In becomes "C:\Data\In\" and Out becomes "C:\Data\Out\".
                // The paths now differ, so later Leave events leave them alone.
                this.dbAgentIn.Directory = this.dbAgentIn.Directory.TrimEnd('\\') + @"\In\";
                this.dbAgentOut.Directory = this.dbAgentOut.Directory.TrimEnd('\\') + @"\Out\";

                // The warning is shown after the paths have already been changed.
                MsgBox.Show(Admin.Properties.Resources.MessageWarningPathIsoleted, Admin.Properties.Resources.Admin, 
                                                MessageBoxButtons.OK, MessageBoxIcon.None);
            }
		}

        #endregion
    }
}
