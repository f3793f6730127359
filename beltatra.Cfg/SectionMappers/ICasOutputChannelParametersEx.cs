/*
 * Extends the output channel settings with a subfolder count and a subfolder switch.
 */
namespace beltatra.Cfg.SectionMappers
{
    public interface ICasOutputChannelParametersEx : ICasOutputChannelParameters
    {
        int SubfoldersAmount { get; }

        bool SubfoldersEnabled { get; }
    }
}
