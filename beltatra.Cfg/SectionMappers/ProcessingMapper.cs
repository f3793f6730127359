/*
 * Gives typed access to the [ProcParams] section. It covers the processing date, on/off switches
 * for manual input and various checks, the receiver value, how the day is opened, and the time
 * zone and day shift used for that. Enum options are stored as their integer values and read back
 * through ParseOrDefault. Several getters supply defaults when the key is missing or empty, so a
 * fresh file still yields values. OperatorProcessingMapper reads the same ProcDate key over a
 * plain IConfigReader and also offers a setter.
 */
using System;
using System.Globalization;
using obveza.Tools.Extensions;
using beltatra.Cfg.ConfigReaders;
using beltatra.Cfg.EnumTypes;

namespace beltatra.Cfg.SectionMappers
{
    public sealed class ProcessingMapper : SectionMapperBase
    {
        public ProcessingMapper(BeltatraCfgData configReader) : base(configReader)
        {
        }
        
        public override string SectionName => "ProcParams";

        /// <summary>
        /// Read-only here. Empty text yields DateTime.MinValue as a sentinel. Other text must match
        /// dd.MM.yyyy exactly, or ParseExact throws FormatException.
        /// </summary>
        public DateTime ProcessingDate => GetOption(_procDateOption, 
            (s) => string.IsNullOrEmpty(s) 
            ? DateTime.MinValue 
            : DateTime.ParseExact(s, DATE_FORMAT, DateTimeFormatInfo.CurrentInfo));

        public bool UseManualInput { get 
                                    {
                                        return GetTrueForOne(_useManualInputOption);
                                    }
                                    set 
                                    {
                                        SetBooleanOption(_useManualInputOption, in value);
                                    } 
                                }

        public bool UseLogicalCheckInp { get 
                                        {
                                            return GetTrueForOne(_useLogicalCheckInpOption);
                                        } 
                                        set 
                                        {
                                            SetBooleanOption(_useLogicalCheckInpOption, in value);
                                        } 
                                    }
        public bool UseLogicalCheckGate { get 
                                        {
                                            return GetTrueForOne(_useLogicalCheckGateOption);
                                        } 
                                        set 
                                        {
                                            SetBooleanOption(_useLogicalCheckGateOption, in value);
                                        } 
                                    }
        public bool Use574SprAuto { get 
                                {
                                    return GetTrueForOne(_use574SprAutoOption);
                                } 
                                set 
                                {
                                    SetBooleanOption(_use574SprAutoOption, in value);
                                } 
                            }

        public bool UseDuplicateCheck { get 
                                        {
                                            return GetTrueForOne(_useDuplicateCheckOption);
                                        }
                                        set 
                                        {
                                            SetBooleanOption(_useDuplicateCheckOption, in value);
                                        }
                                    }

        public bool UseShortFileNames { get 
                                        {
                                            return GetTrueForOne(_useShortFileNamesOption);
                                        } 
                                        set 
                                        {
                                            SetBooleanOption(_useShortFileNamesOption, in value);
                                        }
                                    }

        public bool UseTransTime { get 
                                    {
                                        return GetTrueForOne(_useTransTimeOption);
                                    } 
                                    set 
                                    {
                                        SetBooleanOption(_useTransTimeOption, in value);
                                    }
                                }

        public string EdReceiver { get 
                                    {
                                        return GetOption(_edReceiverOption);
                                    } 
                                    set 
                                    {
                                        SetOption(_edReceiverOption, in value);
                                    }
                                    }

        public DayOpeningMode DayOpeningMode { get 
                                                {
                                                    // Any text that ParseOrDefault does not accept as a
                                                    // DayOpeningMode falls back to DayOpeningMode.None.
                                                    return GetOption(_dayOpeningModeOption, 
                                                        (s) => s.ParseOrDefault<DayOpeningMode>(DayOpeningMode.None));
                                                } 
                                                set 
                                                {
                                                    // Stores the underlying integer, not the member
                                                    // name; with the D format, a member whose value is 2
                                                    // is written as "2".
                                                    string dayOpeningMode = $"{(int)value:D}";
                                                    SetOption(_dayOpeningModeOption, in dayOpeningMode);
                                                }
                                            }

        public string AutoDayOpeningTimeZone { get 
                                            {
                                                // Null or empty text falls back to
                                                // DefaultTimezoneId, so this getter never returns an
                                                // empty zone id.
                                                return GetOption(_autoDayOpeningTimeZoneOption, 
                                                    (s) => string.IsNullOrEmpty(s) ? DefaultTimezoneId : s);
                                            }
                                            set 
                                            {
                                                SetOption(_autoDayOpeningTimeZoneOption, in value);
                                            }
                                        }
        
        public int DaysShifting { get 
                                {
                                    // Missing or empty text gives 1. Other text goes through
                                    // Convert.ToInt32 and throws if it is not numeric. No range
                                    // check is applied, so zero or negative numbers pass through
                                    // unchanged.
                                    return GetOption(_daysShiftingOption, 
                                        (s) => string.IsNullOrEmpty(s) ? 1 : Convert.ToInt32(s));
                                } 
                                set 
                                {
                                    SetOption(_daysShiftingOption, in value);
                                } 
                            }

        /// <summary>
        /// Read-only. The key equals SectionMapperBase.NOTIFICATION_OPTION, and SwiftMapper uses
        /// the same key name in its own section.
        /// </summary>
        public bool SendNotification => GetTrueForOne(_sendNotificationOption);


        public bool IsEd598AutoSendEnabled { get 
                                            {
                                                // The only flag here read through ToTrueForOneOrNull
                                                // instead of ToTrueForOne, so its result for an
                                                // unset option follows that extension rather than
                                                // the one the other flags use.
                                                return GetTrueForOneOrNull(_ed598AutoSendOption);
                                            } 
                                            set
                                            {
                                                SetBooleanOption(_ed598AutoSendOption, in value);
                                            }
                                        }


        /// <summary>
        /// Internal so other code in this assembly can share the fallback returned by
        /// AutoDayOpeningTimeZone; it is an IANA-style zone id, not a Windows zone name.
        /// </summary>
        internal static readonly string DefaultTimezoneId = "Europe/Moscow";

        const string DATE_FORMAT = "dd.MM.yyyy";


        private static readonly string _procDateOption = "ProcDate";

        private static readonly string _useManualInputOption = "UseManualInput";

        private static readonly string _useLogicalCheckInpOption = "UseLogicalCheckInp";

        private static readonly string _useLogicalCheckGateOption = "UseLogicalCheckGate";

        private static readonly string _use574SprAutoOption = "Use574SprAuto";

        private static readonly string _useDuplicateCheckOption = "UseDuplicateCheck";

        /// <summary>
        /// The stored key is UseShortNames rather than the property name; changing it would stop
        /// existing settings from being found.
        /// </summary>
        private static readonly string _useShortFileNamesOption = "UseShortNames";

        private static readonly string _useTransTimeOption = "UseTransTime";

        private static readonly string _edReceiverOption = "EDReceiver";

        private static readonly string _dayOpeningModeOption = "DayOpeningMode";

        private static readonly string _autoDayOpeningTimeZoneOption = "AutoDayOpeningTimeZone";

        private static readonly string _daysShiftingOption = "DaysShifting";

        private static readonly string _sendNotificationOption = "SendNotification";

        private static readonly string _ed598AutoSendOption = "IsEd598AutoSendEnabled";
    }
}
