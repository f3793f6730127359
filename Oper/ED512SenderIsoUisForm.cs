/*
 * Handles the ISO variant of the sender form. It supplies a fixed set of ISO message type names
 * for the picker and uses ContainerIsoTypeList as the row type. It wraps an incoming SenderIsoUis
 * in SenderIsoUisNew so that the base form can edit it. SenderISOUIS rebuilds the base form's TU
 * from the controls and copies it into a new SenderIsoUis with one IsoTypeList per chosen type.
 */
using System.ComponentModel;
using System.Windows.Forms;

using obveza.Tools;
using syvelio.Ufebs;

using beltatra.Oper.Data;
using beltatra.Oper.Properties;

namespace beltatra.Oper
{
    public class ED512SenderIsoUisForm : beltatra.Oper.ED512SenderBaseForm
    {
        public syvelio.Ufebs.SenderIsoUis SenderISOUIS
        {
            get
            {
                // Reading SenderUIS rewrites TU from the current controls, so the result reflects
                // unsaved edits.
                ISenderUis ss = SenderUIS;
                var swiftUis = new syvelio.Ufebs.SenderIsoUis();
                swiftUis.UIS = ss.GetUis();
                foreach (var line in ss.GetList())
                {
                    var swiftType = new syvelio.Ufebs.IsoTypeList();
                    swiftType.ISOTypeNo = line.GetTypeNo();
                    swiftUis.ISOTypeList.Add(swiftType);
                }
                return swiftUis;
            }
        }
        
        /// <summary>
        /// Fills the picker with twelve ISO type names; SetFields later removes the ones that are
        /// already chosen.
        /// </summary>
        protected override void AddMiList()
        {
            miList.ListBoxControl.Items.Add("camt.029.001.09");
            miList.ListBoxControl.Items.Add("camt.035.001.05");
            miList.ListBoxControl.Items.Add("camt.052.001.08");
            miList.ListBoxControl.Items.Add("camt.053.001.08");
            miList.ListBoxControl.Items.Add("camt.054.001.08");
            miList.ListBoxControl.Items.Add("camt.056.001.08");
            miList.ListBoxControl.Items.Add("pacs.002.001.10");
            miList.ListBoxControl.Items.Add("pacs.004.001.09");
            miList.ListBoxControl.Items.Add("pacs.008.001.08");
            miList.ListBoxControl.Items.Add("pacs.009.001.08");
            miList.ListBoxControl.Items.Add("pain.001.001.09");
            miList.ListBoxControl.Items.Add("pain.002.001.10");
        }
        
        public ED512SenderIsoUisForm()
        {
            // The order is required: the designer creates the controls, BaseClassInitialize binds
            // the grid and sets the marker, and SetMiList fills the picker.
            InitializeComponent();
            BaseClassInitialize();
            SetMiList();
        }
        
        public ED512SenderIsoUisForm(syvelio.Ufebs.SenderIsoUis tu): this()
        {
            TU = new SenderIsoUisNew()
            {
                ISOTypeList = tu.ISOTypeList, 
                UIS = tu.UIS
            };
            
            // Runs only after TU is assigned, because SetFields reads the address and the type
            // list from it.
            SetFields();
        }
        
        protected override IContainerTypeList GetContainerObject()
        {
            return new ContainerIsoTypeList();
        }

        /// <summary>
        /// Reloads the image list from this form's resources and names its five images.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ED512SenderIsoUisForm));
            ((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
            this.panel1.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.Images.SetKeyName(0, "minus.ico");
            this.imageList1.Images.SetKeyName(1, "del_16.ico");
            this.imageList1.Images.SetKeyName(2, "del_16_enabled.ico");
            this.imageList1.Images.SetKeyName(3, "edit.ico");
            this.imageList1.Images.SetKeyName(4, "empty.bmp");
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            // 
            // cbUIS
            // 
            resources.ApplyResources(this.cbUIS, "cbUIS");
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            // 
            // ED512SenderIsoUisForm
            // 
            this.AcceptButtonVisible = true;
            resources.ApplyResources(this, "$this");
            this.Name = "ED512SenderIsoUisForm";
            ((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panelTop.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
