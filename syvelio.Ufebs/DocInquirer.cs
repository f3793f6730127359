using System;
using System.IO;
using System.Xml;
using System.Linq;
using System.Collections.Generic;
using obveza.Ufebs;
using obveza.Ufebs.Enums;

namespace syvelio.Ufebs
{
	/// <summary>
	/// Статус электронного документа в СУБД.
	/// </summary>
	public class DocInquirer : BaseDocInquirer
	{
		#region DOC_SOURCE
		/// <summary>
		/// Maps each source to a resource string. None maps to the empty string, so a reverse
		/// lookup of an empty description returns None.
		/// </summary>
		private static readonly Dictionary<DocSource, string> _docSourceDescription = 
			new Dictionary<DocSource, string>
		{
			{ DocSource.None, string.Empty},
			{ DocSource.ImNative, Properties.Resource.beltatraUFEBSDocSourceImport },
			{ DocSource.ImKsa, Properties.Resource.beltatraUFEBSDocSourceImportKA },
			{ DocSource.ImCoi, Properties.Resource.beltatraUFEBSDocSourceImportCOI },
			{ DocSource.Input, Properties.Resource.beltatraUFEBSDocSourceInput },
			{ DocSource.LogCtrl, Properties.Resource.beltatraUFEBSDocSourceLogCtrl },
			{ DocSource.Isolated, Properties.Resource.beltatraUFEBSDocSourceIsolated }
		};
		
		/// <summary>
		/// Возвращает описание источника документа, соответствующего значению <paramref name="docSource"/>.
		/// </summary>
		/// <param name="docSource">
		/// Значение перечечислимого типа источника документа.
		/// </param>
		/// <returns>
		/// Описание источника документа, соответствующее значению <paramref name="docSource"/>
		/// </returns>
		public static string GetSourceDescription(DocSource docSource)
		{
			string strDocSourceDescription;
			// Unmapped values give "???" instead of throwing.
			if (_docSourceDescription.TryGetValue(docSource, out strDocSourceDescription) == false)
				return "???";
			return strDocSourceDescription;
		}
		
		/// <summary>
		/// Возвращает значение источника документа,
		/// соответстующее переданному описанию.
		/// </summary>
		/// <param name="docSourceDescription">
		/// Описание источника документа, например "Собственный документ".
		/// </param>
		/// <param name="docSource">
		/// выходной параметр, является значением источника документа соответствующего описанию из параметра <paramref name="docSourceDescription"/>,
		/// если для <paramref name="docSourceDescription"/> не найдено соответствующего значения, то <paramref name="docSource"/> = <see langword="null"/>
		/// </param>
		/// <returns>
		/// true - успех (значение найдено)
		/// false - неудача (значение не найдено)
		/// </returns>
		public static bool TryFindDocSourceDescriptionValue(string docSourceDescription, out DocSource docSource)
		{
			// On a miss the out value stays None.
			docSource = DocSource.None;
			// Linear, ordinal, case-sensitive scan. If two resources share the same text,
			// whichever entry enumerates first wins.
			foreach (var pair in _docSourceDescription)
			{
				if (pair.Value == docSourceDescription)
				{
					docSource = pair.Key;
					return true;
				}
			}
			return false;
		}
		#endregion

		#region DOC_STATUS
		/// <summary>
		/// Unknown maps to the empty string, so an empty description looks up as Unknown.
		/// </summary>
		private static readonly Dictionary<DocState, string> _docStateDescription = 
			new Dictionary<DocState, string>
		{
			{ DocState.Unknown, string.Empty},
			{ DocState.InputError, Properties.Resource.beltatraUFEBSStateInputError},
			{ DocState.ProcessReady, Properties.Resource.beltatraUFEBSStateProcessReady},
			{ DocState.ProcessPassed, Properties.Resource.beltatraUFEBSStateProcessPassed},
			{ DocState.Transmitted, Properties.Resource.beltatraUFEBSStateTransmitted},
			{ DocState.SendError, Properties.Resource.beltatraUFEBSStateSendError},
			{ DocState.Passed, Properties.Resource.beltatraUFEBSStatePassed},
			{ DocState.Sended, Properties.Resource.beltatraUFEBSStateSended},
			{ DocState.DeliverError, Properties.Resource.beltatraUFEBSStateDeliverError},
			{ DocState.Delivered, Properties.Resource.beltatraUFEBSStateDelivered},
			{ DocState.AcceptError, Properties.Resource.beltatraUFEBSStateAcceptError},
			{ DocState.Accepted, Properties.Resource.beltatraUFEBSStateAccepted},
			{ DocState.Answer, Properties.Resource.beltatraUFEBSStateAnswer},
			{ DocState.ReceiveProcess, Properties.Resource.beltatraUFEBSStateReceiveProcess},
			{ DocState.Received, Properties.Resource.beltatraUFEBSStateReceived},
			{ DocState.RcvProcCtrl, Properties.Resource.beltatraUFEBSStateRcvProcCtrl},
			{ DocState.RcvCtrlOk, Properties.Resource.beltatraUFEBSStateRcvCtrlOk},
			{ DocState.ProcChkOper, Properties.Resource.beltatraUFEBSStateProcChkOper},
			{ DocState.ProcOk, Properties.Resource.beltatraUFEBSStateProcOk},
			{ DocState.Reply, Properties.Resource.beltatraUFEBSStateReply},
			{ DocState.Negative, Properties.Resource.beltatraUFEBSStateNegative},
			{ DocState.Positive, Properties.Resource.beltatraUFEBSStatePositive},
			{ DocState.Invalid, Properties.Resource.beltatraUFEBSStateInvalid},
			{ DocState.Kill, Properties.Resource.beltatraUFEBSStateCanceled},
			{ DocState.Indeterminate, Properties.Resource.beltatraUFEBSStateIndeterminate},
			{ DocState.Disabled, Properties.Resource.beltatraUFEBSStateDisabled},
			{ DocState.MonStart, Properties.Resource.beltatraUFEBSStateMonStart},
			{ DocState.MonFinish, Properties.Resource.beltatraUFEBSStateMonFinish}
		};

		/// <summary>
		/// Возвращает описание статуса <paramref name="docState"/> электронного документа.
		/// </summary>
		/// <param name="docState">
		/// Перечислимое значение статуса электронного документа.
		/// </param>
		/// <returns>
		/// Описание статуса электронного документа в виде строки.
		/// </returns>
		public static string GetDocStateDescription(DocState docState)
		{
			string strDocTypeStateDescription;
			// Unmapped states give "???" instead of throwing.
			if (_docStateDescription.TryGetValue(docState, out strDocTypeStateDescription) == false)
				return "???";
			return strDocTypeStateDescription;
		}
		
		/// <summary>
		/// Возвращает значение статуса электронного документа,
		/// соответстующее переданному описанию.
		/// </summary>
		/// <param name="docStateDescription">
		/// Описание статуса электронного документа, например "Не обработано программой контроля".
		/// </param>
		/// <param name="docState">
		/// выходной параметр, является значением статуса электронного документа соответствующего описанию из параметра <paramref name="docStateDescription"/>,
		/// если для <paramref name="docStateDescription"/> не найдено соответствующего значения, то <paramref name="docState"/> = <see langword="null"/>
		/// </param>
		/// <returns>
		/// true - успех (значение найдено)
		/// false - неудача (значение не найдено)
		/// </returns>
		public static bool TryFindDocStateDescriptionValue(string docStateDescription, out DocState docState)
		{
			// On a miss the out value stays Unknown.
			docState = DocState.Unknown;
			// Ordinal, case-sensitive comparison. If two descriptions are equal, the first entry
			// enumerated wins.
			foreach (var pair in _docStateDescription)
			{
				if (pair.Value == docStateDescription)
				{
					docState = pair.Key;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Возвращает список описаний статусов документа.
		/// </summary>
		/// <returns>
		/// Список описаний статусов документа в виде строк.
		/// </returns>
		public static List<string> GetDocStateDescriptionList()
		{
			// The list includes the empty string for Unknown and follows dictionary enumeration
			// order.
			return _docStateDescription.Values.ToList();
		}
		#endregion DOC_STATUS

		#region GetInfo
		/// <summary>
		/// Возвращает <see cref="obveza.Ufebs.DocInfo"/>
		/// об электронном документе, представленном в <paramref name="reader"/>.
		/// </summary>
		/// <param name="reader">
		/// Источник данных, для своего выполнения,
		/// использующий экземпляр <see cref="System.IO.TextReader"/>.
		/// </param>
		/// <returns>
		/// <see cref="obveza.Ufebs.DocInfo"/>,
		/// представляющий информацию об электронном документе.
		/// </returns>
		/// <remarks>
		/// Создает экземпляр <see cref="XmlTextReader"/>
		/// для чтения данных из потока <paramref name="reader"/>
		/// и передает его в <see cref="GetInfoFromXmlElement(XmlTextReader)"/>.
		/// </remarks>
		private static DocInfo GetInfo(
			TextReader reader)
		{
			// Returned unchanged when the input has no element, for example empty text.
			DocInfo info = new DocInfo();
			try
			{
				XmlTextReader xmlReader = new XmlTextReader(reader);
				// Only the first element, the root, is inspected. The rest of the document is
				// never read.
				while (xmlReader.Read())
				{
					if (xmlReader.NodeType == XmlNodeType.Element)
					{
						info = GetInfoFromXmlElement(xmlReader);
						break;
					}
				}
			}
			catch (Exception e)
			{
				// Parse errors are reported through strDesc instead of being thrown, so the caller
				// gets a DocInfo with only a message.
				info.strDesc = e.Message;
			}
			return info;
		}
		
		/// <summary>
		/// Возвращает экземпляр <see cref="obveza.Ufebs.DocInfo"/>
		/// на основании разобранного документа,
		/// позиция которого уже установлена в <paramref name="xmlReader"/>.
		/// </summary>
		/// <param name="xmlReader">
		/// Источник данных, <see cref="System.Xml.XmlTextReader"/>.
		/// </param>
		/// <returns>
		/// Разобранный документ, <see cref="obveza.Ufebs.DocInfo"/>.
		/// </returns>
		/// <remarks>
		/// Создает экземпляр класса <see cref="obveza.Ufebs.DocInfo"/>,
		/// использую корневой элемент <paramref name="xmlReader"/>.
		/// Методу <see langoword="GetInfo"/> не передается полный путь до файла,
		/// поэтому, в информации об электронном документе
		/// <see cref="obveza.Ufebs.DocInfo"/> свойство <see cref="obveza.Ufebs.DocInfo.strPath"/>
		/// имеет значение <see langoword="String.Empty"/>.
		/// </remarks>
		private static DocInfo GetInfoFromXmlElement(XmlTextReader xmlReader)
		{
			DocInfo info = new DocInfo();
			DocTypeName docTypeName;
			// An unrecognised root name returns an empty DocInfo, and no attributes are read.
			if (BaseDocType.TryGetValue(xmlReader.LocalName, out docTypeName) == false)
				return info;
			try
			{
				info.docType = docTypeName.docType;
				info.strName = docTypeName.name;
				info.strDesc = docTypeName.Description;

				// GetAttribute returns null for a missing attribute, so any of these fields may be
				// null.
				info.strAuthor = xmlReader.GetAttribute("EDAuthor");
				info.strDate = xmlReader.GetAttribute("EDDate");
				info.strNumber = xmlReader.GetAttribute("EDNo");
				info.strReceiver = xmlReader.GetAttribute("EDReceiver");
				info.strActualReceiver = xmlReader.GetAttribute("ActualReceiver");
			}
			catch
			{
			}
			return info;
		}
		
		/// <summary>
		/// Возвращает информацию об электронном документе,
		/// представленном в строке <paramref name="xmlString"/>.
		/// </summary>
		/// <param name="xmlString">
		/// Строка, содержащая xml-представление электронного документа.
		/// </param>
		/// <returns>
		/// Информация об электронном документе,
		/// <see cref="obveza.Ufebs.DocInfo"/>.
		/// </returns>
		public static DocInfo GetStringInfo(
			string xmlString)
		{
			using(TextReader reader = new StringReader(xmlString))
			{
				return GetInfo(reader);
			}
		}

		/// <summary>
		/// Возвращает информацию об электронном документе,
		/// представленном в файле <paramref name="sourceXmlFileName"/>.
		/// </summary>
		/// <param name="sourceXmlFileName">
		/// Имя файла, содержащего xml-представление электронного документа.
		/// </param>
		/// <returns>
		/// Информация об электронном документе,
		/// <see cref="obveza.Ufebs.DocInfo"/>.
		/// </returns>
		/// <remarks>
		/// Создает экземпляр класса <see cref="System.IO.StreamReader"/>
		/// используя имя файла <paramref name="sourceXmlFileName"/> и
		/// передает его в функцию <see cref="GetInfo(TextReader)"/>.
		/// </remarks>
		public static DocInfo GetFileInfo(
			string sourceXmlFileName)
		{
			// Errors from opening the file are thrown here, outside GetInfo's catch.
			using(StreamReader reader = new StreamReader(sourceXmlFileName))
			{
				return GetInfo(reader);
			}
		}
		
		/// <summary>
		/// Возвращает информацию об электронном документе,
		/// представленном в потоке <paramref name="stream"/>.
		/// </summary>
		/// <param name="stream">
		/// Поток, содержащий xml-представление электронного документа.
		/// </param>
		/// <returns>
		/// Информация об электронном документе,
		/// <see cref="obveza.Ufebs.DocInfo"/>.
		/// </returns>
		/// <remarks>
		/// Создает экземпляр класса <see cref="System.IO.StreamReader"/>
		/// используя поток <paramref name="stream"/> и
		/// передает его в функцию <see cref="GetInfo(TextReader)"/>.
		/// </remarks>
		public static DocInfo GetStreamInfo(Stream stream)
		{
			// The stream must be seekable. It is rewound before and after reading so the caller
			// can read it again from the start. The StreamReader is not disposed, which leaves the
			// stream open.
			stream.Seek(0, SeekOrigin.Begin);
			DocInfo info = GetInfo(new StreamReader(stream));
			stream.Seek(0, SeekOrigin.Begin);
			return info;
		}
		
		/// <summary>
		/// Type, name and description come from the object's type. Header fields are filled only
		/// when obj is an ED, and ActualReceiver is not set here.
		/// </summary>
		public static DocInfo GetObjectInfo(object obj)
		{
			DocInfo info = new DocInfo();
			info.docType = BaseDocInquirer.GetObjectType(obj);
			info.strName = BaseDocType.GetDocumentName(info.docType);
			info.strDesc = BaseDocType.GetDocumentDescription(info.docType);
			
			ED f_ed = obj as ED;
			if (f_ed == null)
				return info;
			
			info.strNumber = f_ed.EDNo;
			info.strAuthor = f_ed.EDAuthor;
			info.strDate = f_ed.EDDate;
			info.strReceiver = f_ed.EDReceiver;
			
			return info;
		}
		#endregion GetInfo
	}
}
