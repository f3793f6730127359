using System;

namespace syvelio.Ufebs
{
    /// <summary>
    /// Marks a component class with the XML tag it is written under. Nothing reads it back.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class TagAttribute : Attribute
    {
        public TagAttribute(string tagName)
        {
        }
    }

    /// <summary>
    /// Marks a component class with its XML tag and the serializer that reads and writes it.
    /// Nothing reads it back.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ComponentAttribute : Attribute
    {
        public ComponentAttribute(string tagName, Type serializerType)
        {
        }
    }
}
