using System.Xml;
using obveza.Ufebs.Serialization;

namespace obveza.Ufebs
{
  /// <summary>
  /// Краткая информация о получателе средств
  /// </summary>
  public class ShortPayeeInfo : ISerialize
  {
    /// <summary>
    /// БИК Банка получателя средств
    /// </summary>
    public string PayeeBIC { get; set; }

    /// <summary>
    /// Уникальный идентификатор структурного подразделения Банка получателя
    /// средств
    /// </summary>
    public string PayeeUIS { get; set; }

    /// <summary>
    /// Общая сумма распоряжений плательщика в электронных реестрах,
    /// по которым получателем средств является БанкПолучатель, при 
    /// условии устранения ограничений на ресурс клиента и отсутствия 
    /// денежных средств на корреспондентском счете БанкаПлательщика. В 
    /// зависимости от признака UnlimitedFundsMode электронного 
    /// сообщения устанавливаются: 
    /// 1) равенство 0, если денежных средств на корреспондентском 
    /// счете БанкаПлательщика хватает для исполнения расчетных 
    /// документов; 
    /// 2) равенство сумме распоряжений клиентов.
    /// </summary>
    public PaytSum MaxPaytSum { get; set; }

    /// <summary>
    /// Общая сумма распоряжений плательщика в электронных реестрах,
    /// по которым получателем средств является БанкПолучатель
    /// </summary>
    public PaytSum TotalPaytsSum { get; set; }


    /// <summary>
    /// Метод сериализации объекта
    /// </summary>
    /// <param name="sr">сериализатор, разбирающий документ XML</param>
    public void Save(BaseEDSerializer sr)
    {
      // создадим элемент документа и определим его namespace
      sr.Writer.WriteStartElement("ed", "ShortPayeeInfo", sr.NSMan.LookupNamespace("ed"));
      // запишем атрибут 
      if (PayeeBIC != null)
        sr.Writer.WriteAttributeString("PayeeBIC", PayeeBIC);
      // The attributes are written before the child elements. WriteAttributeString after a child
      // element would be invalid for the XmlWriter.
      if (PayeeUIS != null)
        sr.Writer.WriteAttributeString("PayeeUIS", PayeeUIS);
      // Child order is fixed: MaxPaytSum first, then TotalPaytsSum. Either may be absent.
      if (this.MaxPaytSum != null)
        this.MaxPaytSum.Save(sr);
      if (this.TotalPaytsSum != null)
        this.TotalPaytsSum.Save(sr);

      // закроем тег
      sr.Writer.WriteEndElement();
    }

    /// <summary>
    /// Метод восстановления данных класса из документа
    /// </summary>
    /// <param name="sr">xml-документ</param>
    public object Load(BaseEDSerializer sr)
    {
      // Unlike the other classes, only the local name is checked here, not the namespace.
      if ((sr.Reader.NodeType == XmlNodeType.Element) &&
          (sr.Reader.LocalName == "ShortPayeeInfo"))
      {
        // Both attributes are optional and stay null when absent.
        this.PayeeBIC = sr.Reader.GetAttribute("PayeeBIC");
        this.PayeeUIS = sr.Reader.GetAttribute("PayeeUIS");
      }
      else
        throw new ESerializerException(this.GetType().Name);

      // A self-closing element has no children to read.
      if (sr.Reader.IsEmptyElement == true)
        return this;
      // Walks the children, handing each known start tag to a PaytSum built with that tag's name.
      while (sr.Reader.Read())
      {
        // продолжаем читать до тех пор, пока не встретим закрывающий элемент
        if (BaseEDSerializer.PreCheckElement(sr))
        {
          // Unknown child elements are ignored.
          switch (sr.Reader.LocalName)
          {
            case "MaxPaytSum":
              // The element name is taken from the reader, so the PaytSum.Load name check passes
              // by construction.
              this.MaxPaytSum = new PaytSum(sr.Reader.LocalName);
              this.MaxPaytSum.Load(sr);
              break;
            case "TotalPaytsSum":
              // A repeated child of the same name replaces the earlier one, so the last occurrence
              // wins.
              this.TotalPaytsSum = new PaytSum(sr.Reader.LocalName);
              this.TotalPaytsSum.Load(sr);
              break;
          }
        }
        else if ((sr.Reader.NodeType == XmlNodeType.EndElement) &&
          (sr.Reader.LocalName == "ShortPayeeInfo"))
          break;
      }

      // The reader is left on the ShortPayeeInfo end tag.
      return this;
    }
  }
}
