/*
 * The form draws only what EdSendingViewModel holds: the view model moves between report pages and
 * raises OnFragmentChanged, and ShowFragment then redraws the list, the page number and the button
 * states from its properties. The list is virtual and asks the view model for each visible line by
 * its index on the current page. Whoever opens the form reads the outcome from DialogResult.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using obveza.Common.Ui.Forms;
using beltatra.Common.UI;

namespace beltatra.Oper.EdSending
{
    /// <summary>
    /// Shows the check report of one message page by page. Send (Yes) becomes available once the
    /// last page has been seen; for a message that is not yet signed it first makes the signature
    /// envelope and shows its report. Skip answers No, Stop and closing the window answer Cancel.
    /// </summary>
    public class EdSendingControlForm : BaseForm
    {
        private readonly EdSendingViewModel _viewModel;

        private readonly ListView ReportView = new ListView();
        private readonly Button FirstButton = new Button();
        private readonly Button PrevButton = new Button();
        private readonly TextBox PageBox = new TextBox();
        private readonly Label PagesLabel = new Label();
        private readonly Button NextButton = new Button();
        private readonly Button LastButton = new Button();
        private readonly Button SendButton = new Button();
        private readonly Button SkipButton = new Button();
        private readonly Button StopButton = new Button();

        public EdSendingControlForm(EdSendingViewModel viewModel)
        {
            _viewModel = viewModel;
            InitializeComponent();
            Icon = beltatraRes.TitleIcon;

            // Subscribed before the form loads, so the first page requested by Load is drawn.
            _viewModel.OnFragmentChanged += ShowFragment;
            _viewModel.OnError += (title, text) => ErrorBox.Show(title, text);
        }

        /// <summary>
        /// The Send button's text depends on IsSigEnvelope, which is read once, here.
        /// </summary>
        private void InitializeComponent()
        {
            Text = Properties.Resources.ofControlFormCaption;
            StartPosition = FormStartPosition.CenterParent;
            Size = new Size(800, 600);
            ShowInTaskbar = false;

            ReportView.Dock = DockStyle.Fill;
            ReportView.View = View.Details;
            ReportView.HeaderStyle = ColumnHeaderStyle.None;
            ReportView.FullRowSelect = true;
            ReportView.VirtualMode = true;
            ReportView.Columns.Add(string.Empty);
            ReportView.Font = new Font(FontFamily.GenericMonospace, 9F);
            ReportView.RetrieveVirtualItem += (sender, e) => e.Item = new ListViewItem(_viewModel.Line(e.ItemIndex));

            var bottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, Padding = new Padding(3) };
            AddButton(bottom, FirstButton, "<<", (s, e) => _viewModel.FirstFragment());
            AddButton(bottom, PrevButton, "<", (s, e) => _viewModel.PrevFragment());
            PageBox.Width = 40;
            PageBox.KeyDown += PageBox_KeyDown;
            bottom.Controls.Add(PageBox);
            PagesLabel.AutoSize = true;
            PagesLabel.Padding = new Padding(0, 6, 0, 0);
            bottom.Controls.Add(PagesLabel);
            AddButton(bottom, NextButton, ">", (s, e) => _viewModel.NextFragment());
            AddButton(bottom, LastButton, ">>", (s, e) => _viewModel.LastFragment());
            AddButton(bottom, SendButton, _viewModel.IsSigEnvelope ? Properties.Resources.ofSendButton : Properties.Resources.ofSignAndSendButton, SendButton_Click);
            AddButton(bottom, SkipButton, Properties.Resources.ofSkipButton, (s, e) => DialogResult = DialogResult.No);
            AddButton(bottom, StopButton, Properties.Resources.ofStopButton, (s, e) => DialogResult = DialogResult.Cancel);
            SendButton.AutoSize = SkipButton.AutoSize = StopButton.AutoSize = true;
            CancelButton = StopButton;

            Controls.Add(ReportView);
            Controls.Add(bottom);
            Load += (s, e) => _viewModel.FirstFragment();
        }

        private static void AddButton(Control panel, Button button, string text, EventHandler click)
        {
            button.Text = text;
            button.Width = 40;
            button.Click += click;
            panel.Controls.Add(button);
        }

        private void ShowFragment()
        {
            // The column is never narrower than the list, and it grows to the longest line so that
            // long lines can be scrolled to sideways.
            ReportView.VirtualListSize = _viewModel.LinesCount;
            ReportView.Columns[0].Width = Math.Max(ReportView.GetTextWidth(_viewModel.LongestLine), ReportView.ClientSize.Width);
            // Needed because the same item indexes now stand for lines of another page.
            ReportView.Invalidate();

            PageBox.Text = (_viewModel.CurrentFragmentIndex + 1).ToString();
            PagesLabel.Text = string.Format(Properties.Resources.ofPagesCount, _viewModel.FragmentsCount);
            FirstButton.Enabled = PrevButton.Enabled = _viewModel.IsNavigationEnabled && _viewModel.CanGoToPrevPage;
            NextButton.Enabled = LastButton.Enabled = _viewModel.IsNavigationEnabled && _viewModel.CanGoToNextPage;
            PageBox.Enabled = _viewModel.IsNavigationEnabled;
            SendButton.Enabled = _viewModel.IsLastPageShown;
        }

        /// <summary>
        /// The box shows the page from 1; Enter goes to the typed page, or puts the current one back.
        /// </summary>
        private void PageBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return)
                return;
            // The view model counts pages from 0: typing 3 passes "2" to TrySetFragment. Text that
            // is not a number, or a page it refuses, puts the current page back.
            if (!int.TryParse(PageBox.Text, out var page) || !_viewModel.TrySetFragment((page - 1).ToString()))
                PageBox.Text = (_viewModel.CurrentFragmentIndex + 1).ToString();
            // Stops Enter from going on as a key press to the box.
            e.SuppressKeyPress = true;
        }

        private void SendButton_Click(object sender, EventArgs e)
        {
            if (!_viewModel.IsSigEnvelope)
            {
                var signatureReport = _viewModel.PrepareSigEnvelope();
                // With no report the form stays open and DialogResult is not set.
                if (signatureReport == null)
                    return;
                using (var signatureForm = new EdSendingSignatureForm(signatureReport))
                {
                    signatureForm.ShowDialog(this);
                }
            }
            DialogResult = DialogResult.Yes;
        }
    }
}
