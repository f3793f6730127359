/*
 * Base class for the attachment lists. It opens a multi-select file dialog and refuses the whole
 * selection when the selected files plus those already listed exceed what AttachmentHelper allows
 * for the document type. Otherwise it hands each file to the derived AddFile until one returns
 * false. Derived lists build rows with GetListViewItem, which keeps the document data in the
 * item's Tag, and use ShowMessageBox so that the user's OK or Cancel decides whether adding
 * continues.
 */
using obveza.Tools;
using beltatra.Common.Tools;
using System;
using System.Windows.Forms;
using obveza.Common.Ui.Forms;
using beltatra.Common.Tools.Helpers;
using beltatra.Common.UI;

namespace beltatra.Oper.Controls
{
  internal abstract class EdAttachmentListView
  {
    private protected readonly ListView _docsListView;
    private protected readonly string _errorTitle;
    private protected readonly obveza.Ufebs.Enums.DocTypes _docType;

    private readonly long _maxSize;
    private readonly long _maxCount;

    private protected EdAttachmentListView(ListView listView, obveza.Ufebs.Enums.DocTypes docType, string errorTitle, 
      long maxSize, long maxCount)
    {
      _docsListView = listView;
      _docType = docType;
      _errorTitle = errorTitle;
      _maxSize = maxSize;
      _maxCount = maxCount;
    }

    protected abstract bool AddFile(string filename);

    /// <summary>
    /// Lets the user pick files and adds them once their count with the listed ones is allowed.
    /// </summary>
    public void AddFilesFromFilesystem()
    {
      var openFileDialog = LocalizedOpenFileDialog.Create();
      openFileDialog.Multiselect = true;
      openFileDialog.Title = _errorTitle;
      openFileDialog.Filter = Properties.Resources.operAllFilesFilter;
      if (openFileDialog.ShowDialog() == DialogResult.OK && CheckAttachmentCount(openFileDialog))
      {
        AddFilesToListView(openFileDialog);
      }
    }

    private void AddFilesToListView(OpenFileDialog openFileDialog)
    {
      foreach (var fileName in openFileDialog.FileNames)
      {
        // Stops the whole batch at the first false, so files after a cancelled or rejected one are
        // not added.
        if (!AddFile(fileName)) break;
      }
    }

    /// <summary>
    /// Default for attachments stored as Base64: returns the decoded byte count, so a
    /// four-character string without padding gives 3.
    /// </summary>
    protected virtual int GetAttachmentSize(string attachment)
    {
      return Convert.FromBase64String(attachment).Length;
    }

    private bool CheckAttachmentCount(OpenFileDialog openFileDialog)
    {
      // Counts files already listed, so 2 listed plus 3 selected is checked as 5.
      var attachmentCount = openFileDialog.FileNames.Length + _docsListView.Items.Count;
      var attachmentCountCorrect = AttachmentHelper
        .IsAttachmentCountCorrect(_docType, attachmentCount);
      if (!attachmentCountCorrect)
      {
        // The message shows the configured _maxCount, while the check itself is made by
        // AttachmentHelper from the document type.
        var msg = string.Format(Properties.Resources.edMaxAttachmentCountExceeded,
          _maxCount);
        ShowMessageBox(msg);
      }

      return attachmentCountCorrect;
    }

    protected bool ShowMessageBox(string msgText)
    {
      // True only for OK, which AddFile callers treat as "skip this file and continue".
      return MsgBox.Show(msgText, _errorTitle,
                MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK;
    }

    public virtual void RemoveFirstSelectedItem()
    {
      if (_docsListView.SelectedIndices.Count <= 0)
      {
        return;
      }
      _docsListView.Items.RemoveAt(_docsListView.SelectedIndices[0]);
    }

    public ListViewItem GetListViewItem(string terminalSessionNumber, string format, string documentData)
    {
      // ShowDoc reads the data back from the Tag. The format string lands at SubItems[1], because
      // SubItems[0] is the item text.
      return new ListViewItem(terminalSessionNumber) {Tag = documentData, SubItems = { format }};
    }
  }
}
