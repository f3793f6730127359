/*
 * Writer contract exposing its source URI and a write that fills an SvkSendResult.
 */
namespace obveza.Transport
{
    public interface ISvkWriter 
    {
        string UriSource { get; }

        bool write(AOutcomingMessage item, SvkSendResult result);  
        
    }
}
