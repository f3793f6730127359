/*
 * Lists the twenty-four SYSLOG facility codes, 0 through 23; the number is what enters the
 * priority, so LocalUse0 (16) gives a PRI of 128 plus the severity.
 */
namespace obveza.Logs.SysLog
{
    /// <summary>
    /// The SYSLOG facility codes (RFC 5424, 6.2.1). PRI is facility * 8 + severity.
    /// </summary>
    public enum Facility
    {
        KernelMessages = 0,
        UserLevelMessages = 1,
        MailSystem = 2,
        SystemDaemons = 3,
        SecurityOrAuthorizationMessages = 4,
        InternalSyslogMessages = 5,
        LinePrinterSubsystem = 6,
        NetworkNewsSubsystem = 7,
        UucpSubsystem = 8,
        ClockDaemon = 9,
        SecurityOrAuthorizationMessagesPrivate = 10,
        FtpDaemon = 11,
        NtpSubsystem = 12,
        LogAudit = 13,
        LogAlert = 14,
        /// <summary>
        /// Codes 9 and 15 both mean a clock daemon, as 4 and 10 both mean security messages; only
        /// the member names keep them apart.
        /// </summary>
        ClockDaemon2 = 15,
        LocalUse0 = 16,
        LocalUse1 = 17,
        LocalUse2 = 18,
        LocalUse3 = 19,
        LocalUse4 = 20,
        LocalUse5 = 21,
        LocalUse6 = 22,
        LocalUse7 = 23
    }
}
