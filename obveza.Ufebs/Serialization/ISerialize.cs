/*
 * Declares how a type saves itself to, and loads itself from, a BaseEDSerializer.
 */
namespace obveza.Ufebs.Serialization
{
    public interface ISerialize
    {
        void Save(BaseEDSerializer sr);
        /// <summary>
        /// The loaded result comes back as object, so callers must cast it.
        /// </summary>
        object Load(BaseEDSerializer sr);

    }

}
