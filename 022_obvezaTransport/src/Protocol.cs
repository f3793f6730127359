namespace obveza.Transport
{
    /// <summary>
    /// Transport kinds: HTTP or message queue.
    /// </summary>
    public enum Protocol
    {
        HTTP,
        MQ
    }
}
