/*
 * Maps the [Swift] section to the same input/output channel interfaces that OwnMapper implements,
 * with a main value, an AMQP value and an enabled flag for each direction. Beyond the channel
 * settings it carries count and size limits with their on/off switches and a refresh interval kept
 * as text. It also has renumbering and source flags, subfolder settings and a notification flag.
 * Every property reads or writes through the base helpers on each access. Integer options without
 * a lambda have no default.
 */
using System;
using obveza.Tools.Extensions;
using beltatra.Cfg.ConfigReaders;

namespace beltatra.Cfg.SectionMappers
{
    public sealed class SwiftMapper : SectionMapperBase,
                                ICasInOutChannelParameters,
                                ICasInputChannelParameters,
                                ICasOutputChannelParameters,
                                ICasOutputChannelParametersEx
    {
        public SwiftMapper(BeltatraCfgData configReader) : base(configReader)
        {
        }


        public override string SectionName => "Swift";

        public string In
        {
            get
            {
                return GetOption(_inOption);
            }
            set
            {
                SetOption(_inOption, in value);
            }
        }


        public string InAmqp
        {
            get
            {
                return GetOption(_inAmqpOption);
            }
            set
            {
                SetOption(_inAmqpOption, in value);
            }
        }


        public bool InEnabled
        {
            get
            {
                return GetTrueForOne(_inEnabledOption);
            }
            set
            {
                SetBooleanOption(_inEnabledOption, in value);
            }
        }


        public string Out
        {
            get
            {
                return GetOption(_outOption);
            }
            set
            {
                SetOption(_outOption, in value);
            }
        }


        public string OutAmqp
        {
            get
            {
                return GetOption(_outAmqpOption);
            }
            set
            {
                SetOption(_outAmqpOption, in value);
            }
        }


        public bool OutEnabled
        {
            get
            {
                return GetTrueForOne(_outEnabledOption);
            }
            set
            {
                SetBooleanOption(_outEnabledOption, in value);
            }
        }


        /// <summary>
        /// Stored separately from Count, so turning the check off keeps the count value.
        /// </summary>
        public bool CountCheck
        {
            get
            {
                return GetTrueForOne(_countCheckOption);
            }
            set
            {
                SetBooleanOption(_countCheckOption, in value);
            }
        }


        /// <summary>
        /// No default: Convert.ToInt32 returns 0 for a null string but throws FormatException for
        /// empty or non-numeric text.
        /// </summary>
        public int Count
        {
            get
            {
                return Convert.ToInt32(GetOption(_countOption));
            }
            set
            {
                SetOption(_countOption, in value);
            }
        }


        public bool SizeCheck
        {
            get
            {
                return GetTrueForOne(_sizeCheckOption);
            }
            set
            {
                SetBooleanOption(_sizeCheckOption, in value);
            }
        }


        public int Size
        {
            get
            {
                // Same conversion rules as Count, on the Size key.
                return Convert.ToInt32(GetOption(_sizeOption));
            }
            set
            {
                SetOption(_sizeOption, in value);
            }
        }


        public string RefreshInterval
        {
            get
            {
                // Returned as stored; the getter parses neither a number nor a time span, so unit
                // and format are left to the caller.
                return GetOption(_refreshIntervalOption);
            }
            set
            {
                SetOption(_refreshIntervalOption, in value);
            }
        }


        public bool Renum
        {
            get
            {
                return GetTrueForOne(_renumOption);
            }
            set
            {
                SetBooleanOption(_renumOption, in value);
            }
        }


        public bool AddSource
        {
            get
            {
                return GetTrueForOne(_addSourceOption);
            }
            set
            {
                SetBooleanOption(_addSourceOption, in value);
            }
        }


        public int SubfoldersAmount
        {
            get
            {
                // Null or empty text gives 2, as in OwnMapper; other text must be a valid int.
                return GetOption(_subfoldersAmountOption, s => string.IsNullOrEmpty(s) ? 2 : Convert.ToInt32(s));
            }
            set
            {
                SetOption(_subfoldersAmountOption, in value);
            }
        }


        public bool SubfoldersEnabled
        {
            get
            {
                return GetTrueForOne(_subfoldersEnabledOption);
            }
            set
            {
                SetBooleanOption(_subfoldersEnabledOption, in value);
            }
        }


        public bool SendNotification
        {
            get
            {
                // The key equals SectionMapperBase.NOTIFICATION_OPTION but lives in [Swift],
                // separate from the [ProcParams] entry that ProcessingMapper reads.
                return GetTrueForOne(_sendNotificationOption);
            }
            set
            {
                SetBooleanOption(_sendNotificationOption, in value);
            }
        }


        /// <summary>
        /// The channel keys match OwnMapper's, so both sections use the same names for the shared
        /// channel fields.
        /// </summary>
        private static readonly string _inOption = "In";

        private static readonly string _inAmqpOption = "InAmqp";

        private static readonly string _inEnabledOption = "InEnabled";


        private static readonly string _outOption = "Out";

        private static readonly string _outAmqpOption = "OutAmqp";

        private static readonly string _outEnabledOption = "OutEnabled";


        private static readonly string _countCheckOption = "CountCheck";

        private static readonly string _countOption = "Count";


        private static readonly string _sizeCheckOption = "SizeCheck";

        private static readonly string _sizeOption = "Size";


        private static readonly string _refreshIntervalOption = "RefreshInterval";

        private static readonly string _renumOption = "Renum";

        private static readonly string _addSourceOption = "AddSource";


        private static readonly string _subfoldersAmountOption = "SubfoldersAmount";

        private static readonly string _subfoldersEnabledOption = "SubfoldersEnabled";
        
        
        private static readonly string _sendNotificationOption = "SendNotification";
    }
}
