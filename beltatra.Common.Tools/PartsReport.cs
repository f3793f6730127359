/*
 * Writes one Windows-1251 report for a message delivered in parts. The title comes from the first
 * part's type, each part is deserialised and reported in order, and then the end is written. Any
 * exception is logged and turns into a false result.
 */
using System;
using System.IO;
using System.Text;
using syvelio.Ufebs;
using syvelio.Ufebs.Serialization;
using obveza.Logs;
using obveza.Ufebs;
using obveza.Ufebs.Serialization;
using beltatra.Common.Tools.Properties;

namespace beltatra.Common.Tools
{
	public static class PartsReport
	{
		private static readonly Encoding _win1251 = Encoding.GetEncoding(1251);

		public static bool GenRepInParts(PartialEdDescriptor[] partObjects, string strPathOut)
		{
			var partNumber = 1;
			try
			{
				using (var streamOut = new StreamReportWriter(strPathOut, false, _win1251))
				{
					GenerateReports.GenerateTitle(streamOut, partObjects[0].DocType);

					foreach (var obj in partObjects)
					{
						MemoryStream ms = new MemoryStream(obj.GetData());
						// Each part's encoding is detected from its own bytes before it is read.
						Encoding encoding = BaseDocInquirer.GetStreamEncoding(ms);

						using (var sr = new StreamReader(ms, encoding))
						{
							AddPartData(sr, streamOut, partNumber);
							partNumber++;
						}
					}
					GenerateReports.GenerateEnd(streamOut);
				}
			}
			catch (Exception error)
			{
				ObvezaLog.Print(LogMsgTypes.Error, Resource.beltatraCommGenRepInPartsCaption, error.Message);
				return false;
			}

			return true;
		}

		private static void AddPartData(TextReader reader, IReportWriter streamOut, int partNumber)
		{
			var ed = (ED)((BaseEDSerializer)new EDSerializer()).Deserialize(reader);

			// The CDATA section is opened once, before the report of the first part.
			if (partNumber == 1)
				streamOut.StartCData(false);

			GenerateReports.GenerateReportForIncomeEd(ed, streamOut);
		}
	}
}
