namespace obveza.Ufebs.Enums
{
    /// <summary>
    /// Kind of receipt requested. Acp is zero, so it is the default.
    /// </summary>
    public enum RespStgName
    {
        /// <summary>
        /// Запрос на квитанцию о получении ЭС
        /// </summary>
        Acp = 0,

        /// <summary>
        /// Запрос на квитанцию о доставке
        /// </summary>
        Acd = 1,

        /// <summary>
        /// Запрос на квитанцию
        /// </summary>
        Kvit = 2,

        /// <summary>
        /// Other spellings: a response from the acceptance storage, and a composed receipt.
        /// </summary>
        DocResponse = Acp,
        AckStg = Acp,
        rsStgFile = Acp,
        UfebsReplyCompose = Kvit
    }
}
