/*
 * Lets a user view and edit per-message-type limits, where each limit is a checkbox paired with a
 * numeric value: seven maximum sizes and two document counts. LoadConfig copies the values from
 * the beltatraCfg sections into the controls and raises any value below a control's Minimum up to
 * it. SaveConfig writes each flag and value back, converting each value to Int32.
 * IsSwitchedToInvalidField checks only the max-size controls, using the list built in the
 * constructor.
 */
using beltatra.Cfg.ConfigMappers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using beltatra.Common.UI;

namespace beltatra.Admin.ConfigurationPages
{
    public partial class EdConfigurationPage : UserControl, IConfigPageValidator
    {
        /// <summary>
        /// Controls searched by IsSwitchedToInvalidField. The two docs-count controls are not in
        /// this list.
        /// </summary>
        private readonly ReadOnlyCollection<IAuditable> _auditabilitedUserControlCollection;

        /// <summary>
        /// InitializeComponent must run before the list is built, or the list would hold null
        /// entries.
        /// </summary>
        public EdConfigurationPage()
        {
            InitializeComponent();

            // A new max-size control on the page must also be added here, or
            // IsSwitchedToInvalidField will not look at it.
            _auditabilitedUserControlCollection =
                new ReadOnlyCollection<IAuditable>(
                    new List<IAuditable> 
                        {
                            ed501MaxSizeSettings, ed503MaxSizeSettings, ed504MaxSizeSettings, ed506MaxSizeSettings, ed509MaxSizeSettings, ed513MaxSizeSettings, ed514MaxSizeSettings
                        } );
        }

        #region Implementation of IConfigPage

        public string PageName { get { return Properties.Resources.EdConfigurationPageName; } }

        public string ShortName { get { return Properties.Resources.EdConfigurationPageShortName; } }

        public string TreeImageKey { get { return "Ufebs"; } }

        public bool IsSwitchedToInvalidField(IConfigPageSwitcher pageSwitcher)
        {
            // Only the seven max-size controls are searched, so a bad value in either docs-count
            // control is not reported by this method.
            return _auditabilitedUserControlCollection.SwitchToInvalid(pageSwitcher, this);
        }

        #endregion

        public void LoadConfig()
        {
            // Each call rereads beltatraCfg and replaces whatever the controls hold, so any edits
            // on the page that have not been saved are lost.
            LoadConfigData();
        }

        private void LoadConfigData()
        {
            // The flag and the value are loaded separately, so a limit whose check is off still
            // shows its stored number.
            ed501MaxSizeSettings.IsChecked = beltatraCfg.Own.SizeCheck;
            // A stored value below the control's Minimum is raised to it. For example, stored 0
            // with Minimum 1 shows 1, and SaveConfig then writes 1 back.
            ed501MaxSizeSettings.Value = Math.Max(beltatraCfg.Own.Size, ed501MaxSizeSettings.Minimum);

            // ED503 settings are stored in the Swift section, ED514 in SwiftMx and ED501 in Own.
            // The rest are stored in Ufebs.
            ed503DocsCountSettings.IsChecked = beltatraCfg.Swift.CountCheck;
            // The docs-count controls are clamped to their own Minimum in the same way as the size
            // controls.
            ed503DocsCountSettings.Value = Math.Max(beltatraCfg.Swift.Count, ed503DocsCountSettings.Minimum);

            ed503MaxSizeSettings.IsChecked = beltatraCfg.Swift.SizeCheck;
            ed503MaxSizeSettings.Value = Math.Max(beltatraCfg.Swift.Size, ed503MaxSizeSettings.Minimum);

            ed504MaxSizeSettings.IsChecked = beltatraCfg.Ufebs.IsEd504MaxSizeEnabled;
            ed504MaxSizeSettings.Value = Math.Max(beltatraCfg.Ufebs.Ed504MaxSize, ed504MaxSizeSettings.Minimum);

            ed506MaxSizeSettings.IsChecked = beltatraCfg.Ufebs.IsEd506MaxSizeEnabled;
            ed506MaxSizeSettings.Value = Math.Max(beltatraCfg.Ufebs.Ed506MaxSize, ed506MaxSizeSettings.Minimum);

            ed509MaxSizeSettings.IsChecked = beltatraCfg.Ufebs.IsEd509MaxSizeEnabled;
            ed509MaxSizeSettings.Value = Math.Max(beltatraCfg.Ufebs.Ed509MaxSize, ed509MaxSizeSettings.Minimum);

            ed513MaxSizeSettings.IsChecked = beltatraCfg.Ufebs.IsEd513MaxSizeEnabled;
            ed513MaxSizeSettings.Value = Math.Max(beltatraCfg.Ufebs.Ed513MaxSize, ed513MaxSizeSettings.Minimum);

            ed514DocsCountSettings.IsChecked = beltatraCfg.SwiftMx.CountCheck;
            ed514DocsCountSettings.Value = Math.Max(beltatraCfg.SwiftMx.Count, ed514DocsCountSettings.Minimum);

            ed514MaxSizeSettings.IsChecked = beltatraCfg.SwiftMx.SizeCheck;
            ed514MaxSizeSettings.Value = Math.Max(beltatraCfg.SwiftMx.Size, ed514MaxSizeSettings.Minimum);
        }

        /// <summary>
        /// The flags and values are written in the same pairing that LoadConfigData reads. A
        /// setting added to only one of these methods will not survive a load and save.
        /// </summary>
        public void SaveConfig()
        {
            // Each value is written whether or not its check is set, so turning a check off keeps
            // the stored number for later use.
            beltatraCfg.Own.SizeCheck = ed501MaxSizeSettings.IsChecked;
            // If Value is fractional, Convert.ToInt32 rounds ties to even, so 2.5 becomes 2. It
            // throws OverflowException outside the Int32 range.
            beltatraCfg.Own.Size = Convert.ToInt32(ed501MaxSizeSettings.Value);

            // The docs-count values go through the same Int32 conversion, although
            // IsSwitchedToInvalidField never checks them first.
            beltatraCfg.Swift.CountCheck = ed503DocsCountSettings.IsChecked;
            beltatraCfg.Swift.Count = Convert.ToInt32(ed503DocsCountSettings.Value);

            beltatraCfg.Swift.SizeCheck = ed503MaxSizeSettings.IsChecked;
            beltatraCfg.Swift.Size = Convert.ToInt32(ed503MaxSizeSettings.Value);

            beltatraCfg.Ufebs.IsEd504MaxSizeEnabled = ed504MaxSizeSettings.IsChecked;
            beltatraCfg.Ufebs.Ed504MaxSize = Convert.ToInt32(ed504MaxSizeSettings.Value);

            beltatraCfg.Ufebs.IsEd506MaxSizeEnabled = ed506MaxSizeSettings.IsChecked;
            beltatraCfg.Ufebs.Ed506MaxSize = Convert.ToInt32(ed506MaxSizeSettings.Value);

            beltatraCfg.Ufebs.IsEd509MaxSizeEnabled = ed509MaxSizeSettings.IsChecked;
            beltatraCfg.Ufebs.Ed509MaxSize = Convert.ToInt32(ed509MaxSizeSettings.Value);

            beltatraCfg.Ufebs.IsEd513MaxSizeEnabled = ed513MaxSizeSettings.IsChecked;
            beltatraCfg.Ufebs.Ed513MaxSize = Convert.ToInt32(ed513MaxSizeSettings.Value);

            beltatraCfg.SwiftMx.CountCheck = ed514DocsCountSettings.IsChecked;
            beltatraCfg.SwiftMx.Count = Convert.ToInt32(ed514DocsCountSettings.Value);

            beltatraCfg.SwiftMx.SizeCheck = ed514MaxSizeSettings.IsChecked;
            // The values are assigned only to the in-memory beltatraCfg sections. Nothing in this
            // method writes them to storage.
            beltatraCfg.SwiftMx.Size = Convert.ToInt32(ed514MaxSizeSettings.Value);
        }
    }
}
