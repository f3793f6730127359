/*
 * Read-only output channel settings: output location, AMQP output and enabled flag.
 */
namespace beltatra.Cfg.SectionMappers
{
    public interface ICasOutputChannelParameters
    {
        string Out { get; }

        string OutAmqp { get; }

        bool OutEnabled { get; }
    }
}
