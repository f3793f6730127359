using beltatra.Stg;

namespace beltatra.Gate.Extensions
{
    public static class StorageExtensions
    {
        /// <summary>
        /// Помещение архива
        /// </summary>
        /// <param name="storage">Хранилище</param>
        /// <param name="data">Данные</param>
        /// <param name="attributes">Атрибуты сообщения</param>
        /// <returns>Идентификатор сообщения</returns>
        public static string Insert(this IStorage storage, obveza.Ufebs.Envelope.SigEnvelope data, StorageAttributes attributes)
        {
            // The envelope is first serialised into a stream, and the identifier returned by the
            // storage is passed back to the caller unchanged.
            var stream = Utils.MakeSigEnvelopeStream(data);
            return storage.Insert(stream, attributes);
        }
    }
}
