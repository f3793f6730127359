/*
 * Maps the [Signature] section: lists of object identifiers for signing and checking, single OID
 * values, and two check periods. List options go through GetArrayOption and SetArrayOption, so
 * each list is stored in the reader's array form under one key. The remaining options are plain
 * string or integer values read on every access.
 */
using System;
using beltatra.Cfg.ConfigReaders;

namespace beltatra.Cfg.SectionMappers
{
    /// <summary>
    /// Хранит информацию о разрешенных объектных идентификаторах в сертификате.
    /// </summary>
    public sealed class SignatureMapper : SectionMapperBase
    {
        public SignatureMapper(BeltatraCfgData configReader) : base(configReader) { }

        public override string SectionName => "Signature";


        public string[] KaSignOids { get 
                                    {
                                        return GetArrayOption(_kaSignOidsOption);
                                    } 
                                    set 
                                    {
                                        // Assigning replaces the whole stored list; there is no
                                        // way here to add or remove a single identifier.
                                        SetArrayOption(_kaSignOidsOption, value);
                                    }
                                }

        public string[] KaCheckOids { get 
                                        {
                                            return GetArrayOption(_kaCheckOidsOption);
                                        } 
                                        set 
                                        {
                                            SetArrayOption(_kaCheckOidsOption, value);
                                        }
                                    }

        public string[] ZkCheckOids { get 
                                        {
                                            return GetArrayOption(_zkCheckOidsOption);
                                        } 
                                        set 
                                        {
                                            SetArrayOption(_zkCheckOidsOption, value);
                                        }
                                    }

        public string CryptOid { get 
                                {
                                    return GetOption(_cryptOidOption);
                                } 
                                set 
                                {
                                    SetOption(_cryptOidOption, in value);
                                }
                            }

        public int CertCheckPeriod  {
                                        get 
                                        {
                                            // Null or empty text means 0. Other text goes through
                                            // Convert.ToInt32 and throws FormatException or
                                            // OverflowException on bad input.
                                            return GetOption(_certCheckPeriodOption, s => string.IsNullOrEmpty(s) ? 0 : Convert.ToInt32(s));
                                        } 
                                        set 
                                        {
                                            SetOption(_certCheckPeriodOption, in value);
                                        }
                                    }

        public int KeyCheckPeriod   {
                                        get 
                                        {
                                            // Same conversion as CertCheckPeriod but under its own
                                            // key, so the two periods are set independently.
                                            return GetOption(_keyCheckPeriodOption, s => string.IsNullOrEmpty(s) ? 0 : Convert.ToInt32(s));
                                        } 
                                        set 
                                        {
                                            SetOption(_keyCheckPeriodOption, in value);
                                        }
                                    }

        public string BaseOid   {
                                    get 
                                    {
                                        return GetOption(_baseOidOption);
                                    } 
                                    set 
                                    {
                                        SetOption(_baseOidOption, in value);
                                    }
                                }

        
        #region Private Members

        /// <summary>
        /// Stored keys differ from the property names, for example KASignOID for KaSignOids, so
        /// renaming a property leaves the stored key unchanged.
        /// </summary>
        private static readonly string _kaSignOidsOption = "KASignOID";

        private static readonly string _kaCheckOidsOption = "KACheckOID";

        private static readonly string _zkCheckOidsOption = "ZKCheckOID";

        private static readonly string _cryptOidOption = "CryptOID";

        private static readonly string _baseOidOption = "BaseOID";

        private static readonly string _certCheckPeriodOption = "CertCheckPeriod";

        private static readonly string _keyCheckPeriodOption = "KeyCheckPeriod";

        #endregion

    }
}
