/*
 * Handles ED514 attachments the same way as Ed503ListView, but for SWIFT MX files. AddFile loads
 * each file as a SwiftMxDocument, takes the business message and message definition identifiers
 * from its header, and checks the sender and receiver BICs against the combo boxes that the first
 * accepted file fills and locks. The list item's Tag keeps the document as Base64, and ShowDoc
 * decodes it and writes it as formatted XML into a temporary report.
 */
using System;
using System.IO;
using System.Windows.Forms;
using syvelio.Ufebs.SWIFT;
using obveza.Tools;
using beltatra.Cfg.ConfigMappers;
using beltatra.Cfg.Helpers;
using beltatra.Common.Tools;
using beltatra.Common.UI;
using obveza.Ufebs.Enums;

namespace beltatra.Oper.Controls
{
  internal sealed class Ed514ListView : Ed503ListView
  {
    /// <summary>
    /// Size and count limits come from the SwiftMx configuration section, not the Swift one used
    /// for MT files.
    /// </summary>
    public Ed514ListView(ListView docsList, ComboBox senderSwiftBicComboBox, ComboBox receiverSwiftBicComboBox)
      : base(docsList, DocTypes.ED514, senderSwiftBicComboBox, receiverSwiftBicComboBox, Properties.Resources.ed514addSwiftCaption,
        beltatraCfg.SwiftMx.Size, beltatraCfg.SwiftMx.Count)
    {
    }

    /// <summary>
    /// As in the MT version, false stops the remaining files only on a rejected requisite check or
    /// a cancelled warning; exceptions are shown and the loop goes on.
    /// </summary>
    protected override bool AddFile(string filename)
    {
      try
      {
        using (var inFile = File.OpenRead(filename))
        {
          var doc = new beltatra.Common.Tools.SwiftMxDocument();
          if (!doc.Load(inFile))
          {
            throw new ObvezaApplicationException(string.Format(Properties.Resources
                .ed514WrongSwiftFormatException, doc.ErrorMsg, doc.Base64Document));
          }
          var bizMsgIdr = doc.SwiftMxHeader.BizMsgIdr;
          var msgDefIdr = doc.SwiftMxHeader.MsgDefIdr;
          if (!CheckDocRequisites(filename, bizMsgIdr, msgDefIdr)) return false;

          // An empty sender box takes this file's BIC and is locked; otherwise the file must carry
          // the BIC already shown.
          FillSwiftBic(_senderSwiftBicComboBox, doc.SwiftMxHeader.BicFiSender);
          if (doc.SwiftMxHeader.BicFiSender != _senderSwiftBicComboBox.Text)
          {
            var msg = string.Format(Properties.Resources.ed514errWrongSenderBICInFile,
              Path.GetFileName(filename), doc.SwiftMxHeader.BicFiSender, _senderSwiftBicComboBox.Text);
            return ShowMessageBox(msg);
          }
          FillSwiftBic(_receiverSwiftBicComboBox, doc.SwiftMxHeader.BicFiReceiver);
          if (doc.SwiftMxHeader.BicFiReceiver != _receiverSwiftBicComboBox.Text)
          {
            var msg = string.Format(Properties.Resources.ed514errWrongReceiverBICInFile,
              Path.GetFileName(filename), doc.SwiftMxHeader.BicFiReceiver, _receiverSwiftBicComboBox.Text);
            return ShowMessageBox(msg);
          }
          
          _docsListView.Items.Add(GetListViewItem(bizMsgIdr, msgDefIdr, doc.Base64Document));
        }
      }
      catch (Exception ex)
      {
        ErrorBox.Show(ex, true);
      }
      return true;
    }

    public override void ShowDoc(bool deleteFile = false)
    {
      if (_docsListView.SelectedIndices.Count == 0) return;
      var listViewItem = _docsListView.Items[_docsListView.SelectedIndices[0]];
      var text = (string)listViewItem.Tag;

      var path = Path.Combine(Directories.Common.Tmp, Path.GetRandomFileName());

      using (var stream = new FileStream(path, FileMode.CreateNew,
        FileAccess.Write, FileShare.None))
      {
        using (var report = new StreamReportWriter(stream, _win1251))
        {
          GenerateReports.GenerateTitle(report, _docType);
          report.StartFragment(listViewItem.SubItems[1].Text);
          report.StartCData(false);
          // The Base64 Tag is decoded and the XML pretty-printed so the CDATA holds readable text;
          // the following WriteLine adds a blank line after it.
          report.WriteLine(GenerateReports.FormatXml(Convert.FromBase64String(text)));
          report.WriteLine();
          report.EndCData();
          report.EndFragment();
          report.WriteLine("</data></report>");
        }
      }
      DocBrowser.ShowReport(path, true, false);
    }
  }
}
