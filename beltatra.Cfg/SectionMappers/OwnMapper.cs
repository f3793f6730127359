/*
 * Maps the [Own] section to typed channel settings and implements the four Cas channel parameter
 * interfaces, so callers can treat it as an input channel, an output channel or both. Each
 * direction has a main value, an AMQP value and an enabled flag, and subfolder and size settings
 * complete the set. Every property goes to the config reader on each access. Flags are read with
 * GetTrueForOne, and integers are converted with a default only where a lambda supplies one.
 * SwiftMapper uses the same channel layout for the [Swift] section.
 */
using System;
using obveza.Tools.Extensions;
using beltatra.Cfg.ConfigReaders;

namespace beltatra.Cfg.SectionMappers
{
    /// <summary>
    /// Представляет данные из раздела <para></para>
    /// [Own] <para></para>
    /// </summary>
    public sealed class OwnMapper : SectionMapperBase, 
                                    ICasInOutChannelParameters,
                                    ICasInputChannelParameters,
                                    ICasOutputChannelParameters,
                                    ICasOutputChannelParametersEx
    {
        public OwnMapper(BeltatraCfgData configReader) : base(configReader) { }
        
        public override string SectionName => "Own";
        
        public string In { get {
                                    return GetOption(_inOption);
                                }
                                set 
                                {
                                    SetOption(_inOption, in value);
                                }
                            }

        public string InAmqp { get 
                                {
                                    return GetOption(_inAmqpOption);
                                }
                                set 
                                {
                                    SetOption(_inAmqpOption,  in value);
                                }
                            }

        public bool InEnabled { get 
                                {
                                    return GetTrueForOne(_inEnabledOption);
                                }
                                set 
                                {
                                    // Converts by hand instead of calling SetBooleanOption. Both
                                    // write the ToDigitString form, so the stored text has the
                                    // same form as the other flags.
                                    var strValue = value.ToDigitString();
                                    SetOption(_inEnabledOption, in strValue);
                                }
                            }

        public string Out { get 
                            {
                                return GetOption(_outOption);
                            }
                            set 
                            {
                                SetOption(_outOption, in value);
                            }
                        }

        public string OutAmqp { get 
                                {
                                    return GetOption(_outAmqpOption);
                                }
                                set 
                                {
                                    SetOption(_outAmqpOption, in value);
                                }
                            }

        public bool OutEnabled { get 
                                {
                                    return GetTrueForOne(_outEnabledOption);
                                } 
                                set
                                {
                                    SetBooleanOption(_outEnabledOption, in value);
                                }
                            }

        public int SubfoldersAmount { get 
                                    {
                                        // Null or empty text gives 2. Any other text goes through
                                        // Convert.ToInt32, which throws FormatException for
                                        // non-digits and OverflowException outside the int range.
                                        return GetOption(_subfoldersAmountOption, s => string.IsNullOrEmpty(s) ? 2 : Convert.ToInt32(s));
                                    } 
                                    set 
                                    {
                                        // Writes the int's ToString form, so the default of 2
                                        // applies only while the key is missing or empty, not
                                        // after a write.
                                        SetOption(_subfoldersAmountOption, in value);
                                    }
                                }

        public bool SubfoldersEnabled { get 
                                        {
                                            return GetTrueForOne(_subfoldersEnabledOption);
                                        } 
                                        set 
                                        {
                                            SetBooleanOption(_subfoldersEnabledOption, in value);
                                        }
                                    }

        public bool SizeCheck { get 
                                {
                                    return GetTrueForOne(_sizeCheckOption);
                                } 
                                set 
                                {
                                    SetBooleanOption(_sizeCheckOption, in value);
                                }
                            }

        public int Size { get 
                        {
                            // Unlike SubfoldersAmount there is no default: Convert.ToInt32 returns
                            // 0 for a null string but throws FormatException for empty or
                            // non-numeric text.
                            return Convert.ToInt32(GetOption(_sizeOption));
                        } 
                        set 
                        {
                            SetOption(_sizeOption, in value);
                        }
                    }


        /// <summary>
        /// Option keys of the [Own] section; each matches its property name, and the channel keys
        /// match those in SwiftMapper.
        /// </summary>
        private static readonly string _inOption = "In";

        private static readonly string _inAmqpOption = "InAmqp";

        private static readonly string _inEnabledOption = "InEnabled";


        private static readonly string _outOption = "Out";

        private static readonly string _outAmqpOption = "OutAmqp";

        private static readonly string _outEnabledOption = "OutEnabled";


        private static readonly string _subfoldersAmountOption = "SubfoldersAmount";

        private static readonly string _subfoldersEnabledOption = "SubfoldersEnabled";


        private static readonly string _sizeCheckOption = "SizeCheck";

        private static readonly string _sizeOption = "Size";
    }
}
