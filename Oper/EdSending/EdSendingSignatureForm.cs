/*
 * Shows the first fragment of a signature report in a single-column, virtual-mode list, one row
 * per line. The constructor keeps that fragment, or null when there is none. Load sets the row
 * count and column width from it, and the list asks for each row's text through
 * RetrieveVirtualItem. The window position is restored on load and stored on closing.
 */
using System;
using System.Windows.Forms;
using obveza.Common.Ui.Forms;
using beltatra.Common.Tools;
using beltatra.Common.UI;

namespace beltatra.Oper.EdSending
{
  public partial class EdSendingSignatureForm : BaseForm
  {
    private readonly ListedReportFragment _signatureReport;

    public EdSendingSignatureForm(ListedReport signatureReport)
    {
      _signatureReport = (signatureReport.Fragments.Count == 0)
        ? null
        : signatureReport.Fragments[0];

      InitializeComponent();
      Icon = beltatraRes.TitleIcon;
      Text = Properties.Resources.ViewingSignatureBeforeSending;
    }

    #region Event handlers

    private void ReportView_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
    {
      var itemText = string.Empty;

      // With no fragment, or an index past the last line, the row is empty instead of throwing.
      if (_signatureReport != null && _signatureReport.Lines.Count > e.ItemIndex)
      {
        itemText = _signatureReport.Lines[e.ItemIndex];
      }

      e.Item = new ListViewItem(itemText);
    }

    private void CloseButton_Click(object sender, EventArgs e)
    {
      Close();
    }

    private void EdSendingSignatureForm_Load(object sender, EventArgs e)
    {
      ApplyOptions();

      // Заполнение текстом
      ReportView.VirtualListSize = 0;
      // With no fragment or no lines the list stays at zero rows; otherwise the column is widened
      // to fit the longest line.
      var linesCount = _signatureReport?.Lines.Count ?? 0;
      if (0 != linesCount)
      {
        ReportView.VirtualListSize = linesCount;
        ReportView.Columns[0].Width = FormHelpers.GetTextWidth(ReportView, _signatureReport.LongestLine);
      }
    }

    private void EdSendingSignatureForm_FormClosing(object sender, FormClosingEventArgs e)
    {
      // Errors while storing the position are ignored, so they never block closing; ApplyOptions
      // does the same on load.
      try
      {
        StoreOptions();
      }
      catch { }
    }
    #endregion

    #region Store/apply options

    private void StoreOptions()
    {
      FormHelpers.StorePosition(this, nameof(EdSendingSignatureForm));
    }

    private void ApplyOptions()
    {
      try
      {
        FormHelpers.RestorePosition(this, nameof(EdSendingSignatureForm), "200,100,800,600");
      }
      catch { }
    }
    #endregion
  }
}
