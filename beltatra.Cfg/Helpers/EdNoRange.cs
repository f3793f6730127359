/*
 * Looks up both bounds through two parallel switch expressions, so adding a sequence type means
 * adding an arm to each of them.
 */
using beltatra.Cfg.EnumTypes;

namespace beltatra.Cfg.Helpers
{
    /// <summary>
    /// These are the inclusive number bounds per sequence type, and the two SYVELIO types share one
    /// range.
    /// </summary>
    public static class EdNoRange
    {
        public const long MIN_EDNO_SYVELIO = 800000000L;
        public const long MIN_MSG = 1;
        private const long MIN_SWIFT = 1;

        private const long MAX_ED_NO_SYVELIO = 999000000L;
        private const long MAX_MSG = 1000000000L;
        /// <summary>
        /// 9,999,999,999 exceeds int.MaxValue, so these bounds need long.
        /// </summary>
        private const long MAX_SWIFT = 9999999999L;


        public static long GetMin(SequenceType sequenceType)
        {
            // A type with no arm gets 0 here and long.MaxValue from GetMax, which leaves it
            // effectively unbounded.
            return sequenceType switch
            {
                SequenceType.SYVELIO => MIN_EDNO_SYVELIO,
                SequenceType.COSiso => MIN_EDNO_SYVELIO,
                SequenceType.Msg => MIN_MSG,
                SequenceType.Swift => MIN_SWIFT,

                _ => 0
            };
        }

        public static long GetMax(SequenceType sequenceType)
        {
            return sequenceType switch
            {
                SequenceType.SYVELIO => MAX_ED_NO_SYVELIO,
                SequenceType.COSiso => MAX_ED_NO_SYVELIO,
                SequenceType.Msg => MAX_MSG,
                SequenceType.Swift => MAX_SWIFT,

                _ => long.MaxValue
            };
        }
    }
}
