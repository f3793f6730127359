namespace obveza.Logs.SysLog
{
    /// <summary>
    /// The syslog transport type.
    /// </summary>
    public enum SysLogTransport
    {
        /// <summary>
        ///   Transmission Control Protocol (TCP) transport used to send syslog messages.
        /// </summary>
        TCP,

        /// <summary>
        ///   User Datagram Protocol (UDP) transport used to send syslog messages.
        /// </summary>
        UDP
    }
}
