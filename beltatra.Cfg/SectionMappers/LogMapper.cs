/*
 * Exposes the [LogParams] section as typed properties that choose log targets: mail, the event log
 * and syslog. Each getter reads the current value through the base class on every access, and each
 * setter writes straight back, so this class caches nothing. Flags pass through GetTrueForOne and
 * SetBooleanOption. The address, host, port and protocol stay raw strings and are neither parsed
 * nor validated. The constructor needs a BeltatraCfgData, which the base keeps as its
 * IConfigReader.
 */
using obveza.Tools.Extensions;
using beltatra.Cfg.ConfigReaders;

namespace beltatra.Cfg.SectionMappers
{
    public sealed class LogMapper : SectionMapperBase
    {
        /// <summary>
        /// Accepts only BeltatraCfgData, so unlike OperatorClientInfoMapper this mapper cannot be
        /// built over another IConfigReader implementation.
        /// </summary>
        public LogMapper(BeltatraCfgData configReader) : base(configReader)
        {
        }

        public override string SectionName => "LogParams";


        /// <summary>
        /// Reading turns the stored text into a bool with the ToTrueForOne extension. Writing
        /// stores the ToDigitString form of the bool.
        /// </summary>
        public bool UseMail {
                            get 
                            {
                                return GetTrueForOne(_useMailOption);
                            }
                            set 
                            {
                                SetBooleanOption(_useMailOption, in value);
                            }
                        }
        
        /// <summary>
        /// Stored and returned as is; no format check is made on the address.
        /// </summary>
        public string MailAddress   {
                                        get 
                                        {
                                            return GetOption(_mailAddressOption);
                                        } 
                                        set 
                                        {
                                            SetOption(_mailAddressOption, in value);
                                        }
                                    }
        
        public bool UseEventLog {
                                    get 
                                    {
                                        return GetTrueForOne(_useEventLogOption);
                                    } 
                                    set
                                    {
                                        SetBooleanOption(_useEventLogOption, in value);
                                    }
                                }
        
        public bool UseSysLog   {
                                    get 
                                    {
                                        return GetTrueForOne(_useSysLogOption);
                                    } 
                                    set 
                                    {
                                        SetBooleanOption(_useSysLogOption, in value);
                                    }
                                }
        
        public string SysLogHost    {
                                        get 
                                        {
                                            return GetOption(_sysLogHostOption);
                                        } 
                                        set 
                                        {
                                            SetOption(_sysLogHostOption, in value);
                                        }
                                    }
        
        /// <summary>
        /// Kept as a string: the getter does no integer conversion, so a non-numeric port is only
        /// noticed by whatever code consumes it.
        /// </summary>
        public string SysLogPort    {
                                        get 
                                        {
                                            return GetOption(_sysLogPortOption);
                                        } 
                                        set 
                                        {
                                            SetOption(_sysLogPortOption, in value);
                                        }
                                    }
        
        /// <summary>
        /// Raw protocol text; this class does not limit which values are accepted.
        /// </summary>
        public string SysLogProtocol    {
                                            get 
                                            {
                                                return GetOption(_sysLogProtocolOption);
                                            } 
                                            set 
                                            {
                                                SetOption(_sysLogProtocolOption, in value);
                                            }
                                        }


        /// <summary>
        /// Key names go to the reader exactly as written: the two mail keys start upper-case and
        /// the others start lower-case. Changing their casing keeps working only if the reader
        /// matches names regardless of case.
        /// </summary>
        private static readonly string _useMailOption = "UseMail";

        private static readonly string _mailAddressOption = "MailAddress";

        private static readonly string _useEventLogOption = "useEventLog";

        private static readonly string _useSysLogOption = "useSysLog";

        private static readonly string _sysLogHostOption = "sysLogHost";

        private static readonly string _sysLogPortOption = "sysLogPort";

        private static readonly string _sysLogProtocolOption = "sysLogProtocol";
    }
}
