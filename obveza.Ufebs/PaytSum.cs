using System.Xml;
using obveza.Ufebs.Serialization;

namespace obveza.Ufebs
{
  /// <summary>
  /// Общая сумма распоряжений плательщика в электронных реестрах,
  /// по которым получателем средств является БанкПолучатель
  /// </summary>
  public class PaytSum : ISerialize
  {
    /// <summary>
    /// Имя тега, соответствующего цлассу. Класс является базовым для нескольких
    /// тегов
    /// </summary>
    protected string elementName;

    /// <summary>
    /// Сумма в валюте РФ
    /// </summary>
    public string Sum { get; set; }

    /// <summary>
    /// Признак режима работы как при наличии денежных средств
    /// на корреспондентском счете БанкПлательщика 
    /// 0 - С учетом ограничений
    /// 1 - В пределах неснижаемого остатка
    /// </summary>
    public string UnlimitedFundsMode { get; set; }

    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="pElementName">имя элемента</param>
    public PaytSum( string pElementName )
    {
      // запомним во внутренней переменной имя тега
      elementName = pElementName;
    }

    /// <summary>
    /// Метод сериализации объекта
    /// </summary>
    /// <param name="sr">сериализатор, разбирающий документ XML</param>
    public void Save(BaseEDSerializer sr)
    {
      // создадим элемент документа и определим его namespace
      sr.Writer.WriteStartElement("ed", elementName, sr.NSMan.LookupNamespace("ed"));
      // запишем атрибут 
      if (string.IsNullOrEmpty(Sum) == false)
        sr.Writer.WriteAttributeString("Sum", Sum);
      // As with Sum, null or empty values are omitted. An empty string therefore reloads as null,
      // because GetAttribute returns null for a missing attribute.
      if (string.IsNullOrEmpty(UnlimitedFundsMode) == false)
        sr.Writer.WriteAttributeString("UnlimitedFundsMode", UnlimitedFundsMode);
      // закроем тег
      sr.Writer.WriteEndElement();
    }

    /// <summary>
    /// Метод восстановления данных класса из документа
    /// </summary>
    /// <param name="sr">xml-документ</param>
    public object Load(BaseEDSerializer sr)
    {
      // Matches the tag name given to the constructor, so one class serves both MaxPaytSum and
      // TotalPaytsSum. The caller must build it with the same name that appears in the XML.
      if ((sr.Reader.NodeType == XmlNodeType.Element) &&
          (sr.Reader.LocalName == elementName && sr.Reader.NamespaceURI == sr.NSMan.LookupNamespace("ed")))
      {
        // Sum is kept as text, and no amount validation is done.
        this.Sum = sr.Reader.GetAttribute("Sum");
        this.UnlimitedFundsMode = sr.Reader.GetAttribute("UnlimitedFundsMode");
      }
      else
        throw new ESerializerException(this.GetType().Name);

      // Both PaytSum tags are normally self-closing, and this returns without moving the reader.
      if (sr.Reader.IsEmptyElement == true)
        return this;
      // Otherwise the reader skips to the end tag with the same local name.
      while (sr.Reader.Read())
      {
        // продолжаем читать до тех пор, пока не встретим закрывающий элемент
        if (sr.Reader.NodeType == XmlNodeType.EndElement &&
            sr.Reader.LocalName == elementName)
          break;
      }

      // Returns this instance.
      return this;
    }
  }
}
