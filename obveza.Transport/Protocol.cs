namespace obveza.Transport
{
    /// <summary>
    /// Transport kinds: HTTP or message queue.
    /// </summary>
    public enum Protocol
    {
        HTTP,
        MQ,
        // Names callers use for the same values (001 SvkCfgPage, 010 gates, 027); the config
        // stores the number. 010 GateRcvSvkNext takes its AMQP10 branch with the HTTP address.
        Http = HTTP,
        http = HTTP,
        AMQP10 = HTTP,
        Mq = MQ,
        Wmq = MQ
    }
}
