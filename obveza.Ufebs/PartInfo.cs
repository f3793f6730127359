using System;
using obveza.Ufebs.Serialization;

namespace obveza.Ufebs
{
  /// <summary>
  /// Информация о номере части
  /// </summary>
	public class PartInfo : ISerialize
	{
	  /// <summary>
    /// Номер части в документе
	  /// </summary>
    public int PartNo { get; set; }
	  /// <summary>
    /// Общее количество частей в документе
	  /// </summary>
	  public int PartQuantity { get; set; }
	  /// <summary>
    /// Общий идентификатор для всех частей данного сообщения
	  /// </summary>
	  public string PartAggregateID { get; set; }

    /// <summary>
    /// Преобразование объекта в строку
    /// </summary>
    /// <returns>строка вида Номер части/Количество частей в документе/Идентификатор документа</returns>
    public override string ToString( )
    { return string.Format("{0}/{1}/{2}", PartNo, PartQuantity, PartAggregateID); }

    /// <summary>
	  /// Метод сериализации объекта PartInfo
	  /// </summary>
	  /// <param name="sr">сериализатор, разбирающий документ XML</param>
	  public void Save ( BaseEDSerializer sr )
	  {
	    // создадим элемент документа и определим его namespace
	    sr.Writer.WriteStartElement("ed", "PartInfo", sr.NSMan.LookupNamespace("ed"));
      // запишем атрибут PartNo - номер части
	    sr.Writer.WriteAttributeString( "PartNo", this.PartNo.ToString() );
      // запишем атрибут PartQuantity - количество частей в документе
	    sr.Writer.WriteAttributeString( "PartQuantity", this.PartQuantity.ToString() );
      // запишем атрибут PartAggregateID - уникальный идентификатор сообщения
	    sr.Writer.WriteAttributeString( "PartAggregateID", this.PartAggregateID );
      // закроем тег
	    sr.Writer.WriteEndElement();
	  }


	  /// <summary>
	  /// Метод восстановления данных класса из документа
	  /// </summary>
	  /// <param name="sr">xml-документ</param>
    public object Load ( BaseEDSerializer sr )
	  {
      if (BaseEDSerializer.PreCheckElement(sr, "PartInfo", "ed"))
	    {
	      // Convert.ToInt32 of a missing attribute (null) gives 0, while non-numeric text throws
	      // FormatException. So a PartInfo without PartNo loads as part 0 and is not rejected.
	      this.PartNo = Convert.ToInt32(sr.Reader.GetAttribute("PartNo"));
        this.PartQuantity = Convert.ToInt32(sr.Reader.GetAttribute("PartQuantity"));
        // The aggregate ID is kept as text and may be null if the attribute is absent.
        this.PartAggregateID = sr.Reader.GetAttribute("PartAggregateID");
	    }
	    else
        throw new ESerializerException(this.GetType().Name);

      // A self-closing element has no end tag to search for, so the reader is left on it.
      if (sr.Reader.IsEmptyElement == true)
        return this;
      // When the element has content, the reader advances until the closing "PartInfo" tag.
      while (sr.Reader.Read())
      {
        // продолжаем читать до тех пор, пока не встретим закрывающий тег PartInfo
        if (sr.Reader.NodeType == System.Xml.XmlNodeType.EndElement && sr.Reader.LocalName == "PartInfo")
          break;
      }

      return this;
	  }
	}
}
