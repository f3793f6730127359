/*
 * Models one syslog message: header fields (facility, severity, time, host, application, process
 * and message IDs), a sequence of structured-data elements and a separate Message sequence for the
 * text. SyslogMessageData gathers these values from a LogRecord plus the local user, host address
 * and current time. The constructor taking it turns the user fields and the text into one
 * StructuredDataElement each. Version is fixed at 1.
 */
using System;
using System.Collections.Generic;
using System.Net;
using obveza.Tools.UserTools;


namespace obveza.Logs.SysLog
{
    public class SyslogMessage
    {
        private const char NO_BREAK_SPACE_CODE = '\u00A0';
        /// <summary>
        /// Used only by the constructor that takes no facility.
        /// </summary>
        private static Facility DefaultFacility = Facility.UserLevelMessages;
        

	    #region Constructors
	
        public SyslogMessage(
            Severity parSeverity,
            string parHostName,
            string parAppName)
				: this(DefaultFacility, parSeverity, parHostName, parAppName)
		{
		}

        /// <summary>
        /// DateTimeOffset stays null with this constructor and with the one before it.
        /// </summary>
        public SyslogMessage(
            Facility parFacility,
            Severity parSeverity,
            string parHostName,
            string parAppName)
        {
            Facility = parFacility;
            Severity = parSeverity;
            HostName = parHostName;
            AppName = parAppName;
        }

        public SyslogMessage(
            DateTimeOffset? parDateTimeOffset,
            Facility parFacility,
            Severity parSeverity,
            string parHostName,
            string parAppName)
        {
            DateTimeOffset = parDateTimeOffset;
            Facility = parFacility;
            Severity = parSeverity;
            HostName = parHostName;
            AppName = parAppName;
        }
	

        public SyslogMessage(SyslogMessageData message_data)
            : this(message_data.DateTimeOffset,
                message_data.Facility,
                message_data.Severity,
                message_data.HostName,
                message_data.AppName)
        {
            ProcId = message_data.ProcId;
            MsgId = message_data.MsgId;
            StructuredDataElements = new[] {
                new StructuredDataElement(
                    message_data.UserName, message_data.IPAddress, message_data.FileName, message_data.TimeStamp,
                    message_data.Action)
            };
            // The text must not be null. Only the exact Environment.NewLine sequence is removed,
            // so on Windows "a\r\nb" becomes "ab" while a lone "\n" stays.
            Message = new[] { new StructuredDataElement(message_data.Message.Replace(Environment.NewLine, "")) };
        }
        


        #endregion Constructors
        #region Properties

        public int Version
        {
	        get { return 1; }
        }

	    public Facility Facility { get; set; }

	    public Severity Severity { get; set; }

	    public DateTimeOffset? DateTimeOffset { get; set; }

	    public string HostName { get; set; }

	    public string AppName { get; set; }

	    public string ProcId { get; set; }

	    public string MsgId { get; set; }
	    
        /// <summary>
        /// Section describing the message 
        /// </summary>
        public IEnumerable<StructuredDataElement> Message { get; set; }
        
        /// <summary>
        /// Structured data elements. 
        /// </summary>
        public IEnumerable<StructuredDataElement> StructuredDataElements { get; set; }

        #endregion Properties

        public class SyslogMessageData
        {
            public DateTimeOffset? DateTimeOffset { get; set; }
            public Facility Facility { get; set; }
            public Severity Severity { get; set; }
            public string HostName { get; set; }
            public string AppName { get; set; }
            public string ProcId { get; set; }
            public string MsgId { get; set; }
            public string UserName { get; set; }
            public string IPAddress { get; set; }
            public string FileName { get; set; }
            public string Action { get; set; }
            public string Message { get; set; }
            public string TimeStamp { get; set; }

            public SyslogMessageData(LogRecord log_record, Facility facility, string source, string message)
            {
                // DateTime.Now converts to a DateTimeOffset that carries the local UTC offset.
                DateTimeOffset = DateTime.Now;
                Facility = facility;
                Severity = levelToSeverity(log_record.Type);
                HostName = log_record.Comp;
                AppName = source;
                ProcId = "";
                Action = log_record.Prog?.TrimEnd(NO_BREAK_SPACE_CODE).TrimEnd();
                MsgId = "";
                UserName = UserTools.CurrentUserName;
                // Takes the first address that the local host name resolves to, in the order DNS
                // returns them. A lookup failure or an empty list throws here, while the record is
                // being converted.
                IPAddress = Dns.GetHostEntry(Dns.GetHostName()).AddressList[0].ToString();
                FileName = "";
                Message = message;
                TimeStamp = log_record.Time;
            }

            /// <summary>
            /// Any other LogMsgTypes value maps to Alert.
            /// </summary>
            public static Severity levelToSeverity(LogMsgTypes parType)
            {
                switch (parType)
                {
                    case LogMsgTypes.Error:
                        return Severity.Error;

                    case LogMsgTypes.Warning:
                        return Severity.Warning;

                    case LogMsgTypes.Info:
                        return Severity.Informational;

                    case LogMsgTypes.Trace:
                        return Severity.Debug;

                    default:
                        return Severity.Alert;
                }
            }
        }
    }
}
