namespace obveza.Logs.SysLog
{
    /// <summary>
    /// Defines transport types for syslog message sending.
    /// all of them are defined in RFC but TCP_OctetCounting is described in RFC 5425
    /// </summary>
    public enum SysLogSettingsTransport
    {
        /// <summary>
        /// User Datagram Protocol (UDP) transport.
        /// </summary>
        UDP,

        /// <summary>
        /// Transmission Control Protocol (TCP) transport.
        /// </summary>
        TCP,

        /// <summary>
        /// Transmission Control Protocol (TCP) transport using octet counting technique.
        /// </summary>
        TCP_OctetCounting
    }
}
