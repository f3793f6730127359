using obveza.Ufebs.Serialization;

namespace obveza.Ufebs
{
  /// <summary>
  /// Подразделение Банка России, информацию об остатке средств в котором
  /// необходимо учесть при оформлении поручения на восстановление остатка 
  /// лимита кредитования
  /// </summary>
  public class PurbicInfo : ISerialize
  {
    /// <summary>
    /// БИК ПУРБИ
    /// </summary>
    public string BIC { get; set; }

    /// <summary>
    /// Метод сериализации объекта
    /// </summary>
    /// <param name="sr">сериализатор, разбирающий документ XML</param>
    public void Save(BaseEDSerializer sr)
    {
      // создадим элемент документа и определим его namespace
      sr.Writer.WriteStartElement("ed", "PURBICInfo", sr.NSMan.LookupNamespace("ed"));
      // запишем атрибут 
      sr.Writer.WriteAttributeString("BIC", BIC);
      // закроем тег
      sr.Writer.WriteEndElement();
    }

    /// <summary>
    /// Метод восстановления данных класса из документа
    /// </summary>
    /// <param name="sr">xml-документ</param>
    public object Load(BaseEDSerializer sr)
    {
      // The tag is "PURBICInfo" (upper-case "PURBIC") even though the class is named PurbicInfo,
      // so it cannot rely on the type name.
      if (BaseEDSerializer.PreCheckElement(sr, "PURBICInfo", "ed"))
      {
        // BIC is null when the attribute is missing. Save passes it to WriteAttributeString
        // unconditionally.
        this.BIC = sr.Reader.GetAttribute("BIC");
      }
      else
        throw new ESerializerException(this.GetType().Name);

      // A self-closing element ends here, with the reader left on it.
      if (sr.Reader.IsEmptyElement == true)
        return this;
      // For non-empty content, the reader advances until the closing "PURBICInfo" tag.
      while (sr.Reader.Read())
      {
        // продолжаем читать до тех пор, пока не встретим закрывающий тег PURBICInfo
        if (sr.Reader.NodeType == System.Xml.XmlNodeType.EndElement && sr.Reader.LocalName == "PURBICInfo")
          break;
      }

      // Returns the loaded instance.
      return this;
    }
  }
}
