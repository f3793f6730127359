/*
 * Maps the [ServiceOffice] section. It holds inbound channel settings for own documents, SWIFT MT,
 * generic SWIFT MX and the Mx506 and Mx514 variants, plus the signature envelope flag. The
 * constructor wraps four of these channels in CasInputChannelParameters objects. Each object gets
 * the same reader, this section's name, and that channel's In, InAmqp and Enabled keys. The flat
 * properties such as OwnIn or SwiftMtEnabled use the same key names as those objects. The generic
 * SwiftMx pair has no channel object, and the AMQP keys are passed only to the objects.
 */
using beltatra.Cfg.ConfigReaders;

namespace beltatra.Cfg.SectionMappers
{
    /// <summary>
    /// Хранит информацию об отправителях <para></para>
    /// Значения раздела [ServiceOffice] являются ключевыми для отправителей. <para></para>
    /// </summary>
    public sealed class ServiceOfficeMapper : SectionMapperBase
    {
        public ServiceOfficeMapper(BeltatraCfgData configReader) : base(configReader)
        {
            // SectionName is read during construction; this works because the override returns a
            // constant and touches no instance fields.
            Own = new CasInputChannelParameters(configReader, SectionName, _ownInOption, 
                                                _ownInAmqpOption, _ownEnabledOption);
            SwiftMt = new CasInputChannelParameters(configReader, SectionName, _swiftMtInOption, 
                                                _swiftMtInAmqpOption, _swiftMtEnabledOption);
            SwiftMx506 = new CasInputChannelParameters(configReader, SectionName, _swiftMx506InOption, 
                                                _swiftMx506InAmqpOption, _swiftMx506EnabledOption);
            SwiftMx514 = new CasInputChannelParameters(configReader, SectionName, _swiftMx514InOption, 
                                                _swiftMx514InAmqpOption, _swiftMx514EnabledOption);
        }

        public override string SectionName => "ServiceOffice";

        public bool UnloadToSigEnvelope { get 
                                            {
                                                return GetTrueForOne(_unloadToSigEnvelopeOption);
                                            } 
                                            set 
                                            {
                                                SetBooleanOption(_unloadToSigEnvelopeOption, in value);
                                            }
                                        }


        /// <summary>
        /// SwiftMxIn and SwiftMxEnabled have their own keys, separate from the 506 and 514 keys,
        /// and no matching channel object.
        /// </summary>
        public string SwiftMxIn { get 
                                    {
                                        return GetOption(_swiftMxInOption);
                                    } 
                                    set 
                                    {
                                        SetOption(_swiftMxInOption, in value);
                                    }
                                }

        public bool SwiftMxEnabled { get 
                                    {
                                        return GetTrueForOne(_swiftMxEnabledOption);
                                    } 
                                    set 
                                    {
                                        SetBooleanOption(_swiftMxEnabledOption, in value);
                                    }
                                }

        /// <summary>
        /// Uses the same SwiftMx506In key that was passed to the SwiftMx506 object.
        /// </summary>
        public string SwiftMx506In { get 
                                    {
                                        return GetOption(_swiftMx506InOption);
                                    } 
                                    set 
                                    {
                                        SetOption(_swiftMx506InOption, in value);
                                    }
                                }

        public bool SwiftMx506Enabled { get 
                                        {
                                            return GetTrueForOne(_swiftMx506EnabledOption);
                                        } 
                                        set 
                                        {
                                            SetBooleanOption(_swiftMx506EnabledOption, in value);
                                        }
                                    }

        public string SwiftMx514In { get 
                                        {
                                            return GetOption(_swiftMx514InOption);
                                        } 
                                        set 
                                        {
                                            SetOption(_swiftMx514InOption, in value);
                                        }
                                    }

        public bool SwiftMx514Enabled { get 
                                        {
                                            return GetTrueForOne(_swiftMx514EnabledOption);
                                        } 
                                        set 
                                        {
                                            SetBooleanOption(_swiftMx514EnabledOption, in value);
                                        }
                                    }

        public string SwiftMtIn { get 
                                    {
                                        return GetOption(_swiftMtInOption);
                                    } 
                                    set 
                                    {
                                        SetOption(_swiftMtInOption, in value);
                                    }
                                }

        public bool SwiftMtEnabled { get 
                                    {
                                        return GetTrueForOne(_swiftMtEnabledOption);
                                    } 
                                    set 
                                    {
                                        SetBooleanOption(_swiftMtEnabledOption, in value);
                                    }
                                }



        public string OwnIn { get 
                                {
                                    return GetOption(_ownInOption);
                                } 
                                set 
                                {
                                    SetOption(_ownInOption, in value);
                                }
                            }

        public bool OwnEnabled { get 
                                {
                                    return GetTrueForOne(_ownEnabledOption);
                                } 
                                set 
                                {
                                    SetBooleanOption(_ownEnabledOption, in value);
                                }
                            }


        /// <summary>
        /// Created once in the constructor; these properties have no setter.
        /// </summary>
        public CasInputChannelParameters Own    { get; }

        public CasInputChannelParameters SwiftMt { get; }

        public CasInputChannelParameters SwiftMx506 { get; }

        public CasInputChannelParameters SwiftMx514 { get; }


        /// <summary>
        /// Each channel's key constants feed both the flat properties and the constructor
        /// arguments, so renaming one changes both views together.
        /// </summary>
        private static readonly string _ownEnabledOption = "OwnEnabled";

        private static readonly string _ownInOption = "OwnIn";

        private static readonly string _ownInAmqpOption = "OwnInAmqp";

        private static readonly string _swiftMtEnabledOption = "SwiftMtEnabled";

        private static readonly string _swiftMtInOption = "SwiftMtIn";

        private static readonly string _swiftMtInAmqpOption = "SwiftMtInAmqp";

        private static readonly string _swiftMx514EnabledOption = "SwiftMx514Enabled";

        private static readonly string _swiftMx514InOption = "SwiftMx514In";

        private static readonly string _swiftMx514InAmqpOption = "SwiftMx514InAmqp";

        private static readonly string _swiftMx506EnabledOption = "SwiftMx506Enabled";

        private static readonly string _swiftMx506InOption = "SwiftMx506In";

        private static readonly string _swiftMx506InAmqpOption = "SwiftMx506InAmqp";

        private static readonly string _swiftMxEnabledOption = "SwiftMxEnabled";

        private static readonly string _swiftMxInOption = "SwiftMxIn";

        private static readonly string _unloadToSigEnvelopeOption = "UnloadToSigEnvelope";
    }
}
