/*
 * IReportWriter over a StreamWriter that marks fragments with fragment tags and wraps CDATA
 * sections. It flushes around fragment boundaries.
 */
using System.IO;
using System.Text;

namespace beltatra.Common.Tools
{
	public class StreamReportWriter : StreamWriter, IReportWriter
	{
		public StreamReportWriter(string path)
			: base(path)
		{
		}

		public StreamReportWriter(Stream writerStream)
			: base(writerStream)
		{
		}

		public StreamReportWriter(Stream writerStream, Encoding encoding)
			: base(writerStream, encoding)
		{
		}

		public StreamReportWriter(string path, bool append, Encoding encoding)
			: base(path, append, encoding)
		{
		}

		public void StartFragment(string id)
		{
			Flush();
			WriteLine("<fragment id=\"{0}\" amount=\"1\">", id);
		}

		public void EndFragment()
		{
			WriteLine("</fragment>");
			Flush();
		}

		public void StartCData(bool addNewPage)
		{
			// With addNewPage, the opening line also carries $newPage.
			if (addNewPage)
				WriteLine("<![CDATA[$newPage");
			else
				WriteLine("<![CDATA[");
		}

		public void EndCData()
		{
			// No line break follows the closing ]]>.
			Write("]]>");
		}
	}
}
