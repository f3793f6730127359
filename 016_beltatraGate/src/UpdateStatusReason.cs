namespace beltatra.Gate
{
    /// <summary>
    /// Причина обновления статуса шлюза
    /// </summary>
    public enum UpdateStatusReason
    {
        /// <summary>
        /// The numeric values are explicit, so anything that stores or compares them by number
        /// keeps its meaning if members are reordered.
        /// </summary>
        Activate = 0,
        Deactivate = 1,
        Error = 2,
        Pause = 3
    }
}
