using System;

namespace obveza.Ufebs.Serialization
{
    /// <summary>
    /// Marks a message class with the type that serializes it. Nothing reads it back.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SerializerAttribute : Attribute
    {
        public SerializerAttribute(Type serializerType)
        {
        }
    }
}
