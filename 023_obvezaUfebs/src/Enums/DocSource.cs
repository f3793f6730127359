namespace obveza.Ufebs.Enums
{
    /// <summary>
    /// Unknown is zero, so a default-initialized field reads as Unknown.
    /// </summary>
    public enum DocSource
    {
        Unknown = 0,
        Import = 1,
        Input = 2,
        ImportCOI = 3,
        LogCtrl = 4,
        ImportKA = 5,
        Isolated = 6,
    }
}
