namespace beltatra.Cfg.SectionMappers
{
    /// <summary>
    /// A section that is both an input and an output channel (Agent, Own, Swift, SwiftMx, Ufebs).
    /// </summary>
    public interface ICasInOutChannelParameters : ICasInputChannelParameters, ICasOutputChannelParameters
    {
    }
}
