/*
 * Keeps one initialized service-office unloader per client UIC, creating it on first request with
 * the supplied factory, and closes them all together.
 */
using System;
using System.Collections.Concurrent;
using beltatra.Cfg;

namespace beltatra.Gate.Unloading
{
    public class ServiceOfficeUnloadersCache
    {
        private readonly ConcurrentDictionary<string, IAdditionalUnloader> _unloaders = new ConcurrentDictionary<string, IAdditionalUnloader>();

        private readonly Func<ServiceOfficeClientInfo, IAdditionalUnloader> _createUnloader;

        public ServiceOfficeUnloadersCache(Func<ServiceOfficeClientInfo, IAdditionalUnloader> createUnloader)
        {
            _createUnloader = createUnloader;
        }

        public IAdditionalUnloader GetUnloader(ServiceOfficeClientInfo clientInfo)
        {
            var uic = clientInfo.UIC;
            // If Init fails, the thrown exception leaves nothing stored for this UIC, so the next
            // call tries to create it again.
            return _unloaders.GetOrAdd(uic, _ => {

                var unloader = _createUnloader(clientInfo);
                if (!unloader.Init())
                {
                    throw new GateSaxException(Properties.Resource.UnloaderIsNotInitializedError);
                }

                return unloader;
            });
        }

        public void Close() {
            // Closes every unloader created so far.
            foreach (var unloader in _unloaders.Values) {
                unloader.Close();
            }
        }
    }
}
