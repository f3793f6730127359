namespace obveza.MqTransport
{
    /// <summary>
    /// Коды завершения вызовов MQ (MQCC_*), как их сравнивает MqQueue.
    /// </summary>
    internal enum CompletionCodeType
    {
        MQCC_OK = 0,
        MQCC_WARNING = 1,
        MQCC_FAILED = 2
    }
}
