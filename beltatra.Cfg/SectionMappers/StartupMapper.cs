/*
 * Maps the Language option of the [Startup] section to a string, read and written through any
 * IConfigReader on each access; the value is not checked against any list of languages.
 */
using beltatra.Cfg.ConfigReaders;

namespace beltatra.Cfg.SectionMappers
{
    public class StartupMapper : SectionMapperBase
    {
        public override string SectionName => "Startup";

        public string Language { get
                                {
                                    return GetOption(_languageOption);
                                }
                                set
                                {
                                    SetOption(_languageOption, in value);
                                }
                            }


        public StartupMapper(IConfigReader configReader) : base(configReader)
        {
        }


        private static readonly string _languageOption = "Language";
    }
}
