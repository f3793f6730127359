using obveza.Ufebs.Serialization;
namespace obveza.Ufebs
{
  /// <summary>
  /// Класс для сериализации/десериализации элемента списка полей
  /// документа
  /// </summary>
  public class FieldList
  {
    /// <summary>
    /// Имя элемента списка полей
    /// </summary>
    protected string elementName { get; set; }
    /// <summary>
    /// Номер поля документа
    /// </summary>
    public string FieldNo { get; set; }
    /// <summary>
    /// Код ошибки по номеру поля
    /// </summary>
    public string FieldValue { get; set; }

    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="listType">Тип списка полей - должен равняться имени элемента списка</param>
    public FieldList( FieldListType listType )
    { elementName = listType.ToString(); }

    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="listType">Тип списка полей - должен равняться имени элемента списка</param>
    /// <param name="fieldNo">Номер поля документа</param>
    /// <param name="fieldValue">Код ошибки по номеру поля</param>
    public FieldList( FieldListType listType, string fieldNo, string fieldValue )
    {
      // The element name comes from the enum member's name, so renaming a FieldListType member
      // changes the tag that is written and the tag Load accepts.
      elementName = listType.ToString();
      FieldNo = fieldNo;
      FieldValue = fieldValue;
    }

    /// <summary>
    /// Сохранение объекта
    /// </summary>
    /// <param name="sr">Сериализатор</param>
    public void Save( BaseEDSerializer sr )
    {
      // Child elements go in the "ed" namespace whose URI the serializer's namespace manager
      // resolves, so that prefix must already be registered there.
      sr.Writer.WriteStartElement("ed",elementName,sr.NSMan.LookupNamespace("ed"));
      // Null or empty values are left out rather than written as empty elements, so an empty
      // string does not survive a save and reload.
      if (string.IsNullOrEmpty(FieldNo) == false)
        sr.Writer.WriteElementString("ed", "FieldNo", null, FieldNo);
      if (string.IsNullOrEmpty(FieldValue) == false)
        sr.Writer.WriteElementString("ed", "FieldValue", null, FieldValue);

      sr.Writer.WriteEndElement();
    }

    /// <summary>
    /// Загрузка
    /// </summary>
    /// <param name="sr">Десериализатор</param>
    public object Load( BaseEDSerializer sr )
    {
      // Load expects the reader to be on this element's start tag, in the "ed" namespace. Any
      // other position throws ESerializerException, which carries the class name.
      if (sr.Reader.LocalName == elementName && sr.Reader.NamespaceURI == sr.NSMan.LookupNamespace("ed"))
      {
        // Reads forward until the matching end tag. Unknown child elements are skipped without
        // error.
        while (sr.Reader.Read())
        {
          if (sr.Reader.NodeType == System.Xml.XmlNodeType.Element)
          {
            switch (sr.Reader.LocalName)
            {
              // ReadString returns the element's text content, and an empty element yields an
              // empty string.
              case "FieldNo":
                FieldNo = sr.Reader.ReadString();
                break;
              case "FieldValue":
                FieldValue = sr.Reader.ReadString();
                break;
            }
          }
          else if ((sr.Reader.NodeType == System.Xml.XmlNodeType.EndElement) &&
            (sr.Reader.LocalName == elementName))
            break;
        }
      }
      else
        throw new ESerializerException(this.GetType().Name);

      // Returns the same instance so callers can chain or cast the result.
      return this;
    }
  }
}
