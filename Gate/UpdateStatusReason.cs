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
        Pause = 3,

        /// <summary>
        /// Other spellings of the same reasons used by the gates and the monitor window.
        /// </summary>
        UpdateStatusReasonProcessChange = Activate,
        Initial = Activate,
        Undefined = Activate,
        UpdateStatusReasonStatusChange = Deactivate,
        Processed = Deactivate,
        SendToSVK = Error,
        Clear_Error = Error
    }
}
