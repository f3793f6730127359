using System.Xml;
using obveza.Ufebs.Serialization;
namespace obveza.Ufebs
{
  /// <summary>
  /// Реквизиты составной части электронного документа
  /// </summary>
	public class EDRequisiteList : ISerialize
	{

    #region методы класса

    /// <summary>
    /// Реквизит "Уникальный идентификатор документа
    /// </summary>
    public string EDNo { get; set; }
    /// <summary>
    /// Реквизит "Дата формирования документа"
    /// </summary>
    public string EDDate { get; set; }
    /// <summary>
    /// Реквизит "Идентификатор отправителя документа"
    /// </summary>       
    public string EDAuthor { get; set; }
    /// <summary>
    /// Реквизит "Шифр формы документа"
    /// </summary>
    public string EDTypeNo { get; set; }
    /// <summary>
    /// Реквизит "Имя файла-вложения"
    /// </summary>
    public string TransportFileName { get; set; }
    /// <summary>
    /// Реквизит "Признак обработки документа"
    /// </summary>
    public string EDProcessingTime { get; set; }
    /// <summary>
    /// Реквизит "Статус документа"
    /// </summary>
    public string EDStatus { get; set; }
    /// <summary>
    /// Реквизит "Информация об исходном электронном документе"
    /// </summary>
    public EDRefID EDRefID { get; set; }

    /// <summary>
    /// Сериализация класса
    /// </summary>
    /// <param name="sr">сериализатор, разбирающий документ EDDoc</param>
    public virtual void Save( BaseEDSerializer sr )
    {
      #region формируем в виде XML общие реквизиты ЭД

      #region Начинаем формировать корневой (для данной ветки) тег с именем EDRequisiteList

      // The root is always "EDRequisiteList". Load instead matches on the runtime type name, so a
      // subclass with a different name writes this tag but expects its own name when reading.
      sr.Writer.WriteStartElement("ed", "EDRequisiteList", sr.NSMan.LookupNamespace("ed"));
      #endregion

      #region "поля-атрибуты" общих реквизитов ЭД

      // Required attributes are written even when null. Optional ones (TransportFileName,
      // EDStatus) are skipped only when null, not when empty.
      sr.Writer.WriteAttributeString( "EDTypeNo", EDTypeNo );

      if (TransportFileName != null)
        sr.Writer.WriteAttributeString( "TransportFileName", TransportFileName );

      // Attribute order here only affects how the output looks. XML does not make attribute order
      // significant.
      sr.Writer.WriteAttributeString( "EDProcessingTime", EDProcessingTime );

      sr.Writer.WriteAttributeString( "EDNo", EDNo );

      sr.Writer.WriteAttributeString( "EDDate", EDDate );

      sr.Writer.WriteAttributeString( "EDAuthor", EDAuthor );

      if (EDStatus != null)
        sr.Writer.WriteAttributeString( "EDStatus", EDStatus );
      #endregion

      #region блок EDRefID - самостоятельный класс EDRefID


      // EDRefID is the only child element, and it is omitted when null.
      if( EDRefID != null )
        EDRefID.Save( sr );

      #endregion
        
      // закроем тег EDReceisiteList
      sr.Writer.WriteEndElement( );
      #endregion
    }
        
    /// <summary>
    /// Десериализация из документа
    /// </summary>
    /// <param name="sr">объект, реализующий XML-десериализацию</param>
    public virtual object Load( BaseEDSerializer sr )
    {
      // The expected tag is this.GetType().Name, so it equals "EDRequisiteList" only for this
      // exact class. A derived type must be named to match its tag, or override Load.
      if ( BaseEDSerializer.PreCheckElement(sr, this.GetType().Name, "ed") )
      {
        // All attributes are read as raw strings, and a missing one becomes null. No date or
        // number parsing is done.
        this.EDNo               = sr.Reader.GetAttribute( "EDNo" );
        this.EDDate             = sr.Reader.GetAttribute( "EDDate" );
        this.EDAuthor           = sr.Reader.GetAttribute( "EDAuthor" );
        this.EDTypeNo           = sr.Reader.GetAttribute( "EDTypeNo" );
        this.TransportFileName  = sr.Reader.GetAttribute( "TransportFileName" );
        this.EDProcessingTime   = sr.Reader.GetAttribute( "EDProcessingTime" );
        this.EDStatus           = sr.Reader.GetAttribute( "EDStatus" );
      }
      else
        throw new ESerializerException( this.GetType().Name );

      // With no EDRefID child, the element may be self-closing, and the reader is left on it.
      if (sr.Reader.IsEmptyElement == true )
        return this;
      // Walks the content until the EDRequisiteList end tag, loading each EDRefID found.
      while ( sr.Reader.Read( ) )
      {
        // продолжаем читать до тех пор, пока не встретим закрывающий элемент EDRequisiteList
        if ( BaseEDSerializer.PreCheckElement(sr, "EDRefID", "ed" ))
        {
          // A new instance for each occurrence, so several EDRefID children leave only the last.
          this.EDRefID = new obveza.Ufebs.EDRefID( );
          this.EDRefID.Load( sr );
        }
        else if ((sr.Reader.NodeType == XmlNodeType.EndElement) && 
          (sr.Reader.LocalName == "EDRequisiteList"))
          break;
      }

      // The reader is positioned on the EDRequisiteList end tag.
      return this;
    }
    #endregion
	}
}
