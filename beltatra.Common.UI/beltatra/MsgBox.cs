namespace beltatra
{
    /// <summary>
    /// The message box for files in namespaces under beltatra that import both obveza.Common.Ui.Forms
    /// and beltatra.Common.UI: a type of an enclosing namespace is found before either import, so
    /// their plain MsgBox.Show binds to the fuller beltatra.Common.UI.MsgBox, which this class only
    /// passes on.
    /// </summary>
    public sealed class MsgBox : Common.UI.MsgBox
    {
        private MsgBox() : base(null, null, 0, 0, 0)
        {
        }
    }
}
