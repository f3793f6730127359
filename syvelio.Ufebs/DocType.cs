using obveza.Ufebs;
using obveza.Ufebs.Enums;

namespace syvelio.Ufebs
{
	/// <summary>
	/// Определяет тип электронного документа по заголовку.
	/// </summary>
	public class DocType : BaseDocType
	{
		/// <summary>
		/// Возвращает признак документа, соответствующего ESID-протоколу,
		/// по его типу.
		/// </summary>
		/// <param name="docType">
		/// Тип документа.
		/// </param>
		/// <returns>
		/// true, если документ, соответствует ESID-протоколу;
		/// иначе false.
		/// </returns>
		public static bool IsESID(DocTypes docType)
		{
			// Relies on enum order: the bare Esid value, every member from Esid_501 to Esid_599
			// inclusive, and Esid_819 on its own. A member placed between 501 and 599 counts as
			// ESID too.
			return (docType == DocTypes.Esid ||
					(DocTypes.Esid_501 <= docType && docType <= DocTypes.Esid_599) ||
					docType == DocTypes.Esid_819);
		}

		/// <summary>
		/// Возвращает признак документа, соответствующего NSI-протоколу,
		/// по его типу.
		/// </summary>
		/// <param name="docType">
		/// Тип документа.
		/// </param>
		/// <returns>
		/// true, если документ, соответствует NSI-протоколу;
		/// иначе false.
		/// </returns>
		public static bool IsNSI(DocTypes docType)
		{
			return (docType == DocTypes.Nsi);
		}
		
		/// <summary>
		/// True for Soap and every member declared after it, so new enum values added after Soap
		/// are treated as SOAP.
		/// </summary>
		public static bool IsSOAP(DocTypes docType)
		{
			return (docType >= DocTypes.Soap);
		}		
		
		/// <summary>
		/// Only these three ticket types return true. Every other type, including other ESID types,
		/// returns false.
		/// </summary>
		public static bool IsTicket(DocTypes docType)
		{
			return (docType == DocTypes.Ticket501) || 
				(docType == DocTypes.Ticket503) || 
				(docType == DocTypes.Ticket813);
		}
	}

	/// <summary>
	/// The DocType test in the form the gates call it on a document type.
	/// </summary>
	public static class DocTypesExtensions
	{
		public static bool IsSOAP(this DocTypes docType)
		{
			return DocType.IsSOAP(docType);
		}
	}
}
