/*
 * Shows a checklist of input document types, each tied to a boolean switch on beltatraCfg.Input,
 * and writes the ticked states back. LoadConfig rebuilds _allItems and the CheckedListBox in the
 * same order, and the ItemCheck handler keeps each item's IsChecked in step with its box by index.
 * SaveConfig then copies IsChecked onto the config object by property name. The two labels act as
 * Select all and Deselect all buttons through one shared click handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using obveza.Tools;
using obveza.Ufebs.Enums;
using beltatra.Admin.ConfigurationPages;
using beltatra.Admin.Properties;
using beltatra.Cfg.ConfigMappers;

namespace beltatra.Admin
{
    public class CfgPageInput : UserControl, IConfigPage
    {
        private IContainer components;
        private GroupBox groupBox1;
        private Label btnDeselectAll;
        private Label btnSelectAll;
        private CheckedListBox chlBox;

        /// <summary>
        /// Backing list whose order must match chlBox.Items, since chlBox_ItemCheck maps a box
        /// index straight to an element here.
        /// </summary>
        private readonly List<CheckListItem> _allItems = new List<CheckListItem>();
        public CfgPageInput()
        {
            InitializeComponent();
            // One click toggles a box instead of first selecting the row.
            chlBox.CheckOnClick = true;
        }

        public void LoadConfig()
        {
            // Both lists are cleared so a repeated load does not append duplicates and the indexes
            // stay aligned.
            _allItems.Clear();
            chlBox.Items.Clear();

            // Each name must match a property on beltatraCfg.Input exactly, since SaveConfig looks it
            // up by reflection.
            _allItems.Add(new CheckListItem("IsEd501Enabled", DocTypes.ED501, beltatraCfg.Input.IsEd501Enabled));
            _allItems.Add(new CheckListItem("IsEd503Enabled", DocTypes.ED503, beltatraCfg.Input.IsEd503Enabled));
            _allItems.Add(new CheckListItem("IsEd504Enabled", DocTypes.ED504, beltatraCfg.Input.IsEd504Enabled));
            _allItems.Add(new CheckListItem("IsEd506Enabled", DocTypes.ED506, beltatraCfg.Input.IsEd506Enabled));
            _allItems.Add(new CheckListItem("IsEd509Enabled", DocTypes.ED509, beltatraCfg.Input.IsEd509Enabled));
            _allItems.Add(new CheckListItem("IsEd512Enabled", DocTypes.ED512, beltatraCfg.Input.IsEd512Enabled));
            _allItems.Add(new CheckListItem("IsEd513Enabled", DocTypes.ED513, beltatraCfg.Input.IsEd513Enabled));
            _allItems.Add(new CheckListItem("IsEd514Enabled", DocTypes.ED514, beltatraCfg.Input.IsEd514Enabled));
            _allItems.Add(new CheckListItem("IsEd540Enabled", DocTypes.ED540, beltatraCfg.Input.IsEd540Enabled));
            _allItems.Add(new CheckListItem("IsEd542Enabled", DocTypes.ED542, beltatraCfg.Input.IsEd542Enabled));
            _allItems.Add(new CheckListItem("IsEd573Enabled", DocTypes.ED573, beltatraCfg.Input.IsEd573Enabled));
            _allItems.Add(new CheckListItem("IsEd599Enabled", DocTypes.ED599, beltatraCfg.Input.IsEd599Enabled));

            foreach (CheckListItem item in _allItems)
            {
                chlBox.Items.Add(item, item.IsChecked);
            }
        }

        public void SaveConfig()
        {
            var inputType = ((object)beltatraCfg.Input).GetType();
            foreach (CheckListItem item in _allItems)
            {
                // A name with no matching public property yields null and is skipped, so that
                // setting is not written.
                var prop = inputType.GetProperty(item.ParameterName);
                prop?.SetValue(beltatraCfg.Input, item.IsChecked);
            }
        }

        public string PageName => Resources.InputPageName;

        public string ShortName => Resources.InputPageName;

        public string TreeImageKey => "Input";

        #region UI events

        private void btn_Click(object sender, EventArgs e)
        {
            // Both labels share this handler, and the sender decides whether every item becomes
            // checked or unchecked. Each SetItemChecked raises ItemCheck, which updates _allItems.
            for (int i = 0; i < chlBox.Items.Count; i++)
            {
                chlBox.SetItemChecked(i, sender.Equals(btnSelectAll));
            }
        }

        /// <summary>
        /// Darkens the label while the mouse is held, to look like a pressed button; MouseUp
        /// restores the normal color. Both labels use these handlers.
        /// </summary>
        private void btnSelectAll_MouseDown(object sender, MouseEventArgs e)
        {
            ((Label)sender).BackColor = SystemColors.ControlDark;
        }

        private void btnSelectAll_MouseUp(object sender, MouseEventArgs e)
        {
            ((Label)sender).BackColor = SystemColors.Control;
        }

        private void chlBox_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // NewValue is the state about to be applied, so it is read instead of the box's
            // current state; Indeterminate counts as unchecked.
            _allItems[e.Index].IsChecked = e.NewValue == CheckState.Checked;
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(CfgPageInput));
            groupBox1 = new GroupBox();
            btnDeselectAll = new Label();
            btnSelectAll = new Label();
            chlBox = new CheckedListBox();
            groupBox1.SuspendLayout();
            SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(groupBox1, "groupBox1");
            groupBox1.Controls.Add(btnDeselectAll);
            groupBox1.Controls.Add(btnSelectAll);
            groupBox1.Controls.Add(chlBox);
            groupBox1.Name = "groupBox1";
            groupBox1.TabStop = false;
            // 
            // btnDeselectAll
            // 
            resources.ApplyResources(btnDeselectAll, "btnDeselectAll");
            btnDeselectAll.BackColor = Color.Transparent;
            btnDeselectAll.Name = "btnDeselectAll";
            btnDeselectAll.Click += btn_Click;
            btnDeselectAll.MouseDown += btnSelectAll_MouseDown;
            btnDeselectAll.MouseUp += btnSelectAll_MouseUp;
            // 
            // btnSelectAll
            // 
            resources.ApplyResources(btnSelectAll, "btnSelectAll");
            btnSelectAll.BackColor = Color.Transparent;
            btnSelectAll.Name = "btnSelectAll";
            btnSelectAll.Click += btn_Click;
            btnSelectAll.MouseDown += btnSelectAll_MouseDown;
            btnSelectAll.MouseUp += btnSelectAll_MouseUp;
            // 
            // chlBox
            // 
            resources.ApplyResources(chlBox, "chlBox");
            chlBox.FormattingEnabled = true;
            chlBox.Name = "chlBox";
            chlBox.ItemCheck += chlBox_ItemCheck;
            // 
            // CfgPageInput
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Transparent;
            Controls.Add(groupBox1);
            Name = "CfgPageInput";
            groupBox1.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
