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

        /// <summary>
        /// Sources other parts must tell apart from those above: a document received from the
        /// bank, one sent, an auxiliary one, and a file taken from the send folder.
        /// </summary>
        Received = 7,
        Sent = 8,
        Aux = 9,
        FromSenddir = 10,

        /// <summary>
        /// Other spellings of the sources above; the first name of each value is the canonical one.
        /// </summary>
        None = Unknown,
        ImNative = Import,
        InitUFEBS = Import,
        Ed = Import,
        SignedEd = Import,
        InputClientElectronicMessage = Import,
        UFEBS = Import,
        ImCoi = ImportCOI,
        ImKsa = ImportKA,
        OperUFEBS = Isolated,
        Agent = Isolated,
        Kartej = Isolated,
        Portal = Isolated,
        CBK = Received,
        Incoming = Received,
        IncomingPacket = Received,
        Outgoing = Sent,
    }
}
