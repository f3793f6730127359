using obveza.Ufebs;
using obveza.Ufebs.Enums;

namespace beltatra.Admin
{
    /// <summary>
    /// One document type in the input page's list: the beltatraCfg.Input property it sets and its check state.
    /// </summary>
    public class CheckListItem
    {
        private readonly DocTypes docType;

        public CheckListItem(string paramName, DocTypes docType, bool isChecked)
        {
            ParameterName = paramName;
            this.docType = docType;
            IsChecked = isChecked;
        }

        public string ParameterName { get; }

        public bool IsChecked { get; set; }

        public override string ToString()
        {
            return BaseDocType.GetTypeName(docType) + " " + BaseDocType.GetDocumentDescription(docType);
        }
    }
}
