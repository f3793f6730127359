namespace obveza.Print
{
    /// <summary>
    /// Result codes of the engine's steps.
    /// </summary>
    public enum ErrCodes
    {
        E_SUCCESS,
        E_ERROR,
        E_NOTAG
    }

    /// <summary>
    /// Kind of a block in the .tag file, written there as one char.
    /// </summary>
    public enum TagTypes
    {
        /// <summary>A &lt;fragment&gt; of the report; it may be left out when fragments are selected.</summary>
        FRAGMENT = 'F',
        /// <summary>Text written straight into &lt;data&gt;; it is always printed.</summary>
        DATA = 'D'
    }

    /// <summary>
    /// Paper of a report: "pf_" and the &lt;media&gt; value, the rest is the PaperKind name.
    /// </summary>
    public enum PageFormat
    {
        pf_A4,
        pf_A3,
        pf_A5
    }

    /// <summary>
    /// "po_" and the &lt;orientation&gt; value.
    /// </summary>
    public enum PageOrientation
    {
        po_port,
        po_land
    }

    public enum ParseMode
    {
        pm_all
    }
}
