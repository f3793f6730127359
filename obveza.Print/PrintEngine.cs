/*
 * Builds per-user temporary file names in shared static settings, then parses a report file and
 * either shows a preview form or sends the result to the printer, deleting the temporary files
 * afterwards. The constructor must run before preview or print, because it fills the CPrm paths
 * and loads the report configuration. Both operations throw when no printer is installed.
 */
namespace obveza.Print;

using System.Drawing.Printing;
using System.IO;
using obveza.Print.Properties;
using obveza.Tools;
using obveza.Tools.UserTools;

public class PrintEngine
{
    private readonly Parser Parser = new();

    private IFormDialogWrapper DialogWrapper { get; }

    public PrintEngine(string tmpDir,
        string cfgFileName,
        string armName,
        IFormDialogWrapper dialogWrapper,
        bool defaultEncoding = false)
    {
        // Falls back to a default wrapper when null is passed; print hands this wrapper to Print.
        this.DialogWrapper = dialogWrapper ?? new DialogWrapper();

        if (defaultEncoding)
        {
            this.Parser.Encoding = System.Text.Encoding.Default;
            Preview.Encoding = System.Text.Encoding.Default;
        }

        string filePath;
        if (Directory.Exists(tmpDir))
            filePath = Path.Combine(
                tmpDir,
                $"{UserTools.CurrentUserName}_report_{Path.GetRandomFileName()}");
        else
        {
            // When tmpDir does not exist, the system temp directory is used instead, and it is
            // checked for existence before it replaces tmpDir.
            filePath = Path.Combine(
                Path.GetTempPath(),
                $"{UserTools.CurrentUserName}_report_{Path.GetRandomFileName()}");

            var tmpDirFromFileName = Path.GetDirectoryName(filePath);
            if (!Directory.Exists(tmpDirFromFileName))
                throw new PrintingException(string.Format(
                    Resources.CommTemporaryDirNotFound,
                    tmpDir,
                    tmpDirFromFileName));
            tmpDir = tmpDirFromFileName;
        }

        // These settings are static, so constructing a second PrintEngine overwrites the paths
        // used by the first.
        CPrm.TmpDir = tmpDir;
        CPrm.DatFileName = filePath + ".dat";
        CPrm.TagFileName = filePath + ".tag";
        CPrm.PrvFileName = filePath + ".prv";

        Preview.PreviewText = armName;
        CReportPrm.init(cfgFileName);
    }

    public void preview(string rptFileName, bool selectFragment, UserOptions options)
    {
        if (!checkPrinter()) throw new PrintingException(Resources.CommNoPrinterInstalledWarning);

        // These settings must be in place before parse runs, since the values are shared through
        // CPrm.
        CPrm.SelectFragment = selectFragment;

        CPrm.SrcFileName = rptFileName;
        Parser.parse(ParseMode.pm_all);

        using (var frm = new Preview(options))
            frm.preview();

        clean();
    }

    public void print(string rptFileName, bool selectFragment, UserOptions options)
    {
        if (!checkPrinter()) throw new PrintingException(Resources.CommNoPrinterInstalledWarning);

        CPrm.SelectFragment = selectFragment;

        CPrm.SrcFileName = rptFileName;
        Parser.parse(ParseMode.pm_all);

        new Print(DialogWrapper).print(true);
        clean();
    }

    private static void clean()
    {
        if (File.Exists(CPrm.DatFileName)) File.Delete(CPrm.DatFileName);
        if (File.Exists(CPrm.TagFileName)) File.Delete(CPrm.TagFileName);
        if (File.Exists(CPrm.PrvFileName)) File.Delete(CPrm.PrvFileName);
        // The page index file sits beside the .prv file and carries a -index suffix.
        var idxFileName = CPrm.PrvFileName + "-index";
        if (File.Exists(idxFileName)) File.Delete(idxFileName);
    }

    private bool checkPrinter()
    {
        return PrinterSettings.InstalledPrinters.Count > 0;
    }
}
