/*
 * A modal dialog for creating or editing one filter: a file mask, a text condition, three message
 * channel flags, network addresses, message text and an active flag. newFilter and editFilter both
 * go through run, which reuses one lazily created dialog and one shared static FilterPrm. Edit
 * mode fills the controls from that FilterPrm, and an OK in either mode writes the controls back
 * into it. The checkbox handler keeps the address and message text boxes enabled in step with the
 * chosen channels.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using beltatra.Admin.Properties;
using beltatra.Common.UI;

namespace beltatra.MELNEMEX
{
   public class AddFilter : GradientDialog
   {
      private enum FilterModes { NEW, EDIT };
      /// <summary>
      /// The instance is created on first use and then kept, so control state persists between
      /// calls; run resets or reloads every field each time.
      /// </summary>
      private static AddFilter addFilter = null;
      /// <summary>
      /// Edit mode loads from this object, and an OK in either mode overwrites it, so editFilter
      /// shows the values last accepted.
      /// </summary>
      private static FilterPrm filterPrm = new FilterPrm();
      private FilterModes mode;

      private IContainer components;
      private Label lName;
      private TextBox tbFilterName;
      private Label lFileMask;
      private TextBox tbFileMask;
      private Label lTextContains;
      private TextBox tbTextContains;
      private CheckBox cbScreen;
      private CheckBox cbNetMsg;
      private CheckBox cbNotify;
      private TextBox tbNetAddr;
      private CheckBox cbActive;
      private Label label1;
      private TextBox tbMsgText;

      public AddFilter()
      {
         InitializeComponent();
      }

      public static bool newFilter() { return run(FilterModes.NEW) == 1; }
      public static bool editFilter() { return run(FilterModes.EDIT) == 1; }

      /// <summary>
      /// Returns 1 when the dialog closes with OK, after copying every control into filterPrm.
      /// Otherwise it returns 0 and leaves filterPrm unchanged.
      /// </summary>
      private static int run(FilterModes pMode)
      {
         if (addFilter == null) addFilter = new AddFilter();

         addFilter.mode = pMode;
         addFilter.Caption =
            (pMode == FilterModes.NEW) ? Resources.FilterModeNEW : Resources.FilterModeEDIT;

         // The name is fixed in edit mode, and AddFilter_Shown relies on this flag to move focus
         // to the mask instead.
         addFilter.tbFilterName.ReadOnly = (pMode == FilterModes.EDIT);

         if (pMode == FilterModes.NEW)
         {
             addFilter.tbFilterName.Text = addFilter.tbFileMask.Text = 
                 addFilter.tbTextContains.Text = addFilter.tbNetAddr.Text = 
                 addFilter.tbMsgText.Text = "";

             // A new filter starts with no channels and no active flag, and with both dependent
             // text boxes disabled.
             addFilter.cbScreen.Checked =
             addFilter.cbNetMsg.Checked = 
             addFilter.cbNotify.Checked = 
             addFilter.tbNetAddr.Enabled = 
             addFilter.tbMsgText.Enabled = 
             addFilter.cbActive.Checked = false;
         }
         else
         {
             addFilter.tbFilterName.Text = filterPrm.FilterName;
             addFilter.tbFileMask.Text = filterPrm.FileMask;
             addFilter.tbTextContains.Text = filterPrm.FileTextContains;
             addFilter.cbScreen.Checked = filterPrm.ScreenMsg;
             addFilter.cbNetMsg.Checked = filterPrm.NetMsg;
             addFilter.cbNotify.Checked = filterPrm.Notify;
             addFilter.tbNetAddr.Text = filterPrm.NetAddrs;
             addFilter.tbMsgText.Text = filterPrm.MsgText;
             // Called directly because assigning Checked raises CheckedChanged only when the value
             // changes, so loaded flags could otherwise leave the Enabled states stale.
             addFilter.cbNetMsg_CheckedChanged(addFilter.cbScreen, new EventArgs());
             addFilter.cbActive.Checked = filterPrm.Active;
         }

         if (addFilter.ShowDialog() == DialogResult.OK)
         {
             filterPrm.FilterName = addFilter.tbFilterName.Text;
             filterPrm.FileMask = addFilter.tbFileMask.Text;
             filterPrm.FileTextContains = addFilter.tbTextContains.Text;
             filterPrm.ScreenMsg = addFilter.cbScreen.Checked;
             filterPrm.NetMsg = addFilter.cbNetMsg.Checked;
             filterPrm.Notify = addFilter.cbNotify.Checked;
             filterPrm.NetAddrs = addFilter.tbNetAddr.Text;
             filterPrm.MsgText = addFilter.tbMsgText.Text;
             filterPrm.Active = addFilter.cbActive.Checked;
             return 1;
         }
         return 0;
      }

      /// <summary>
      /// Shared by all three channel checkboxes. Checking only the screen box, for example, enables
      /// the message text but keeps the address box disabled.
      /// </summary>
      private void cbNetMsg_CheckedChanged(object sender, EventArgs e)
      {
         tbNetAddr.Enabled = cbNetMsg.Checked;
         tbMsgText.Enabled = cbScreen.Checked || cbNetMsg.Checked || cbNotify.Checked;
      }

      private void AddFilter_Shown(object sender, EventArgs e)
      {
         // ReadOnly marks edit mode; run sets it before ShowDialog.
         if (tbFilterName.ReadOnly)
         {
             tbFileMask.Focus();
             // Places the caret at the start without selecting the loaded mask text.
             tbFileMask.Select(0, 0);
         }
         else
         {
            tbFilterName.Focus();
         }
      }

      private void btnOk_Click(object sender, EventArgs e)
      {
         // Only new filters need a name, because edit mode keeps the loaded read-only name. On an
         // empty name the dialog stays open, since DialogResult is left unset.
         if (mode == FilterModes.NEW && String.IsNullOrEmpty(tbFilterName.Text))
         {
            obveza.Common.Ui.Forms.MsgBox.Show(Resources.FilterNameMustBeSpecified, "", MessageBoxButtons.OK, MessageBoxIcon.None);
            tbFilterName.Focus();
            return;
         }

         // Setting DialogResult closes the modal dialog, so ShowDialog in run returns OK.
         DialogResult = DialogResult.OK;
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
      /// Applies the localized resources and wires all three channel checkboxes to one handler. It
      /// also hooks btnOk to the name check and Shown to the focus logic. panelTop, panelBottom and
      /// the buttons come from GradientDialog.
      /// </summary>
      private void InitializeComponent()
      {
         ComponentResourceManager resources = new ComponentResourceManager(typeof(AddFilter));
         lName = new Label();
         tbFilterName = new TextBox();
         lFileMask = new Label();
         tbFileMask = new TextBox();
         lTextContains = new Label();
         tbTextContains = new TextBox();
         cbScreen = new CheckBox();
         cbNetMsg = new CheckBox();
         cbNotify = new CheckBox();
         tbNetAddr = new TextBox();
         cbActive = new CheckBox();
         label1 = new Label();
         tbMsgText = new TextBox();
         panelTop.SuspendLayout();
         panelBottom.SuspendLayout();
         SuspendLayout();

         resources.ApplyResources(panelTop, "panelTop");
         resources.ApplyResources(panelBottom, "panelBottom");
         resources.ApplyResources(btnOk, "btnOk");
         btnOk.Click += new EventHandler(btnOk_Click);
         resources.ApplyResources(btnClose, "btnClose");
         btnCancel.DialogResult = DialogResult.Cancel;
         resources.ApplyResources(btnCancel, "btnCancel");

         resources.ApplyResources(lName, "lName");
         lName.Name = "lName";

         tbFilterName.BorderStyle = BorderStyle.FixedSingle;
         resources.ApplyResources(tbFilterName, "tbFilterName");
         tbFilterName.Name = "tbFilterName";

         resources.ApplyResources(lFileMask, "lFileMask");
         lFileMask.Name = "lFileMask";

         tbFileMask.BorderStyle = BorderStyle.FixedSingle;
         resources.ApplyResources(tbFileMask, "tbFileMask");
         tbFileMask.Name = "tbFileMask";

         resources.ApplyResources(lTextContains, "lTextContains");
         lTextContains.Name = "lTextContains";

         tbTextContains.BorderStyle = BorderStyle.FixedSingle;
         resources.ApplyResources(tbTextContains, "tbTextContains");
         tbTextContains.Name = "tbTextContains";

         resources.ApplyResources(cbScreen, "cbScreen");
         cbScreen.Name = "cbScreen";
         cbScreen.UseVisualStyleBackColor = true;
         cbScreen.CheckedChanged += new EventHandler(cbNetMsg_CheckedChanged);

         resources.ApplyResources(cbNetMsg, "cbNetMsg");
         cbNetMsg.Name = "cbNetMsg";
         cbNetMsg.UseVisualStyleBackColor = true;
         cbNetMsg.CheckedChanged += new EventHandler(cbNetMsg_CheckedChanged);

         resources.ApplyResources(cbNotify, "cbNotify");
         cbNotify.Name = "cbNotify";
         cbNotify.UseVisualStyleBackColor = true;
         cbNotify.CheckedChanged += new EventHandler(cbNetMsg_CheckedChanged);

         tbNetAddr.BorderStyle = BorderStyle.FixedSingle;
         resources.ApplyResources(tbNetAddr, "tbNetAddr");
         tbNetAddr.Name = "tbNetAddr";

         resources.ApplyResources(cbActive, "cbActive");
         cbActive.Name = "cbActive";
         cbActive.UseVisualStyleBackColor = true;

         resources.ApplyResources(label1, "label1");
         label1.Name = "label1";

         tbMsgText.BorderStyle = BorderStyle.FixedSingle;
         resources.ApplyResources(tbMsgText, "tbMsgText");
         tbMsgText.Name = "tbMsgText";

         AcceptButtonVisible = true;
         AssignCancelButton = true;
         resources.ApplyResources(this, "$this");
         AutoScaleMode = AutoScaleMode.Font;
         CancelButton = btnCancel;
         Caption = Resources.FilterModeNEW;
         Controls.Add(tbMsgText);
         Controls.Add(label1);
         Controls.Add(cbActive);
         Controls.Add(tbNetAddr);
         Controls.Add(cbNotify);
         Controls.Add(cbNetMsg);
         Controls.Add(cbScreen);
         Controls.Add(lTextContains);
         Controls.Add(tbTextContains);
         Controls.Add(lFileMask);
         Controls.Add(tbFileMask);
         Controls.Add(lName);
         Controls.Add(tbFilterName);
         Name = "AddFilter";
         Shown += new EventHandler(AddFilter_Shown);
         Controls.SetChildIndex(panelBottom, 0);
         Controls.SetChildIndex(panelTop, 0);
         Controls.SetChildIndex(tbFilterName, 0);
         Controls.SetChildIndex(lName, 0);
         Controls.SetChildIndex(tbFileMask, 0);
         Controls.SetChildIndex(lFileMask, 0);
         Controls.SetChildIndex(tbTextContains, 0);
         Controls.SetChildIndex(lTextContains, 0);
         Controls.SetChildIndex(cbScreen, 0);
         Controls.SetChildIndex(cbNetMsg, 0);
         Controls.SetChildIndex(cbNotify, 0);
         Controls.SetChildIndex(tbNetAddr, 0);
         Controls.SetChildIndex(cbActive, 0);
         Controls.SetChildIndex(label1, 0);
         Controls.SetChildIndex(tbMsgText, 0);
         panelTop.ResumeLayout(false);
         panelBottom.ResumeLayout(false);
         ResumeLayout(false);
         PerformLayout();
      }
   }

   /// <summary>
   /// Holds one filter's settings; run copies it to and from the dialog's controls.
   /// </summary>
   public class FilterPrm
   {
       public string FilterName { get; set; }
       public string FileMask { get; set; }
       public string FileTextContains { get; set; }
       public string MsgText { get; set; }
       public bool ScreenMsg { get; set; }
       public bool NetMsg { get; set; }
       public bool Notify { get; set; }
       public bool Active { get; set; }
       public string NetAddrs { get; set; }
   }
}
