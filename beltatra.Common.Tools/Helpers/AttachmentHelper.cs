using System;
using System.Collections.Generic;
using System.Linq;
using syvelio.Ufebs;
using obveza.Ufebs.Enums;
using beltatra.Cfg.ConfigMappers;

namespace beltatra.Common.Tools.Helpers
{
	/// <summary>
	/// Checks an envelope's attachments against the limits set in the configuration: ED501 in the
	/// Own section, ED503 in Swift, ED514 in SwiftMx, ED504/506/509/513 in Ufebs. A limit applies
	/// only while its check is switched on; sizes are in bytes of the attached documents.
	/// </summary>
	public static class AttachmentHelper
	{
		public static bool IsAttachmentsSizeCorrect(DocTypes docType, long size)
		{
			switch (docType)
			{
				case DocTypes.ED501:
					return !beltatraCfg.Own.SizeCheck || size <= beltatraCfg.Own.Size;
				case DocTypes.ED503:
					return !beltatraCfg.Swift.SizeCheck || size <= beltatraCfg.Swift.Size;
				case DocTypes.ED504:
					return !beltatraCfg.Ufebs.IsEd504MaxSizeEnabled || size <= beltatraCfg.Ufebs.Ed504MaxSize;
				case DocTypes.ED506:
					return !beltatraCfg.Ufebs.IsEd506MaxSizeEnabled || size <= beltatraCfg.Ufebs.Ed506MaxSize;
				case DocTypes.ED509:
					return !beltatraCfg.Ufebs.IsEd509MaxSizeEnabled || size <= beltatraCfg.Ufebs.Ed509MaxSize;
				case DocTypes.ED513:
					return !beltatraCfg.Ufebs.IsEd513MaxSizeEnabled || size <= beltatraCfg.Ufebs.Ed513MaxSize;
				case DocTypes.ED514:
					return !beltatraCfg.SwiftMx.SizeCheck || size <= beltatraCfg.SwiftMx.Size;
				default:
					return true;
			}
		}

		public static bool IsAttachmentCountCorrect(DocTypes docType, int count)
		{
			switch (docType)
			{
				case DocTypes.ED503:
					return !beltatraCfg.Swift.CountCheck || count <= beltatraCfg.Swift.Count;
				case DocTypes.ED514:
					return !beltatraCfg.SwiftMx.CountCheck || count <= beltatraCfg.SwiftMx.Count;
				default:
					return true;
			}
		}

		/// <summary>
		/// The document is its text when it has one, else its stream, as the ED501 is written.
		/// </summary>
		public static bool IsAttachmentsSizeCorrect(ED501 ed, out long size)
		{
			size = (string.IsNullOrEmpty(ed.ProprietoryDocument) ? ed.ProprietoryDocumentStream?.Length ?? 0 : Base64Length(ed.ProprietoryDocument))
				+ Base64Length(ed.ProprietoryAttachment);
			return IsAttachmentsSizeCorrect(DocTypes.ED501, size);
		}

		/// <summary>
		/// SWIFT MT documents are carried as text, so their size is their length.
		/// </summary>
		public static bool IsAttachmentsSizeCorrect(ED503 ed, out long size)
		{
			size = ed.SWIFTContainer.Sum(container => (long)container.SWIFTDocument.Length);
			return IsAttachmentsSizeCorrect(DocTypes.ED503, size);
		}

		public static bool IsAttachmentsSizeCorrect(ED504 ed, out long size)
		{
			size = Base64Length(ed.TSLCContainer.Select(container => container.TSLCDocument));
			return IsAttachmentsSizeCorrect(DocTypes.ED504, size);
		}

		public static bool IsAttachmentsSizeCorrect(ED506 ed, out long size)
		{
			size = Base64Length(ed.ISOContainer.Select(container => container.ISODocument));
			return IsAttachmentsSizeCorrect(DocTypes.ED506, size);
		}

		public static bool IsAttachmentsSizeCorrect(ED509 ed, out long size)
		{
			size = Base64Length(ed.ISOContainer.Select(container => container.ISODocument));
			return IsAttachmentsSizeCorrect(DocTypes.ED509, size);
		}

		public static bool IsAttachmentsSizeCorrect(ED513 ed, out long size)
		{
			size = Base64Length(ed.ISOContainer.Select(container => container.ISODocument));
			return IsAttachmentsSizeCorrect(DocTypes.ED513, size);
		}

		public static bool IsAttachmentsSizeCorrect(ED514 ed, out long size)
		{
			size = Base64Length(ed.SwiftMxContainer.Select(container => container.SWIFTDocument));
			return IsAttachmentsSizeCorrect(DocTypes.ED514, size);
		}

		private static long Base64Length(IEnumerable<string> documents)
		{
			return documents.Sum(document => Base64Length(document));
		}

		private static long Base64Length(string document)
		{
			return string.IsNullOrEmpty(document) ? 0 : Convert.FromBase64String(document).Length;
		}
	}
}
