/*
 * Base for report classes that print one ED document. It keeps the document and writer given to
 * the protected constructor. Its short helpers forward either to that writer or to static methods
 * of GenerateReports, passing along the stored document or writer where those methods take them.
 */
using System;
using obveza.Ufebs;
using obveza.Ufebs.Enums;

namespace beltatra.Common.Tools
{
	internal class AEdReport
	{
		protected readonly ED _ed;
		protected readonly IReportWriter _writer;

		protected AEdReport(ED ed, IReportWriter writer)
		{
			_ed = ed;
			_writer = writer;
		}

		protected void Write(string format, params object[] args)
		{
			_writer.Write(format, args);
		}

		protected void WriteLine()
		{
			_writer.WriteLine();
		}

		protected void WriteLine(string format, params object[] args)
		{
			_writer.WriteLine(format, args);
		}

		protected static string GetEDDesc(DocTypes dt)
		{
			return GenerateReports.GetEDDesc(dt);
		}

		protected static string StringToDate(String date)
		{
			return GenerateReports.StringToDate(date);
		}

		protected void WriteTitleEsid()
		{
			GenerateReports.WriteTitleEsid(_ed, _writer);
		}

		protected void WriteEDRefID(string caption, EDRefID edRefID)
		{
			GenerateReports.WriteEDRefID(_writer, caption, edRefID);
		}

		protected string GetServicesCode(string code)
		{
			return GenerateReports.GetServicesCode(code);
		}
	}
}
