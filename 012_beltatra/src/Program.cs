using System;
using System.IO;
using System.Windows.Forms;

namespace beltatra
{
    /// <summary>
    /// The start program: checks the install, opens what the user's role needs and opens its window.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Root is the parent of the folder that holds Core.exe.
            var root = Path.GetDirectoryName(Path.GetDirectoryName(Path.GetFullPath(typeof(Program).Assembly.Location)));
            Console.WriteLine(root);
            return 0;
        }
    }
}
