/*
 * Maps the [Storages] section: which storage kind to use, a delayed-loading flag, and the server,
 * database and authentication mode for a database connection. Enum values are written as their
 * integer text and read back with fallbacks, so a missing key still yields a value.
 */
using obveza.Tools.Extensions;
using beltatra.Cfg.ConfigReaders;
using beltatra.Cfg.EnumTypes;

namespace beltatra.Cfg.SectionMappers
{
    /// <summary>
    /// Содержит настройки подключения к БД и тип хранилища
    /// </summary>
    public sealed class StoragesMapper : SectionMapperBase
    {
        public StoragesMapper(BeltatraCfgData configReader) : base(configReader) { }
        
        public override string SectionName => "Storages";


        public StorageType StorageType { get 
                                        {
                                            // Any text that ParseOrDefault does not accept falls
                                            // back to StorageType.FileStorage.
                                            return GetOption(_storageTypeOption, s => s.ParseOrDefault(StorageType.FileStorage));
                                        } 
                                        set 
                                        {
                                            // Stored as the enum's integer, for example a member
                                            // with value 1 becomes "1".
                                            string strValue = $"{(int)value:D}";
                                            SetOption(_storageTypeOption, in strValue);
                                        }
                                    }

        public bool DelayLoad { get 
                                {
                                    return GetTrueForOne(_delayLoadOption);
                                } 
                                set 
                                {
                                    SetBooleanOption(_delayLoadOption, in value);
                                }
                            }
        
        /// <summary>
        /// Server and database names are stored as is; this class does not build a connection
        /// string.
        /// </summary>
        public string Server {get 
                            {
                                return GetOption(_serverOption);
                            } 
                            set 
                            {
                                SetOption(_serverOption, in value);
                            }
                        }

        public string Database { get 
                                {
                                    return GetOption(_databaseOption);
                                } 
                                set 
                                {
                                    SetOption(_databaseOption, in value);
                                }
                            }

        public AuthenticationType Authentication { get 
                                                {
                                                    // Only null, empty or exactly "0" mean Windows; any
                                                    // other text, such as "1" or "abc", means SqlServer.
                                                    return GetOption(_authenticationOption, 
                                                        s => string.IsNullOrEmpty(s) || s == "0" 
                                                            ? AuthenticationType.Windows 
                                                            : AuthenticationType.SqlServer);
                                                } 
                                                set 
                                                {
                                                    // The getter compares only against "0", so a written
                                                    // value reads back as Windows only if
                                                    // AuthenticationType.Windows has the underlying
                                                    // value 0.
                                                    string strValue = $"{(int)value:D}";
                                                    SetOption(_authenticationOption, in strValue);
                                                }
                                            }


        private static readonly string _storageTypeOption = "StorageType";

        private static readonly string _delayLoadOption = "DelayLoad";

        private static readonly string _serverOption = "Server";

        private static readonly string _databaseOption = "Database";

        private static readonly string _authenticationOption = "Authentication";

    }
}
