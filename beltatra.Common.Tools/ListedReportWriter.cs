/*
 * IReportWriter that builds a ListedReport in memory. Text is buffered in a StringWriter, each
 * WriteLine moves the buffer into the open fragment split into lines, and EndFragment hands the
 * fragment to Report. Text produced while no fragment is open is discarded, and the CDATA calls do
 * nothing.
 */
using System.IO;

namespace beltatra.Common.Tools
{
	public class ListedReportWriter : IReportWriter
	{
		public ListedReport Report { get; }

		private readonly StringWriter _stringBuffer = new StringWriter();

		private ListedReportFragment _currentFragment = null;

		public ListedReportWriter(ListedReport report)
		{
			Report = report;
		}

		public void Write(string format, params object[] arg)
		{
			_stringBuffer.Write(format, arg);
		}

		public void WriteLine()
		{
			FlushBuffer();
		}

		public void WriteLine(string value)
		{
			_stringBuffer.Write(value);
			FlushBuffer();
		}

		public void WriteLine(string format, object arg0)
		{
			_stringBuffer.Write(format, arg0);
			FlushBuffer();
		}

		public void WriteLine(string format, object arg0, object arg1)
		{
			_stringBuffer.Write(format, arg0, arg1);
			FlushBuffer();
		}

		public void WriteLine(string format, object arg0, object arg1, object arg2)
		{
			_stringBuffer.Write(format, arg0, arg1, arg2);
			FlushBuffer();
		}

		public void WriteLine(string format, params object[] arg)
		{
			_stringBuffer.Write(format, arg);
			FlushBuffer();
		}

		/// <summary>
		/// Pending text is flushed first, so it goes to the previous fragment or is dropped. A
		/// fragment that is already open is kept, not replaced.
		/// </summary>
		public void StartFragment(string id)
		{
			Flush();
			if (_currentFragment == null)
				_currentFragment = new ListedReportFragment();
		}

		public void EndFragment()
		{
			Flush();
			if (_currentFragment != null)
				Report.Add(_currentFragment);
			_currentFragment = null;
		}

		public void StartCData(bool addNewPage)
		{
		}

		public void EndCData()
		{
		}

		public void Flush()
		{
			FlushBuffer(false);
		}

		/// <summary>
		/// WriteLine passes addEmpty true so an empty line still adds an entry. Flush passes false
		/// and moves only non-empty text.
		/// </summary>
		private void FlushBuffer(bool addEmpty = true)
		{
			string buffer = _stringBuffer.ToString();
			if (addEmpty || buffer.Length > 0)
			{
				Add(buffer);
				_stringBuffer.GetStringBuilder().Clear();
			}
		}

		private void Add(string buffer)
		{
			if (_currentFragment == null)
				return;
			// StringReader yields no lines for an empty string, so the blank entry is added
			// explicitly. A buffer of a, newline, b yields two entries.
			if (buffer.Length == 0)
				_currentFragment.Add(string.Empty);
			using (StringReader reader = new StringReader(buffer))
			{
				while (reader.Peek() != -1)
				{
					_currentFragment?.Add(reader.ReadLine());
				}
			}
		}
	}
}
