namespace beltatra.Common.Tools
{
	/// <summary>
	/// Where a report is written: text lines grouped into fragments, each fragment's text inside a
	/// CDATA block (StreamReportWriter writes them as XML, ListedReportWriter keeps them in memory).
	/// </summary>
	public interface IReportWriter
	{
		void Write(string format, params object[] arg);

		void WriteLine();

		void WriteLine(string value);

		void WriteLine(string format, object arg0);

		void WriteLine(string format, object arg0, object arg1);

		void WriteLine(string format, object arg0, object arg1, object arg2);

		void WriteLine(string format, params object[] arg);

		void StartFragment(string id);

		void EndFragment();

		void StartCData(bool addNewPage);

		void EndCData();

		void Flush();
	}
}
