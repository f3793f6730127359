/*
 * Lists SWIFT MT files chosen for an ED503 attachment and shows a selected one as a report.
 * AddFile loads each file, checks its two header blocks, and lets the first accepted file fill and
 * lock the sender and receiver BIC combo boxes, which every later file must then match; the raw
 * message text is kept in the list item's Tag. RemoveFirstSelectedItem unlocks the boxes once the
 * list is empty, and ShowDoc writes the selected item's text to a temporary report file and opens
 * it.
 */
using System;
using System.IO;
using System.Windows.Forms;
using obveza.Tools;
using beltatra.Cfg.ConfigMappers;
using beltatra.Cfg.Helpers;
using beltatra.Common.Tools;
using beltatra.Common.UI;
using syvelio.Ufebs.SWIFT;
using beltatra.Common.Tools.Helpers;

namespace beltatra.Oper.Controls
{
  internal class Ed503ListView : Iso20022ListView
  {
    /// <summary>
    /// Derived lists use these boxes too, through FillSwiftBic.
    /// </summary>
    private protected readonly ComboBox _senderSwiftBicComboBox;
    private protected readonly ComboBox _receiverSwiftBicComboBox;

    public Ed503ListView(ListView docsList, ComboBox senderSwiftBicComboBox, ComboBox receiverSwiftBicComboBox)
      : base(docsList, null, obveza.Ufebs.Enums.DocTypes.ED503, Properties.Resources.ed503addSwiftCaption, beltatraCfg.Swift.Size, beltatraCfg.Swift.Count)
    {
      _senderSwiftBicComboBox = senderSwiftBicComboBox;
      _receiverSwiftBicComboBox = receiverSwiftBicComboBox;
    }

    private protected Ed503ListView(ListView docsList, obveza.Ufebs.Enums.DocTypes docType, 
      ComboBox senderSwiftBicComboBox, ComboBox receiverSwiftBicComboBox, string errorTitle, long maxSize, long maxCount)
      : base(docsList, null, docType, errorTitle, maxSize, maxCount)
    {
      _senderSwiftBicComboBox = senderSwiftBicComboBox;
      _receiverSwiftBicComboBox = receiverSwiftBicComboBox;
    }

    /// <summary>
    /// Returns false only to stop adding the remaining files: when CheckDocRequisites rejects the
    /// file or the user presses Cancel on a warning. A file refused with OK, or an exception shown
    /// by ErrorBox, still returns true, so the next file is tried.
    /// </summary>
    protected override bool AddFile(string filename)
    {
      try
      {
        using (var inFile = File.OpenRead(filename))
        {
          var doc = new SwiftDocument();
          if (!doc.Load(inFile))
          {
            throw new ObvezaApplicationException(string.Format(Properties.Resources
                .ed503WrongSwiftFormatException, doc.ErrorMsg, doc.Content));
          }
          var sessionNum = doc.H1?.TerminalSessionNum;
          var msgName = doc.H2 != null ? "MT" + doc.H2.MsgType : null;
          if (!CheckDocRequisites(filename, sessionNum, msgName)) return false;
          if (!doc.H1.IsCorrect)
          {
            // The doubled braces are escapes, so the message ends with the literal text "{1:"
            // naming the faulty basic header block; "{2:" below does the same for the application
            // header.
            var msg = string.Format(Properties.Resources.ed503errIncorrectBlockInFile
                             + " {{1:", Path.GetFileName(filename));
            return ShowMessageBox(msg);
          }
          if (!doc.H2.IsCorrect)
          {
            var msg = string.Format(Properties.Resources.ed503errIncorrectBlockInFile
                                               + " {{2:", Path.GetFileName(filename));
            return ShowMessageBox(msg);
          }

          // FillSwiftBic only writes into an empty box, so the first file decides the sender BIC:
          // with the box empty and LTCode11 "X", the box becomes "X" and the check passes, while a
          // later file carrying "Y" is refused.
          FillSwiftBic(_senderSwiftBicComboBox, doc.H1.LTCode11);
          if (doc.H1.LTCode11 != _senderSwiftBicComboBox.Text)
          {
            var msg = string.Format(Properties.Resources.ed503errWrongSenderBICInFile,
              Path.GetFileName(filename), doc.H1.LTCode11, _senderSwiftBicComboBox.Text);
            return ShowMessageBox(msg);
          }
          FillSwiftBic(_receiverSwiftBicComboBox, doc.H2.LTCode11);
          if (doc.H2.LTCode11 != _receiverSwiftBicComboBox.Text)
          {
            var msg = string.Format(Properties.Resources.ed503errWrongReceiverBICInFile,
              Path.GetFileName(filename), doc.H2.LTCode11, _receiverSwiftBicComboBox.Text);
            return ShowMessageBox(msg);
          }
          
          _docsListView.Items.Add(GetListViewItem(sessionNum, msgName, doc.Swift));
        }
      }
      catch (Exception ex)
      {
        ErrorBox.Show(ex, true);
      }
      return true;
    }

    public override void RemoveFirstSelectedItem()
    {
      base.RemoveFirstSelectedItem();
      // The boxes are unlocked only when no items remain, so the BICs stay tied to the files still
      // listed.
      if (_docsListView.Items.Count==0)
      {
        _receiverSwiftBicComboBox.Enabled = true;
        _senderSwiftBicComboBox.Enabled = true;
      }
    }

    public override void ShowDoc(bool deleteFile = false)
    {
      if (_docsListView.SelectedIndices.Count == 0) return;
      var listViewItem = _docsListView.Items[_docsListView.SelectedIndices[0]];
      var text = (string)listViewItem.Tag;

      // CreateNew fails if a file with that name already exists instead of overwriting it.
      var path = Path.Combine(Directories.Common.Tmp, Path.GetRandomFileName());

      using (var stream = new FileStream(path, FileMode.CreateNew,
        FileAccess.Write, FileShare.None))
      {
        using (var report = new StreamReportWriter(stream, _win1251))
        {
          GenerateReports.GenerateTitle(report, _docType);
          // SubItems[1] is the message name column set by GetListViewItem and titles the fragment;
          // the raw text goes into CDATA unchanged.
          report.StartFragment(listViewItem.SubItems[1].Text);
          report.StartCData(false);
          report.WriteLine(text);
          report.EndCData();
          report.EndFragment();
          report.WriteLine("</data></report>");
        }
      }
      DocBrowser.ShowReport(path, true, false);
    }

    /// <summary>
    /// The Tag holds plain SWIFT text rather than Base64, so the size is its character count
    /// instead of the decoded byte count the base method computes.
    /// </summary>
    protected override int GetAttachmentSize(string attachment)
    {
      return attachment.Length;
    }

    /// <summary>
    /// Locks the box after filling it so a BIC taken from a file cannot be edited; a box that
    /// already has text is left as it is.
    /// </summary>
    private protected void FillSwiftBic(ComboBox targetComboBox, string newValue)
    {
      if (!string.IsNullOrEmpty(targetComboBox.Text)) return;
      targetComboBox.Text = newValue;
      targetComboBox.Enabled = false;
    }
  }
}
