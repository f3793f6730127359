/*
 * Lets the operator pick one existing file and shows it in the shared document viewer. A
 * Gateway-type file has its SOAP envelope parsed, and the signed part is decoded, unpacked and
 * written to a temporary file, which is shown in its place. A Signature-type file has its envelope
 * parsed, and that part is written to the temporary file without decoding. Any other type is shown
 * as chosen. If any step fails, an error box appears and nothing is shown.
 */
using System;
using System.IO;
using System.Windows.Forms;
using obveza.Logs;
using obveza.Ufebs;
using obveza.Tools;
using obveza.Sign;
using obveza.Tools.Package;
using beltatra.Common.Tools.Transformator;
using beltatra.Common.UI;
using beltatra.Cfg.Helpers;
using beltatra.Oper.Properties;

namespace beltatra.Oper
{
    internal static class FileBrowser
    {
        internal static void Browse()
        {
            OpenFileDialog fileDlg = LocalizedOpenFileDialog.Create();
            fileDlg.Filter = Resources.operAllFilesFilter;
            fileDlg.CheckFileExists = true;
            fileDlg.Multiselect = false;

            // If the dialog is cancelled, the method returns without opening the viewer.
            if (fileDlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            
            string sFileName = fileDlg.FileName;
            // The temporary path is generated up front, but a file is created there only for the
            // two envelope types.
            string sTmpFileName = Path.Combine(Directories.Common.Tmp, Path.GetRandomFileName());
            try
            {
                
                var fileType = BaseDocInquirer.GetFileType(sFileName);
                //если файл gtw
                if (fileType == obveza.Ufebs.Enums.DocTypes.Gateway)
                {
                    byte[] bSigSoap = null, bAttach = null;
                    using (FileStream fs = File.OpenRead(sFileName))
                    {
                        SAX.ParseSoapEnvelope(fs, ref bSigSoap, ref bAttach);
                    }

                    bSigSoap = ObvezaSign.Sign.Decode(bSigSoap);

                    ObvezaLog.Print(LogMsgTypes.Notification, nameof(FileBrowser), Resources.gateLogMessageDecoded);

                    // Unpacking runs on the already decoded bytes, so the decode step must come
                    // first.
                    bSigSoap = Packman.UnpackMemory(bSigSoap);

                    ObvezaLog.Print(LogMsgTypes.Notification, nameof(FileBrowser), Resources.gateLogMessageUnpacked);

                    using (FileStream fs = new FileStream(sTmpFileName, FileMode.Create, FileAccess.Write))
                    {
                        fs.Write(bSigSoap, 0, bSigSoap.Length);
                    }
                    // From here on the viewer receives the extracted content instead of the
                    // envelope the operator picked.
                    sFileName = sTmpFileName;
                }
                else if (fileType == obveza.Ufebs.Enums.DocTypes.Signature)
                {
                    byte[] bSigSoap = null, bAttach = null;
                    using (FileStream fs = File.OpenRead(sFileName))
                    {
                        SAX.ParseSigEnvelope(fs, ref bSigSoap, ref bAttach);
                    }

                    using (FileStream fs = new FileStream(sTmpFileName, FileMode.Create, FileAccess.Write))
                    {
                        fs.Write(bSigSoap, 0, bSigSoap.Length);
                    }
                    sFileName = sTmpFileName;
                }
            }
            catch (Exception ex)
            {
                // The early return keeps the viewer from opening on a file that was only partly
                // processed.
                ErrorBox.Show(ex, Resources.operBELTATRAFileViewing, true);
                return;
            }

            beltatra.Common.UI.DocBrowser.ShowFile(sFileName);
        }

    }
}
