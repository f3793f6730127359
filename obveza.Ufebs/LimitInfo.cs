using System.Xml;
using obveza.Ufebs.Serialization;

namespace obveza.Ufebs
{
  /// <summary>
  /// Подразделение Банка России, информация об остатке средств
  /// в котором передается в электронном документе.
  /// Не обязательный к заполнению элемент.
  /// </summary>
  public class LimitInfo : ISerialize
  {
    /// <summary>
    /// БИК подразделения Банка России, информация об остатке средств 
    /// в котором передается в электронном документе.
    /// </summary>
    public string PURBIC { get; set; }

    /// <summary>
    /// Текущая сумма остатка лимита кредитования/накопительный итог 
    /// распределенных ликвидных средств.
    /// </summary>
    public string LimitSum { get; set; }

    /// <summary>
    /// Метод сериализации объекта
    /// </summary>
    /// <param name="sr">сериализатор, разбирающий документ XML</param>
    public void Save(BaseEDSerializer sr)
    {
      // создадим элемент документа и определим его namespace
      sr.Writer.WriteStartElement("ed", "LimitInfo", sr.NSMan.LookupNamespace("ed"));
      // запишем атрибут 
      if (PURBIC != null)
        sr.Writer.WriteAttributeString("PURBIC", PURBIC);
      // запишем атрибут 
      sr.Writer.WriteAttributeString("LimitSum", LimitSum);
      // закроем тег
      sr.Writer.WriteEndElement();
    }

    /// <summary>
    /// Метод восстановления данных класса из документа
    /// </summary>
    /// <param name="sr">xml-документ</param>
    public object Load(BaseEDSerializer sr)
    {
      // The reader must be on a LimitInfo element in the "ed" namespace, otherwise
      // ESerializerException is thrown.
      if (BaseEDSerializer.PreCheckElement(sr, "LimitInfo", "ed"))
      {
        // PURBIC is optional, and GetAttribute leaves it null when absent, which matches Save
        // skipping it when null.
        this.PURBIC = sr.Reader.GetAttribute("PURBIC");
        // LimitSum stays a string, so no numeric parsing or format checking happens here.
        this.LimitSum = sr.Reader.GetAttribute("LimitSum");
      }
      else
        throw new ESerializerException(this.GetType().Name);

      // A self-closing LimitInfo is fully read at this point, and the reader is not advanced.
      if (sr.Reader.IsEmptyElement == true)
        return this;
      // Otherwise the reader advances until it meets an end tag that satisfies the condition
      // below.
      while (sr.Reader.Read())
      {
        // продолжаем читать до тех пор, пока не встретим закрывающий элемент
        if ((sr.Reader.NodeType == XmlNodeType.EndElement) &&
            (sr.Reader.LocalName == "LimitInfo") &&
            (sr.Reader.NamespaceURI == sr.NSMan.LookupNamespace("ed")))
          break;
      }

      return this;
    }
  }
}
