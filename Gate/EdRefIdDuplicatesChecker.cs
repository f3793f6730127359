/*
 * Records which EDRefID values are currently registered, in a set that can be used from several
 * threads and is keyed by author, date and number. Register returns false when the same triple is
 * already present, and Unregister frees the triple so it can be registered again.
 */
using obveza.Ufebs;
using System.Collections.Concurrent;

namespace beltatra.Gate
{
    internal class EdRefIdDuplicatesChecker
    {
        private readonly ConcurrentDictionary<string, string> _edRefIds = new ConcurrentDictionary<string, string>();

        public bool Register(EDRefID edRefId)
        {
            var key = makeKey(edRefId);
            // TryAdd is atomic, so if two threads register the same key, exactly one of them gets
            // true.
            return _edRefIds.TryAdd(key, string.Empty);
        }

        public void Unregister(EDRefID edRefId)
        {
            var key = makeKey(edRefId);
            _edRefIds.TryRemove(key, out _);
        }

        private static string makeKey(EDRefID edRefId)
        {
            return edRefId.EDAuthor + "-" + edRefId.EDDate + "-" + edRefId.EDNo;
        }
    }
}
