using beltatra.Common.UI;

namespace beltatra.MELNEMEX
{
    partial class SwiftCfgPage
    {
        private System.Windows.Forms.CheckBox cbAddSource;
        private System.Windows.Forms.CheckBox cbRenum;
        private System.Windows.Forms.NumericUpDown nudInterval;
        private DirectoryBox dbSwiftOut;
        private NumBox nbSwiftSubfolders;
        private DirectoryBox dbSwiftIn;
    }
}
