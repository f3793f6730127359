/*
 * Filter conditions on one storage attribute. The static Create methods look up the attribute's
 * descriptor, pick a concrete record class from the descriptor's DataType, and then attach the
 * descriptor to the new record. A non-empty maximum selects the ranged path, which has cases only
 * for String, Int, Date and Time; other types fall back to matching the minimum alone.
 * FilterAttributes orders these records by Weight and calls IsMatched on each.
 */
#region Using directives

using System;


using obveza.Ufebs.Enums;

using beltatra.Stg.Filters;

#endregion

namespace beltatra.Stg
{
  public abstract class AFilterRecord
  {
    /// <summary>
    /// Only the Create methods assign this, after construction, and subclasses cannot reach it
    /// because it is private. Attribute and ToString dereference it, so a record built only through
    /// a subclass constructor has it null.
    /// </summary>
    private StorageAttributeDescriptor _filterAttributeDescriptor;
    private const int DEFAULT_WEIGHT = 10;
    public StorageAttribute Attribute => _filterAttributeDescriptor.Attribute;
    public string MinValue { get; private set; }
    public string MaxValue { get; private set; }
    /// <summary>
    /// FilterAttributes.ApplyFilter checks lower weights first; subclasses may change the default
    /// of 10.
    /// </summary>
    public int Weight { get; protected set; } = DEFAULT_WEIGHT;

    protected AFilterRecord(string minValue, string maxValue = null)
    {
      MinValue = minValue;
      MaxValue = maxValue;
    }

    /// <summary>
    /// This is a shallow copy, so the clone shares the same descriptor object and string values as
    /// the original.
    /// </summary>
    public AFilterRecord Clone()
    {
      return (AFilterRecord) MemberwiseClone();
    }

    internal abstract bool IsMatched(string value);

    /// <summary>
    /// A maxValue of "5" goes to CreateRanged, while null or "" produces a single-value record
    /// built from minValue alone.
    /// </summary>
    public static AFilterRecord Create(StorageAttribute attributeCode, string minValue, string maxValue)
    {
      if (!string.IsNullOrEmpty(maxValue))
        return CreateRanged(attributeCode, minValue, maxValue);

      return Create(attributeCode, minValue);
    }

    /// <summary>
    /// The enum's numeric value becomes the filter text, so a member with value 3 is matched as
    /// "3".
    /// </summary>
    internal static AFilterRecord Create(DocTypes docType)
    {
      return Create(StorageAttribute.EDType, ((int) docType).ToString());
    }

    internal static AFilterRecord Create(StorageAttribute attributeCode, string value)
    {
      StorageAttributeDescriptor sad = StorageAttributes.GetDescriptor(attributeCode);
      AFilterRecord afr = Create(sad.DataType, value);
      afr._filterAttributeDescriptor = sad;
      return afr;
    }

    private static AFilterRecord Create(AttributeType attributeType, string value)
    {
      switch (attributeType)
      {
        case AttributeType.String:
          return new StringFilterRecord(minValue: value);

        case AttributeType.Date:
          return new DateFilterRecord(minValue: value);

        case AttributeType.Time:
          return new TimeFilterRecord(minValue: value);

        case AttributeType.ED:
          return new EdFilterRecord(value);

        case AttributeType.Source:
          return new SourceFilterRecord(value);

        case AttributeType.State:
          return new StateFilterRecord(value);

        case AttributeType.Control:
          return new ControlFilterRecord(value);

        // On this single-value path Int, Summa and User values are matched exactly, unlike the
        // ranged path, where Int gets an IntegerFilterRecord.
        case AttributeType.Int:
        case AttributeType.Summa:
        case AttributeType.User:
          return new ExactFilterRecord(value);

        default:
          // Types with no case here, including Unknown, get a record built without the value.
          return new UnknownTypeFilterRecord();
      }
    }

    private static AFilterRecord CreateRanged(StorageAttribute attributeCode, string minValue, string maxValue)
    {
      StorageAttributeDescriptor sad = StorageAttributes.GetDescriptor(attributeCode);
      AFilterRecord afr = CreateRanged(sad.DataType, minValue, maxValue);
      afr._filterAttributeDescriptor = sad;
      return afr;
    }

    private static AFilterRecord CreateRanged(AttributeType attributeType, string minValue, string maxValue)
    {
      switch (attributeType)
      {
        case AttributeType.String:
          return new StringFilterRecord(minValue, maxValue);

        case AttributeType.Int:
          return new IntegerFilterRecord(minValue, maxValue);

        case AttributeType.Date:
          return new DateFilterRecord(minValue, maxValue);

        case AttributeType.Time:
          return new TimeFilterRecord(minValue, maxValue);
      }

      // Types without a ranged case drop maxValue and match the minimum as a single value. For
      // example, a State filter with min "1" and max "3" only filters on "1".
      return Create(attributeType, minValue);
    }

    /// <summary>
    /// Semicolon-joined data type, descriptor name, minimum and maximum; a null maximum leaves the
    /// last field empty.
    /// </summary>
    public override string ToString()
    {
      return
        _filterAttributeDescriptor.DataType.ToString() + ";" +
        _filterAttributeDescriptor.Name + ";" +
        MinValue + ";" +
        MaxValue;
    }
  }
}
