namespace obveza.Logs.SysLog
{
    /// <summary>
    /// syslog message format types.
    /// default - RFC5424, as the newest one;
    /// RFC3164 - as an alternative for that daemon that doesn't support of RFC5424
    /// </summary>
    public enum SysLogSettingsType // Do not change order of the elements
    {
        /// <summary>
        ///   The latest RCF 5424 compatible message format.
        /// </summary>
        RFC5424,

        /// <summary>
        ///   RFC 3164 native message format.
        /// </summary>
        RFC3164,
    }
}
