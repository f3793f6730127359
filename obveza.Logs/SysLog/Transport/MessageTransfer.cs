namespace obveza.Logs.SysLog.Transport
{
    /// <summary>
    ///   Defines available message transfer techniques over TCP transport.
    /// </summary>
    internal enum MessageTransfer
    {
        /// <summary>
        ///   Octet counting technique.
        /// </summary>
        /// <remarks>
        ///   For details, see RFC5424 chapter 6.
        /// </remarks>
        OctetCounting = 0,

        /// <summary>
        ///   Non-transparent framing technique.
        /// </summary>
        /// <remarks>
        ///   For details, see RFC5424 chapter 6.
        /// </remarks>
        NonTransparentFraming = 1,
    }
}
