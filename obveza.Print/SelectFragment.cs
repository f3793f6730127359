using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using obveza.Print.Properties;

namespace obveza.Print
{
    /// <summary>
    /// The choice of the report's fragments to print: a list of the fragments, each checked at
    /// first. Text outside fragments is always printed.
    /// </summary>
    class SelectFragment : Form
    {
        /// <summary>
        /// Numbers of the chosen fragments in report order, or null for all of them.
        /// </summary>
        private static HashSet<int> chosen;

        private readonly CheckedListBox list = new CheckedListBox { Name = "fragments", Dock = DockStyle.Fill, CheckOnClick = true };

        private SelectFragment(List<CTagDsc> tags)
        {
            Text = Resources.SelectFragmentCaption;
            StartPosition = FormStartPosition.CenterScreen;
            var ok = new Button { Name = "ok", Text = Resources.SelectFragmentOk, DialogResult = DialogResult.OK };
            var cancel = new Button { Name = "cancel", Text = Resources.SelectFragmentCancel, DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            Controls.Add(list);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            foreach (var tag in tags)
                if (tag.Tag == TagTypes.FRAGMENT) list.Items.Add(tag.FragmentName, true);
        }

        /// <summary>
        /// Asks for the fragments when the report is printed with a choice of fragments and has
        /// any; false when the user cancels.
        /// </summary>
        internal static bool select(IFormDialogWrapper dialogWrapper)
        {
            chosen = null;
            if (!CPrm.SelectFragment || !CReportPrm.HasFragments) return true;
            using (var form = new SelectFragment(readTags()))
            {
                if (dialogWrapper.ShowDialog(form) != DialogResult.OK) return false;
                chosen = new HashSet<int>(form.list.CheckedIndices.Cast<int>());
            }
            return true;
        }

        /// <summary>
        /// The blocks of the .tag file to print: all, or the text outside fragments and the
        /// chosen fragments.
        /// </summary>
        public static List<CTagDsc> selectedFragments()
        {
            var result = new List<CTagDsc>();
            int fragment = 0;
            foreach (var tag in readTags())
            {
                if (chosen == null || tag.Tag != TagTypes.FRAGMENT || chosen.Contains(fragment))
                    result.Add(tag);
                if (tag.Tag == TagTypes.FRAGMENT) fragment++;
            }
            return result;
        }

        private static List<CTagDsc> readTags()
        {
            var tags = new List<CTagDsc>();
            using (var br = new BinaryReader(new FileStream(CPrm.TagFileName, FileMode.Open, FileAccess.Read)))
            {
                var tag = new CTagDsc();
                while (tag.ReadTag(br) == ErrCodes.E_SUCCESS) tags.Add(tag);
            }
            return tags;
        }
    }
}
