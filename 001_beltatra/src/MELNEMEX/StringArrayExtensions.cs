namespace beltatra.MELNEMEX
{
    /// <summary>
    /// Extension form of 008's Comparator.CompareString, as ConfigView calls it.
    /// </summary>
    internal static class StringArrayExtensions
    {
        internal static bool CompareString(this string[] whereFind, string key)
        {
            return beltatra.Cfg.Comparator.CompareString(whereFind, key);
        }
    }
}
