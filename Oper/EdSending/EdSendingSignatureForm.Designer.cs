namespace beltatra.Oper.EdSending
{
  partial class EdSendingSignatureForm
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EdSendingSignatureForm));
      ReportView = new System.Windows.Forms.ListView();
      columnHeader1 = new System.Windows.Forms.ColumnHeader();
      BottomPanel = new System.Windows.Forms.Panel();
      CloseButton = new System.Windows.Forms.Button();
      BottomPanel.SuspendLayout();
      SuspendLayout();
      // 
      // ReportView
      // 
      resources.ApplyResources(ReportView, "ReportView");
      ReportView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { columnHeader1 });
      ReportView.FullRowSelect = true;
      ReportView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
      ReportView.HideSelection = false;
      ReportView.Name = "ReportView";
      ReportView.UseCompatibleStateImageBehavior = false;
      ReportView.View = System.Windows.Forms.View.Details;
      ReportView.VirtualMode = true;
      ReportView.RetrieveVirtualItem += ReportView_RetrieveVirtualItem;
      // 
      // columnHeader1
      // 
      resources.ApplyResources(columnHeader1, "columnHeader1");
      // 
      // BottomPanel
      // 
      resources.ApplyResources(BottomPanel, "BottomPanel");
      BottomPanel.Controls.Add(CloseButton);
      BottomPanel.Name = "BottomPanel";
      // 
      // CloseButton
      // 
      resources.ApplyResources(CloseButton, "CloseButton");
      CloseButton.Name = "CloseButton";
      CloseButton.UseVisualStyleBackColor = true;
      CloseButton.Click += CloseButton_Click;
      // 
      // EdSendingSignatureForm
      // 
      resources.ApplyResources(this, "$this");
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      Controls.Add(ReportView);
      Controls.Add(BottomPanel);
      Name = "EdSendingSignatureForm";
      FormClosing += EdSendingSignatureForm_FormClosing;
      Load += EdSendingSignatureForm_Load;
      BottomPanel.ResumeLayout(false);
      ResumeLayout(false);
    }

    #endregion

    public System.Windows.Forms.ListView ReportView;
    private System.Windows.Forms.ColumnHeader columnHeader1;
    private System.Windows.Forms.Panel BottomPanel;
    private System.Windows.Forms.Button CloseButton;
  }
}
