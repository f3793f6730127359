namespace obveza.Vcpia2
{
    using System;

    /// <summary>
    /// Specifies key usage to be included in a Certificate Sign extension.
    /// </summary>
    [Flags]
    public enum KeyUsages : int
    {
        /// <summary>
        /// Single-bit values combine with OR, e.g. digitalSignature | keyEncipherment = 5.
        /// </summary>
        digitalSignature = 1,
        nonRepudiation = 2,
        keyEncipherment = 4,
        dataEncipherment = 8,
        keyAgreement = 16,
        keyCertSign = 32,
        crlSign = 64,
        encipherOnly = 128,
        decipherOnly = 256,
        /// <summary>
        /// HasFlag(none) is always true, so check specific bits instead.
        /// </summary>
        none = 0
    }
}
