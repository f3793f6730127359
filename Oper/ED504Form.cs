/*
 * Edits an ED504 message made of an ActualReceiver value and a list of TSLC documents. Each
 * document is one row of listDocs, built by GetListViewItem from a terminal session number, a
 * format type and the document text. SetFields fills the controls from the message. GetFields
 * rebuilds the message from the rows, so while the form is open the list view holds the documents.
 * New rows come from files that Ed504ListView reads through TslcDocument.load, which checks each
 * file before any row is added.
 */
namespace beltatra.Oper
{
    using System;
    using System.IO;
    using System.Windows.Forms;
    using syvelio.Ufebs;
    using obveza.Tools;
    using obveza.Ufebs;
    using obveza.Ufebs.Enums;
    using Common.UI;
    using Common.Tools;
    using Common.Tools.XmlValidation;
    using Oper.Properties;
    
    /// <summary>
    /// В форме ЭС ED504 реализована возможность выбора документа TSLC
    /// </summary>
    /// <gtm>31.08.2015 13:28:53</gtm>
    public sealed partial class ED504Form : BaseEsidForm
    {
        public ED504Form()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The list helper is created before Initial(esid) so that it already exists if SetFields
        /// runs, because SetFields builds its rows through it. _listView is assigned only here, so
        /// the parameterless constructor leaves it null.
        /// </summary>
        public ED504Form(Esid esid) : this()
        {
            _listView = new Ed504ListView(listDocs);
            Initial(esid);
            ActualReceiver.ModifyFlags(0, true);
        }
        /// <summary>
        /// создание ED504
        /// </summary>
        protected override void CreateEsid()
        {
            ed = new ED504();
        }

        /// <summary>
        /// заполнение элементов формы данными из пакета
        /// </summary>
        protected override void SetFields()
        {
            ActualReceiver.Text = ((ED504) ed).ActualReceiver;
            // Rows are rebuilt from scratch. The list is cleared, then one row is added for each
            // container entry, in container order.
            listDocs.Items.Clear();

            foreach (var tslcDoc in ((ED504) ed).TSLCContainer)
            {
                listDocs.Items.Add(_listView.GetListViewItem(tslcDoc.TerminalSessionNum, tslcDoc.FormatType, tslcDoc.TSLCDocument));
            }
        }

        /// <summary>
        /// заполнение полей ED504 из полей формы
        /// </summary>
        protected override void GetFields()
        {
            // Columns are read by position: SubItems[0] is the session number and SubItems[1] is
            // the format type, which is the order the values are passed to GetListViewItem. The
            // Tag is cast to string to give the document.
            ED504 edBase = (ED504) ed;

            edBase.ActualReceiver = ActualReceiver.Text;
            // The container is cleared before the rows are copied in, so calling GetFields twice
            // does not duplicate entries.
            edBase.TSLCContainer.Clear();
            foreach(ListViewItem docItem in listDocs.Items)
            {
                TslcContainer tslcContainer = new TslcContainer(
                    docItem.SubItems[0].Text,
                    docItem.SubItems[1].Text,
                    (string) docItem.Tag);
                edBase.TSLCContainer.Add(tslcContainer);
            }

            // The quantity is written as text after the list is filled, so it matches the row
            // count; three rows give "3".
            edBase.TSLCContainerQuantity = edBase.TSLCContainer.Count.ToString();
        }

        private void listDocs_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Delete is enabled only while at least one row is selected.
            toolStripButtonDel.Enabled = listDocs.SelectedIndices.Count > 0;
        }

        private void toolStrip1_ItemClicked(object sender,
            ToolStripItemClickedEventArgs e)
        {
            // Every toolbar click clears any error left on the list label before the add or remove
            // runs.
            error.SetError(labelListDoc, "");

            if (e.ClickedItem.Equals(toolStripButtonAdd))
            {
                _listView.AddFilesFromFilesystem();
            }
            else if (e.ClickedItem.Equals(toolStripButtonDel))
            {
                // One click removes only the first selected row.
                _listView.RemoveFirstSelectedItem();
            }

            // The counter is refreshed after any toolbar click, whichever item was clicked.
            UpdateDocsCountLabel(listDocs, labelListDoc, 3);
        }

        /// <summary>
        /// валидация документа ЭС.
        /// </summary>
        protected override void ValidateEd()
        {
            XmlValidators.TslcValidator.ValidateEsid(Document);
        }

        /// <summary>
        /// проверка ввода
        /// </summary>
        /// <returns></returns>
        protected override bool CheckInput()
        {
            // Checks stop at the first failure. The receiver must pass the UIC format check, and
            // then the list must hold at least one document. Each failure puts the error icon on
            // the related control and moves focus there.
            if (!SoapAddress.IsCorrectlyFormattedUIC(ActualReceiver.Text))
            {
                ActualReceiver.Focus();
                error.SetError(ActualReceiver, Resources.ed504WrongParamValueError);
                return false;
            }

            if (listDocs.Items.Count == 0)
            {
                error.SetError(labelListDoc, Resources.ed504EmptyDocsListError);
                // Focus goes to the toolbar with the Add button selected, so the user can add a
                // file at once.
                toolStrip1.Focus();
                toolStripButtonAdd.Select();
                return false;
            }

            return true;
        }

        private void listDocs_DoubleClick(object sender, EventArgs e)
        {
            _listView.ShowDoc(true);
        }

        private void ActualReceiver_TextChanged(object sender, EventArgs e)
        {
            // Editing the receiver clears both its error icon and its warning icon.
            error.SetError(sender as Control, "");
            warn.SetError(sender as Control, "");
        }

        private void listDocs_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            // не менее 10 пикселов
            if (listDocs.Columns[e.ColumnIndex].Width < 10)
                listDocs.Columns[e.ColumnIndex].Width = 10;
        }

        private void ED504Form_Load (object sender, EventArgs e)
        {
            // Shows the counter as soon as the form loads, before any toolbar click.
            UpdateDocsCountLabel(listDocs, labelListDoc, 3);
        }
    }

    /// <summary>
    /// Holds what load reads from one TSLC file. The format type is the local name of the root's
    /// first child element, the session number is the text of that element's first child, and
    /// docTSLC is the whole file in Base64.
    /// </summary>
    public class TslcDocument
    {
        public string formatType { get; set; }

        public string terminalSessionNum { get; set; }
        
        public string docTSLC { get; set; }

        public TslcDocument()
        {
            formatType = terminalSessionNum = docTSLC = null;
        }

        public void load(string filename)
        {
            try
            {
                // The fields are reset first, so a failed load leaves them null instead of holding
                // values from an earlier file.
                formatType = terminalSessionNum = docTSLC = null;
                XmlValidators.TslcValidator.ValidateFile(filename, true);

                System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                xmlDoc.Load(filename);
                System.Xml.XmlElement root = xmlDoc.DocumentElement;
                if (root == null)
                    throw new ObvezaApplicationException("TSLC document have not a root element");

                // A root with no namespace is checked as the empty string, and the namespace must
                // be one the TSLC validator has a schema for.
                string xmlns = root.NamespaceURI ?? string.Empty;
                if (!XmlValidators.TslcValidator.HasSchema(xmlns))
                    throw new ObvezaApplicationException(Resources.InvalidTslcMessageType);

                // Comments, whitespace and other non-element nodes are skipped, so the first child
                // element is taken as the type element.
                var type = xmlDoc.DocumentElement.FirstChild;
                while ((type != null) && !(type is System.Xml.XmlElement))
                    type = type.NextSibling;
                System.Xml.XmlElement eType = type as System.Xml.XmlElement;
                if (eType == null)
                    throw new ObvezaApplicationException("TSLC document have not a type element");
                formatType = eType.LocalName;

                // The cast expects the type element's first child to be an element; any other node
                // type raises a cast exception, which the catch below rewraps.
                System.Xml.XmlElement eIdIsz = (System.Xml.XmlElement) eType.FirstChild;
                if (eIdIsz == null)
                    throw new ObvezaApplicationException("TSLC document have not an Id element");
                terminalSessionNum = eIdIsz.InnerText;

                // The raw file bytes are encoded, not the parsed XML, so the stored document
                // matches the file byte for byte.
                docTSLC = Convert.ToBase64String(File.ReadAllBytes(filename));
            }
            catch (Exception exc)
            {
                // Every failure, including the validator's and the exceptions thrown above, leaves
                // as one ObvezaApplicationException. Its message is the format-error resource
                // followed by the inner message.
                throw new ObvezaApplicationException(Resources.ed504InvalidTSLCFormatException + exc.Message);
            }
        }
    }

    /// <summary>
    /// Ties the shared list-view logic to ED504 by passing the base the ED504 type, a caption
    /// resource, the configured Ed504MaxSize and int.MaxValue.
    /// </summary>
    class Ed504ListView : Iso20022ListView
    {
        public Ed504ListView(ListView docsList)
            :
                base(docsList, null, DocTypes.ED504, Resources.ed504AddingTSLCMessCaption,
                    Cfg.ConfigMappers.beltatraCfg.Ufebs.Ed504MaxSize, int.MaxValue)
        {
        }
        
        /// <summary>
        /// Loads one chosen file. If the session number or format type is empty, it shows a message
        /// with the file name and both values and returns ShowMessageBox's result. Otherwise it
        /// appends a row. A load exception is shown in an error box and true is still returned.
        /// </summary>
        protected override bool AddFile(string filename)
        {
            try
            {
                TslcDocument doc = new TslcDocument();
                doc.load(filename);

                if (string.IsNullOrEmpty(doc.terminalSessionNum) || string.IsNullOrEmpty(doc.formatType))
                {
                    string msg =
                        string.Format(Resources.ed504MissingFileDetailsError,
                                      Path.GetFileName(filename),
                                      doc.terminalSessionNum,
                                      doc.formatType);
                    return ShowMessageBox(msg);
                }

                _docsListView.Items.Add(GetListViewItem(doc.terminalSessionNum, doc.formatType, doc.docTSLC));
            }
            catch (Exception exc)
            {
                ErrorBox.Show(exc, true);
            }

            return true;
        }
    }
}
