using beltatra.Cfg.ConfigReaders;

namespace beltatra.Cfg.SectionMappers
{
    /// <summary>
    /// This is a two-way lookup over the UICList entries, each entry written as "uic#armNumber".
    /// </summary>
    public sealed class UicMatchingGuideMapper
        : SectionMapperBase
    {
        private static readonly string _uicListOption = "UICList";

        private const int UIC_ATTRIBUTE_INDEX = 0;
        private const int ARM_NUMBER_ATTRIBUTE_INDEX = 1;

        public override string SectionName => "UICMatchingGuide";

        /// <summary>
        /// This is true only when some entry's first field matches the given uic exactly; the
        /// comparison is case-sensitive.
        /// </summary>
        public bool ContainsUic(string uic) => GetArmNumberByUic(uic) != null;

        public bool ContainsNumber(string number) => GetUicByArmNumber(number) != null;

        /// <summary>
        /// Получить номер АРМ сети СПФС по уик организации.
        /// </summary>
        /// <param name="uic">УИК организации</param>
        /// <returns>Полученный номер или null, если организации с таким УИКом нет в справочнике.</returns>
        public string GetArmNumberByUic(string uic) =>
            GetClientAttribute(uic, UIC_ATTRIBUTE_INDEX, ARM_NUMBER_ATTRIBUTE_INDEX);

        /// <summary>
        /// Получить УИК организации по номеру АРМ сети СПФС.
        /// </summary>
        /// <param name="number">Номер АРМ сети СПФС</param>
        public string GetUicByArmNumber(string number) =>
            GetClientAttribute(number, ARM_NUMBER_ATTRIBUTE_INDEX, UIC_ATTRIBUTE_INDEX);

        /// <summary>
        /// This does a linear scan and returns the first match, so with duplicate keys the earlier
        /// entry wins.
        /// </summary>
        private string GetClientAttribute(string searchValue, int searchAttributeNumber, int resultAttributeNumber)
        {
            foreach (var nameAndUic in UicList)
            {
                // An entry without "#" gives a single-element array, so looking up by number
                // (index 1) then throws IndexOutOfRangeException.
                var arr = nameAndUic.Split("#".ToCharArray());

                // Ordinal string equality is used, so a null search value matches nothing because
                // the split parts are never null.
                if (arr[searchAttributeNumber] == searchValue)
                {
                    return arr[resultAttributeNumber];
                }
            }

            // Null means no entry matched; both Contains methods depend on this.
            return null;
        }

        public string[] UicList
        {
            // The list is stored as options sharing the "UICList" prefix and is reread from the
            // reader on every lookup.
            get => GetArrayOption(_uicListOption);
            set => SetArrayOption(_uicListOption, value);
        }

        public UicMatchingGuideMapper(BeltatraCfgData configReader)
            : base(configReader)
        { }
    }
}
