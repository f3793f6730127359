/*
 * Maps the single UIC key of the [ClientInfo] section to a string property, reading or writing
 * through any IConfigReader on each access.
 */
using beltatra.Cfg.ConfigReaders;

namespace beltatra.Cfg.SectionMappers
{
    public class OperatorClientInfoMapper : SectionMapperBase
    {
        public OperatorClientInfoMapper(IConfigReader configReader) : base(configReader) { }

        public override string SectionName =>  "ClientInfo";

        public string Uic
        {
            get => GetOption(_uicOption);
            set => SetOption(_uicOption, value);
        }
        

        #region Private Members

        private static readonly string _uicOption = "UIC";

        #endregion
    }
}
