/*
 * Reads and writes the ProcDate key of [ProcParams], the same section and key that
 * ProcessingMapper reads, over any IConfigReader.
 */
using System;
using System.Globalization;
using beltatra.Cfg.ConfigReaders;

namespace beltatra.Cfg.SectionMappers
{
    public class OperatorProcessingMapper : SectionMapperBase
    {
        public OperatorProcessingMapper(IConfigReader configReader) : base(configReader) { }

        public override string SectionName => "ProcParams";

        public DateTime ProcessingDate
        {
            // Null or empty text gives DateTime.MinValue. Any other text must match dd.MM.yyyy
            // exactly, or ParseExact throws FormatException.
            get => GetOption(_procDateOption, (s) => string.IsNullOrEmpty(s) ? DateTime.MinValue : DateTime.ParseExact(s, DATE_FORMAT, DateTimeFormatInfo.CurrentInfo));
            // Only day, month and year are written, so any time of day on the value is lost on a
            // round trip.
            set { SetOption(_procDateOption, value.ToString(DATE_FORMAT, DateTimeFormatInfo.CurrentInfo)); }
        }

        /// <summary>
        /// Returns the stored text unparsed, so a malformed date does not throw here.
        /// </summary>
        public string ProcessingDateAsString => GetOption(_procDateOption);


        #region Private Members

        const string DATE_FORMAT = "dd.MM.yyyy";
        
        private static readonly string _procDateOption = "ProcDate";

        #endregion
    }
}
