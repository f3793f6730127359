/*
 * UFEBS gate message that can keep a per-message report file and fills its error-storage
 * attributes from the document's header fields when they can be read.
 */
using System;
using System.IO;
using syvelio.Ufebs;
using obveza.Ufebs;
using obveza.Ufebs.Enums;
using beltatra.Cfg.Helpers;
using beltatra.Common.Tools;
using beltatra.Stg;

namespace beltatra.Gate
{
	public class UfebsGateMessage : GateMessage
	{
		public string LogFilename { get; set; }

		public UfebsGateMessage(string gateName, string fullFilename, bool useLog, bool canDeleteSource = true) : base(gateName, fullFilename, canDeleteSource)
		{
			if (useLog)
			{
				LogFilename = makeLogFileName(fullFilename);
			}
		}

		public UfebsGateMessage(string gateName, QueueFileInfo queueFileInfo, bool useLog, bool canDeleteSource = true) : base(gateName, queueFileInfo, canDeleteSource)
		{
			if (useLog)
			{
				LogFilename = makeLogFileName(queueFileInfo.FullName);
			}
		}

		/// <summary>
		/// Builds a free report name in the common log folder from the file name, a semicolon and a
		/// counter: for a.xml it tries a.xml;0.rpt, then a.xml;1.rpt, and so on until a name is not
		/// taken.
		/// </summary>
		protected static string makeLogFileName(string xmlFileName)
		{
			var logFileName = Path.Combine(Directories.Common.Log, $"{Path.GetFileName(xmlFileName)};");
			var i = 0;
			string result;
			do
			{
				result = $"{logFileName}{i++}.rpt";
			} while (File.Exists(result));

			return result;
		}

		public override StorageAttributes createErrorStorageAttributes(string reason)
		{
			var attrs = base.createErrorStorageAttributes(reason);

			// The report is attached only if it exists on disk.
			if (LogFilename != null && File.Exists(LogFilename))
			{
				attrs.LogFileName = LogFilename;
			}

			try
			{
				// A document that cannot be read leaves the attributes as filled so far. Values
				// are kept only when valid: EDNo must be all digits and under 10 characters,
				// EDAuthor exactly 10 digits, and EDDate a valid date.
				var docInfo = DocInquirer.GetFileInfo(FullFilename);

				if (docInfo != null)
				{
					attrs.EDNo = (docInfo.strNumber != null && docInfo.strNumber.Length < 10 && obveza.Tools.ValueInq.IsDigits(docInfo.strNumber)) ? docInfo.strNumber : null;

					if (docInfo.strDate != null && obveza.Tools.ValueInq.IsDate(docInfo.strDate))
						attrs.EDDate = docInfo.strDate;

					attrs.EDAuthor = (docInfo.strAuthor != null && docInfo.strAuthor.Length == 10 && obveza.Tools.ValueInq.IsDigits(docInfo.strAuthor) ? docInfo.strAuthor : null);
					attrs.DocType = docInfo.docType;
				}
			}
			catch (Exception)
			{
			}

			return attrs;
		}
	}
}
