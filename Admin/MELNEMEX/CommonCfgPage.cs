/*
 * Moves the general settings between beltatraCfg and this page's controls: LoadConfig fills the
 * work mode, manual input, check boxes, receiver text, language, day opening mode, day shift and
 * time zone, and SaveConfig writes the same controls back. Loading maps five work modes onto two
 * list entries, while saving always writes one of two full modes, so the mode does not round-trip
 * unchanged. Through its change handler, the day opening mode list decides whether the day shift
 * and time zone controls are shown.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using beltatra.Admin.ConfigurationPages;
using beltatra.Cfg;
using beltatra.Cfg.ConfigMappers;
using EnumTypes = beltatra.Cfg.EnumTypes;

namespace beltatra.MELNEMEX
{
    public partial class CommonCfgPage : UserControl, IConfigPage
    {
        public CommonCfgPage()
        {
            InitializeComponent();
        }

        #region IConfigPage Members

        /// <summary>
        /// Index 0 of cbMode stands for the debug family and index 1 for the live family. The
        /// Debug, Automation, Live and LiveManualInputOnly modes fix the manual input box; the two
        /// Full modes take it from Processing.UseManualInput. A mode not listed leaves both
        /// controls as they were.
        /// </summary>
        public void LoadConfig()
        {
            switch (beltatraCfg.Mode)
            {
                case EnumTypes.WorkMode.Debug:
                case EnumTypes.WorkMode.Automation:
                    cbMode.SelectedIndex = 0;
                    chbManualInput.Checked = true;
                    break;
                case EnumTypes.WorkMode.Live:
                    cbMode.SelectedIndex = 1;
                    chbManualInput.Checked = false;
                    break;
                case EnumTypes.WorkMode.LiveManualInputOnly:
                    cbMode.SelectedIndex = 1;
                    chbManualInput.Checked = true;
                    break;
                case EnumTypes.WorkMode.LiveFull:
                    cbMode.SelectedIndex = 1;
                    chbManualInput.Checked = beltatraCfg.Processing.UseManualInput;
                    break;
                case EnumTypes.WorkMode.DebugFull:
                    cbMode.SelectedIndex = 0;
                    chbManualInput.Checked = beltatraCfg.Processing.UseManualInput;
                    break;
            }

            chbLogicalControlForInput.Checked = beltatraCfg.Processing.UseLogicalCheckInp;
            chbLogicalControlForGate.Checked = beltatraCfg.Processing.UseLogicalCheckGate;
            chbDuplicateCheck.Checked = beltatraCfg.Processing.UseDuplicateCheck;
            chbEd574AutoLoad.Checked = beltatraCfg.Processing.Use574SprAuto;
            chbEd598AutoSend.Checked = beltatraCfg.Processing.IsEd598AutoSendEnabled;
            chbUseTransTime.Checked = beltatraCfg.Processing.UseTransTime;
            mtbUis.Text = beltatraCfg.Processing.EdReceiver;

            LoadLanguage();

            // The list index is the enum's numeric value, so the item order in the resources must
            // match DayOpeningMode. Setting it raises the change handler, which shows or hides the
            // shift and time zone controls.
            cbDayOpeningMode.SelectedIndex = (int)beltatraCfg.Processing.DayOpeningMode;
            // The control accepts -10 to 10, so a stored shift outside that range makes
            // NumericUpDown throw.
            nudDaysShifting.Value = beltatraCfg.Processing.DaysShifting;
            var timeZones = TimeZoneInfo.GetSystemTimeZones();
            // TimeSpan's hh:mm format drops the sign, so it is added by hand: an offset of -3:30
            // gives "(UTC-03:30) " followed by the zone id.
            cbTimeZone.DataSource = timeZones.Select(e => new { DisplayName = $"(UTC{(e.BaseUtcOffset >= TimeSpan.Zero ? '+' : '-')}{e.BaseUtcOffset.ToString(@"hh\:mm")}) {e.Id}", e.Id }).ToList();            
            cbTimeZone.DisplayMember = "DisplayName";
            cbTimeZone.ValueMember = "Id";
            // This is set after DisplayMember and ValueMember so the stored id is matched against
            // the Id column.
            cbTimeZone.SelectedValue = beltatraCfg.Processing.AutoDayOpeningTimeZone;            
        }
        public void SaveConfig()
        {
            // Any debug or live mode read in LoadConfig comes back as DebugFull or LiveFull, with
            // the manual input choice kept separately in UseManualInput.
            beltatraCfg.Mode = cbMode.SelectedIndex == 0 ? EnumTypes.WorkMode.DebugFull : EnumTypes.WorkMode.LiveFull;
            beltatraCfg.Processing.UseManualInput = chbManualInput.Checked;
            beltatraCfg.Processing.Use574SprAuto = chbEd574AutoLoad.Checked;
            beltatraCfg.Processing.IsEd598AutoSendEnabled = chbEd598AutoSend.Checked;
            beltatraCfg.Processing.UseLogicalCheckGate = chbLogicalControlForGate.Checked;
            beltatraCfg.Processing.UseLogicalCheckInp = chbLogicalControlForInput.Checked;
            beltatraCfg.Processing.UseDuplicateCheck = chbDuplicateCheck.Checked;
            beltatraCfg.Processing.UseTransTime = chbUseTransTime.Checked;
            beltatraCfg.Processing.EdReceiver = mtbUis.Text;

            SaveLanguage();

            beltatraCfg.Processing.DayOpeningMode = (EnumTypes.DayOpeningMode)cbDayOpeningMode.SelectedIndex;
            beltatraCfg.Processing.DaysShifting = Convert.ToInt32(nudDaysShifting.Value);
            // With no selected zone, the stored AutoDayOpeningTimeZone keeps its previous value.
            if (cbTimeZone.SelectedValue != null)
            {
                beltatraCfg.Processing.AutoDayOpeningTimeZone = cbTimeZone.SelectedValue.ToString();
            }
        }
        public string PageName
        {
            get { return Admin.Properties.Resources.ParamsPageName; }
        }
        public string ShortName
        {
            get { return Admin.Properties.Resources.ParamsShortName; }
        }
        public string TreeImageKey
        {
            get { return "Common"; }
        }

        #endregion

        /// <summary>
        /// Only the third entry (index 2) shows the day shift and time zone controls; every other
        /// choice, including no selection, hides them.
        /// </summary>
        private void cmbOpenDayMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            labelDaysShifting.Visible = cbTimeZone.Visible = nudDaysShifting.Visible = false;
            if (cbDayOpeningMode.SelectedIndex == 2)
                labelDaysShifting.Visible = cbTimeZone.Visible = nudDaysShifting.Visible = true;
        }

        /// <summary>
        /// Maps list position to a language code in the order ru, en, system; with no selection the
        /// stored language is left unchanged.
        /// </summary>
        private void SaveLanguage()
        {
            switch (cbLanguage.SelectedIndex)
            {
                case 0:
                    beltatraCfg.Language = "ru";
                    break;
                case 1:
                    beltatraCfg.Language = "en";
                    break;
                case 2:
                    beltatraCfg.Language = "system";
                    break;               
            }
        }

        /// <summary>
        /// Inverse of SaveLanguage; a code other than the three known ones leaves the current
        /// selection untouched.
        /// </summary>
        private void LoadLanguage()
        {
            switch (beltatraCfg.Language)
            {
                case "ru":
                    cbLanguage.SelectedIndex = 0;
                    break;
                case "en":
                    cbLanguage.SelectedIndex = 1;
                    break;
                case "system":
                    cbLanguage.SelectedIndex = 2;
                    break;                
            }
        }
    }
}
