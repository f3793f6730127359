namespace obveza.Mq
{
    /// <summary>
    /// Способы подключения к Queue-Manager.
    /// </summary>
    public enum MqConnectionType
    {
        /// <summary>
        /// Подключение выполняется как Client.
        /// </summary>
        /// <remarks>Queue-Manager и driver могут находиться на разных машинах.</remarks>
        Client,
        /// <summary>
        /// Подключение выполняется как Server-Side.
        /// </summary>
        /// <remarks>Queue Manager и driver обязательно должны быть на одной и той-же тачке.</remarks>
        Coi,
        /// <summary>
        /// Names the transports use for the same two ways.
        /// </summary>
        ClientConnection = Client,
        BINDING = Coi
    }
}
