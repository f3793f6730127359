/*
 * A modal dialog that lets the user pick one profile name from a list passed in by the caller. The
 * list is copied into a drop-down once, in the constructor, and the first entry is preselected.
 * SelectedProfile maps the drop-down's index back into that same list. OK is disabled when the
 * list is null or empty.
 */
using obveza.Common.Ui;
using obveza.Common.Ui.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace obveza.Sign
{
    public class ChooseProfile : BaseForm
    {
        private readonly List<string> _profiles;
        private IContainer components;
        private ComboBox cboxProfiles;
        private Button butOk;
        private Button butCancel;
        private Label label1;

        public ChooseProfile(List<string> profiles)
        {
            InitializeComponent();
            // Must be set before applyProfiles, which reads it.
            _profiles = profiles;
            applyProfiles();
        }

        private void applyProfiles()
        {
            if (_profiles != null && _profiles.Count > 0)
            {
                // The items keep the list's order, which is what lets SelectedProfile index
                // _profiles with the drop-down's SelectedIndex. The list should not change after
                // construction.
                cboxProfiles.Items.AddRange(_profiles.ToArray());
                cboxProfiles.SelectedIndex = 0;
                butOk.Enabled = true;
            }
            else
                butOk.Enabled = false;
        }
        /// <summary>
        /// Returns null for a null or empty list. Otherwise it returns the entry at the drop-down's
        /// index. The DropDownList style stops the user from typing free text.
        /// </summary>
        public string SelectedProfile => (_profiles == null || _profiles.Count <= 0) ? null : _profiles[cboxProfiles.SelectedIndex];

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ChooseProfile));
            cboxProfiles = new ComboBox();
            butOk = new Button();
            butCancel = new Button();
            label1 = new Label();
            SuspendLayout();
            // 
            // cboxProfiles
            // 
            cboxProfiles.DropDownStyle = ComboBoxStyle.DropDownList;
            cboxProfiles.FormattingEnabled = true;
            resources.ApplyResources(cboxProfiles, "cboxProfiles");
            cboxProfiles.Name = "cboxProfiles";
            // 
            // butOk
            // 
            butOk.DialogResult = DialogResult.OK;
            resources.ApplyResources(butOk, "butOk");
            butOk.Name = "butOk";
            butOk.UseVisualStyleBackColor = true;
            // 
            // butCancel
            // 
            butCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(butCancel, "butCancel");
            butCancel.Name = "butCancel";
            butCancel.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // ChooseProfile
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(label1);
            Controls.Add(butCancel);
            Controls.Add(butOk);
            Controls.Add(cboxProfiles);
            FormBorderStyle = FormBorderStyle.Fixed3D;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ChooseProfile";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
