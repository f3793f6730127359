/*
 * Describes one storage attribute through get-only properties set once in the constructor: its
 * code, name, localized name, data type and alignment. AFilterRecord chooses its filter class from
 * DataType.
 */
#region Using directives

using System.Windows.Forms;

using beltatra.Stg.Properties;

#endregion

namespace beltatra.Stg
{
  public class StorageAttributeDescriptor
  {
    public StorageAttribute Attribute { get; }
    public string Name { get; }
    public string LocalizedName { get; }
    public AttributeType DataType { get; }
    public HorizontalAlignment Alignment { get; }

    public static readonly StorageAttributeDescriptor Empty = new StorageAttributeDescriptor(
      StorageAttribute.Unknown,
      Resources.StorageAttributesUnknownField);

    public StorageAttributeDescriptor(StorageAttribute attribute, string name, string localizedName, AttributeType dataType, HorizontalAlignment alignment)
    {
      Attribute = attribute;
      Name = name;
      LocalizedName = localizedName;
      DataType = dataType;
      Alignment = alignment;
    }

    /// <summary>
    /// Both Empty and this constructor use the unknown-field resource text, AttributeType.Unknown
    /// and left alignment, which AFilterRecord turns into an UnknownTypeFilterRecord.
    /// </summary>
    internal StorageAttributeDescriptor(StorageAttribute attribute, string name)
      : this(attribute, name, Resources.StorageAttributesUnknownField, AttributeType.Unknown, HorizontalAlignment.Left)
    {
    }
  }
}
