/*
 * Edits the Own section of beltatraCfg. LoadConfig copies the stored input and output settings
 * into two DirectoryBox controls and a NumBox, and SaveConfig copies them back field for field.
 * The output mark decides whether the subfolder count can be edited. A channel-type notification
 * retypes both directory boxes and hides the subfolder count unless the channel is File.
 * Validation goes through the list of controls built in the constructor.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections.ObjectModel;
using beltatra.Admin.ConfigurationPages;
using beltatra.Cfg;
using beltatra.Cfg.ConfigMappers;
using beltatra.Cfg.Constants;
using beltatra.Common.UI;

namespace beltatra.MELNEMEX
{
    /// <summary>
    /// Страница конфигурации объекта "Свои передачи".
    /// </summary>
    public partial class OwnCfgPage : UserControl, IConfigPageValidator, IConfigPage, IChannelTypesObserver
    {
        /// <summary>
        /// Controls whose validity is checked. It is built once in the constructor and cannot be
        /// reassigned or extended afterwards.
        /// </summary>
        private readonly IReadOnlyCollection<IAuditable> _auditabilitedUserControlCollection;

        /// <summary>
        /// Создает страницу конфигурации объекта "Свои передачи".
        /// </summary>
        public OwnCfgPage()
        {
            InitializeComponent();

            // This must run after InitializeComponent, which creates the two directory boxes. The
            // subfolder NumBox is not in the list, so it is never audited.
            _auditabilitedUserControlCollection =
                new ReadOnlyCollection<IAuditable>(new List<IAuditable>
                {
                    // Здесь реестр элементов, которые должны проверяться на валидность.
                    dbOwnIn,
                    dbOwnOut
                });
        }

        #region IConfigPage Members

        public string PageName { get { return beltatra.Admin.Properties.Resources.OwnPageName; } }

        public string ShortName { get { return beltatra.Admin.Properties.Resources.OwnShortName; } }

        public string TreeImageKey { get { return "Own"; } }

        #endregion

        #region IConfigPageValidator members

        /// <summary>
        /// The whole check is delegated to the SwitchToInvalid extension over the audited controls,
        /// with this page and the switcher passed along.
        /// </summary>
        public bool IsSwitchedToInvalidField(IConfigPageSwitcher pageSwitcher)
        {
            return _auditabilitedUserControlCollection.SwitchToInvalid(pageSwitcher, this);
        }

        #endregion

        /// <summary>
        /// Reads every field of beltatraCfg.Own into the controls. SaveConfig writes the same fields
        /// back.
        /// </summary>
        public void LoadConfig()
        {
            dbOwnIn.MarkChecked = beltatraCfg.Own.InEnabled;
            dbOwnIn.Directory = beltatraCfg.Own.In;
            dbOwnIn.AmqpQueue = beltatraCfg.Own.InAmqp;
            dbOwnOut.MarkChecked = beltatraCfg.Own.OutEnabled;
            dbOwnOut.Directory = beltatraCfg.Own.Out;
            dbOwnOut.AmqpQueue = beltatraCfg.Own.OutAmqp;
            nbOwnSubfolders.MarkChecked = beltatraCfg.Own.SubfoldersEnabled;
            nbOwnSubfolders.NumericValue = beltatraCfg.Own.SubfoldersAmount;
        }

        /// <summary>
        /// Mirrors LoadConfig in the opposite direction. No validation happens here.
        /// </summary>
        public void SaveConfig()
        {
            beltatraCfg.Own.InEnabled = dbOwnIn.MarkChecked;
            beltatraCfg.Own.In = dbOwnIn.Directory;
            beltatraCfg.Own.InAmqp = dbOwnIn.AmqpQueue;
            beltatraCfg.Own.OutEnabled = dbOwnOut.MarkChecked;
            beltatraCfg.Own.Out = dbOwnOut.Directory;
            beltatraCfg.Own.OutAmqp = dbOwnOut.AmqpQueue;
            beltatraCfg.Own.SubfoldersEnabled = nbOwnSubfolders.MarkChecked;
            // The designer limits the NumBox to 2..99, so the conversion to Int32 cannot overflow.
            // Convert rounds any fraction to the nearest even integer.
            beltatraCfg.Own.SubfoldersAmount = System.Convert.ToInt32(nbOwnSubfolders.NumericValue);
        }

        /// <summary>
        /// Reads the mark from the control instead of the cbChecked argument, so the subfolder
        /// count is editable exactly while output is enabled.
        /// </summary>
        private void dbOwnOut_MarkChanged(object sender, bool cbChecked)
        {
            nbOwnSubfolders.Enabled = dbOwnOut.MarkChecked;
        }

        #region Члены IChannelTypesObserver

        /// <summary>
        /// The subfolder count only applies to File channels. For any other InterfaceType it is
        /// hidden, but its value and Enabled state are kept and still saved.
        /// </summary>
        public void OnChannelTypeChanged(object sender, InterfaceType interfaceType)
        {
            dbOwnIn.InterfaceType = interfaceType;
            dbOwnOut.InterfaceType = interfaceType;
            nbOwnSubfolders.Visible = interfaceType == InterfaceType.File;
        }

        #endregion
    }
}
