/*
 * Read-only input channel settings: input location, AMQP input and enabled flag.
 */
namespace beltatra.Cfg.SectionMappers
{
    public interface ICasInputChannelParameters
    {
        string In { get; }

        string InAmqp { get; }

        bool InEnabled { get; }
    }
}
