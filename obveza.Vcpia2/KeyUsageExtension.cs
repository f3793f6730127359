namespace obveza.Vcpia2
{
    /// <summary>
    /// The key usage bits of a certificate (the KEYUSAGE_ values of certificate_t.keyUsage).
    /// </summary>
    public class KeyUsageExtension
    {
        public KeyUsageExtension(uint value)
        {
            Value = (KeyUsages)value;
        }

        public KeyUsages Value { get; set; }

        internal uint _Get()
        {
            return (uint)Value;
        }
    }

    /// <summary>
    /// Named key usage values that Certificate compares with.
    /// </summary>
    public static class KeyUsageValues
    {
        public const KeyUsages UsageNone = KeyUsages.none;
    }
}
