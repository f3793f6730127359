using System;

namespace obveza.Vcpia2
{
    /// <summary>
    /// Type of the message represented by this CmsMsgInfo object.
    /// </summary>
    public enum CmsMsgInfoType : uint
    {
        /// <summary>
        /// Undefined Msg
        /// </summary>
        Undefined = 0x0,    /* not specified at this moment */
        /// <summary>
        /// Signed Message (PKCS#7)
        /// </summary>
        Signed = 0x1,
        /// <summary>
        /// Encrypted Message (PKCS#7)
        /// </summary>
        Encrypted = 0x2,
    }
    /// <summary>
    /// Flags representing special characteristics for Cms messages.
    /// </summary>
    [Flags]
    public enum CmsMsgInfoFlags : uint
    {
        /// <summary>
        /// Each value is a separate bit, so flags combine with OR; Ndef plus Detach gives 0x3.
        /// NoFlag is zero, so it only means that no bit is set.
        /// </summary>
        NoFlag = 0x00000000, // no special meaning
        Ndef = 0x00000001,  // means indefinite length presentation
        /// <summary>
        /// Test for a flag with a bit mask rather than equality, since other flags may also be set.
        /// </summary>
        Detach = 0x00000002, // means detach message is attended
    }
}
