/*
 * Edits the inbound service-office channels, each shown as a DirectoryBox holding an enable mark,
 * a directory and an AMQP queue. LoadConfig fills the four boxes from beltatraCfg once per
 * instance, substituting default directories under Directories.Common.Exg when none is stored.
 * SaveConfig copies the box values back to beltatraCfg.ServiceOffice. OnChannelTypeChanged passes
 * the chosen interface type to every box, and IsSwitchedToInvalidField hands validation to the
 * auditable box collection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using beltatra.Admin.ConfigurationPages;
using beltatra.Cfg.ConfigMappers;
using beltatra.Cfg.Constants;
using beltatra.Cfg.Helpers;
using beltatra.Common.UI;

namespace beltatra.Admin
{
    public class CfgPageServiceOffice : UserControl, IConfigPageValidator, IConfigPage, IChannelTypesObserver
    {
        /// <summary>
        /// Boxes checked by IsSwitchedToInvalidField through SwitchToInvalid; built once in the
        /// constructor and read-only afterwards.
        /// </summary>
        private readonly IReadOnlyCollection<IAuditable> _auditabilitedUserControlCollection;
        private IContainer components;
        private GroupBox gbOwnProcessing;
        private DirectoryBox dbSwiftMtIn;
        private DirectoryBox dbSwiftMx506In;
        private DirectoryBox dbOwnIn;
        private DirectoryBox dbSwiftMx514In;
        /// <summary>
        /// Set by the first LoadConfig; later calls return at once, so edits made in the boxes are
        /// not overwritten by a reload.
        /// </summary>
        public bool DataLoaded { get; private set; }
        public string PageName => Properties.Resources.serviceOfficePageName;
        public string ShortName => Properties.Resources.serviceOfficeShortName;
        public string TreeImageKey => "ServiceOffice";
        public bool IsSwitchedToInvalidField(IConfigPageSwitcher pageSwitcher)
        {
            return _auditabilitedUserControlCollection.SwitchToInvalid(pageSwitcher, this);
        }
        public CfgPageServiceOffice()
        {
            InitializeComponent();
            // Runs after InitializeComponent, which creates the boxes, and replaces the designer
            // captions of three boxes with resource strings; dbSwiftMtIn keeps its designer
            // caption.
            dbOwnIn.Label = Properties.Resources.ProprietaryFormats;
            dbSwiftMx506In.Label = Properties.Resources.Ed506Attachments;
            dbSwiftMx514In.Label = Properties.Resources.Ed514Attachments;
            _auditabilitedUserControlCollection = new System.Collections.ObjectModel.ReadOnlyCollection<IAuditable>(
                new List<IAuditable>
            {
                dbOwnIn,
                dbSwiftMx506In,
                dbSwiftMx514In,
                dbSwiftMx506In,
                dbSwiftMtIn
            });
        }

        public void LoadConfig()
        {
            if (DataLoaded) return;

            DataLoaded = true;

            // The mark is on if any of three flags is set: Iso.InEnabled,
            // ServiceOffice.SwiftMxEnabled or SwiftMx506Enabled. For example, with only
            // Iso.InEnabled true the box is checked. SaveConfig writes the result only to
            // SwiftMx506Enabled.
            dbSwiftMx506In.MarkChecked = beltatraCfg.Iso.InEnabled || beltatraCfg.ServiceOffice.SwiftMxEnabled;
            dbSwiftMx506In.MarkChecked |= beltatraCfg.ServiceOffice.SwiftMx506Enabled;
            dbSwiftMx506In.Directory = beltatraCfg.ServiceOffice.SwiftMx506In;
            dbSwiftMx506In.AmqpQueue = beltatraCfg.ServiceOffice.SwiftMx506.InAmqp;
            // The directory falls back in order: SwiftMx506In, then SwiftMxIn, then Iso.In, then
            // the iso and cli subfolders under Directories.Common.Exg. Null and empty both count
            // as unset. The AMQP queue has no fallback.
            if (string.IsNullOrEmpty(dbSwiftMx506In.Directory))
            {
                dbSwiftMx506In.Directory = beltatraCfg.ServiceOffice.SwiftMxIn;
                if (string.IsNullOrEmpty(dbSwiftMx506In.Directory))
                {
                    dbSwiftMx506In.Directory = beltatraCfg.Iso.In;
                    if (string.IsNullOrEmpty(dbSwiftMx506In.Directory))
                    {
                        dbSwiftMx506In.Directory = Path.Combine(Directories.Common.Exg, "iso", "cli");
                    }
                }
            }

            dbSwiftMx514In.MarkChecked = beltatraCfg.ServiceOffice.SwiftMx514Enabled;
            dbSwiftMx514In.Directory = beltatraCfg.ServiceOffice.SwiftMx514In;
            dbSwiftMx514In.AmqpQueue = beltatraCfg.ServiceOffice.SwiftMx514.InAmqp;
            // As with the other boxes below, an unset directory gets a default subfolder under
            // Directories.Common.Exg.
            if (string.IsNullOrEmpty(dbSwiftMx514In.Directory))
            {
                dbSwiftMx514In.Directory = Path.Combine(Directories.Common.Exg, "swiftmx", "clisb");
            }

            dbSwiftMtIn.MarkChecked = beltatraCfg.ServiceOffice.SwiftMtEnabled;
            dbSwiftMtIn.Directory = beltatraCfg.ServiceOffice.SwiftMtIn;
            dbSwiftMtIn.AmqpQueue = beltatraCfg.ServiceOffice.SwiftMt.InAmqp;
            if (string.IsNullOrEmpty(dbSwiftMtIn.Directory))
            {
                dbSwiftMtIn.Directory = Path.Combine(Directories.Common.Exg, "swift", "clisb");
            }

            dbOwnIn.MarkChecked = beltatraCfg.ServiceOffice.OwnEnabled;
            dbOwnIn.Directory = beltatraCfg.ServiceOffice.OwnIn;
            dbOwnIn.AmqpQueue = beltatraCfg.ServiceOffice.Own.InAmqp;
            if (string.IsNullOrEmpty(dbOwnIn.Directory))
            {
                dbOwnIn.Directory = Path.Combine(Directories.Common.Exg, "own", "clisb");
            }
        }

        public void SaveConfig()
        {
            // Writes whatever the boxes hold, so a fallback directory filled in by LoadConfig is
            // stored as the configured value after saving.
            beltatraCfg.ServiceOffice.SwiftMx506Enabled = dbSwiftMx506In.MarkChecked;
            beltatraCfg.ServiceOffice.SwiftMx506In = dbSwiftMx506In.Directory;
            beltatraCfg.ServiceOffice.SwiftMx506.InAmqp = dbSwiftMx506In.AmqpQueue;

            beltatraCfg.ServiceOffice.SwiftMx514Enabled = dbSwiftMx514In.MarkChecked;
            beltatraCfg.ServiceOffice.SwiftMx514In = dbSwiftMx514In.Directory;
            beltatraCfg.ServiceOffice.SwiftMx514.InAmqp = dbSwiftMx514In.AmqpQueue;

            beltatraCfg.ServiceOffice.SwiftMtEnabled = dbSwiftMtIn.MarkChecked;
            beltatraCfg.ServiceOffice.SwiftMtIn = dbSwiftMtIn.Directory;
            beltatraCfg.ServiceOffice.SwiftMt.InAmqp = dbSwiftMtIn.AmqpQueue;

            beltatraCfg.ServiceOffice.OwnEnabled = dbOwnIn.MarkChecked;
            beltatraCfg.ServiceOffice.OwnIn = dbOwnIn.Directory;
            beltatraCfg.ServiceOffice.Own.InAmqp = dbOwnIn.AmqpQueue;
        }

        public void OnChannelTypeChanged(object sender, InterfaceType interfaceType)
        {
            // All four boxes take the same interface type that the event reports.
            dbSwiftMx506In.InterfaceType = interfaceType;
            dbSwiftMx514In.InterfaceType = interfaceType;
            dbSwiftMtIn.InterfaceType = interfaceType;
            dbOwnIn.InterfaceType = interfaceType;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every box starts with MarkChecked true and an empty Directory; the first LoadConfig
        /// replaces both for all four boxes.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(CfgPageServiceOffice));
            gbOwnProcessing = new GroupBox();
            dbSwiftMx514In = new DirectoryBox();
            dbOwnIn = new DirectoryBox();
            dbSwiftMtIn = new DirectoryBox();
            dbSwiftMx506In = new DirectoryBox();
            gbOwnProcessing.SuspendLayout();
            SuspendLayout();
            // 
            // gbOwnProcessing
            // 
            gbOwnProcessing.BackColor = SystemColors.ControlLight;
            gbOwnProcessing.Controls.Add(dbSwiftMx514In);
            gbOwnProcessing.Controls.Add(dbOwnIn);
            gbOwnProcessing.Controls.Add(dbSwiftMtIn);
            gbOwnProcessing.Controls.Add(dbSwiftMx506In);
            resources.ApplyResources(gbOwnProcessing, "gbOwnProcessing");
            gbOwnProcessing.Name = "gbOwnProcessing";
            gbOwnProcessing.TabStop = false;
            // 
            // dbSwiftMx514In
            // 
            dbSwiftMx514In.Directory = "";
            resources.ApplyResources(dbSwiftMx514In, "dbSwiftMx514In");
            dbSwiftMx514In.Image = Properties.Resources.krug_21;
            dbSwiftMx514In.ImageIndex = -1;
            dbSwiftMx514In.ImageList = null;
            dbSwiftMx514In.Label = "SWIFT MX";
            dbSwiftMx514In.MarkChecked = true;
            dbSwiftMx514In.MarkEnabled = true;
            dbSwiftMx514In.MarkVisible = true;
            dbSwiftMx514In.Name = "dbSwiftMx514In";
            dbSwiftMx514In.TextBoxOffset = 170;
            dbSwiftMx514In.Type = DirectoryBox.DirectoryBoxType.Directory;
            // 
            // dbOwnIn
            // 
            dbOwnIn.Directory = "";
            resources.ApplyResources(dbOwnIn, "dbOwnIn");
            dbOwnIn.Image = Properties.Resources.krug_41;
            dbOwnIn.ImageIndex = -1;
            dbOwnIn.ImageList = null;
            dbOwnIn.Label = "Собств. форматы";
            dbOwnIn.MarkChecked = true;
            dbOwnIn.MarkEnabled = true;
            dbOwnIn.MarkVisible = true;
            dbOwnIn.Name = "dbOwnIn";
            dbOwnIn.TextBoxOffset = 170;
            dbOwnIn.Type = DirectoryBox.DirectoryBoxType.Directory;
            // 
            // dbSwiftMtIn
            // 
            dbSwiftMtIn.Directory = "";
            resources.ApplyResources(dbSwiftMtIn, "dbSwiftMtIn");
            dbSwiftMtIn.Image = Properties.Resources.krug_1;
            dbSwiftMtIn.ImageIndex = -1;
            dbSwiftMtIn.ImageList = null;
            dbSwiftMtIn.Label = "SWIFT MT";
            dbSwiftMtIn.MarkChecked = true;
            dbSwiftMtIn.MarkEnabled = true;
            dbSwiftMtIn.MarkVisible = true;
            dbSwiftMtIn.Name = "dbSwiftMtIn";
            dbSwiftMtIn.TextBoxOffset = 170;
            dbSwiftMtIn.Type = DirectoryBox.DirectoryBoxType.Directory;
            // 
            // dbSwiftMx506In
            // 
            resources.ApplyResources(dbSwiftMx506In, "dbSwiftMx506In");
            dbSwiftMx506In.Directory = "";
            dbSwiftMx506In.Image = Properties.Resources.krug_31;
            dbSwiftMx506In.ImageIndex = -1;
            dbSwiftMx506In.ImageList = null;
            dbSwiftMx506In.Label = "Вложения в ED506";
            dbSwiftMx506In.MarkChecked = true;
            dbSwiftMx506In.MarkEnabled = true;
            dbSwiftMx506In.MarkVisible = true;
            dbSwiftMx506In.Name = "dbSwiftMx506In";
            dbSwiftMx506In.TextBoxOffset = 170;
            dbSwiftMx506In.Type = DirectoryBox.DirectoryBoxType.Directory;
            // 
            // CfgPageServiceOffice
            // 
            AutoScaleMode = AutoScaleMode.Inherit;
            Controls.Add(gbOwnProcessing);
            resources.ApplyResources(this, "$this");
            Name = "CfgPageServiceOffice";
            gbOwnProcessing.ResumeLayout(false);
            gbOwnProcessing.PerformLayout();
            ResumeLayout(false);
        }
    }
}
